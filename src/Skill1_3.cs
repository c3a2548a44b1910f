/*
 * Runs a multi-hit dash skill. OnHuanying checks the usual gates and then InfoDate, which collects
 * living AOI entities closer than 12 units; with none found, the cast is refused before any state
 * changes. Initlist pads the target lists to five entries. Moveplayer then dashes the hero to one
 * stored position every 0.2 s and damages the matching object. After the fifth hit it restores AI,
 * effects, scale and the shared Player.skillRole flag, while DateTime runs the cooldown display
 * alongside.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///  技能1_3处理类
///  @version 1.0.0
///  @date 2018/4/6
public class Skill1_3 : Skill
{
    /// <summary>
    /// 设置值
    /// </summary>
    public float time;//时间
    public Image mimage;//图片
    public Text mtext;//文字
    public GameObject _mtext;
    private float Timenum;//计时
    /// <summary>
    /// Hits done in this cast; Moveplayer ends the skill once it reaches 5.
    /// </summary>
    private int skillMoveNumber;//移动次数
    /// <summary>
    /// Index into both target lists for the next dash; reset to 0 by OnHuanying.
    /// </summary>
    private int num;
    public GameObject _object;//角色模型
    private Vector3 moveobejct;

    /// <summary>
    /// movelist holds target positions taken at cast time and movelist2 the matching objects, kept
    /// at the same indexes.
    /// </summary>
    private ArrayList movelist = new ArrayList();
    private ArrayList movelist2 = new ArrayList();
    private bool isstarttime = true;//开始计时
    public void OnHuanying()
    {
        if (isstarttime == false)
        {
            return;
        }

        if (Getrestore() == false)
        {
            return;
        }
        if (Player.GetInstance().skillRole == false)
        {
            return;
        }
        // Runs before any state change, so a refused cast starts no cooldown and leaves the shared
        // flag untouched.
        if (InfoDate() == false)
        {
            return;
        }
        RoleScale roleScale = GetPlayerObject().GetComponent<RoleScale>();
        roleScale.SetScale(false);

        StartSkillAnimation("Standby");
        skillMoveNumber = 0;
        Player.GetInstance().skillRole = false;//发动技能后就不能出现或者伤害了
        CloseTx();
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;


        StopAiBehavior();

     
        num = 0;
        Initlist();
        Moveplayer();
        Invoke("DateTime", 0.1f);

    }
    /// <summary>
    /// 满足误伤害
    /// </summary>
 
    void Initlist()
    {
        // Pads both lists to at least five entries so Moveplayer's five reads stay in range;
        // InfoDate returns true only with at least one entry, so Count 0 never reaches here. Lists
        // of five or more are left as they are, and only the first five entries are used.
        if (movelist.Count < 5)
        {
            if (movelist.Count == 1)
            {
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);
                // One target gets five dashes at z offsets 0, -3, +3, -3 and 0 from its position,
                // all hitting the same object.
                Vector3 x = (Vector3)movelist[0];
                x.z -= 3f;
                movelist.Add(x);
                x.z += 6;
                movelist.Add(x);
                x.z -= 6;
                movelist.Add(x);
                x.z += 3;
                movelist.Add(x);
            }
            else if (movelist.Count == 2)
            {
                // Two targets become A, B, A, B, A; three become A, B, C, A, B; four become A, B,
                // C, D, A.
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[1] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);
                movelist.Add((Vector3)movelist[0]);
                movelist.Add((Vector3)movelist[1]);
                movelist.Add((Vector3)movelist[0]);
            }
            else if (movelist.Count == 3)
            {
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[1] as GameObject);
                movelist.Add((Vector3)movelist[0]);
                movelist.Add((Vector3)movelist[1]);
            }
            else if (movelist.Count == 4)
            {
                movelist2.Add(movelist2[0] as GameObject);
                movelist.Add((Vector3)movelist[0]);
            }
        }
    }
    void ListADD(Vector3 position)
    {
        movelist.Add(position);
    }
    //  √游戏中对技能 3-1 的需求是 打到的
    void Listadd2(GameObject _object)
    {
        movelist2.Add(_object);
    }
    bool InfoDate() {
        ArrayList list=GetMostList();
        if (list == null) {
            return false;
        }
        // Both lists are emptied first, so entries from the previous cast never carry over.
        movelist.RemoveRange(0, movelist.Count);
        movelist2.RemoveRange(0, movelist2.Count);
        bool found = false;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject _gameobject = list[i] as GameObject;
            if (_gameobject != null)
            {

                BattleEntity entity = _gameobject.GetComponent<BattleEntity>();

                float distance = Vector3.Distance(GetPlayerObject().transform.position, _gameobject.transform.position);
                // Needs a distance strictly under 12 and life above 0; position and object are
                // added together to keep the two lists aligned.
                if (distance < 12 && entity.life > 0)
                {
                    ListADD(_gameobject.transform.position);
                    Listadd2(_gameobject);
                    found = true;
                }

            }
        }
        return found;
    }

    /// <summary>
    /// 设置技能的伤害
    /// </summary>
    private void SetPower()
    {
        Player role_Player = Player.GetInstance();
        // player_roleID 1001 selects Roledata[0]; the third coefficient scales attack for this
        // skill.
        int index = role_Player.player_roleID - 1001;
        int role_at = (int)(role_Player.Roledata[index].data.role_Atk * role_Player.Roledata[index].data.role_SkillXishu_3);

        MinPower = (int)(role_at * 1.1f);
        MaxPower = (int)(role_at * 0.9f);
    }
    /// <summary>
    /// 移动玩家
    /// </summary>
    void Moveplayer()
    {
        // Reached on the sixth call, 0.2 s after the fifth hit; RestoreAiBehavior also sets the
        // base restore flag again.
        if (skillMoveNumber >= 5)
        {
            _object.transform.DOMoveY(13.1f,0.3f);
            texiao.SetSkill3(false);
            RestoreAiBehavior();

            skillMoveNumber = 0;
            Player.GetInstance().skillRole = true;

            RoleScale roleScale = GetPlayerObject().GetComponent<RoleScale>();
            roleScale.SetScale(true);
            return;
        }
        music.SetMusic1(4);
        // The position was captured in InfoDate or Initlist, so the dash goes where the target
        // stood at cast time, while SkillAlone hits the object wherever it is now.
        Vector3 temp =(Vector3) movelist[num];
        GameObject gameobject = movelist2[num] as GameObject;
       
        num++;
        skillMoveNumber++;
        SetPower();

        GetPlayerObject().transform.DOMove(temp, 0.1f);
        harm.SkillAlone(gameobject, MinPower, MaxPower);
        texiao.SetSkill3(true);
        Invoke("Moveplayer", 0.2f);
    }

    /// <summary>
    /// 停顿
    /// </summary>
    void TingDun()
    {

    }
    /// <summary>
    /// 计时
    /// </summary>
    private void DateTime()
    {
        // A time of 0.1 or less skips straight to the reset branch, so the fill division never
        // runs with time 0.
        if (Timenum > 0.1f)
        {
            mtext.text = Timenum.ToString("F1");
            Timenum -= 0.1f;
            mimage.fillAmount = (Timenum / time);
            Invoke("DateTime", 0.1f);
        }
        else
        {

            mtext.text = "0.0";
            isstarttime = true;
            Timenum = 0;
            mimage.fillAmount = 0;
            _mtext.SetActive(false);

        }
    }
}
