/*
 * Steps the shared Player.GengHuanID through 1001 to 1005, forward in SetYou and backward in
 * SetZhuo, wrapping at each end, then redraws wlw for the new ID.
 */
using UnityEngine;

public class GengHuanWlw : MonoBehaviour {

    public UpDataWLW wlw;

	public void SetYou()
    {
        Player player = Player.GetInstance();
        // Forward wrap: 1005 becomes 1001.
        if (player.GengHuanID == 1005)
        {
            player.GengHuanID = 1001;
        }
        else
        {
            player.GengHuanID += 1;
        }
        wlw.InitWLWData(player.GengHuanID);
    }

    public void SetZhuo()
    {
        Player player = Player.GetInstance();
        if (player.GengHuanID == 1001)
        {
            player.GengHuanID = 1005;
        }
        else
        {
            player.GengHuanID -= 1;
        }
        wlw.InitWLWData(player.GengHuanID);
    }
}
