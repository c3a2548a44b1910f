/*
 * Base for soldier AI. Awake caches the sibling components and points the AOI at this Soldier, and
 * the protected checks let subclasses decide what to do. SeachingEnemy stores the nearest enemy
 * from a fresh AOI scan as the soldier's Enemy, and the other checks read that Enemy's distance
 * and life or this soldier's own life.
 */
using UnityEngine;

[RequireComponent(typeof(SoldierAI_Controller))]
[RequireComponent(typeof(Soldier))]
[RequireComponent(typeof(BattleEntityAOI))]
public abstract class SoldierAI : MonoBehaviour
{

    protected SoldierAI_Controller aiControl;
    protected Soldier soldier;
    protected BattleEntityAOI aoi;
    private bool inited = false;
	//播放动画
    protected RoleAnimation anim;
    



    public float reactionSpeed = 0.3f ;

    //伤害组件
    protected Harm harm;
    //弹字组件
    protected SetXianShi texiao;
    //bangding MostDead
    protected MostDead most;
    //加99的
    protected OnGold gold;
    //失败
    protected LoseGame lose;
    //胜利
    protected WinGame win;

    private int count;


    [HideInInspector]
    public bool CanTranToBeHit = true;

    private void Awake()
    {
        Init();

    }

    //初始化一定要在awake中，在start中无效，因为直到start执行完成后，checkstart函数才会激活，导致函数start中的其他函数均没有产生作用，所以用awake
    protected void Init()
    {
        if (!inited)
        {
            // inited only ever flips from false to true; the component lookups below run on every
            // call regardless.
            inited = !inited;
        }

        anim = GetComponent<RoleAnimation>();
        soldier = GetComponent<Soldier>();
        aiControl = GetComponent<SoldierAI_Controller>();
        aoi = GetComponent<BattleEntityAOI>();
        // Host is set here so it is in place before the AOI's Start reads its transform.
        aoi.Host = soldier;

        harm = GetComponent<Harm>();
        texiao = GetComponent<SetXianShi>();
        most = GetComponent<MostDead>();
        gold = GetComponent<OnGold>();
        lose = GetComponent<LoseGame>();
        win = GetComponent<WinGame>();
    }

    // 2.增加AI就要为士兵增加几个"智能"函数 : 寻找敌人, 敌人在可攻击范围内, 敌人是否死亡
    //=============================================================
    protected bool SeachingEnemy()
    {
        object enemy = aoi.getNearest();
        if (enemy != null)
        {
            soldier.Enemy = (enemy as GameObject).GetComponent<BattleEntity>();
            return true;
        }

        return false;
    }

    protected bool IsEnemyAttckable()
    {
        BattleEntity enemy = soldier.Enemy;
        if (enemy == null)
        {
            return false;
        }

        // Distance is measured on the ground plane only, ignoring height. The reach adds both x
        // scales to attDistance, so attDistance 2 with scales 1 and 2 allows 5 units.
        float currentDistance = Vector2.Distance(new Vector2(soldier.transform.position.x, soldier.transform.position.z), new Vector2(enemy.transform.position.x, enemy.transform.position.z));
        float maxAttackDistance = soldier.attDistance + enemy.transform.localScale.x * 1f + soldier.transform.localScale.x * 1f;
        if (currentDistance > maxAttackDistance)
        {
            return false;
        }

        return true;

    }

    protected bool IsEnemyDead()
    {

        BattleEntity enemy = soldier.Enemy;
        if (enemy == null)
        {
            // A missing enemy counts as dead, and so does life below 1.
            return true;
        }

        if (enemy.life < 1)
        {
            return true;
        }

        return false;
    }
    //判断自己是否已经死亡
    protected bool IsAlive()
    {
        if (soldier.life < 1)
        {
            return false;
        }

        return true;
    }

    //判断怪物是否可以变换距离
    protected bool CanChangeDistance()
    {
        // Takes the first scanned enemy whose ISInCamera is set, stores its transform in
        // aoi.NavDistanceTemp and returns true; it reads the list left by the last scan without
        // scanning again.
        for(int i=0;i< aoi.GetAOIList_Soldier().Count;i++)
        {
            if(aoi.GetAOIList_Soldier()[i].ISInCamera)
            {
                aoi.NavDistanceTemp = aoi.GetAOIList_Soldier()[i].transform;
                return true;
            }
        }

        return false;
    }
    
    //========================================================================

    public abstract void StopThinking();
}
