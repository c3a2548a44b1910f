/*
 * Lets a UI object pass its id to the shared LibaoCenter on Buy, and hide or show itself.
 */
using UnityEngine;

public class LibaoInit : MonoBehaviour {
    public string id;

	
	void init () {
	}
    public void Buy()
    {
        LibaoCenter.GetInstance.Buy(id);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    public void Show()
    {
        init();
        this.gameObject.SetActive(true);
    }
}
