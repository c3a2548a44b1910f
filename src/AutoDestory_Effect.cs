using UnityEngine;

public class AutoDestory_Effect : MonoBehaviour
{
    //自动销毁时间
    [Header("自动销毁时间")]
    public float DestoryTime;

	// Use this for initialization
	void Start () {
        // A DestoryTime of zero destroys the object at the end of this frame.
        Destroy(gameObject, DestoryTime);
    }
}
