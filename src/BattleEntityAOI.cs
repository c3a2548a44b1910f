using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BattleEntityAOI : MonoBehaviour
{
    //是否开启 AOI技术
    private bool enable;
    // AOI技术 归属于 那个实体上 ?
    private BattleEntity ent;
    // 用 transform 组件 去做 距离 比较 ....  获取 数据 ....
    private Transform entTransform;
    // 类似 于 排序算法 那样 的 比较...  .... 
    private BattleEntityCompareByDist comparer;


    //存储的数据结构
    private ArrayList aoiList = new ArrayList();
    //怪物搜索时间
    public float thinkingTime = 2f;
    //怪物视野距离
    public float radius = 20f;
    
    public Transform NavDistanceTemp;

    private List<Soldier>  aoiList_Soldier = new List<Soldier>();

    void Start()
    {
        // Host must be set before Start runs, which SoldierAI does in Awake.
        entTransform = ent.transform;
        // 排序比较器 ...
        comparer = new BattleEntityCompareByDist(entTransform);
    }

    // AOI 扫描方法 ....若故技术是开启的
    public void Scanning()
    {
        // Disabled scanning leaves the previous contents of both lists in place.
        if (!enable)
        {
            return;
        }

        // 1.  获得 有效干掉 列表 ....
        aoiList.Clear();
        aoiList_Soldier.Clear();

        ArrayList enemies = BattleManager.GetInstance().getEnemies(ent);
        for (int i = 0; i < enemies.Count; i++)
        {
            GameObject enemy = enemies[i] as GameObject;
            // The distance test is 3D, using full positions with height included.
            if (Vector3.Distance(entTransform.position, enemy.transform.position) < radius)
            {
                AddEntity(enemies[i]);
             }
        }
    }

    //添加实体
    public void AddEntity(object obj)
    {
        aoiList.Add(obj);
        // aoiList_Soldier is kept in step with aoiList and holds a Soldier for each entry.
        aoiList_Soldier.Add( (obj as GameObject).GetComponent<Soldier>());
    }

    //删除实体
    public void RemoveEntity(object obj)
    {
        aoiList_Soldier.Remove((obj as GameObject).GetComponent<Soldier>());
        aoiList.Remove(obj);
    }

    public ArrayList getAll()
    {
        return null;
    }

    //获得范围内最近的实体 ....
    public object getNearest()
    {
        // Every call rescans all enemies, so the cost grows with the number of enemies.
        Scanning();
        // 3.  看看有没有 再干掉 ...   ....... 
        if (aoiList.Count < 1)
        {
            return null;
        }
        // Sorting changes aoiList in place, so GetAOIList later returns it sorted by distance.
        aoiList.Sort(comparer);
        return aoiList[0];
    }

    public ArrayList GetAOIList()
    {

        return aoiList;
    }

    public List<Soldier> GetAOIList_Soldier()
    {
        return aoiList_Soldier;
    }    

    #region properties

    public bool Enable
    {
        get { return enable; }
        set { enable = value; }
    }

    public BattleEntity Host
    {
        set { ent = value; }
    }

    #endregion

}
