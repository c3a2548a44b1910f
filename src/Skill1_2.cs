/*
 * Runs an area skill that pulls enemies in. StartSkill applies the same three gates as the other
 * skills, takes the shared Player.skillRole flag, starts the cooldown display and pauses the AI.
 * It then schedules repeated area damage at the testPosition marker and Restore after SkillTime.
 * Right after scheduling, it rescans the AOI list if it is empty and starts the pull tweens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///  技能1_2处理类
///  @version 1.0.0
///  @date 2018/4/5
public class Skill1_2 : Skill
{

    /// <summary>
    /// 需要设置的值
    /// </summary>
    public float time;//时间
    public Image mimage;//图片
    public Text mtext;//文字
    public GameObject _mtext;
    private float Timenum;//计时
    /// <summary>
    /// Hit counter for the current cast; reset to 0 once hureNum hits are dealt.
    /// </summary>
    private int number;//伤害发送次数控制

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
        CloseTx();
        _mtext.SetActive(true);
        Timenum = time;
        isstarttime = false;
        mtext.text = time.ToString();
        mimage.fillAmount = 1;
        texiao.SetSkill2(true);
        Player.GetInstance().skillRole = false;//发动技能后就不能出现或者伤害了
        StartSkillAnimation(name);
        StopAiBehavior();
        // Both timers count from this call; Invoke looks the methods up by name, so renaming them
        // breaks the schedule without a compile error.
        Invoke("Sethure", huerTime);//设置技能幅度

        Invoke("Restore", SkillTime);//设置恢复行为

        

        Invoke("DateTime", 0.1f);
        music.SetMusic1(2);
        ArrayList list = aoi.GetAOIList();
        // An empty AOI list is rebuilt once with Scanning before the pull; if it is still empty,
        // nothing is pulled.
        if (list.Count == 0) {
            aoi.Scanning();
            list = aoi.GetAOIList();
        }

        GameObject p = GetPlayerObject();
        for (int i=0;i< list.Count;i++) {
            GameObject _object = list[i] as GameObject;
            // Pulls enemies within 10 units toward the hero's second marker over 2 s. A null entry
            // is skipped.
            if (_object != null && Vector3.Distance(p.transform.position,_object.transform.position)<10) {
                _object.transform.DOMove(testPosition.Gettest1().transform.position, 2f); ;
            }
        }


    }

    void Restore()
    {

        // RestoreAiBehavior sets the base restore flag back to true, so it needs no separate
        // assignment here.
        RestoreAiBehavior();
        texiao.SetSkill2(false);
        Player.GetInstance().skillRole = true;
    }
    /// <summary>
    /// 设置技能伤害范围
    /// </summary>
    private void SetPower()
    {
        Player role_Player = Player.GetInstance();
        // player_roleID 1001 selects Roledata[0]; this skill scales attack by the first
        // coefficient.
        int index = role_Player.player_roleID - 1001;
        int role_at = (int)(role_Player.Roledata[index].data.role_Atk * role_Player.Roledata[index].data.role_SkillXishu_1);
       
        // Example: with Atk 200 and coefficient 1.2, role_at is 240, MinPower is 264 and MaxPower
        // is 216.
        MinPower = (int)(role_at * 1.1f);
        MaxPower = (int)(role_at * 0.9f);
    }
    /// <summary>
    /// 设置技能伤害
    /// </summary>
    private void Sethure()
    {
        // With hureNum 4 and huerTime 0.3, hits land 0.3, 0.6, 0.9 and 1.2 s after the cast, then
        // the counter resets.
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
        // Each tick shows the remaining time with one decimal, subtracts 0.1 and sets the fill to
        // the remaining fraction of time; at or below 0.1 the display clears and casting is
        // allowed again.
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
