using UnityEngine;

/// <summary>
/// 角色动画 : 用 Animator 的 bool 参数切换动作 (Idle, Run, Attack, Hit, Death, Win, 技能名...), 同一时间只开一个
/// </summary>
public class RoleAnimation : MonoBehaviour
{
    private Animator animator;
    //当前的动作
    private string current = string.Empty;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// 强制切换动作 : 关掉当前的动作, 把 name 设为 or
    /// </summary>
    public void ForceDo(string name, bool or)
    {
        if (current != string.Empty && current != name)
        {
            animator.SetBool(current, false);
        }
        animator.SetBool(name, or);
        current = name;
    }
}
