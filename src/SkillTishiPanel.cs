/*
 * Shows a popup with a skill's name and level that slides up and then fades out. Show takes a
 * "roleIndex:skillSlot" string, builds the text from Player tables and resets the panel's
 * position, alpha and pending hides. The panel then slides up over 0.5 s. After 1 s, Hide1 fades
 * it out over 0.5 s and schedules Hide, which deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillTishiPanel : MonoBehaviour
{
    public float TargetPostion_Y = 260.5f;

    public Text TishiText;
    public Image BG;

    public float InitPostion_Y;

    private Player player;

    public void Show(string str1)
    {
        // "0:2" means role index 0 and slot 2. int.Parse throws on a non-numeric part, and a
        // string without ':' fails at parts[1].
        string[] parts = str1.Split(':');
        string str = getstr(int.Parse(parts[0]), int.Parse(parts[1]));
        gameObject.transform.localPosition = new Vector3(0,InitPostion_Y,0);
        TishiText.CrossFadeAlpha(1, 0, true);
        BG.CrossFadeAlpha(1,0,true);
        // Cancelling pending hides and tweens lets a repeated Show restart its full timing instead
        // of being hidden by the earlier call's timers.
        this.CancelInvoke("Hide");
        this.CancelInvoke("Hide1");
        gameObject.transform.DOKill();
        TishiText.text = str;
        this.gameObject.SetActive(true);
        gameObject.transform.DOLocalMove(new Vector3(0, TargetPostion_Y, 0), 0.5f, false);
        Invoke("Hide1",1);
    }
    string getstr(int roleIndex,int skillSlot)
    {
        if (player == null)
        {
            player = Player.GetInstance();
        }
        // Slot values other than 1, 2 and 3 give null.
        switch (skillSlot)
        {
            case 1:
                return getskillname(player.roleinfo[roleIndex].role_skillID_1)+" 等级:"+player.Roledata[roleIndex].SkillLV_1;
            case 2:
                return getskillname(player.roleinfo[roleIndex].role_skillID_2)+" 等级:"+player.Roledata[roleIndex].SkillLV_2;
            case 3:
                return getskillname(player.roleinfo[roleIndex].role_skillID_3)+" 等级:"+player.Roledata[roleIndex].SkillLV_3;
        }
        return null;
    }
    string getskillname(int id )
    {
        // Searches the table in order and returns null when no ID matches.
        for (int i = 0; i < player.skilldate.Length; i++)
        {
            if (player.skilldate[i].ID == id)
            {
                return player.skilldate[i].SkillName;
            }
        }
        return null;
    }
    void Hide1()
    {
        BG.CrossFadeAlpha(0, 0.5f, true);
        TishiText.CrossFadeAlpha(0, 0.5f, true);
        Invoke("Hide", 0.5f);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
