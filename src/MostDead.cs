using UnityEngine;

/// <summary>
/// 怪物死亡标记 (SoldierAI 绑定, 没有成员)
/// </summary>
public class MostDead : MonoBehaviour
{
}
