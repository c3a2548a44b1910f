/*
 * Drives the skill panel for the current role: OnBeibao fills the three skill slots and slides the
 * panel in while hiding the role's buttons, CloseBeibao slides it out and shows them again, and
 * OnSkillUp spends gold to raise one skill level. The role index is player_roleID − 1001, used for
 * both Roledata and button. Names, descriptions, sprites, costs and max levels come from scanning
 * the first 15 entries of player.skilldate by skill id.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Skill_Button : MonoBehaviour {
    public GameObject _object;
    public GameObject[] button;
    public Image image;
    public GameObject mobject;
    public GameObject Skill4Button;//技能4的按钮
    public Image[] Sprite;
    public Text[] name;
    public Text[] jieshao;
    public Text[] gold_Text;
    public Text[] lv_text;
    public Text[] weili;
    public Image[] sprite_gold;
    /// <summary>
    /// Filled by InitSkillDate with the role's three skill ids; OnSkillUp reads it after
    /// refreshing.
    /// </summary>
    private int[] skillID = new int[3];

    public void OnBeibao()
    {
        InitSkillDate();
        ButtonSetActive(false);
        // SetUpdate(true) runs the tween on unscaled time, so the panel still moves while
        // Time.timeScale is 0.
        Tweener tweener = image.rectTransform.DOLocalMove(Vector3.zero, 0.5f);
        tweener.SetEase(Ease.Linear);
        tweener.SetUpdate(true);
        tweener.onComplete = delegate ()
        {
            Debug.Log("打开背包移动完毕事件");
        };
    }
    public void CloseBeibao()
    {
        // The panel slides 650 down from where it stands in its parent.
        Tweener tweener = image.transform.DOLocalMoveY(image.transform.localPosition.y - 650f, 0.5f);
        tweener.SetEase(Ease.Linear);
        tweener.SetUpdate(true);
        tweener.onComplete = delegate ()
        {
            Debug.Log("关闭背包移动完毕事件");
            // The buttons return only after the slide has finished.
            ButtonSetActive(true);
        };
    }
    public void InitSkillDate()
    {
        Player player = Player.GetInstance();

        // Role ids start at 1001, so role 1001 uses Roledata[0] and button[0].
        int roleIndex = player.player_roleID - 1001;
        this.skillID[0] = player.Roledata[roleIndex].data.role_skillID_1;
        this.skillID[1] = player.Roledata[roleIndex].data.role_skillID_2;
        this.skillID[2] = player.Roledata[roleIndex].data.role_skillID_3;

        for (int i = 0; i < 3; i++)
        {
            name[i].text = GetName(this.skillID[i]);
            jieshao[i].text = GetJieshao(this.skillID[i]);
            string imgurl = "Image/" + GetSpriteName(this.skillID[i]);
            Sprite[i].overrideSprite = Resources.Load(imgurl.Trim(), typeof(Sprite)) as Sprite;
        }
        // The shown cost is the current level × the skill's base gold: level 3 with base gold 200
        // shows 600; a skill id missing from the table costs 0.
        gold_Text[0].text = (player.Roledata[roleIndex].SkillLV_1 * GetGold(this.skillID[0])).ToString();
        gold_Text[1].text = (player.Roledata[roleIndex].SkillLV_2 * GetGold(this.skillID[1])).ToString();
        gold_Text[2].text = (player.Roledata[roleIndex].SkillLV_3 * GetGold(this.skillID[2])).ToString();

        // Appended to the name set in the loop above, so the loop must run first.
        name[0].text += " 等级:" + player.Roledata[roleIndex].SkillLV_1.ToString();
        name[1].text += " 等级:" + player.Roledata[roleIndex].SkillLV_2.ToString();
        name[2].text += " 等级:" + player.Roledata[roleIndex].SkillLV_3.ToString();
        // Power is role_Atk × the slot's coefficient, truncated by the int cast: 125 × 1.5 = 187.5
        // shows 187.
        weili[0].text = ((int)(player.Roledata[roleIndex].data.role_Atk * player.Roledata[roleIndex].data.role_SkillXishu_1)).ToString();
        weili[1].text = ((int)(player.Roledata[roleIndex].data.role_Atk * player.Roledata[roleIndex].data.role_SkillXishu_2)).ToString();
        weili[2].text = ((int)(player.Roledata[roleIndex].data.role_Atk * player.Roledata[roleIndex].data.role_SkillXishu_3)).ToString();

        int skillID = 0;
        int skillLv = 0;
        string spritename = string.Empty;
        skillID = player.Roledata[roleIndex].data.role_skillID_1;
        skillLv = player.Roledata[roleIndex].SkillLV_1;
        int gold = skillLv * GetGold(skillID);
        // Each of the three blocks picks the "shenjijian-2" sprite when the cost exceeds
        // player.gold and "shenjijian-" otherwise; gold equal to the cost counts as enough.
        if (gold > player.gold)
        {
            spritename = "Image/shenjijian-2";
            sprite_gold[0].overrideSprite = Resources.Load(spritename.Trim(), typeof(Sprite)) as Sprite;
        }
        else
        {
            spritename = "Image/shenjijian-";
            sprite_gold[0].overrideSprite = Resources.Load(spritename.Trim(), typeof(Sprite)) as Sprite;
        }
        skillID = player.Roledata[roleIndex].data.role_skillID_2;
        skillLv = player.Roledata[roleIndex].SkillLV_2;
        gold = skillLv * GetGold(skillID);

        if (gold > player.gold)
        {
            spritename = "Image/shenjijian-2";
            sprite_gold[1].overrideSprite = Resources.Load(spritename.Trim(), typeof(Sprite)) as Sprite;
        }
        else
        {
            spritename = "Image/shenjijian-";
            sprite_gold[1].overrideSprite = Resources.Load(spritename.Trim(), typeof(Sprite)) as Sprite;
        }
        skillID = player.Roledata[roleIndex].data.role_skillID_3;
        skillLv = player.Roledata[roleIndex].SkillLV_3;
        gold = skillLv * GetGold(skillID);

        if (gold > player.gold)
        {
            spritename = "Image/shenjijian-2";
            sprite_gold[2].overrideSprite = Resources.Load(spritename.Trim(), typeof(Sprite)) as Sprite;
        }
        else
        {
            spritename = "Image/shenjijian-";
            sprite_gold[2].overrideSprite = Resources.Load(spritename.Trim(), typeof(Sprite)) as Sprite;
        }


    }
    /// <summary>
    /// 技能升级按钮 : index 为技能栏 0-2. 金币够就扣掉显示的升级费用 (等级 × 技能金币) 并升一级, 不够或已到表中最高等级就什么都不变
    /// </summary>
    public void OnSkillUp(int index)
    {
        // Refreshes skillID and the labels first so the slot ids belong to the current role.
        InitSkillDate();
        Player player = Player.GetInstance();
        int roleIndex = player.player_roleID - 1001;
        int[] skillLv = { player.Roledata[roleIndex].SkillLV_1, player.Roledata[roleIndex].SkillLV_2, player.Roledata[roleIndex].SkillLV_3 };
        // The max-level check comes first, so UseGold is called only when a level can still be
        // gained; a skill id not in the table has max level 0 and is never raised.
        if (skillLv[index] < GetMaxLV(this.skillID[index]) && player.UseGold(skillLv[index] * GetGold(this.skillID[index])))
        {
            // SetSkillLv takes 1-based slots, hence index + 1.
            player.SetSkillLv(roleIndex, index + 1, this.skillID[index]);
            InitSkillDate();
            // Requires a scene object named "InitDate" carrying InfoGameDate to refresh the gold
            // display.
            GameObject.Find("InitDate").GetComponent<InfoGameDate>().UpUIGold();
        }
    }
    private int GetGold(int id)
    {
        int gold = 0;
        Player player = Player.GetInstance();
        // Only the first 15 entries are scanned, so skilldate must hold at least 15 and a skill
        // stored beyond them is never found.
        for (int i = 0; i < 15; i++)
        {
            if (player.skilldate[i].ID == id)
            {
                gold = player.skilldate[i].Skillgold;
                return gold;
            }
        }
        return gold;
    }
    private int GetMaxLV(int id)
    {
        Player player = Player.GetInstance();
        for (int i = 0; i < 15; i++)
        {
            if (player.skilldate[i].ID == id)
            {
                return player.skilldate[i].MaxLV;
            }
        }
        return 0;
    }
    private string GetName(int id)
    {
        string name = string.Empty;
        Player player = Player.GetInstance();
        for (int i = 0; i < 15; i++)
        {
            if (player.skilldate[i].ID == id)
            {
                name = player.skilldate[i].SkillName;
                return name;
            }
        }
        return name;
    }
    private string GetJieshao(int id)
    {
        string name = string.Empty;
        Player player = Player.GetInstance();
        for (int i = 0; i < 15; i++)
        {
            if (player.skilldate[i].ID == id)
            {
                name = player.skilldate[i].SkillJieshao;
                return name;
            }
        }
        return name;
    }
    private string GetSpriteName(int id)
    {
        string name = string.Empty;
        Player player = Player.GetInstance();
        for (int i = 0; i < 15; i++)
        {
            if (player.skilldate[i].ID == id)
            {
                name = player.skilldate[i].SkillSpriteName;
                return name;
            }
        }
        return name;
    }
    private void ButtonSetActive(bool or)
    {
        Player player = Player.GetInstance();
        int roleIndex = player.player_roleID - 1001;

        // Only the current role's button is toggled; Skill4Button is optional and skipped when
        // unassigned.
        button[roleIndex].SetActive(or);
        _object.SetActive(or);
        if (Skill4Button != null)
        {
            Skill4Button.SetActive(or);
        }
    }
}
