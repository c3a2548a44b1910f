/*
 * Runs a five-step dash skill. OnHuanying checks the cooldown, Getrestore and skillRole gates.
 * InfoDate then stores the living enemies within 12 units in two parallel lists, and Initlist pads
 * those lists to five entries. Moveplayer chains itself every 0.2 s, dashing the player to each
 * stored position and hitting that enemy. After the fifth step it restores AI, scaling and
 * skillRole, while DateTime drains the cooldown display on its own timer.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class Skill3Normal : Skill {

    /// <summary>
    /// 定义冷却的技能CD时间,与技能冷却的时间必须保持一致
    /// </summary>
    public float time;

    public Image mimage;

    public Text mtext;

    public GameObject _mtext;

    float Timenum;

    int skillMoveNumber = 0;//技能瞬移次数

    int num = 0;

    public GameObject _object;

    /// <summary>
    /// Holds boxed Vector3 target positions. Index i pairs with the GameObject at index i in
    /// movelist2.
    /// </summary>
    ArrayList movelist = new ArrayList();

    ArrayList movelist2 = new ArrayList();

    Vector3 moveobejct;

    bool isstarttime = true;

    /// <summary>
    /// Flipped on each MusicPlay call to switch between two audio sources.
    /// </summary>
    bool ISUI2;
    public void OnHuanying() {
        if (!isstarttime)
            return;
        if (!Getrestore()) {
            return;
        }
        if (!Player.GetInstance().skillRole) {
            return;
        }
        // Fails, leaving the skill unused, when GetMostList returns null or no living enemy is
        // within 12 units.
        if (!InfoDate()) {
            return;
        }
        BattleManager.GetInstance().ISSkillAttack = true;
        RoleScale roleScale = GetPlayerObject().GetComponent<RoleScale>();
        // Scaling stays off for the dash and is turned back on only when Moveplayer finishes its
        // fifth step.
        roleScale.SetScale(false);//停止缩放
        StartSkillAnimation("Standby");
        skillMoveNumber = 0;
        Player.GetInstance().skillRole = false;
        CloseTx();
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
        StopAiBehavior();
        // num indexes the padded lists and skillMoveNumber counts steps. Both start at 0, so each
        // cast reads entries 0 to 4.
        num = 0;
        Initlist();//初始化移动数量
        MusicPlay();
        Moveplayer();
        Invoke("DateTime", 0.1f);
    }

    //初始化不足的数组
    void Initlist() {

        // Pads both lists to five entries by repeating earlier targets. With one target, the
        // positions become the original, z−3, z+3, z−3 and the original again, all against the
        // same enemy. With five or more entries nothing is added, and only the first five are
        // used.
        if (movelist.Count < 5) {
            if (movelist.Count == 1) {
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);

                Vector3 v3 = (Vector3)movelist[0];
                v3.z -= 3;
                movelist.Add(v3);
                v3.z += 6;
                movelist.Add(v3);
                v3.z -= 6;
                movelist.Add(v3);
                v3.z += 3;
                movelist.Add(v3);
            } else if (movelist.Count == 2) {
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[1] as GameObject);
                movelist2.Add(movelist2[0] as GameObject);

                movelist.Add((Vector3)movelist[0]);
                movelist.Add((Vector3)movelist[1]);
                movelist.Add((Vector3)movelist[0]);
            } else if (movelist.Count == 3) {
                movelist2.Add(movelist2[0] as GameObject);
                movelist2.Add(movelist2[1] as GameObject);

                movelist.Add((Vector3)movelist[0]);
                movelist.Add((Vector3)movelist[1]);
            } else if (movelist.Count == 4) {
                movelist2.Add(movelist2[0] as GameObject);
                movelist.Add((Vector3)movelist[0]);
            }
        }
    }

    void ListADD(Vector3 position) {
        movelist.Add(position);
    }

    void Listadd2(GameObject _object) {
        movelist2.Add(_object);
    }

    bool InfoDate() {
        ArrayList mostList = GetMostList();
        if (mostList == null) {
            return false;
        }
        // Both lists are emptied before refilling, so targets from the previous cast never carry
        // over.
        movelist.RemoveRange(0, movelist.Count);
        movelist2.RemoveRange(0, movelist2.Count);
        bool found = false;
        for (int i = 0; i < mostList.Count; i++) {
            GameObject obj = mostList[i] as GameObject;
            if (obj != null) {
                BattleEntity entity = obj.GetComponent<BattleEntity>();
                // Positions are copied here, so the dash goes where enemies stood at cast time
                // even if they move later.
                if (Vector3.Distance(GetPlayerObject().transform.position, obj.transform.position) < 12&&entity.life>0) {
                    ListADD(obj.transform.position);
                    Listadd2(obj);
                    found = true;
                }
            }
        }
        return found;

    }

    /// <summary>
    /// Attack is scaled by skill coefficient 3; for example, atk 100 with coefficient 1.5 gives
    /// 150, then MinPower 165 and MaxPower 135.
    /// </summary>
    void SetPower() {
        Player p = Player.GetInstance();
        int roleIndex = p.player_roleID - 1001;
        int atk = (int)(p.Roledata[roleIndex].data.role_Atk * p.Roledata[roleIndex].data.role_SkillXishu_3);
        MinPower = (int)(atk * 1.1f);
        MaxPower = (int)(atk * 0.9f);
    }
    void Moveplayer() {
        // The sixth call ends the skill: _object is lifted to y 13.1, the effect is hidden, and
        // AI, skillRole and scaling are restored.
        if (skillMoveNumber >= 5) {
            _object.transform.DOMoveY(13.1f, 0.3f);
            texiao.SetSkill3(false);
            RestoreAiBehavior();
            skillMoveNumber = 0;
            Player.GetInstance().skillRole = true;
            RoleScale roleScale = GetPlayerObject().GetComponent<RoleScale>();
            roleScale.SetScale(true);
            return;
        }
        Vector3 movePos = (Vector3)movelist[num];
        GameObject obj = movelist2[num] as GameObject;
        num++;
        skillMoveNumber++;
        SetPower();
        // The player reaches each target in 0.1 s, half of the 0.2 s gap before the next step.
        GetPlayerObject().transform.DOMove(movePos, 0.1f);
        // Power is recomputed every step, so each of the five hits uses the current role stats.
        harm.SkillAlone(obj, MinPower, MaxPower);
        texiao.SetSkill3(true);
        Invoke("Moveplayer", 0.2f);
        MusicPlay();

    }

    void TingDun() {

    }


    /// <summary>
    /// Runs apart from the dash: it drains the cooldown display in 0.1 s steps and reopens
    /// isstarttime when Timenum reaches 0.1 or less.
    /// </summary>
    void DateTime() {
        if (Timenum > 0.1f) {
            mtext.text = Timenum.ToString("F1");
            Timenum -= 0.1f;
            mimage.fillAmount = Timenum / time;
            Invoke("DateTime", 0.1f);
        } else {
            mtext.text = "0.0";
            isstarttime = true;
            Timenum = 0;
            mimage.fillAmount = 0;
            _mtext.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Calls alternate between UIAudioSource2Play and UIAudioSource3Play, so each step's clip goes
    /// to the other source from the previous one. Role IDs outside 1001 to 1005 play nothing.
    /// </summary>
    void MusicPlay() {
        ISUI2 = !ISUI2;
        switch (Player.GetInstance().player_roleID) {
            case 1001:
                if (ISUI2)
                    AudioMange.GetInstance.UIAudioSource2Play("skill1_3",false);
                else
                    AudioMange.GetInstance.UIAudioSource3Play("skill1_3", false);
                break;
            case 1002:
                if (ISUI2)
                    AudioMange.GetInstance.UIAudioSource2Play("skill2_3",false);
                else
                    AudioMange.GetInstance.UIAudioSource3Play("skill2_3",false);
                break;
            case 1003:
                if (ISUI2)
                    AudioMange.GetInstance.UIAudioSource2Play("skill3_3",false);
                else
                    AudioMange.GetInstance.UIAudioSource3Play("skill3_3",false);
                break;
            case 1004:
                if (ISUI2)
                    AudioMange.GetInstance.UIAudioSource2Play("skill4_3",false);
                else
                    AudioMange.GetInstance.UIAudioSource3Play("skill4_3",false);
                break;
            case 1005:
                if (ISUI2)
                    AudioMange.GetInstance.UIAudioSource2Play("skill5_3",false);
                else
                    AudioMange.GetInstance.UIAudioSource3Play("skill5_3",false);
                break;
        }
    }
}
