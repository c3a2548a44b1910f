/*
 * Sets up and tracks one battle. Awake resets several Player flags, spawns the hero in a random
 * room and sorts the current level's spawn entries into boss and wave lists. It then starts the
 * first wave at once or after intro delays, depending on Player flags. Monsters spawn in groups
 * around a room picked from the player's room, with stats scaled from level data, per-type
 * coefficients and a level multiplier, and they are kept in _monsters. getEnemies hands these live
 * lists out by tag to the AOI scans.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BattleManager : MonoBehaviour
{
    
    public GameObject xinshou;


    /// <summary>
    /// _monsters holds the spawned monster GameObjects; getEnemies and getMonsters return this same
    /// list, so removals here show up for every holder of it.
    /// </summary>
    private static BattleManager instance;
    private ArrayList _monsters;                            // 场景内的 士兵, 
    /// <summary>
    /// Both spawn lists hold GuankaMonsterNumber entries for the current GuankaID; each wave entry
    /// is used up from the front by RefreshMonsters2.
    /// </summary>
    private ArrayList _BossMonsters;                        //boss怪物
    /// <summary>
    /// The hero GameObject sits at index 0, which SetTeXiao and XianShiRole read.
    /// </summary>
    private ArrayList _players;                             //场景内的玩家
    private ArrayList _listMonsters;                        //怪物列表
    private int _listNumber;                                //怪物列表数量
    private int _bornRoom;                                  //出生房间      
    public int _maxRoom;
    public int _monsterRoomCount;                           // 房间内怪物数量
    public int _monsterCount;                               //怪物总数

    public bool ISSkillAttack;                              //技能攻击          
    static int _factor = 9;                                  // 九宫格纵向/横向格子数
    public int BuffNumUse;                                  //使用Buff的编号

    public DateTime StartTime;                          //游戏开始时间
    public int MonsterKillNum;                              //杀敌数
    public bool ISCameraLookat_Win;                         // 胜利时视角拉进怪物

    public xinshoupanel xinshoupanel;


    /// <summary>
    /// Finds the manager in the scene on the first call and caches it; if there is none, it logs an
    /// error and returns null.
    /// </summary>
    public static BattleManager GetInstance()
    {
        if (instance == null)
        {
            instance = (BattleManager)FindObjectOfType(typeof(BattleManager));
            if (!instance)
            {
                Debug.LogError("Can not find the BattleManager,please add it on game object!");
            }
        }
        return instance;
    }

    void Awake()
    {
        // Order matters: the Player flags are set first, then the lists are created before
        // RefreshPlayer and InfoList fill them.
        Player.GetInstance().Set_Music(false);
        Player.GetInstance().Boss_ShuaXin = true;
        Player.GetInstance().skillRole = true;
        Player.GetInstance().buffButton = true;
        _players = new ArrayList();
        _BossMonsters = new ArrayList();
        _listMonsters = new ArrayList();
        _listNumber = 0;
        _monsters = new ArrayList();
        // RefreshPlayer sets Player_Position, which the first wave reads when it picks its room.
        RefreshPlayer();
        InfoList();
        // With GameBackTexiao, Yun2 is shown and XianShiRole runs after 1.5 s, then KaishiGame 1 s
        // later. With Xinshou, KaishiGame runs after 1 s. Otherwise the xinshou object is shown
        // and no wave starts from Awake.
        if (Player.GetInstance().GameBackTexiao)
        {
            GameObject gameui = GameObject.Find("Gameui");
            GameObject yun2 = gameui.transform.Find("Yun").gameObject.transform.Find("Yun2").gameObject;
            yun2.SetActive(true);
            Invoke("XianShiRole", 1.5f);
        }
        else if (Player.GetInstance().Xinshou)
        {
            Invoke("KaishiGame", 1f);
        }
        else
        {
            xinshou.SetActive(true);
        }
        Debug.Log("BattleManager started!");
        StartTime = DateTime.Now;
    }
    void Start()
    {
        // Called in Start so that every scene object's Awake has run before the music is
        // requested.
        AudioMange.GetInstance.SceneBgmAudioSourcePlay("Game");
    }

    void SetTeXiao()
    {
        // Runs a sequence of RoleScale settings on the hero, then calls XianShiRole after 2 s.
        GameObject role = _players[0] as GameObject;
        RoleScale rolescale = role.GetComponent<RoleScale>();
        rolescale.SetScale(false);
        rolescale.SetRuChang(false);
        rolescale.SetChuChang(true);
        rolescale.SetRoleChuChang(false);
        Invoke("XianShiRole",2.0f);
    }

    void XianShiRole()
    {
        GameObject role = _players[0] as GameObject;
        RoleScale rolescale = role.GetComponent<RoleScale>();
        rolescale.SetScale(true);
        rolescale.SetChuChang(false);
        rolescale.SetChuChang(true);
        Invoke("KaishiGame",1f);
    }

    public void KaishiGame()
    {
        // Spawns the first wave, zeroes MoniExp and MoniGold, and clears GameBackTexiao, the flag
        // Awake checks for the intro path.
        RefreshMonsters2();
        Player.GetInstance().MoniExp = 0;
        Player.GetInstance().MoniGold = 0;
        Player.GetInstance().GameBackTexiao = false;
    }

    public void RefreshPlayer()
    {
        // Integer Random.Range excludes the max, so _bornRoom runs from 0 to _maxRoom-1, and the
        // scene needs objects named R_0 up to that number.
        _bornRoom = UnityEngine.Random.Range(0, _maxRoom);
        Player.GetInstance().Player_Position = _bornRoom;
        Transform Refreshroom = GameObject.Find("R_" + _bornRoom.ToString()).transform;
        string url = "Roles/Heros/" + Player.GetInstance().player_roleID.ToString();
        GameObject role = Instantiate(Resources.Load(url), Refreshroom.position, Refreshroom.rotation) as GameObject;
        Player player = Player.GetInstance();
        Soldier s = role.GetComponent<Soldier>();
        // Roledata is indexed by role ID minus 1001, so role 1001 reads entry 0; the hero starts
        // with life equal to MaxLife.
        int i = player.player_roleID - 1001;
        s.life = player.Roledata[i].data.role_hp;
        s.MaxLife = player.Roledata[i].data.role_hp;
        s.Armor = player.Roledata[i].data.role_Armor;
        s.Baoji = player.Roledata[i].data.role_BaoJi;
        s.ShanBi = player.Roledata[i].data.role_ShanBi;
        s.Power = player.Roledata[i].data.role_Atk;
        _players.Add(role);
    }

    public void InfoBossMonster()
    {

        Player player = Player.GetInstance();
        // The boss room is picked from Player_Position's list, but unlike RefreshMonsters2 this
        // method does not store the new room back.
        int position = GetPosition(player.Player_Position);
        Transform Refreshroom = GameObject.Find("R_" + position.ToString()).transform;
        if (_BossMonsters.Count != 0)
        {
            // Only the first boss entry is spawned, and the whole list is cleared afterwards, so
            // GetBossCount reads 0 once this has run.
            GuankaMonsterNumber gmn = (GuankaMonsterNumber)_BossMonsters[0];
            if (gmn.monsterNumber_1 > 0)
            {
                for (int j = 0; j < gmn.monsterNumber_1; j++)
                {
                    // Offsets of 1 to 10 on both x and z place each monster in the +x, +z
                    // direction from the room point, never on the point itself.
                    Vector3 offset = new Vector3(UnityEngine.Random.Range(1.0f, 10.0f), 0, UnityEngine.Random.Range(1.0f, 10.0f));
                    string url = "Roles/Monsters/" + gmn.monsterID_1.ToString();
                    GameObject monster = Instantiate(Resources.Load(url), Refreshroom.position + offset, Refreshroom.rotation) as GameObject;
                    SetBossMonsterdata(monster, gmn.monsterID_1);
                }
            }
            if (gmn.monsterNumber_2 > 0)
            {
                for (int j = 0; j < gmn.monsterNumber_2; j++)
                {
                    Vector3 offset = new Vector3(UnityEngine.Random.Range(1.0f, 10.0f), 0, UnityEngine.Random.Range(1.0f, 10.0f));
                    string url = "Roles/Monsters/" + gmn.monsterID_2.ToString();
                    GameObject monster = Instantiate(Resources.Load(url), Refreshroom.position + offset, Refreshroom.rotation) as GameObject;
                    SetBossMonsterdata(monster, gmn.monsterID_2);
                }
            }
            if (gmn.monsterNumber_3 > 0)
            {
                for (int j = 0; j < gmn.monsterNumber_3; j++)
                {
                    Vector3 offset = new Vector3(UnityEngine.Random.Range(1.0f, 10.0f), 0, UnityEngine.Random.Range(1.0f, 10.0f));
                    string url = "Roles/Monsters/" + gmn.monsterID_3.ToString();
                    GameObject monster = Instantiate(Resources.Load(url), Refreshroom.position + offset, Refreshroom.rotation) as GameObject;
                    SetBossMonsterdata(monster, gmn.monsterID_3);
                }
            }
        }
        _BossMonsters.RemoveRange(0, _BossMonsters.Count);
    }

    //获取剩余boss怪物的数量
    public int GetBossCount()
    {
        return _BossMonsters.Count;
    }

    //获取剩余怪物列表的数量
    public int GetlistCount()
    {
        return _listMonsters.Count;
    }

    public void SetBossMonsterdata(GameObject monster,int id)
    {
        // Scale comes from the Soldier's own id field: id 6 gets 1.2 and any other id gets 2,
        // while the id parameter only selects coefficients.
        if (monster.GetComponent<Soldier>().id == 6)
        {
            monster.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            monster.transform.localScale = new Vector3(2f, 2f, 2f);
        }
        Player player = Player.GetInstance();
        Soldier s = monster.GetComponent<Soldier>();
        // monsterdate is indexed by GuankaID minus 1, so level 1 reads entry 0.
        int i = player.GuankaID-1;
        // Example: Bosshp 1000, hp coefficient 1.5, GuankaCoefficient 2 gives life 3000.
        float atkcoefficient = GetCoefficient(id,1);
        float armorcoefficient = GetCoefficient(id, 2);
        float hpcoefficient = GetCoefficient(id, 3);
        s.life = (int)(player.monsterdate[i].Bosshp * hpcoefficient * player.GuankaCoefficient);
        s.MaxLife = (int)(player.monsterdate[i].Bosshp * hpcoefficient * player.GuankaCoefficient);
        s.Armor = (int)(player.monsterdate[i].BossArmor * armorcoefficient * player.GuankaCoefficient);
        s.Power = (int)(player.monsterdate[i].BossAtk * atkcoefficient * player.GuankaCoefficient);
        // Baoji and ShanBi use the level multiplier only, with no per-type coefficient and no int
        // cast.
        s.Baoji = player.monsterdate[i].BossBaoji*player.GuankaCoefficient;
        s.ShanBi = player.monsterdate[i].BossShanbi * player.GuankaCoefficient;
        _monsters.Add(monster);
        // The name uses the list count after adding: with three monsters, removing one and
        // spawning another names the new one Monster3 again.
        monster.name = "Monster" + _monsters.Count.ToString();
    }

    /// <summary>
    /// Splits the level's entries by Type: 1 goes to the boss list and any other value to the wave
    /// list, in table order.
    /// </summary>
    void InfoList()
    {
        Player player = Player.GetInstance();
        for (int i=0;i< player.monsternum.Length; i++)
        {
            if (player.GuankaID == player.monsternum[i].ID)
            {
                GuankaMonsterNumber gu = player.monsternum[i];
                if (gu.Type == 1)
                {
                    _BossMonsters.Add(gu);
                }
                else
                {
                    _listMonsters.Add(gu);
                }
            }
        }
    }

    public void RefreshMonsters2()
    {
        Player player = Player.GetInstance();
        int position = GetPosition(player.Player_Position);
        // The chosen room is stored back, so the next wave picks its room from this room's list.
        player.Player_Position = position;
        Transform Refreshroom = GameObject.Find("R_" + position).transform;
        // Needs at least one wave left; the front entry is spawned and then removed, so
        // GetlistCount gives the waves still to come.
        GuankaMonsterNumber gmn = (GuankaMonsterNumber)_listMonsters[0];
        // An entry holds up to three monster types, each with a count; a count of 0 or less skips
        // that type.
        if (gmn.monsterNumber_1 > 0)
        {
            for (int j = 0; j < gmn.monsterNumber_1; j++)
            {
                Vector3 offset = new Vector3(UnityEngine.Random.Range(1.0f,10.0f),0,UnityEngine.Random.Range(1.0f, 10.0f));
                string url = "Roles/Monsters/" + gmn.monsterID_1.ToString();
                GameObject monster = Instantiate(Resources.Load(url), Refreshroom.position+offset, Refreshroom.rotation) as GameObject;
                SetMonsterdata(monster, gmn.monsterID_1);
            }
        }
        if (gmn.monsterNumber_2 > 0)
        {
            for (int j = 0; j < gmn.monsterNumber_2; j++)
            {
                Vector3 offset = new Vector3(UnityEngine.Random.Range(1.0f, 10.0f), 0, UnityEngine.Random.Range(1.0f, 10.0f));
                string url = "Roles/Monsters/" + gmn.monsterID_2.ToString();
                GameObject monster = Instantiate(Resources.Load(url), Refreshroom.position + offset, Refreshroom.rotation) as GameObject;
                SetMonsterdata(monster, gmn.monsterID_2);
            }
        }
        if (gmn.monsterNumber_3 > 0)
        {
            for (int j = 0; j < gmn.monsterNumber_3; j++)
            {
                Vector3 offset = new Vector3(UnityEngine.Random.Range(1.0f, 10.0f), 0, UnityEngine.Random.Range(1.0f, 10.0f));
                string url = "Roles/Monsters/" + gmn.monsterID_3.ToString();
                GameObject monster = Instantiate(Resources.Load(url), Refreshroom.position + offset, Refreshroom.rotation) as GameObject;
                SetMonsterdata(monster, gmn.monsterID_3);
            }
        }
        _listMonsters.RemoveAt(0);
    }


    /// <summary>
    /// Same scaling as SetBossMonsterdata, but from the Monster fields and without changing scale.
    /// </summary>
    public void SetMonsterdata(GameObject monster,int id)
    {
        Player player = Player.GetInstance();
        Soldier s = monster.GetComponent<Soldier>();
        int i = player.GuankaID - 1;
        float atkcoefficient = GetCoefficient(id, 1);
        float armorcoefficient = GetCoefficient(id, 2);
        float hpcoefficient = GetCoefficient(id, 3);
        s.life = (int)(player.monsterdate[i].MonsterHp * hpcoefficient * player.GuankaCoefficient);
        s.MaxLife = (int)(player.monsterdate[i].MonsterHp * hpcoefficient * player.GuankaCoefficient);
        s.Armor = (int)(player.monsterdate[i].MonsterArmor * armorcoefficient * player.GuankaCoefficient);
        s.Power = (int)(player.monsterdate[i].MonsterAtk * atkcoefficient * player.GuankaCoefficient);
        s.Baoji = player.monsterdate[i].MonsterBaoJi * player.GuankaCoefficient;
        s.ShanBi = player.monsterdate[i].MonsterShanBi * player.GuankaCoefficient;
        _monsters.Add(monster);
        monster.name = "Monster" + _monsters.Count.ToString();
    }

    /// <summary>
    /// type 1 gives attack, 2 gives armor and any other value gives hp. The loop has no break, so
    /// with duplicate IDs the last match wins, and with no match the result is 0, which makes every
    /// stat scaled by it 0.
    /// </summary>
    float GetCoefficient(int id,int type)
    {
        float baifenbi=0;
        Player player = Player.GetInstance();
        for (int i = 0; i < player.monsterinfo.Length; i++)
        {
            if (player.monsterinfo[i].ID == id)
            {
                if (type == 1)
                {
                    baifenbi = player.monsterinfo[i].atkCoefficient;
                }
                else if (type == 2)
                {
                    baifenbi = player.monsterinfo[i].armorCoefficient;
                }
                else
                {
                    baifenbi = player.monsterinfo[i].hpCoefficient;
                }
            }
        }
        return baifenbi;
    }

    public void RemoveSoldier(Soldier soldier)
    {
        // Only takes the object out of the list; the GameObject itself is not destroyed here.
        _monsters.Remove(soldier.gameObject);
    }

    public void RemoveAllMonster()
    {
        // Empties the list that enemy scans read, without destroying any monster objects.
        _monsters.RemoveRange(0, _monsters.Count);
    }

    // 搜索该战斗实体的敌军阵营
    public ArrayList getEnemies(BattleEntity battleEnt)
    {
        // The Player tag gets the monster list and every other tag gets the player list; both are
        // the live lists, not copies.
        if (battleEnt.gameObject.tag == "Player")
        {
            return _monsters;
        }
        else
        {
            return _players;
        }
    }

    public ArrayList getMonsters()
    {
        return _monsters;
    }

    public ArrayList getPlayer()
    {
        return _players;
    }

    /// <summary>
    /// Maps keys 0 to 8 to the nine room lists and picks a random room from the chosen list; any
    /// other key returns room 0. Example: key 2 with monsterPosition3 holding 4 and 7 returns 4 or
    /// 7.
    /// </summary>
    int GetPosition(int key)
    {
        Player player = Player.GetInstance();
        int position = 0;
        int x = 0;
        if (key == 0)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition1.Length);
            position = player.monsterPosition1[x];
        }
        else if (key == 1)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition2.Length);
            position = player.monsterPosition2[x];
        }
        else if (key == 2)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition3.Length);
            position = player.monsterPosition3[x];
        }
        else if (key == 3)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition4.Length);
            position = player.monsterPosition4[x];
        }
        else if (key == 4)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition5.Length);
            position = player.monsterPosition5[x];
        }
        else if (key == 5)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition6.Length);
            position = player.monsterPosition6[x];
        }
        else if (key == 6)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition7.Length);
            position = player.monsterPosition7[x];
        }
        else if (key == 7)
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition8.Length);
            position = player.monsterPosition8[x];
        }
        else if (key == 8 )
        {
            x = UnityEngine.Random.Range(0, player.monsterPosition9.Length);
            position = player.monsterPosition9[x];
        }

        return position;
    }
}
