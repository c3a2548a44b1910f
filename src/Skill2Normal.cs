/*
 * Runs the second area skill with the same gates and timers as the first. Once isstarttime,
 * Getrestore and skillRole all allow it, it locks skillRole and pauses AI. It pulls enemies within
 * 10 units toward the Gettest1 point over 2 s. It then schedules Sethure damage, Restore after
 * SkillTime and the DateTime countdown.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class Skill2Normal : Skill {

    /// <summary>
    /// 定义冷却的技能CD时间,与技能冷却的时间必须保持一致
    /// </summary>
    public float time;
    public Image mimage;
    public Text mtext;
    public GameObject _mtext;
    float Timenum;
    int number = 0;
    /// <summary>
    /// Cooldown gate: false from the cast until the DateTime countdown ends.
    /// </summary>
    bool isstarttime = true;
    public ShakeCamera shakecamera;
    public  void StartSkill() {
        if (!isstarttime)
            return;
        if (!Getrestore()) {
            return;
        }
        if (Player.GetInstance().skillRole) {
            BattleManager.GetInstance().ISSkillAttack = true;
            CloseTx();
            _mtext.SetActive(true);
            Timenum = time;
            isstarttime = false;
            mtext.text = time.ToString();
            mimage.fillAmount = 1;
            texiao.SetSkill2(true);
          
            // Restore is the only place that sets this back to true.
            Player.GetInstance().skillRole = false;
            StartSkillAnimation(this.name);
            StopAiBehavior();

            // Sethure fires first after huerTime and then repeats until hureNum hits have landed.
            // Restore ends the lock after SkillTime, however many hits remain.
            Invoke("Sethure", huerTime);
         
            Invoke("Restore", SkillTime);
            Invoke("DateTime", 0.1f);
            MusicPlay();
            #region 伤害

            ArrayList arrayList = aoi.GetAOIList();
            // One rescan is forced when the AOI list is empty, and null entries are skipped in the
            // loop below.
            if (arrayList.Count == 0) {
                aoi.Scanning();
                arrayList = aoi.GetAOIList();
            }
            GameObject _player = GetPlayerObject();
            for (int i = 0; i < arrayList.Count; i++) {
                GameObject _object = arrayList[i] as GameObject;
                if (_object != null && Vector3.Distance(_player.transform.position, _object.transform.position) < 10) {
                    _object.transform.DOMove(testPosition.Gettest1().transform.position, 2f);

                }
            }
            // Shakes the camera through shakecamera half a second into the skill.
            Invoke("CameraShake",0.5f);
            #endregion

        }
    }
  void CameraShake() {
        shakecamera.shake();
    }

    void Restore() {
        RestoreAiBehavior();
        texiao.SetSkill2(false);
        Player.GetInstance().skillRole =true;
    }

    /// <summary>
    /// Uses skill coefficient 2; MinPower is 1.1× and MaxPower 0.9× the scaled attack.
    /// </summary>
    void SetPower() {
        Player p = Player.GetInstance();
        int roleIndex = p.player_roleID - 1001;
        int atk = (int)(p.Roledata[roleIndex].data.role_Atk * p.Roledata[roleIndex].data.role_SkillXishu_2);
        MinPower = (int)(atk * 1.1f);
        MaxPower = (int)(atk * 0.9f);
    }
    /// <summary>
    /// number counts hits across calls. For example, hureNum 4 gives hits at 1, 2, 3 and 4 times
    /// huerTime, and the fourth hit resets number to 0 without rescheduling.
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
    /// Counts Timenum down by 0.1 every 0.1 s. Time 3 gives about 30 ticks, with fillAmount going
    /// 1, 0.97, 0.93 and so on. At 0.1 or less it zeroes the display and sets isstarttime.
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
    /// Picks the second-skill clip for role IDs 1001 to 1005; other IDs play nothing.
    /// </summary>
    void MusicPlay() {
        switch (Player.GetInstance().player_roleID) {
            case 1001:
                AudioMange.GetInstance.UIAudioSource2Play("skill1_2",false);
                break;
            case 1002:
                AudioMange.GetInstance.UIAudioSource2Play("skill2_2",false);
                break;
            case 1003:
                AudioMange.GetInstance.UIAudioSource2Play("skill3_2",false);
                break;
            case 1004:
                AudioMange.GetInstance.UIAudioSource2Play("skill4_2",false);
                break;
            case 1005:
                AudioMange.GetInstance.UIAudioSource2Play("skill5_2",false);
                break;
        }
    }
}
