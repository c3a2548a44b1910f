/*
 * Gives scene code one static entry point for LibaoPanel. Awake stores the component as the shared
 * instance, and each public method forwards its call straight to the assigned Libaopanel.
 */
using UnityEngine;
public class LibaoCenter : MonoBehaviour {
    public LibaoPanel Libaopanel;
    public delegate void voiddel();
    static LibaoCenter instance;
    public LibaoCenter.voiddel del1;
    /// <summary>
    /// If no LibaoCenter has run Awake yet, this logs an error and still returns null.
    /// </summary>
    public static LibaoCenter GetInstance {
        get {
            if (instance == null) {
                Debug.LogError("instance is not Init");               
            }
            return instance;

        }
    }
    void Awake()
    {
        instance = this;
    }
    public void Show(int index)
    {
        Libaopanel.Show(index);
    }
    public void Buy(string id)
    {
        Libaopanel.Buy(id);
    }
    public void BuyFail()
    {
        Libaopanel.BuyFail();
    }
    public void AwardGet(string id)
    {
        Libaopanel.AwardGet(id);
    }
}
