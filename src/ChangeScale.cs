/*
 * Plays a grow-in on this object whenever AchievementStatic.instance.isScale is set: each frame
 * the scale grows by speed × deltaTime, and once it reaches 0.1 the object snaps to full size, go
 * is shown and the flag is cleared.
 */
using UnityEngine;

/// <summary>
/// 动态调整大小创建成就提示框
/// </summary>
public class ChangeScale : MonoBehaviour
{
    /// <summary>
    /// 定义一个值判断是否显示提示框
    /// </summary>
    public bool isChange;
    /// <summary>
    /// 设置缩放比例
    /// </summary>
    public float scale;
    /// <summary>
    /// 获取到Hid或者显示的物体并判断是否需要显示提示框
    /// </summary>
    public GameObject go;
    // Use this for initialization
    void Start()
    {
        go.SetActive(false);
    }

    void Update()
    {
        //当外部脚本速度通过对应的参数达成显示完成后调用显示提示
        if (AchievementStatic.instance.isScale)
        {
            //当隐藏提示框事重置大小
            if (isChange)
            {
                gameObject.transform.localScale = new Vector3(0, 0, 0);
                go.SetActive(false);
                isChange = false;
            }
            //动态调整提示框的大小
            scale += Time.deltaTime * speed;
            gameObject.transform.localScale = new Vector3(scale, scale, scale);

            //当提示框放大后重新调回
            if (scale >= 0.1)
            {
                gameObject.transform.localScale = Vector3.one;
                AchievementStatic.instance.isScale = false;
                isChange = true;
                go.SetActive(true);
                scale = 0;
            }
        }
    }
    /// <summary>
    /// 缩放速度
    /// </summary>
    public float speed = 3;
}
