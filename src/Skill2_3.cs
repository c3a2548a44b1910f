/*
 * Runs an area skill with a short camera cut. After the usual gates, StartSkill takes the shared
 * Player.skillRole flag, pauses the AI and switches to the skill camera with the UI and model
 * hidden; Camear switches back 0.8 s later. Damage at the testPosition marker and the push-back of
 * close monsters start at huerTime. At SkillTime both CloseTX and Restore run: the first turns the
 * effect off, and the second frees the AI and the shared flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
///  技能2_3处理类
///  @version 1.0.0
///  @date 2018/4/5
public class Skill2_3 : Skill
{

    /// <summary>
    /// 需要设置的值
    /// </summary>
    public float time;//时间
    public Image mimage;//图片
    public Text mtext;//文字
    public GameObject _mtext;
    /// <summary>
    /// Hit counter for the current cast; reset after hureNum hits.
    /// </summary>
    private int number;//伤害发送次数控制
    private float Timenum;//操作时间
    public ShakeCamera shake;//震动脚本
    public GameObject _object;//角色模型
    private bool isstarttime = true;//开始计时

    public void StartSkill()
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
        music.SetMusic2(4);
        _isRestore = false;
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
        CloseTx();
        Player.GetInstance().skillRole = false;//发动技能后就不能出现或者伤害了
        texiao.SetSkill3(true);
        StartSkillAnimation(name);
        StopAiBehavior();
        Invoke("Sethure", huerTime);//设置技能幅度
        Invoke("SetGuaiHouTui", huerTime);//设置范围内怪物返回
        Invoke("Restore", SkillTime);//设置恢复行为

        Invoke("DateTime", 0.1f);
        // The effect is switched off by its own timer rather than in Restore; both are scheduled
        // for SkillTime.
        Invoke("CloseTX", SkillTime);
        Skill_Canera _camera = GetPlayerObject().GetComponent<Skill_Canera>();
        _camera.CloseCamera(true);
        _camera.CloseUI(false);
        _object.SetActive(false);

        // The camera stays switched for a fixed 0.8 s whatever SkillTime is; Camear still runs if
        // the cast has already ended.
        Invoke("Camear", 0.8f);
    }
    void Camear() {
        // Fetches the camera component again and reverses each of the three changes StartSkill
        // made.
        Skill_Canera _camera = GetPlayerObject().GetComponent<Skill_Canera>();
        _camera.CloseCamera(false);
        _camera.CloseUI(true);
        _object.SetActive(true);
    }
    void CloseTX() {
        texiao.SetSkill3(false);
    }
    private void DouDong()
    {
        shake.shake();
    }
    /// <summary>
    /// 设置怪物被击退
    /// </summary>
    private void SetGuaiHouTui()
    {

        ArrayList _playerlist = BattleManager.GetInstance().getPlayer();
        // Takes index 0 of the player list at push time as the reference point, not the object
        // cached by Init.
        GameObject _role = (_playerlist[0] as GameObject);
        BattleEntityAOI roleAoi = _role.GetComponent<BattleEntityAOI>();

        ArrayList list = roleAoi.GetAOIList();
        if (list.Count == 0)
        {
            roleAoi.Scanning();
            list = roleAoi.GetAOIList();
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject monster = list[i] as GameObject;
            // A null entry is skipped; the entries after it are still pushed.
            if (monster == null)
            {
                continue;
            }
            float distance = Vector3.Distance(_role.transform.position, monster.transform.position);
            if (distance < 5)
            {
                OnTestPosition testPos = monster.GetComponent<OnTestPosition>();
                monster.transform.DOMove(testPos.Gettest().transform.position, 0.2f).SetEase(Ease.OutSine);
            }
        }
    }

    void Restore()
    {
        // RestoreAiBehavior already sets the restore flag; this runs at the same moment the
        // CloseTX timer fires.
        RestoreAiBehavior();
        Player.GetInstance().skillRole = true;
        _isRestore = true;
    }
    /// <summary>
    /// 设置技能伤害范围
    /// </summary>
    private void SetPower()
    {
        Player role_Player = Player.GetInstance();
        int index = role_Player.player_roleID - 1001;
        int role_at = (int)(role_Player.Roledata[index].data.role_Atk * role_Player.Roledata[index].data.role_SkillXishu_3);

        // Example: with Atk 100 and coefficient 3, role_at is 300, MinPower is 330 and MaxPower is
        // 270.
        MinPower = (int)(role_at * 1.1f);
        MaxPower = (int)(role_at * 0.9f);
    }
    /// <summary>
    /// 设置技能伤害
    /// </summary>
    private void Sethure()
    {
        // Deals hureNum hits huerTime apart, counted from the cast; 0 or 1 still gives one hit.
        number++;
        if (number >= hureNum)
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
    private void DateTime()
    {
        // A time of 0.1 or less goes straight to the reset branch, so the fill division never runs
        // with time 0.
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
