using UnityEngine;
using DG.Tweening;

/// <summary>
/// 震屏 : 挂在摄像机上, 技能命中时抖动摄像机
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public void shake()
    {
        transform.DOShakePosition(0.5f, new Vector3(0.5f, 0.5f, 0.5f), 10, 90, false);
    }
}
