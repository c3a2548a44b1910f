/*
 * Deactivates its object and children in Start and schedules DelayFunc to reactivate them after
 * delayTime seconds.
 */
using UnityEngine;

public class Delay : MonoBehaviour {

    public float delayTime = 1.0f;

    void Start()
    {
        gameObject.SetActiveRecursively(false);
        Invoke("DelayFunc", delayTime);
    }

    //传入加载时间
    void DelayFunc()
    {
        gameObject.SetActiveRecursively(true);
    }
}
