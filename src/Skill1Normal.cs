/*
 * Runs an area skill with its own cooldown display. StartSkill needs the isstarttime cooldown
 * flag, Getrestore and the player's skillRole. It then locks skillRole, pauses AI and pulls nearby
 * enemies toward a point. It also schedules three chains: Sethure for repeated area damage,
 * Restore to unlock the player after SkillTime, and DateTime to drain the cooldown UI.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class Skill1Normal : Skill {

    /// <summary>
    /// 定义冷却的技能CD时间,与技能冷却的时间必须保持一致
    /// </summary>
    public float time;
    public Image mimage;
    public Text mtext;
    public GameObject _mtext;
    int number = 0;
    float Timenum;
    /// <summary>
    /// Cleared at cast and set again only when DateTime finishes, so it blocks reuse for the length
    /// of time.
    /// </summary>
    bool isstarttime = true;
    public  void StartSkill() {
        if (!isstarttime)
            return;
        if (!Getrestore()) {
            return;
        }
        if (Player.GetInstance().skillRole) {
            BattleManager.GetInstance().ISSkillAttack = true;
            MusicPlay();
            CloseTx();
            _mtext.SetActive(true);
            Timenum = time;
            isstarttime = false;
            mtext.text = time.ToString();
            mimage.fillAmount = 1;
            texiao.SetSkill1(true);
          
            // Only Restore sets this back, so StartSkill stays blocked here and in other skills
            // that check skillRole until SkillTime passes.
            Player.GetInstance().skillRole = false;
            StartSkillAnimation(this.name);
            StopAiBehavior();

            Invoke("Sethure", huerTime);
           
            Invoke("Restore", SkillTime);
            Invoke("DateTime", 0.1f);
            #region 伤害

            // An empty AOI list gets one rescan. If it is still empty nobody is pulled, but the
            // damage already scheduled still runs.
            ArrayList arrayList = aoi.GetAOIList();
            if (arrayList.Count == 0) {
                aoi.Scanning();
                arrayList = aoi.GetAOIList();
            }
            GameObject _player = GetPlayerObject();
            for (int i = 0; i < arrayList.Count; i++) {
                GameObject _object = arrayList[i] as GameObject ;
                // A null entry is skipped, as in Skill5_3.
                if (_object != null && Vector3.Distance(_player.transform.position, _object.transform.position) < 10) {
                        // Each enemy within 10 units of the player is tweened over 2 s toward the
                        // Gettest1 point.
                        _object.transform.DOMove(testPosition.Gettest1().transform.position, 2f); 
             
                }
            }
           
            #endregion

        }
    }
  

    void Restore() {
        RestoreAiBehavior();
        texiao.SetSkill1(false);

        Player.GetInstance().skillRole =true;

    }

    /// <summary>
    /// Uses skill coefficient 1. With atk 200: MinPower 220, MaxPower 180.
    /// </summary>
    void SetPower() {
        Player p = Player.GetInstance();
        int roleIndex = p.player_roleID - 1001;
        int atk = (int)(p.Roledata[roleIndex].data.role_Atk * p.Roledata[roleIndex].data.role_SkillXishu_1);
        MinPower = (int)(atk * 1.1f);
        MaxPower = (int)(atk * 0.9f);
    }
    /// <summary>
    /// Each call deals one Skillround hit and reschedules itself huerTime later until number
    /// reaches hureNum, so a cast lands hureNum hits. For example, hureNum 3 gives hits at 1, 2 and
    /// 3 times huerTime, and the third hit resets number.
    /// </summary>
    void Sethure() {
        number++;
        if (number >= hureNum) {
            SetPower();
            harm.Skillround(testPosition.Gettest().transform.position, MinPower, MaxPower);
            number = 0;return;
        }
        
            SetPower();
            harm.Skillround(testPosition.Gettest().transform.position, MinPower, MaxPower);
            Invoke("Sethure", huerTime);
    }
    /// <summary>
    /// Ticks every 0.1 s. With time 5 the text reads 5.0, 4.9 and so on while fillAmount falls from
    /// 1. Once Timenum is 0.1 or less, the display clears and isstarttime reopens.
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
    /// Role IDs 1001 to 1005 each play their own first-skill clip; any other ID plays nothing.
    /// </summary>
    void MusicPlay() {
        switch (Player.GetInstance().player_roleID) {
            case 1001:
                AudioMange.GetInstance.UIAudioSource2Play("skill1_1",false);
                break;
            case 1002:
                AudioMange.GetInstance.UIAudioSource2Play("skill2_1", false);
                break;
            case 1003:
                AudioMange.GetInstance.UIAudioSource2Play("skill3_1",false);
                break;
            case 1004:
                AudioMange.GetInstance.UIAudioSource2Play("skill4_1",false);
                break;
            case 1005:
                AudioMange.GetInstance.UIAudioSource2Play("skill5_1",false);
                break;
        }
    }
}
