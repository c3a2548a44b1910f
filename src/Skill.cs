/*
 * Base component for hero skills. On Start it takes the first object in BattleManager's player
 * list and caches that object's animation, AOI, marker, AI, agent, effect, damage and sound
 * components for subclasses to use. A cast is bracketed by two calls. StopAiBehavior clears the
 * restore flag, stops the AI and shrinks nearby NavMeshAgents to zero size. RestoreAiBehavior
 * restarts the AI, sets the flag again and gives those agents fixed sizes. Subclasses read the
 * flag through Getrestore to refuse a new cast while one is running, and helpers that touch cached
 * components need Init to have run first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///  技能处理类
///  @version 1.0.0
///  @date 2018/4/8
public class Skill : MonoBehaviour {

    //Setting component
    protected RoleAnimation roleAnimation = null;//角色动画
    protected BattleEntityAOI aoi = null;//视野组件
    protected OnTestPosition testPosition = null;//技能距离获取组件
    protected SoldierAI_Controller aiController = null;//AI组件
    protected NavMeshAgent navAgent = null;//技能伤害组件
    protected Harm harm = null;
    protected GameObject _player = null;
    /// <summary>
    /// Holds the list last fetched from the AOI component by the two scope methods; each of them
    /// empties it before returning.
    /// </summary>
    protected ArrayList arraylist = null;
    /// <summary>
    /// Starts true so the first cast is allowed; StopAiBehavior clears it, RestoreAiBehavior sets
    /// it again, and some subclasses also write it directly.
    /// </summary>
    protected bool _isRestore = true;//释放技能过程中不得打断
    protected SetXianShi texiao = null;//控-特效显示  
    protected Music music = null;//音乐
    /// <summary>
    /// PlayerRole
    /// </summary>
    public string ID;//技能ID
    public string name;//技能名字
    public float SkillTime;//技能时间
    public int hureNum;//伤害个数
    public float huerTime;//伤害持续时间
    public int MinPower;//最小伤害
    public int MaxPower;//最大伤害
    void Awake() {
     
    }

   // Use this for initialization
   void Start () {

        Init();
    }
	
    protected void Init() {
        // Only the first entry of the player list is used; an empty list makes the indexer throw,
        // leaving every cached field null.
        ArrayList _playerlist = BattleManager.GetInstance().getPlayer();
        GameObject _role = (_playerlist[0] as GameObject);
        navAgent = _role.GetComponent<NavMeshAgent>();
        roleAnimation = _role.GetComponent<RoleAnimation>();
        aoi = _role.GetComponent<BattleEntityAOI>();
        testPosition = _role.GetComponent<OnTestPosition>();
        aiController = _role.GetComponent<SoldierAI_Controller>();
        texiao = _role.GetComponent<SetXianShi>();
        harm = _role.GetComponent<Harm>();
        music = _role.GetComponent<Music>();
        _player = _role;
    }
    /// <summary>
    /// 开始技能动画
    /// </summary>
    /// <param name="AnimationName"></param>
    protected void StartSkillAnimation(string AnimationName) {
      roleAnimation.ForceDo(AnimationName,true);
    }
    /// <summary>
    /// 得到技能范围物体
    /// </summary>
    /// <returns></returns>
    protected GameObject GetSkillGameobjectDistance() {
        return testPosition.Gettest();
    }
    /// <summary>
    /// 设置技能范围物体
    /// </summary>
    protected void SetSkillGameobjectDistance(float z_) {
        testPosition.SetSkillDistance(z_);
    }
    /// <summary>
    /// 停止AI行为
    /// </summary>
    protected void StopAiBehavior() {
        _isRestore = false;
        aiController.StopAI();
        SetObjectScope();
    }
    /// <summary>
    /// 恢复AI行为
    /// </summary>
    protected void RestoreAiBehavior() {
        aiController.RunAI();
        _isRestore = true;
        RestoreObjectScope();
        Invoke("RestoreCamera", 1.0f);
    }
    void RestoreCamera()
    {
        
    }
    /// <summary>
    /// Reports false from StopAiBehavior until RestoreAiBehavior; the subclasses' cast methods
    /// check it before starting.
    /// </summary>
    protected bool Getrestore() {
        return _isRestore;
    }

    protected  GameObject GetPlayerObject() {
        return _player;
    }
    /// <summary>
    /// 修改其他角色视野半径
    /// </summary>
    private void SetObjectScope() {
        
        arraylist =aoi.GetAOIList();
        
        for (int i=0;i< arraylist.Count;i++) {

            GameObject ga = arraylist[i] as GameObject;
            // A null entry ends the loop early: the hero is still zeroed and the list emptied, but
            // entries after the null keep their size.
            if (ga==null) {
                navAgent.radius = 0f;
                navAgent.height = 0f;
                arraylist.RemoveRange(0,arraylist.Count);
                return;
            }

            NavMeshAgent agent = ga.GetComponent<NavMeshAgent>();
            agent.radius = 0f;
            agent.height = 0f;
        }
        navAgent.radius = 0f;
        navAgent.height = 0f;
        arraylist.RemoveRange(0, arraylist.Count);
    }

    /// <summary>
    /// 恢复其他角色视野半径
    /// </summary>
    private void RestoreObjectScope()
    {
        arraylist = aoi.GetAOIList();
        for (int i = 0; i < arraylist.Count; i++)
        {

            GameObject ga = arraylist[i] as GameObject;
            // Unlike SetObjectScope, null entries are skipped here and the loop goes on to the
            // rest.
            if (ga != null)
            {
                NavMeshAgent agent = ga.GetComponent<NavMeshAgent>();
                // Other entities get radius 0.5 and height 1, while the hero below gets radius 0.5
                // and height 2.
                agent.radius = 0.5f;
                agent.height = 1f;
            }
        }
        navAgent.radius = 0.5f;
        navAgent.height = 2f;
        arraylist.RemoveRange(0, arraylist.Count);
    }
    /// <summary>
    /// 关闭普通攻击时候的特效显示
    /// </summary>
    protected void CloseTx() {
        texiao.SetAttck(false);
    }
    /// <summary>
    /// 得到视野列表
    /// </summary>
    /// <returns></returns>
    protected  ArrayList GetMostList() {
       return aoi.GetAOIList();
    }
    protected void Printf(){
        ArrayList list = aoi.GetAOIList();
        // Asks the AOI component to rescan when its list is empty, then fetches the list again.
        if (list.Count==0) {
            aoi.Scanning();
            list = aoi.GetAOIList();
        }
        
    }
}
