/*
 * Fills a hero detail panel for one role ID from the shared Player data: portrait, stats, level,
 * experience bar, model and skill buttons. The panel shows one of three button states, depending
 * on whether the hero is the deployed one, unlocked, or locked. InitWLWData records the shown ID
 * in CurRoleID and calls InitMoxing, which activates the matching model and starts a looping idle
 * animation. SetAction and the two StopAction methods keep that loop going through Invoke timers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using DG.Tweening;

public class UpDataWLW : MonoBehaviour {

    public Image name;
    public Image name1;
    public Text roleName;
    public Text Atk;
    public Text Armor;
    public Text Hp;
    public Text RoleLv;
    public Image RoleExpTiao;
    public GameObject jingyan;
    //文本
    public GameObject JieSuo_string;
    public Text JiesuoText_string;
    //按钮
    public GameObject JieSuoButton;
    public Text JieSuoGold;
    public GameObject YichuzhanObject;
    public GameObject ChuZhanButton;

    public GameObject [] role;
    public GameObject[] skillbutton;
    private Animator wlwAnimator;

    public int CurRoleID;

    public GameObject LevelUpBtn;

    public GameObject ShengJiEffect;
    /// <summary>
    /// 根据角色ID初始化角色界面信息
    /// </summary>
    /// <param name="roleID"></param>
    public void InitWLWData(int roleID) {
        // The search finds the hero's slot by ID; if no slot matches, curRole stays a new
        // Role_Info and index stays 0.
        Player player = Player.GetInstance();
        Role_Info curRole = new Role_Info();
        int index = 0;
        for (int i = 0; i < player.Roledata.Length; i++) {
            if (player.Roledata[i].data.role_id == roleID) {
                curRole = player.Roledata[i].data;
                index = i;
                break;
            }
        }
        // Both portrait images load the same sprite from Resources at "Image/<roleID>".
        string path = "Image/" + roleID;
        name.overrideSprite = Resources.Load(path.Trim(), typeof(Sprite)) as Sprite;
        name1.overrideSprite = Resources.Load(path.Trim(), typeof(Sprite)) as Sprite;
        InitMoxing(roleID);
        roleName.text = curRole.role_name;
        Atk.text = curRole.role_Atk.ToString();
        Armor.text = curRole.role_Armor.ToString();
        Hp.text = curRole.role_hp.ToString();
        RoleLv.text = player.Roledata[index].Role_lv.ToString();

        // A deployed or unlocked hero shows its experience bar, and a locked hero shows its unlock
        // price instead.
        if (player.player_roleID == roleID)
        {
            YichuzhanObject.SetActive(true);
            ChuZhanButton.SetActive(false);
            JieSuoButton.SetActive(false);
            jingyan.SetActive(true);
            SetTiao(roleID);
        }
        else if (player.Roledata[index].Role_suo)
        {
            YichuzhanObject.SetActive(false);
            ChuZhanButton.SetActive(true);
            JieSuoButton.SetActive(false);
            jingyan.SetActive(true);
            SetTiao(roleID);
        }
        else
        {
            YichuzhanObject.SetActive(false);
            ChuZhanButton.SetActive(false);
            JieSuoButton.SetActive(true);
            jingyan.SetActive(false);
            JieSuoGold.text = curRole.role_gold.ToString();
        }
        CurRoleID = roleID;
        // Level-up is hidden at max level, where the level count is the length of wlwdata, or
        // while the hero is locked. For example, with 10 entries a level-10 hero has no button.
        if (player.Roledata[index].Role_lv >= player.wlwdata.Length || JieSuoButton.activeInHierarchy)
            LevelUpBtn.SetActive(false);
        else
            LevelUpBtn.SetActive(true);
    }

    /// <summary>
    /// Unlike InitWLWData, this looks up the slot as id minus 1001, so Roledata must be ordered by
    /// ID.
    /// </summary>
    private void SetTiao(int id) {
        Player player = Player.GetInstance();
        int index = id - 1001;
        int MaxExp = player.GetWLWexp(player.Roledata[index].Role_lv + 1);
        // The casts keep the ratio fractional: 50 exp toward a next-level requirement of 200 fills
        // 0.25 of the bar.
        float fillA = (float)player.Roledata[index].Role_exp / (float)MaxExp;
        RoleExpTiao.fillAmount = fillA;
    }

    /// <summary>
    /// role and skillbutton are parallel arrays indexed by id minus 1001. An ID outside the range
    /// hides every model and leaves the old animator in place.
    /// </summary>
    public void InitMoxing(int id)
    {
        //剧情展示，人物模型
        int index = id - 1001;
        for (int i = 0; i < role.Length; i++)
        {
            if (index == i)
            {
                role[i].SetActive(true);
                skillbutton[i].SetActive(true);
                wlwAnimator = role[i].GetComponent<Animator>();
                SetAction();
            }
            else
            {
                role[i].SetActive(false);
                skillbutton[i].SetActive(false);
            }
        }
    }

    public void SetAction() {
        // A new idle chain replaces the one still pending from the hero shown before.
        CancelInvoke("StopAction1");
        CancelInvoke("StopAction2");
        CancelInvoke("SetAction");
        // The integer Range excludes its maximum, so the result is 1 or 2: Daiji1 then runs for 3
        // s, or Daiji2 for 2 s.
        int RandSet = Random.Range(1, 3);
        if (RandSet == 1)
        {
            wlwAnimator.SetBool("Daiji1", true);
            Invoke("StopAction1", 3f);
        }
        else
        {
            wlwAnimator.SetBool("Daiji2", true);
            Invoke("StopAction2", 2f);
        }
            
    }
    void StopAction1() {
        wlwAnimator.SetBool("Daiji1", false);
        // Range(4, 5) always yields 4, so the next idle clip starts 4 s after this one stops.
        int sa = Random.Range(4, 5);
        Invoke("SetAction", sa);
        
    }
    void StopAction2()
    {
        wlwAnimator.SetBool("Daiji2", false);
        int sa = Random.Range(4, 5);
        Invoke("SetAction", sa);
        
    }

    public void ShengJiEffectShow(bool state) {
        ShengJiEffect.SetActive(state);
    }

}
