/*
 * Runs a pulling area skill in the same flow as the other area skills. It applies the usual three
 * gates, takes the shared Player.skillRole flag, starts the cooldown display and pauses the AI.
 * Repeated damage at the testPosition marker starts at huerTime, and Restore runs at SkillTime. At
 * cast time it also pulls AOI entities within 10 units toward the second marker, rescanning first
 * if the AOI list is empty.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///  技能2_1处理类
///  @version 1.0.0
///  @date 2018/4/5
public class Skill2_1 : Skill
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
    private float Timenum;//计时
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
        music.SetMusic2(2);
        CloseTx();
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
        texiao.SetSkill1(true);
        Player.GetInstance().skillRole = false;//发动技能后就不能出现或者伤害了
        StartSkillAnimation(name);
        StopAiBehavior();
        // Invoke resolves these by name at run time, so renaming Sethure, Restore or DateTime
        // breaks them without a compile error.
        Invoke("Sethure", huerTime);//设置技能幅度
      
        Invoke("Restore", SkillTime);//设置恢复行为
   
        Invoke("DateTime", 0.1f);

        ArrayList list = aoi.GetAOIList();
        // An empty AOI list is rebuilt once with Scanning; if it stays empty, no one is pulled.
        if (list.Count == 0)
        {
            aoi.Scanning();
            list = aoi.GetAOIList();
        }

        GameObject p = GetPlayerObject();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject _object = list[i] as GameObject;
            // Pulls enemies within 10 units toward the hero's second marker over 2 s. A null entry
            // is skipped.
            if (_object != null && Vector3.Distance(p.transform.position, _object.transform.position) < 10)
            {
                _object.transform.DOMove(testPosition.Gettest1().transform.position, 2f); ;
            }
        }


    }

    void Restore()
    {
        // Restore does not touch the cooldown; casting stays blocked by isstarttime until DateTime
        // finishes, even after the AI is back.
        RestoreAiBehavior();
        texiao.SetSkill1(false);
        Player.GetInstance().skillRole = true;
    }
    /// <summary>
    /// 设置技能伤害范围
    /// </summary>
    private void SetPower()
    {
        Player role_Player = Player.GetInstance();
        // player_roleID 1001 selects Roledata[0], 1002 selects Roledata[1].
        int index = role_Player.player_roleID - 1001;
        int role_at = (int)(role_Player.Roledata[index].data.role_Atk * role_Player.Roledata[index].data.role_SkillXishu_1);

        // Example: with Atk 80 and coefficient 2, role_at is 160, MinPower is 176 and MaxPower is
        // 144.
        MinPower = (int)(role_at * 1.1f);
        MaxPower = (int)(role_at * 0.9f);
    }

    /// <summary>
    /// 设置技能伤害
    /// </summary>
    private void Sethure()
    {
        // Deals hureNum hits huerTime apart; a value of 0 or 1 still deals one hit, because the
        // check follows the first increment.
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
        // A time of 0.1 or less goes straight to the reset branch on the first tick, so the fill
        // division never runs with time 0.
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
