/*
 * Runs a skill that strikes every living enemy visible in the camera in up to five waves.
 * StartSkill fills Monsters through CanStartSkill. SkilleffectRecover then runs at once and again
 * at 0.5, 1.0, 1.5 and 2.0 s. Each time it attaches a Skill4Prefab instance to every living target
 * and schedules Sethure 0.2 s later to deal damage. Restore empties Monsters after SkillTime, and
 * DateTime drains the cooldown display.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
public class Skill4Normal : Skill {

    /// <summary>
    /// 定义冷却的技能CD时间,与技能冷却的时间必须保持一致
    /// </summary>
    public float time;
    public Image mimage;
    public Text mtext;
    public GameObject _mtext;
    float Timenum;
    bool isstarttime = true;
    bool ISJieSu;
    public GameObject Skill4Prefab;
    /// <summary>
    /// Targets of the current cast. Cleared at the start of StartSkill because CanStartSkill only
    /// appends, and cleared again by Restore.
    /// </summary>
    List<Soldier> Monsters = new List<Soldier>();


    public  void StartSkill() {
        if (!isstarttime)
            return;
        if (!Getrestore()) {
            return;
        }
        if (!Player.GetInstance().skillRole) {
            return;
        }
        Monsters.Clear();
        if (!CanStartSkill()) {
            return;
        }
        BattleManager.GetInstance().ISSkillAttack = true;
        MusicPlay();
        CloseTx();
        _mtext.SetActive(true);

        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
     
        Invoke("Restore", SkillTime);
        Invoke("DateTime", 0.1f);
        
        // A wave that runs after Restore finds Monsters empty and attaches nothing.
        SkilleffectRecover();

        Invoke("SkilleffectRecover",  0.5f);
        Invoke("SkilleffectRecover",  1.0f);
        Invoke("SkilleffectRecover", 1.5f);
        Invoke("SkilleffectRecover", 2.0f);
        
    }

    void SkilleffectRecover() {
        for (int i = 0; i < Monsters.Count; i++) {
            if (Monsters[i] != null&& Monsters[i].life > 0) {
                GameObject _object = GameObject.Instantiate(Skill4Prefab) as GameObject;
                // Parenting makes the effect follow the monster, placed 1.44 units below its
                // origin.
                _object.transform.parent = Monsters[i].transform;
                _object.transform.localScale = Vector3.one;
                _object.transform.localPosition = new Vector3(0, -1.44f, 0);
                _object.SetActive(true);
                ISJieSu = false;
            }
        }
        // ISJieSu is only ever set to false, so each wave schedules a damage pass 0.2 s after it.
        if (!ISJieSu)
        {
            Invoke("Sethure", 0.2f);
        }
    }

    /// <summary>
    /// Collects soldiers that are alive and flagged ISInCamera from the player's AOI list,
    /// rescanning once if the list is empty, and reports whether any were found.
    /// </summary>
    bool CanStartSkill() {
        ArrayList arrayList = aoi.GetAOIList();
        if (arrayList.Count == 0) {
            aoi.Scanning();
            arrayList = aoi.GetAOIList();
        }
        GameObject _player = GetPlayerObject();
        for (int i = 0; i < arrayList.Count; i++) {
            GameObject _object = arrayList[i] as GameObject;
            if (_object == null) continue;
            Soldier soldier = _object.GetComponent<Soldier>();
            if (soldier.ISInCamera && soldier.life > 0) {
                Monsters.Add(_object.GetComponent<Soldier>());
            }
        }
        if (Monsters.Count > 0) {
            return true;
        }
        return false;
    }

    void MonstersClear() {
        Monsters.Clear();
    }

    void Restore() {
        MonstersClear();
    }

    void SetPower() {
        Player p = Player.GetInstance();
        int roleIndex = p.player_roleID - 1001;
        // Attack is scaled by a fixed 2 instead of a role coefficient. For example, atk 100
        // becomes 200, giving MinPower 220 and MaxPower 180.
        int atk = (int)(p.Roledata[roleIndex].data.role_Atk * 2f);
        MinPower = (int)(atk * 1.1f);
        MaxPower = (int)(atk * 0.9f);
    }
    void Sethure() {
        Player p = Player.GetInstance();
        for (int i = 0; i < Monsters.Count; i++) {
            if (Monsters[i] != null && Monsters[i].life > 0) {
                SetPower();
                // buff_ZhengGong adds its fraction to each bound; for example, 0.1 turns 220 and
                // 180 into 242 and 198.
                if(p.buff_ZhengGong != 0) {
                    float buffzg = p.buff_ZhengGong * MinPower;
                    MinPower += (int)buffzg;
                    float buffzg1 = p.buff_ZhengGong * MaxPower;
                    MaxPower += (int)buffzg1;
                }
                int hurt = Random.Range(MinPower, MaxPower);
                int roleIndex = p.player_roleID - 1001;
                // Crit chance is the level-table rate times the role's rate, taken as a
                // percentage. For example, 0.25 gives baojilv 25, and a roll from 0 to 100 below
                // 25 is a crit: 25 of 101 outcomes.
                float basejilv = p.wlwdata[p.player_lv - 1].role_BaoJi * p.Roledata[roleIndex].data.role_BaoJi;
                int baojilv = (int)(basejilv * 100);
                int ischufa = Random.Range(0, 101);
                float mixDamage = hurt * 0.1f;
                // Spreads damage by ±10% around hurt. For example, hurt 200 draws from
                // Random.Range(180, 220), whose upper bound is exclusive for ints.
                int hurt1 = Random.Range((int)(hurt - mixDamage), (int)(hurt + mixDamage));
                int bj = 1;
                if(ischufa < baojilv) {
                    bj = 2;
                }
                hurt1 *= bj;
                if(p.buff_ZhengShang != 0) {
                    float buff = p.buff_ZhengShang * hurt1;
                    hurt1 += (int)buff;
                }
                Monsters[i].life -= hurt1;
                // deadType is cleared before SetRemObject, so a monster hit again after dying is
                // not removed twice.
                if (Monsters[i].life <= 0 && Monsters[i].deadType) {
                    Monsters[i].deadType = false;
                    Monsters[i].GetComponent<SoldierAI_Dead>().SetRemObject();
                }
                HpSoldier hp = Monsters[i].GetComponent<HpSoldier>();
                hp.SetShow(true);
                hp.SetHpScale();
                // Crits show through SetSkillBaoji and other hits through SetSkillHarm, both with
                // the final damage after the crit and buff_ZhengShang.
                if(ischufa < baojilv) {
                    hp.SetSkillBaoji(hurt1);
                } else {
                    hp.SetSkillHarm(hurt1);
                }
            }
        }
    }

    /// <summary>
    /// Drains the cooldown display in 0.1 s steps and reopens isstarttime once Timenum is 0.1 or
    /// less, apart from the damage waves.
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
    void MusicPlay() {
        AudioMange.GetInstance.UIAudioSource2Play("Skill4",false);
    }
}
