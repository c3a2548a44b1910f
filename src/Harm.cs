/*
 * Applies combat damage in four cases: a melee hit on nearby monsters, a monster's hit on the
 * player, a skill on an area, and a skill on one monster. Each case builds a base value, adds a
 * ±10% spread, doubles it on a critical roll and applies Player buffs. It then subtracts the
 * result from a BattleEntity's life and shows HpSoldier popups. Only the melee and player-hit
 * cases roll a dodge first. Stats and buffs come from the Player singleton, and the player object
 * is the first entry of BattleManager's player list.
 */
using UnityEngine;
using System.Collections;
using System;

public class Harm : MonoBehaviour {

    BattleEntityAOI aoi;

    /// <summary>
    /// Set in Start, but each method overwrites it with the HpSoldier of the entity it is showing
    /// damage on.
    /// </summary>
    HpSoldier hp;

    Renderer render;
	// Use this for initialization
	void Start () {
        aoi =this.GetComponent<BattleEntityAOI>();
        hp = this.GetComponent<HpSoldier>();
	}

    /// <summary>
    /// 对怪物的攻击伤害
    /// </summary>
    public void HarmMonster()
    {
        // Targets come from this object's AOI list, but distance is measured from BattleManager's
        // first player object.
        ArrayList AOI_arr = aoi.GetAOIList();

        ArrayList arr = BattleManager.GetInstance().getPlayer();
        GameObject player = arr[0] as GameObject;
        for (int i = 0; i < AOI_arr.Count; i++)
        {
            GameObject monster = AOI_arr[i] as GameObject;
            if (monster == null)
            {
                continue;      //防止副本探索的时候副本没有id==1的怪
            }
            BattleEntity entity = monster.GetComponentInChildren<BattleEntity>();
            // Only monsters within 5 units that are still alive are hit.
            if (Vector3.Distance(player.transform.position, monster.transform.position) < 5 && entity.life > 0)
            {
                Soldier soldier = monster.GetComponent<Soldier>();
                int power = player.GetComponent<Soldier>().Power;
                // The buff is a fractional bonus. With 0.2 and Power 100, power becomes 120; the
                // bonus part is truncated to int.
                if (Player.GetInstance().buff_ZhengGong!=0)
                {
                    float buff = Player.GetInstance().buff_ZhengGong * power;
                    power = power + (int)buff;
                }
                // Damage grows with the square of power and falls with armor. Power 100 against
                // Armor 20 gives 100*0.1/(20*0.5)*100 = 100.
                int harm = (int)(power * 0.1 / (soldier.Armor * 0.5) * power);

                #region 闪避MISS
                Player p = Player.GetInstance();
                int indexRole = p.player_roleID - 1001;
                float shanbi = (p.wlwdata[p.player_lv-1].role_ShanBi * p.Roledata[indexRole].data.role_ShanBi);  //角色闪避概率（表格数值+武器数据）%
                int shanbi_int = (int)(shanbi * 100);
                // Random.Range with ints excludes the maximum, so the roll is 0..100. A dodge
                // value of 0.1 gives shanbi_int 10, so rolls 0..9 miss and only a miss popup is
                // shown.
                int shanbi1 = UnityEngine.Random.Range(0, 101);
                if (shanbi1 < shanbi_int)
                {
                    hp = monster.GetComponent<HpSoldier>();
                    hp.SetHarmShanbi();
                    continue;
                }
                #endregion

                #region 暴击概率
                float baoji = (p.wlwdata[p.player_lv-1].role_BaoJi * p.Roledata[indexRole].data.role_BaoJi);
                int baoji_int = (int)(baoji * 100);
                int baoji1 = UnityEngine.Random.Range(0,101);

                // Harm 100 gives Range(90,110), which is 90..109 before the critical doubling.
                float mixDamage =harm* 0.1f;
                int trueDamage = UnityEngine.Random.Range((int)(harm -mixDamage),(int)(harm+mixDamage));
                int baojiBei = 1;

                // baoji1 is compared again below to choose the critical popup.
                if (baoji1<baoji_int)
                {
                    baojiBei = 2;
                }
                trueDamage = trueDamage*baojiBei;
                #endregion

                #region 正伤
                // This buff is applied after the doubling, so 200 with 0.5 becomes 300.
                if (p.buff_ZhengShang !=0)
                {
                    float buff = p.buff_ZhengShang * trueDamage;
                    trueDamage = trueDamage + (int)buff;
                }
                #endregion

                entity.life -= trueDamage;

                AudioMange.GetInstance.MonsterSource1Play("Shouji");

                // deadType is cleared before SetRemObject so that later hits on a monster already
                // at zero life do not start removal again.
                if (entity.life <= 0)
                {
                    if (soldier.deadType)
                    {
                        soldier.deadType = false;
                        SoldierAI_Dead dead = monster.GetComponent<SoldierAI_Dead>();
                        dead.SetRemObject();
                    }
                    
                }
                // Switching the child off and on restarts its hit effect, even if the effect is
                // still active from an earlier hit.
                GameObject MingZhong = monster.transform.Find("mingzhong1").gameObject;
                MingZhong.SetActive(false);
                MingZhong.SetActive(true);
                hp = monster.GetComponent<HpSoldier>();
                hp.SetShow(true);
                hp.SetHpScale();
                if (baoji1<baoji_int)
                {
                    hp.SetHarmBaoJi(trueDamage);
                }
                else
                {
                    hp.SetHarm(trueDamage);
                }
                
                SoldierAI_Controller sac= monster.GetComponent<SoldierAI_Controller>();
                // The hit-reaction state is set even when this hit has just killed the monster.
                sac.ChangeAI(SoldierAI_Controller.TRYAI.BEHIT);
            }
        }
    }

