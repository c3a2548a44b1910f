/*
 * Sets drawing order once in Start: for UI it makes this object's Canvas override sorting with
 * sortingOrder = order; otherwise every Renderer here and in children gets that sortingOrder.
 */
using UnityEngine;

/// <summary>
/// 设置UI和特效动态调整显示层级
/// </summary>
public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;
	// Use this for initialization
	void Start ()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                // A Canvas is added only when none exists, so an existing one keeps its other
                // settings.
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.sortingOrder = order;
            }
        }
    }
}
