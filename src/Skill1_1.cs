/*
 * Runs a dash-strike skill. StartSkill goes ahead only when its own cooldown has ended, the base
 * restore flag is set and the shared Player.skillRole flag is free. It then takes that flag,
 * pauses the AI and tweens the hero to the testPosition marker in slowed time while the skill
 * camera replaces the normal view. Name-based Invoke calls deal repeated area damage at the marker
 * and push close monsters back from huerTime on, and Restore frees everything after SkillTime.
 * DateTime counts the cooldown down on screen and reopens casting only at zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///  技能1_1处理类
///  @version 1.0.0
///  @date 2018/4/5
public class Skill1_1 : Skill
{

    /// <summary>
    /// 需要设置的值
    /// </summary>
    public float time;//时间
    public Image mimage;//图片
    public Text mtext;//文字
    public GameObject _mtext;
    /// <summary>
    /// Counts hits dealt in the current cast; Sethure resets it to 0 after the last one so the next
    /// cast starts over.
    /// </summary>
    private int number;//伤害发送次数控制
    private float Timenum;//操作时间
    public ShakeCamera shake;//震动脚本
    public GameObject _object;//角色模型

    private bool isstarttime = true;//开始计时




   public void StartSkill() {
        if (isstarttime==false) {
            return;
        }
       
        if (Getrestore()==false) {
            return;
        }
        if (Player.GetInstance().skillRole==false) {
            return;
        }
        music.SetMusic1(3);

        _isRestore = false;
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
        CloseTx();
        Player.GetInstance().skillRole = false;//发动技能后就不能出现或者伤害了
        texiao.SetSkill1(true);
        StartSkillAnimation(name);
        StopAiBehavior();
        MovePlayer(testPosition.Gettest().transform.position);
        // Invoke finds these methods by name at run time, so renaming Sethure, SetGuaiHouTui,
        // Restore or DateTime breaks the calls without a compile error.
        Invoke("Sethure", huerTime);//设置技能幅度
        Invoke("SetGuaiHouTui", huerTime);//设置范围内怪物返回、
        Invoke("Restore", SkillTime);//设置恢复行为

        Invoke("DateTime", 0.1f);
        
    }
    private void MovePlayer(Vector3 position) {
        //冲锋之前
        Time.timeScale = 0.4f;
        GameObject playerObject = GetPlayerObject();

        Skill_Canera _camera=  GetPlayerObject().GetComponent<Skill_Canera>();

        playerObject.transform.DOMove(position, 0.5f)
             .OnComplete(() => {

                 Time.timeScale = 1.0f;
                //冲锋到达之后
                Debug.Log("移动完毕事件");
                Invoke("DouDong", 0.2f);
                _camera.CloseCamera(false);//关闭摄像机
                _object.SetActive(true);
                _camera.CtarAction();//恢复动作
                _camera.CloseUI(true);
             });

        // These run as soon as the tween is created, so the skill camera is on and the model
        // hidden for the whole dash; the OnComplete callback above reverses each of them.
        _camera.CloseCamera(true);//开启摄像机
        _camera.CloseUI(false);//关闭UI
        _camera.StarAction();//关闭动作
        _object.SetActive(false);
    }


    private void DouDong() {
        shake.shake();
    }



    /// <summary>
    /// 设置怪物被击退
    /// </summary>
    private void SetGuaiHouTui() {
       
        ArrayList _playerlist = BattleManager.GetInstance().getPlayer();
        GameObject _role = (_playerlist[0] as GameObject);
        BattleEntityAOI roleAoi = _role.GetComponent<BattleEntityAOI>();

        ArrayList list = roleAoi.GetAOIList();
        if (list.Count == 0) {
            roleAoi.Scanning();
            list = roleAoi.GetAOIList();
        }
        for (int i=0;i< list.Count;i++){
            GameObject monster = list[i] as GameObject;
            // A null entry is skipped; the entries after it are still pushed.
            if (monster==null) {
                continue;
            }
            float distance = Vector3.Distance(_role.transform.position, monster.transform.position);
            if (distance <5) {
                OnTestPosition testPos = monster.GetComponent<OnTestPosition>();           
                monster.transform.DOMove(testPos.Gettest().transform.position, 0.2f).SetEase(Ease.OutSine);
            }
        }
    }

    

    void Restore() {
        texiao.SetSkill1(false);
        RestoreAiBehavior();
        Player.GetInstance().skillRole = true;
        _isRestore = true;
    }
    /// <summary>
    /// 设置技能伤害范围
    /// </summary>
    private void SetPower(){
        Player role_Player = Player.GetInstance();
        // player_roleID 1001 selects Roledata[0], 1002 selects Roledata[1], and so on.
        int index = role_Player.player_roleID-1001;
        // Example: with Atk 100 and coefficient 1.5, role_at is 150, MinPower is 165 and MaxPower
        // is 135.
        int role_at = (int)(role_Player.Roledata[index].data.role_Atk * role_Player.Roledata[index].data.role_SkillXishu_2);

        MinPower = (int)(role_at*1.1f);
        MaxPower = (int)(role_at*0.9f);
    }
    /// <summary>
    /// 设置技能伤害
    /// </summary>
    private void Sethure() {
        // The first hit comes huerTime after the cast and each hit schedules the next until number
        // reaches hureNum; with hureNum 3 and huerTime 0.5, hits land at 0.5, 1.0 and 1.5 s. A
        // hureNum of 0 or 1 still gives one hit.
        number++;
        if( number >= hureNum)
        {
            SetPower();
            harm.Skillround(testPosition.Gettest().transform.position, MinPower, MaxPower);
            number = 0;
            return;
        }
        SetPower();
        harm.Skillround(testPosition.Gettest().transform.position, MinPower, MaxPower);
        Invoke("Sethure", huerTime);
    }
    /// <summary>
    /// 计时
    /// </summary>
    private void DateTime() {
        // Example: with time 3 the first tick shows 3.0, then Timenum becomes 2.9 and the fill
        // about 0.97; roughly thirty ticks later the else branch clears the display and allows
        // casting again.
        if (Timenum > 0.1f) {
            mtext.text = Timenum.ToString("F1");
            Timenum -= 0.1f;
            mimage.fillAmount = (Timenum / time);
            Invoke("DateTime",0.1f);
        }
        else {
             mtext.text = "0.0";
             isstarttime = true;
             Timenum = 0;
             mimage.fillAmount = 0;
             _mtext.SetActive(false);
        }
    }
}
