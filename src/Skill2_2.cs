/*
 * Runs a leap-and-slam skill. After the usual gates, StartSkill takes the shared Player.skillRole
 * flag, pauses the AI and raises the model to world height 18.1 over 0.2 s. Then 0.2 s later
 * SetMove dashes the hero to the testPosition marker over 0.5 s, and on arrival the model drops
 * back to 13.1. Area damage and the push-back of monsters within 5 units start at huerTime, and
 * Restore runs at SkillTime plus 0.2 s, the same delay the dash has.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///  技能2_2处理类
///  @version 1.0.0
///  @date 2018/4/5
public class Skill2_2 : Skill
{

    /// <summary>
    /// 需要设置的值
    /// </summary>
    public float time;//时间
    public Image mimage;//图片
    public Text mtext;//文字
    public GameObject _mtext;
    private float Timenum;//操作时间
    /// <summary>
    /// Hit counter for the current cast; reset after hureNum hits.
    /// </summary>
    private int number;//伤害发送次数控制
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
        music.SetMusic2(3);
        // Set here as well as in StopAiBehavior below; either way, Getrestore reports a cast in
        // progress from this point.
        _isRestore = false;
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
        CloseTx();
        Player.GetInstance().skillRole = false;//发动技能后就不能出现或者伤害了
        texiao.SetSkill2(true);
        StartSkillAnimation(name);
        StopAiBehavior();
        Invoke("Sethure", huerTime);//设置技能幅度
        Invoke("SetGuaiHouTui", huerTime);//设置范围内怪物返回
        Invoke("Restore", SkillTime + 0.2f);//设置恢复行为

        Invoke("DateTime", 0.1f);

        Invoke("SetMove", 0.2f);
        // DOMoveY sets an absolute world Y, so 18.1 here and 13.1 on landing are fixed heights,
        // not offsets from the current one.
        _object.transform.DOMoveY(18.1f, 0.2f);
    }
    void SetMove() {
        // Reads the marker position at this moment, 0.2 s after the cast, not at the cast itself.
        MovePlayer(testPosition.Gettest().transform.position);
    }
    private void MovePlayer(Vector3 position)
    {
        GameObject playerObject = GetPlayerObject();

        playerObject.transform.DOMove(position, 0.5f).SetEase(Ease.Unset)
       .OnComplete(() => {
           //冲锋到达之后
           Debug.Log("移动完毕事件");
           _object.transform.DOMoveY(13.1f, 0.3f);
       });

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
            if (monster == null) {
                continue;
            }
            float distance = Vector3.Distance(_role.transform.position, monster.transform.position);
            // Only monsters strictly closer than 5 units to the hero are moved, each to its own
            // Gettest marker over 0.2 s.
            if (distance < 5)
            {
                OnTestPosition testPos = monster.GetComponent<OnTestPosition>();
                monster.transform.DOMove(testPos.Gettest().transform.position, 0.2f).SetEase(Ease.OutSine);
            }
        }
    }

    void Restore()
    {
        texiao.SetSkill2(false);
        RestoreAiBehavior();
        Player.GetInstance().skillRole = true;
        _isRestore = true;//技能结束后才能操作
    }
    /// <summary>
    /// 设置技能伤害范围
    /// </summary>
    private void SetPower()
    {
        Player role_Player = Player.GetInstance();
        // player_roleID 1001 selects Roledata[0]; this skill uses the second coefficient.
        int index = role_Player.player_roleID - 1001;
        int role_at = (int)(role_Player.Roledata[index].data.role_Atk * role_Player.Roledata[index].data.role_SkillXishu_2);

        // Example: with Atk 100 and coefficient 1.5, role_at is 150, MinPower is 165 and MaxPower
        // is 135.
        MinPower = (int)(role_at * 1.1f);
        MaxPower = (int)(role_at * 0.9f);
    }
    /// <summary>
    /// 设置技能伤害
    /// </summary>
    private void Sethure()
    {
        // Deals hureNum hits huerTime apart, counted from the cast, then resets the counter for
        // the next cast.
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
