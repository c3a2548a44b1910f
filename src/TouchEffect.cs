/*
 * On each left mouse button press, moves Toucheffect to the pointer in ToucheffectPartent's local
 * space and re-enables it.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour {
    public GameObject Toucheffect;
    public RectTransform ToucheffectPartent;
    public Camera MainCamera;
	void Start () {
	}
	public void TouchClick()
    {
        Debug.LogError("TouchClick");
    }
	void Update () {
        if (Input.GetMouseButtonDown(0))
            {
            Toucheffect.transform.localPosition = GetPostion();
            
            // Disabling and then enabling restarts anything the effect begins on enable, even if
            // it was still active.
            Toucheffect.SetActive(false);
            Toucheffect.SetActive(true);       
        }
    }
    Vector3 GetPostion()
    {
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ToucheffectPartent, Input.mousePosition, MainCamera, out pos);
        // The Vector2 result becomes a Vector3 with z set to 0.
        return pos;
    }
}
