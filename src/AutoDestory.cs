/*
 * Destroys its object AutoDestorytime seconds after Start; a zero time only logs a warning.
 */
using UnityEngine;

public class AutoDestory : MonoBehaviour
{
    public float AutoDestorytime;


    void Start()
    {
        if (AutoDestorytime != 0)
        {
            Destroy(gameObject, AutoDestorytime);
        }
        else
        {
            Debug.LogWarning("AutoDestorytime is zero");
        }
    }
}
