using UnityEngine;

/// <summary>
/// 战斗中的 Buff (挂在 InitBuff 上)
/// </summary>
public class Buff : MonoBehaviour
{
    //护盾被打完 : 关闭护盾
    public void CloseHuDun()
    {
        Player.GetInstance().buff_HuDunBool = false;
        GameObject role = BattleManager.GetInstance().getPlayer()[0] as GameObject;
        role.GetComponent<HpSoldier>().SetHuDun(false);
    }
}
