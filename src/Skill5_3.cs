/*
 * Runs a slow-motion area skill. StartSkill passes the cooldown, Getrestore and skillRole gates,
 * sets timeScale to 0.7 and switches to the Skill_Canera camera. It then schedules repeated area
 * damage, one knockback, the camera and effect reset, Restore and the cooldown countdown.
 * _isRestore stays false from the cast until Restore.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class Skill5_3 : Skill {

    public float time;
    public Image mimage;
    public Text mtext;
    public GameObject _mtext;
    int number = 0;
    float Timenum;
    bool isstarttime = true;
    public ShakeCamera shake;
    public  void StartSkill() {
        if (!isstarttime)
            return;
        if (!Getrestore()) {
            return;
        }
        if (Player.GetInstance().skillRole) {
            music.SetMusic5(4);
            _isRestore = false;
            _mtext.SetActive(true);
            Timenum = time;
            isstarttime = false;
            mtext.text = time.ToString();
            mimage.fillAmount = 1;
            Player.GetInstance().skillRole = false;
            texiao.SetSkill3(true);
            StartSkillAnimation(this.name);
            StopAiBehavior();
       
            Invoke("Sethure",huerTime);
            // Knockback runs once, with the same delay as the first damage hit.
            Invoke("SetGuaiHouTui", huerTime);
            Invoke("Restore", SkillTime);
            Invoke("DateTime", 0.1f);
            Invoke("CloseTX", 3f);
            // Invoke delays count scaled time. At timeScale 0.7 this reset comes after about 1.43
            // real seconds, and the other delays here stretch the same way while the slowdown
            // lasts.
            Invoke("Camear", 1.0f);
            Time.timeScale = 0.7f;
            Skill_Canera camera = GetPlayerObject().GetComponent<Skill_Canera>();
            // Turns the skill camera on and Player_UI off; Camear reverses both.
            camera.CloseCamera(true);
            camera.CloseUI(false);
        }
    }
    void DouDong() {
        shake.shake();
    }
    void Camear() {
        Time.timeScale = 1f;
        Skill_Canera camera = GetPlayerObject().GetComponent<Skill_Canera>();
        camera.CloseCamera(false);
        camera.CloseUI(true);
    }
    void CloseTX() {
        texiao.SetSkill3(false);
    }

    void SetGuaiHouTui() {
        ArrayList arrayList = BattleManager.GetInstance().getPlayer();
        // Takes the first entry of getPlayer as the player. Each enemy within 5 units is pushed to
        // its own OnTestPosition point over 0.2 s.
        GameObject mplayer = arrayList[0] as GameObject;
        BattleEntityAOI aoi = mplayer.GetComponent<BattleEntityAOI>();
        ArrayList list = aoi.GetAOIList();
        if (list.Count == 0) {
            aoi.Scanning();
            list = aoi.GetAOIList();
        }
        for (int i = 0; i < list.Count; i++) {
            GameObject _object = list[i]as GameObject;
            // A null entry is skipped, so enemies after it in the list are still pushed.
            if (_object == null)
                continue;
            if (Vector3.Distance(mplayer.transform.position, _object.transform.position) < 5) {
                OnTestPosition p = _object.GetComponent<OnTestPosition>();
                _object.transform.DOMove(p.Gettest().transform.position, 0.2f).SetEase(DG.Tweening.Ease.OutSine);
            }
        }
    }
    void Restore() {
        RestoreAiBehavior();
        Player.GetInstance().skillRole = true;
        _isRestore = true;
    }

    /// <summary>
    /// roleIndex assumes role IDs start at 1001. MinPower comes out larger than MaxPower; e.g. atk
    /// 100 gives 110 and 90.
    /// </summary>
    void SetPower() {
        Player p = Player.GetInstance();
        int roleIndex = p.player_roleID - 1001;
        int atk = (int)(p.Roledata[roleIndex].data.role_Atk * p.Roledata[roleIndex].data.role_SkillXishu_3);
        MinPower = (int)(atk * 1.1f);
        MaxPower = (int)(atk * 0.9f);
    }
    /// <summary>
    /// Deals hureNum hits spaced huerTime apart, but shakes the camera only after the hits that are
    /// not last; for example, hureNum 3 gives two shakes.
    /// </summary>
    void Sethure() {
        number++;
        if (number >= hureNum) {
            SetPower();
            harm.Skillround(testPosition.Gettest().transform.position, MinPower, MaxPower);
            number = 0;
            return;
        }
        
            SetPower();
            harm.Skillround(testPosition.Gettest().transform.position, MinPower, MaxPower);
            Invoke("Sethure", huerTime);
            DouDong();
    }



    /// <summary>
    /// Same 0.1 s countdown: time 2 steps the text 2.0, 1.9 and so on, and reopens isstarttime once
    /// Timenum is 0.1 or less.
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
}
