/*
 * Each time it is enabled, fills the hero panel for Player.player_roleID: the name sprite from
 * "Image/<id>", the description from "Image/<id>_1", and the level from Roledata at id minus 1001,
 * e.g. 1003 reads index 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleDesInit : MonoBehaviour {

    public Text RoleLv;
    public Image RoleName;
    public Image RoleDes;

    private void OnEnable()
    {
        Player player = Player.GetInstance();
        string path1= "Image/";
        string path2 = path1 + player.player_roleID;
        RoleName.sprite = Resources.Load<Sprite>(path2);
        path2 = path1 + player.player_roleID + "_1";
        RoleDes.sprite = Resources.Load<Sprite>(path2);
        RoleLv.text = player.Roledata[player.player_roleID - 1001].Role_lv.ToString();
    }
    public void ShowState(bool state)
    {
        gameObject.SetActive(state);
    }
}