    /// <summary>
    /// 怪物对玩家的攻击伤害
    /// </summary>
    /// <param name="power"></param>
    public void HarmPlayer(int power,BattleEntity entity)
    {
        // With this buff nothing happens: there is no dodge roll, no popup and no reflected
        // damage.
        if(Player.GetInstance().buff_WuDi)
        {
            return;                         //BUFF--- 无敌
        }
        ArrayList arr = BattleManager.GetInstance().getPlayer();
        GameObject player = arr[0] as GameObject;
        Soldier soldier = player.GetComponent<Soldier>();
        BattleEntity be = player.GetComponent<BattleEntity>();
        int ar = soldier.Armor;
        // This buff raises armor before the formula, so it lowers damage instead of scaling it
        // afterwards.
        if (Player.GetInstance().buff_ZhengFang != 0)
        {
            float buff = Player.GetInstance().buff_ZhengFang * ar;
            ar = ar + (int)buff;
        }
        // Power 50 against armor 25 gives 50*0.1/12.5*50 = 20.
        int harm = (int)(power * 0.1 / (ar * 0.5) * power);
        #region 闪避MISS
        // The dodge and critical chances here come from the monster row for the current GuankaID,
        // not from player stats.
        Player p = Player.GetInstance();
        float shanbi = (p.monsterdate[p.GuankaID-1].MonsterShanBi );  //怪物闪避概率（表格数值）%
        int shanbi_int = (int)(shanbi * 100);
        int shanbi1 = UnityEngine.Random.Range(0, 101);
        if (shanbi1 < shanbi_int)
        {
            hp = player.GetComponent<HpSoldier>();
            hp.SetHarmShanbi();
            return;
        }
        #endregion

        #region 暴击概率
        float baoji =p.monsterdate[p.GuankaID-1].MonsterBaoJi;
        int baoji_int = (int)(baoji * 100);
        int baoji1 = UnityEngine.Random.Range(0, 101);
        float mixDamage = harm * 0.1f;
        int trueDamage = UnityEngine.Random.Range((int)(harm - mixDamage), (int)(harm + mixDamage));
        int baojiBei = 1;
        if (baoji1 < baoji_int)
        {
            baojiBei = 2;
        }
        trueDamage = trueDamage * baojiBei;
        #endregion

        hp = player.GetComponent<HpSoldier>();

        // With the shield active, the whole hit goes to HuDun, life is untouched and only the
        // shield bar is updated.
        if (p.buff_HuDunBool)
        {
            soldier.HuDun -= trueDamage;
            hp.SetHuDunScale();
        }
        else
        {
            be.life -= trueDamage;
            hp.SetShow(true);
            hp.SetHpScale();
        }
        // Reflection uses the final damage, even when the shield absorbed it. For example, 40
        // damage with 0.25 takes 10 from the attacker, with no death check or popup.
        if (p.buff_fanshang != 0)
        {
            float buff = Player.GetInstance().buff_fanshang * trueDamage;
            int harm_fanshang = (int)buff;
            entity.life -= harm_fanshang;
        }
        
        if (baoji1 < baoji_int)
        {
            hp.SetHarmBaoJi(trueDamage);
        }
        else
        {
            hp.SetHarmPlayer(trueDamage);
        }
    }

