/*
 * Acts on the hero being browsed (Player.GengHuanID) or shown (wlw.CurRoleID): it unlocks it
 * through LibaoCenter, makes it the active hero or levels it up, each followed by a redraw through
 * UpDataWLW.
 */
using UnityEngine;

public class Role_TypeButton : MonoBehaviour {

    public UpDataWLW wlw;

    //角色解锁
    public void SetJieSuo()
    {
        Player player = Player.GetInstance();

        // IDs 1002 to 1005 open LibaoCenter entries 2 to 5; 1001 and any other ID do nothing.
        switch (player.GengHuanID)
        {
            case 1002:
                LibaoCenter.GetInstance.Show(2);
                LibaoCenter.GetInstance.del1 = JieSuo;
                break;
            case 1003:
                LibaoCenter.GetInstance.Show(3);
                LibaoCenter.GetInstance.del1 = JieSuo;
                break;
            case 1004:
                LibaoCenter.GetInstance.Show(4);
                LibaoCenter.GetInstance.del1 = JieSuo;       
                break;
            case 1005:
                LibaoCenter.GetInstance.Show(5);
                LibaoCenter.GetInstance.del1 = JieSuo;
                break;
        }
    }

    private void JieSuo()
    {
        Player player = Player.GetInstance();
        int roleIndex = player.GengHuanID - 1001;
        // After the unlock is recorded, the hero is also made the active one.
        player.SetRoleData(4, roleIndex, 0);
        wlw.InitWLWData(player.GengHuanID);
        SetChuZhan();
    }

    //设置出战
    public void SetChuZhan()
    {
        Player player = Player.GetInstance();
        player.SetRoleID(player.GengHuanID);
        wlw.InitWLWData(player.GengHuanID);
    }

    //角色升级
    public void LevelupBtnClick()
    {
        // The first level-up succeeds at once through FristLevelUp; later ones wait for
        // LibaoCenter entry 14 to call back.
        if (!Player.GetInstance().ISFristLevelUp)
        {
            Player.GetInstance().FristLevelUp();

            //没有显示广告升级成功
            levelUpSucess();
        }
        else
        {
            LibaoCenter.GetInstance.Show(14);
            LibaoCenter.GetInstance.del1 = levelUpSucess;
        }
    }

    private void levelUpSucess()
    {
        Player player = Player.GetInstance();
        player.SetRoleData(5, wlw.CurRoleID - 1001, 10);
        player.SetRoleData(7, wlw.CurRoleID - 1001, 0);
        wlw.InitWLWData(wlw.CurRoleID);

        // Turning the effect off before on restarts it, and cancelling the pending hide keeps it
        // up for a full second after the last of repeated level-ups.
        wlw.ShengJiEffectShow(false);
        wlw.ShengJiEffectShow(true);

        CancelInvoke("ShengjiEffectHide");
        Invoke("ShengjiEffectHide", 1.0f);

    }

    private void ShengjiEffectHide()
    {
        wlw.ShengJiEffectShow(false);
    }

}