    /// <summary>
    /// 技能AOE
    /// </summary>
    /// <param name="position"></param>
    public void Skillround(Vector3 position,int minPower,int maxPower)
    {
        ArrayList arr = BattleManager.GetInstance().getPlayer();
        GameObject obj = arr[0] as GameObject;
        // This uses the player's own AOI component, not the field cached in Start.
        BattleEntityAOI aoi = obj.GetComponent<BattleEntityAOI>();
        ArrayList AOI_arr = aoi.GetAOIList();

        // An empty list is rescanned once. If it is still empty, no monster is hit.
        if (AOI_arr.Count==0)
        {
            aoi.Scanning();
            AOI_arr = aoi.GetAOIList();
        }
        for (int i = 0; i < AOI_arr.Count; i++)
        {
            GameObject monster = AOI_arr[i] as GameObject;
            if (monster == null)
            {
                continue;
            }
            // The skill range is 6 units and life is not checked, so only the deadType guard stops
            // removal from repeating.
            if (Vector3.Distance(obj.transform.position, monster.transform.position) < 6)
            {
                BattleEntity be = monster.GetComponent<BattleEntity>();
                Soldier soldier = monster.GetComponent<Soldier>();

                // Using local copies keeps the buff from compounding across monsters in the loop.
                int minBuffed = minPower;
                int maxBuffed = maxPower;
                if (Player.GetInstance().buff_ZhengGong != 0)
                {
                    float buff = Player.GetInstance().buff_ZhengGong * minPower;
                    minBuffed = minPower + (int)buff;
                    float buff1 = Player.GetInstance().buff_ZhengGong * maxPower;
                    maxBuffed = maxPower + (int)buff1;
                }

                // Skills ignore armor. A min of 80 and a max of 120 give a base of 80..119.
                int power = UnityEngine.Random.Range(minBuffed, maxBuffed);           

                #region 暴击概率
                Player p = Player.GetInstance();
                int indexRole = p.player_roleID - 1001;
                // Skills have no dodge roll; only the critical chance from the level row and role
                // row applies.
                float baoji =  ( p.wlwdata[p.player_lv-1].role_BaoJi * p.Roledata[indexRole].data.role_BaoJi);
                int baoji_int = (int)(baoji * 100);
                int baoji1 = UnityEngine.Random.Range(0,101);
                float mixDamage = power * 0.1f;
                int trueDamage = UnityEngine.Random.Range((int)(power - mixDamage), (int)(power + mixDamage));
                int baojiBei = 1;
                if (baoji1 < baoji_int)
                {
                    baojiBei = 2;
                }
                trueDamage = trueDamage * baojiBei;
                #endregion

                if(p.buff_ZhengShang != 0)
                {
                    float buff = Player.GetInstance().buff_ZhengShang * trueDamage;
                    trueDamage = trueDamage + (int)buff;
                }

                be.life -= trueDamage;
                SoldierAI_Dead dead = monster.GetComponent<SoldierAI_Dead>();
                if (be.life <= 0)
                {
                    if (soldier.deadType)
                    {
                        soldier.deadType = false;
                        dead.SetRemObject();
                    }
                    
                }
                // Skill hits use the skill popups and trigger neither the hit effect nor an AI
                // change.
                hp = monster.GetComponent<HpSoldier>();
                hp.SetShow(true);
                hp.SetHpScale();
                if (baoji1 < baoji_int)
                {
                    hp.SetSkillBaoji(trueDamage);
                }
                else
                {
                    hp.SetSkillHarm(trueDamage);
                }
            }
            
        }
    }

    /// <summary>
    /// 技能AOE(1个)
    /// </summary>
    /// <param name="monster"></param>
    public void SkillAlone(GameObject monster, int minPower, int maxPower)
    {
        // Unlike Skillround, there is no range or life check here, so the caller chooses the
        // target.
        if (monster == null)
        {
            return;
        }
        BattleEntity be = monster.GetComponent<BattleEntity>();
        Soldier soldier = monster.GetComponent<Soldier>();

        // The buff changes only this call's copies of the parameters.
        if (Player.GetInstance().buff_ZhengGong != 0)
        {
            float buff = Player.GetInstance().buff_ZhengGong * minPower;
            minPower = minPower + (int)buff;
            float buff1 = Player.GetInstance().buff_ZhengGong * maxPower;
            maxPower = maxPower + (int)buff1;
        }

        int power = UnityEngine.Random.Range(minPower, maxPower);

        #region 暴击概率
        Player p = Player.GetInstance();
        int indexRole = p.player_roleID - 1001;
        float baoji = (p.wlwdata[p.player_lv - 1].role_BaoJi * p.Roledata[indexRole].data.role_BaoJi);
        int baoji_int = (int)(baoji * 100);
        int baoji1 = UnityEngine.Random.Range(0, 101);
        float mixDamage = power * 0.1f;
        int trueDamage = UnityEngine.Random.Range((int)(power - mixDamage), (int)(power + mixDamage));
        int baojiBei = 1;
        if (baoji1 < baoji_int)
        {
            baojiBei = 2;
        }
        trueDamage = trueDamage * baojiBei;
        #endregion

        if (p.buff_ZhengShang != 0)
        {
            float buff = Player.GetInstance().buff_ZhengShang * trueDamage;
            trueDamage = trueDamage + (int)buff;
        }

        be.life -= trueDamage;
        SoldierAI_Dead dead = monster.GetComponent<SoldierAI_Dead>();
        if (be.life <= 0)
        {
            if (soldier.deadType)
            {
                soldier.deadType = false;
                dead.SetRemObject();
            }

        }
        hp = monster.GetComponent<HpSoldier>();
        hp.SetShow(true);
        hp.SetHpScale();
        if (baoji1 < baoji_int)
        {
            hp.SetSkillBaoji(trueDamage);
        }
        else
        {
            hp.SetSkillHarm(trueDamage);
        }
    }

}
