/*
 * Holds the player's whole progress in memory: currency, level and experience, five roles, stages,
 * a 48-slot bag, achievements and audio settings. A GameDataManager store sits behind it. Start
 * loads the saved values into fields and resets session-only values. It then schedules InitItem
 * after 0.5 s, FristGameDeal after 4 s and the online-time tick after 60 s. Most setters write the
 * same change to both the field and data.gameData and then call Save, often after a Load. Bag
 * items sit in the parallel arrays itemID and itemNum, and -1 marks an empty slot. Achievement
 * progress methods change achievementSaveInfo in memory until AchievementDataSave writes it out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


/// <summary>
/// Awake stores the newest instance and keeps it across scene loads, so other scripts reach this
/// object through GetInstance instead of a scene reference.
/// </summary>
public class Player : MonoBehaviour {
    //显示作者信息
    public string SDK_Name;
    public string SDK_Version;
    public string SDK_Companey;
    public string SDK_Phone;
    public string SDK_DianxinMeize;
    public bool SDK_NameShow;
    public bool SDK_VersionShow;
    public bool SDK_CompaneyShow;
    public bool SDK_PhoneShow;
    //保存游戏数据
    public GameDataManager data;
    //引导
    public GameObject _object_xinshou;
    //audio
    public AudioSource _Music;
    public AudioListener _Listener;
    public bool StopMusic = true;
    //怪物
    public int monsterHp;
    //技能
    public bool skill1, skill2, skill3, skillRole;
    public string loadingname;
    public bool skillhurt;
    public bool Skill_Tiaozhan;//挑战BOSS
    //玩家游戏数据
    public int gold;
    public int zuan;
    /// <summary>
    /// 玩家等级经验数据
    /// </summary>
    public int player_lv;
    public int player_exp;
    /// <summary>
    /// Level table read by ReturnExp. It is searched by its _Lv value rather than indexed by level,
    /// so a level with no entry needs 0 experience.
    /// </summary>
    public Exp[] lv_exp = new Exp[100];//经验表单；
    public bool expType;//是否有经验
    /// <summary>
    /// 角色数据
    /// </summary>
    public bool roleType;
    /// <summary>
    /// Five role slots. A slot index is the role ID minus 1001, as in Savedata and AddItem, so role
    /// 1003 lives at index 2.
    /// </summary>
    public Role_Info[] roleinfo = new Role_Info[5];
    public RoleData[] Roledata = new RoleData[5];
    public int GengHuanID;
    public int player_roleID;
    /// <summary>
    /// Per-level role growth table searched by role_Lv in GetWLWexp and SetWLWDate. Its Length,
    /// 100, is also the role level cap in SetRoleData type 5 and in AddWLWExp.
    /// </summary>
    public Role_LvData[] wlwdata = new Role_LvData[100];
    /// <summary>
    /// 怪物数据
    /// </summary>
    public MonsterDate[] monsterdate = new MonsterDate[99];//服务器数据
    public SkillDate[] skilldate = new SkillDate[15];
    public MonsterInfo[] monsterinfo = new MonsterInfo[9];//读表数据
    public GuankaDiaoluo[] guankadate = new GuankaDiaoluo[99];
    public GuankaMonsterNumber[] monsternum = new GuankaMonsterNumber[396];
    /// <summary>
    /// 关卡数据
    /// </summary>
    public int CurveGuanKaID;
    public bool orMnum;
    /// <summary>
    /// Loaded from the save at start and raised by 0.5 on each SetGuankaCoefficient call.
    /// </summary>
    public float GuankaCoefficient;//玩家关卡伤害系数
    /// <summary>
    /// Ninety-nine stage entries. Clearing the entry at index i unlocks the one at i + 1, and the
    /// entry at index 98 has its own branch in SetGuanKaType.
    /// </summary>
    public GuankaType[] guanka = new GuankaType[99];
    /// <summary>
    /// SetGuankaID stores 100 as 99 and any other value unchanged.
    /// </summary>
    public int GuankaID;
    public int UpGuankaID;
    public int MoniGold;
    public int MoniExp;
    public bool Xinshou;
    public bool Xinshou1;
    /// <summary>
    /// 战斗特效数据
    /// </summary>
    public bool GameBackTexiao;
    /// <summary>
    /// 战斗数据
    /// </summary>
    public float buff_ZhengShang;
    public float buff_ZhengGong;
    public bool buff_WuDi;
    public float buff_ZhengFang;
    public float buff_HpUP;
    public float buff_TimeHp;
    public bool buff_TimeHpBool;
    public float buff_hp;
    public float buff_HuDun;//护盾
    public bool buff_HuDunBool;
    public float buff_fanshang;//反伤系数
    public bool zuanIsChance;
    public bool isBattle;
    public BuffTxT[] buff = new BuffTxT[43];
    /// <summary>
    /// Last date recorded in the save. UpdataTime overwrites it with the Cur*_Net values.
    /// </summary>
    public int oldTime_day, oldTime_month, oldTime_year;
    /// <summary>
    /// LoadPlayer fills these from the device clock.
    /// </summary>
    public int CurDay_Net, CurMonth_Net, CurYear_Net;
    /// <summary>
    /// 游戏内物品数据
    /// </summary>
    public int[] GameItem = new int[3];
    public int[] buffID = new int[3];
    public int[] buffNumber = new int[3];
    public bool buffButton = true;
    /// <summary>
    /// Item catalogue. AddItem and ListAddItem look IDs up here, and an ID missing from it is never
    /// placed in the bag.
    /// </summary>
    public ItemDate[] itemDate = new ItemDate[12];
    public GoodsInfo[] shopDate = new GoodsInfo[15];
    /// <summary>
    /// Catalogue entries for the occupied bag slots, in slot order. A stack split over two slots
    /// adds two entries, and Count compared with 48 is the full-bag test.
    /// </summary>
    public List<ItemDate> itemList = new List<ItemDate>();
    /// <summary>
    /// Slot k holds item itemID[k] with count itemNum[k], and -1 in itemID marks an empty slot.
    /// Occupied slots must stay packed at the front, because ListAddItem stops at the first -1.
    /// </summary>
    public int[] itemID = new int[48];
    public int[] itemNum = new int[48];
    public int[] selected = new int[3];
    public int choice = -1;
    public AchievementDate[] achievementDate = new AchievementDate[144];
    /// <summary>
    /// Indexed in step with achievementDate: achievementDate[i].number is the target and this entry
    /// holds the progress. The progress methods complete an entry only while isComplete is 1, and
    /// then set it to 2.
    /// </summary>
    public AchievementSaveInfo[] achievementSaveInfo = new AchievementSaveInfo[144];
    public bool Boss_ShuaXin;
    public bool gameMusic;
    /// <summary>
    /// 游戏音效
    /// </summary>
    public bool AudioOpen;
    public float AudioVolume;
    //区分进入游戏场景或者战斗场景判断
    public bool isPlayGame = true;
    //区分第一次进入游戏
    [HideInInspector]
    public bool ISFristLoading = true;
    //怪物位置坐标
    public int[] monsterPosition1 = new int[3];
    public int[] monsterPosition2 = new int[5];
    public int[] monsterPosition3 = new int[3];
    public int[] monsterPosition4 = new int[5];
    public int[] monsterPosition5 = new int[8];
    public int[] monsterPosition6 = new int[5];
    public int[] monsterPosition7 = new int[3];
    public int[] monsterPosition8 = new int[5];
    public int[] monsterPosition9 = new int[3];
    public bool ISFightScene;  //判断是否是战斗场景
    public int Player_Position;//主角位置
    public Dictionary<string, LibaoData> LibaoDatas = new Dictionary<string, LibaoData>();
    public bool SCLibao;
    public bool TYLibao;
    public bool ISFristLevelUp;
    //单例
    private static Player instance = null;
    public static Player GetInstance()
    {
        if (instance == null)
        {
            Debug.LogError("can not get the player instance!");
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }
	/// <summary>
	/// Loads state first, then turns off screen sleep. A forced garbage collection then runs every
	/// 10 seconds, starting 10 seconds in.
	/// </summary>
	void Start () {
        LoadPlayer();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        InvokeRepeating("GCCollection", 10, 10);
    }

    void GCCollection()
    {
        GC.Collect();
    }

    /// <summary>
    /// Copies saved values into fields and resets session values. data must be assigned before
    /// Start, and the delayed calls scheduled here read data.gameData after this load.
    /// </summary>
    void LoadPlayer()
    {
        //设置怪物血量
        data.Load();

        // Session-only skill and combat flags, set fresh on every start and not read from the
        // save.
        monsterHp = 100;
        skill1 = true;
        skill2 = true;
        skill3 = true;
        skillhurt = false;
        skillRole = true;
        Boss_ShuaXin = true;
        gameMusic = false;
        Xinshou = data.gameData.Xinshou;
        Xinshou1 = data.gameData.Xinshou1;
        // The tutorial object is shown only while the first tutorial flag in the save is still
        // false.
        if (Xinshou == false)
        {
            _object_xinshou.SetActive(true);
        }
        else
        {
            _object_xinshou.SetActive(false);
        }

        MoniGold = 0;
        MoniExp = 0;

        gold = data.gameData.gold;
        zuan = data.gameData.zuan;

        //经验
        player_lv = data.gameData.player_lv;
        player_exp = data.gameData.player_exp;

        //角色数据
        roleType = data.gameData.roleType;

        // Copies each role field by field from the save and expects the save to hold at least five
        // roles.
        for (int i = 0; i < 5; i++)
        {

            roleinfo[i] = data.gameData.roleinfo[i];
            Roledata[i].data = data.gameData.roledata[i].data;

            Roledata[i].Role_exp = data.gameData.roledata[i].Role_exp;
            Roledata[i].Role_lv = data.gameData.roledata[i].Role_lv;
            Roledata[i].Role_suo = data.gameData.roledata[i].Role_suo;

            Roledata[i].SkillLV_1 = data.gameData.roledata[i].SkillLV_1;
            Roledata[i].SkillLV_2 = data.gameData.roledata[i].SkillLV_2;
            Roledata[i].SkillLV_3 = data.gameData.roledata[i].SkillLV_3;
        }

        player_roleID = data.gameData.player_roleID;
        //角色武灵网经验等级
        GengHuanID = 0;

        //关卡数据
        UpGuankaID = 0;
        CurveGuanKaID = 0;
        GameBackTexiao = false;
        GuankaID = data.gameData.GuankaID;//关卡ID;
        GuankaCoefficient = data.gameData.GuankaCoefficient;
        // Copies all 99 stage entries, so the saved stage array must have at least that many.
        for (int x = 0; x < 99; x++)
        {
            guanka[x] = data.gameData.guanka[x];
        }
        //战斗数据
        buff_ZhengShang = 0;
        buff_ZhengGong = 0;
        buff_WuDi = false;
        buff_ZhengFang = 0;
        buff_HpUP = 0;
        buff_TimeHp = 0;
        buff_TimeHpBool = false;
        buff_hp = 0;
        buff_HuDun = 0;
        buff_HuDunBool = false;

        buff_fanshang = 0;
        //物品信息初始化
        for(int index = 0; index < selected.Length; index ++)
        {
            selected[index] = 0;
        }
        // The bag loads half a second later. Until InitItem runs, itemID and itemNum hold their
        // default zeros and itemList is empty. FristGameDeal, at 4 seconds, relies on this having
        // run.
        Invoke("InitItem", 0.5f);

        //初始化actievementSaveInfo
        for (int i = 0; i < achievementSaveInfo.Length; i++)
        {
            achievementSaveInfo[i].id = data.gameData.achievementSaveInfo[i].id;
            achievementSaveInfo[i].completeNum = data.gameData.achievementSaveInfo[i].completeNum;
            achievementSaveInfo[i].isComplete = data.gameData.achievementSaveInfo[i].isComplete;
        }

        oldTime_day = data.gameData.oldTime_day;
        oldTime_month = data.gameData.oldTime_month;
        oldTime_year = data.gameData.oldTime_year;
        //没有网络时间，取本机的今天
        CurDay_Net = DateTime.Now.Day;
        CurMonth_Net = DateTime.Now.Month;
        CurYear_Net = DateTime.Now.Year;

        // Starts the online-time chain. SetOnlineTimeLength schedules its own next call each time.
        Invoke("SetOnlineTimeLength", 60);

        AudioOpen = data.gameData.AudioOpen;
        AudioVolume = data.gameData.AudioVolume;

        SCLibao = data.gameData.SCLibao;
        TYLibao = data.gameData.TYLibao;
        ISFristLevelUp = data.gameData.ISFristLevelUp;
        // Runs after AudioOpen and AudioVolume are loaded, so the audio manager applies the saved
        // settings.
        AudioMange.GetInstance.AudioSoucesVolumeChange();

        // The first-launch gift waits 4 seconds, after the bag load at 0.5 seconds.
        Invoke("FristGameDeal", 4f);

        ///////////////////////////////////////////////////////怪物位置坐标///////////////////////////////////////////////////////
        monsterPosition1[0] = 1;
        monsterPosition1[1] = 3;
        monsterPosition1[2] = 4;

        monsterPosition2[0] = 0;
        monsterPosition2[1] = 2;
        monsterPosition2[2] = 3;
        monsterPosition2[3] = 4;
        monsterPosition2[4] = 5;

        monsterPosition3[0] = 1;
        monsterPosition3[1] = 4;
        monsterPosition3[2] = 5;

        monsterPosition4[0] = 0;
        monsterPosition4[1] = 1;
        monsterPosition4[2] = 4;
        monsterPosition4[3] = 6;
        monsterPosition4[4] = 7;

        monsterPosition5[0] = 0;
        monsterPosition5[1] = 1;
        monsterPosition5[2] = 2;
        monsterPosition5[3] = 3;
        monsterPosition5[4] = 5;
        monsterPosition5[5] = 6;
        monsterPosition5[6] = 7;
        monsterPosition5[7] = 8;

        monsterPosition6[0] = 1;
        monsterPosition6[1] = 2;
        monsterPosition6[2] = 4;
        monsterPosition6[3] = 7;
        monsterPosition6[4] = 8;

        monsterPosition7[0] = 3;
        monsterPosition7[1] = 4;
        monsterPosition7[2] = 7;

        monsterPosition8[0] = 3;
        monsterPosition8[1] = 4;
        monsterPosition8[2] = 5;
        monsterPosition8[3] = 6;
        monsterPosition8[4] = 8;

        monsterPosition9[0] = 4;
        monsterPosition9[1] = 5;
        monsterPosition9[2] = 7;
        /////////////////////////////////////////////////////主角位置/////////////////////////////////////////////////////
        Player_Position = 0;
    }

    /// <summary>
    /// 第一次进入游戏处理,赠送初始物品
    /// </summary>
    void FristGameDeal()
    {
        // Gives three of each starting item once. Each AddItem call loads and saves. The save is
        // then reloaded, the first-game flag is cleared and saved, and the gift is not given again
        // on later launches.
        if (data.gameData.ISFristGame == true)
        {
            AddItem(500004, 3);
            AddItem(500005, 3);
            AddItem(500006, 3);
            data.Load();
            data.gameData.ISFristGame = false;
            data.Save();
        }
    }
    /// <summary>
    /// true starts the music source and false stops it.
    /// </summary>
    public void Set_Music(bool or)
    {
        if (or)
        {
            _Music.Play();
        }
        else
        {
            _Music.Stop();
        }
    }

    //设置新手引导是否在battle1场景出现过
    public void SetXinShou(int index)
    {
        // Index 1 sets the first tutorial flag and index 2 the second. Any other index only
        // reloads and saves.
        Load();
        if (index == 1)
        {
            Xinshou = true;
            data.gameData.Xinshou = true;
        }
        else if (index == 2)
        {
            Xinshou1 = true;
            data.gameData.Xinshou1 = true;
        }
        Save();
    }

    /// <summary>
    /// Linear search of wlwdata by level that returns the first match's experience, or 0 if no
    /// level matches. AddWLWExp then treats 0 as the threshold.
    /// </summary>
    public int GetWLWexp(int lv)
    {
        int exp = 0;
        for (int i = 0; i < 100; i++)
        {
            if (lv == wlwdata[i].role_Lv)
            {
                exp = wlwdata[i].role_Exp;
                break;
            }
        }
        return exp;
    }
    //关卡开锁设置,用于设置其他关卡信息
    public void SetGuanKaType(int id)
    {
        Load();
        // ID 99 is cleared without unlocking a next entry, because index 98 is the last one.
        if (id == 99)
        {
            guanka[98].tongguan = true;
            data.gameData.guanka[98].tongguan = true;
            Save();
            return;
        }
        // For any other ID, each matching entry is marked cleared and the following entry
        // unlocked, in both copies. For example, a match at index 4 sets guanka[5].suo.
        for (int i = 0; i < 99; i++)
        {
            if (guanka[i].ID == id)
            {
                guanka[i].tongguan = true;
                //开锁标志
                guanka[i + 1].suo = true;
                data.gameData.guanka[i].tongguan = true;
                data.gameData.guanka[i + 1].suo = true;
            }
        }
        Save();
    }

    public void SetRoleID(int id)
    {
        Load();
        // Sets the active role ID in memory and in the save after a reload.
        player_roleID = id;
        data.gameData.player_roleID = id;
        Save();
    }


    public void SetRoleType()
    {
        // Saves without a Load first, so any unsaved in-memory changes in data.gameData are
        // written too.
        roleType = true;
        data.gameData.roleType = true;
        Save();
    }


    public void InitRoleData(int i, Role_Info info)
    {
        // Sets the role info in both copies without saving, so the caller must call Save for it to
        // persist.
        data.gameData.roleinfo[i] = info;
        Roledata[i].data = info;
        data.gameData.roledata[i].data = info;
    }

    private void SetWLWDate(int lv, int key)
    {
        // Recomputes attack, armor and hp for slot key as the table base at level lv times the
        // role's multiplier, truncated to int. For example, base attack 200 with role_Gongji 1.5
        // gives 300.
        Load();
        for (int i = 0; i < 100; i++)
        {

            if (wlwdata[i].role_Lv == lv)
            {
                // The new value replaces the old one instead of adding to it, so any earlier
                // bonuses from SetRoleData types 1–3 are overwritten.
                Roledata[key].data.role_Atk = (int)(wlwdata[i].role_Atk * Roledata[key].data.role_Gongji);
                data.gameData.roledata[key].data.role_Atk = Roledata[key].data.role_Atk;

                Roledata[key].data.role_Armor = (int)(wlwdata[i].role_Armor * Roledata[key].data.role_Fangyu);
                data.gameData.roledata[key].data.role_Armor = Roledata[key].data.role_Armor;

                Roledata[key].data.role_hp = (int)(wlwdata[i].role_hp * Roledata[key].data.role_Shengming);
                data.gameData.roledata[key].data.role_hp = Roledata[key].data.role_hp;
            }
        }
        Save();
    }
    //设置武灵网数据，type=1,2,3,4,5,6,7
    public void SetRoleData(int type, int key, int Number = 0)
    {
        // type picks the change. Types 1–3 add Number to attack, armor or hp and do not save. Type
        // 4 unlocks the role, type 5 adds levels, type 6 sets experience to Number, and type 7
        // recomputes stats from the current level.
        switch (type)
        {
            case 1:
                //加成后数值
                Roledata[key].data.role_Atk = Roledata[key].data.role_Atk + Number;
                data.gameData.roledata[key].data.role_Atk = data.gameData.roledata[key].data.role_Atk + Number;
                break;
            case 2:
                //防御
                Roledata[key].data.role_Armor = Roledata[key].data.role_Armor + Number;
                data.gameData.roledata[key].data.role_Armor = data.gameData.roledata[key].data.role_Armor + Number;
                break;
            case 3:
                //血量
                Roledata[key].data.role_hp = Roledata[key].data.role_hp + Number;
                data.gameData.roledata[key].data.role_hp = data.gameData.roledata[key].data.role_hp + Number;
                break;
            case 4:
                //角色开锁设置
                Roledata[key].Role_suo = true;
                data.gameData.roledata[key].Role_suo = true;
                Save();
                break;
            case 5:
                //设置等级
                Roledata[key].Role_lv += Number;
                // Caps the level at wlwdata.Length (100). For example, level 99 plus 3 becomes
                // 100.
                if (Roledata[key].Role_lv > wlwdata.Length)
                {
                    Roledata[key].Role_lv = wlwdata.Length;
                }
                data.gameData.roledata[key].Role_lv += Number;
                if (data.gameData.roledata[key].Role_lv > wlwdata.Length)
                {
                    data.gameData.roledata[key].Role_lv = wlwdata.Length;
                }
                Save();
                break;
            case 6:
                //设置经验
                Roledata[key].Role_exp = Number;
                data.gameData.roledata[key].Role_exp = Number;
                Save();
                break;
            case 7:
                //属性设置
                SetWLWDate(Roledata[key].Role_lv, key);
                break;
        }
        // Unlocks and level changes are reported to achievements. An unlock reports the slot as a
        // role ID, so key 2 reports 1003.
        if (type == 4)
        {
            AchievementStatic.instance.Set(AchievementNamespace.AchievementType.UnlockRole, key + 1001);
        }
        else if (type == 5)
        {
            AchievementStatic.instance.Set(AchievementNamespace.AchievementType.RoleLevel, Roledata[key].Role_lv);
        }
    }

    /// <summary>
    /// 设置关卡系数
    /// </summary>
    public void SetGuankaCoefficient()
    {
        // Each call raises the coefficient by 0.5 in both copies, for example 1.0 to 1.5 to 2.0.
        Load();
        GuankaCoefficient += 0.5f;
        data.gameData.GuankaCoefficient += 0.5f;
        Save();
    }

    public void SetGuankaID(int id)
    {
        Load();
        // Stores 100 as 99 and any other ID unchanged.
        if (id == 100)
        {
            GuankaID = 99;
            data.gameData.GuankaID = 99;
        }
        else
        {
            GuankaID = id;
            data.gameData.GuankaID = id;
        }
        Save();
    }

    ///重新设置关卡数据
    private void InfoGuankaSuo()
    {
        // Resets stage progress: only the first entry stays unlocked and none are cleared.
        Load();
        for (int i = 0; i < 99; i++)
        {
            if (i == 0)
            {
                //开锁标志
                guanka[i].suo = true;
                data.gameData.guanka[i].suo = true;
            }
            else
            {
                guanka[i].suo = false;
                data.gameData.guanka[i].suo = false;
            }
            guanka[i].tongguan = false;
            data.gameData.guanka[i].tongguan = false;
        }
        Save();
    }
    /// <summary>
    /// 钻石，金币
    /// </summary>
    public void AddGold(int gold_num)
    {
        // Adds to both copies without a Load first, then saves. The amount counts toward the gold
        // achievement only when the achievement system exists.
        data.gameData.gold += gold_num;
        gold += gold_num;
        Save();

        AchievementStatic achievementInstance = AchievementStatic.instance;
        if (achievementInstance != null)
        {
            achievementInstance.Set(AchievementNamespace.AchievementType.GetGoldNum, gold_num);
        }

    }

    public void ChengjiuGold(int gold_num)
    {
        AchievementStatic.instance.Set(AchievementNamespace.AchievementType.GetGoldNum, gold_num);
    }
    /// <summary>
    /// Deducts only when the balance covers the cost. For example, gold 50 and a cost of 80 returns
    /// false and changes nothing. The saved gold is set from the field, not subtracted separately.
    /// </summary>
    public bool UseGold(int num)
    {
        if ((gold - num) >= 0)
        {
            gold -= num;
            data.gameData.gold = gold;
            Save();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AddZuan(int zuan_num)
    {
        Load();
        data.gameData.zuan += zuan_num;
        zuan += zuan_num;
        // zuanIsChance is set on each add and on each successful spend.
        zuanIsChance = true;
        Save();
    }


    public bool UseZuan(int Zuan_num)
    {
        Load();
        // Checks the in-memory balance. A failed check leaves both copies unchanged and returns
        // false.
        if (zuan - Zuan_num >= 0)
        {
            data.gameData.zuan -= Zuan_num;
            zuan -= Zuan_num;
            Save();
            zuanIsChance = true;
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// 经验升级系统
    /// </summary>

    public int ReturnExp(int lv)
    {
        // Returns the experience needed at level lv from the first matching table entry, or 0 when
        // no level matches.
        int num = 0;
        for (int i = 0; i < lv_exp.Length; i++)
        {
            if (lv_exp[i]._Lv == lv)
            {
                num = lv_exp[i]._Exp;
                break;
            }
        }
        return num;
    }

    public void SetPlayerLv(int LvNumber = 1)
    {
        // Adds LvNumber levels to both copies, then reports the new level to achievements.
        player_lv += LvNumber;
        data.gameData.player_lv += LvNumber;
        Save();
        AchievementStatic.instance.Set(AchievementNamespace.AchievementType.PlayerLevel, player_lv);
       
    }

    public void SetExpNumber(int expNumber)
    {
        player_exp = expNumber;
        data.gameData.player_exp = expNumber;
        Save();
    }

    public bool AddExp(int num)
    {
        // Levels up at most once per call and carries over the surplus. For example, at level 3
        // needing 100, with experience 80, adding 50 gives 130. That stores 30, moves to level 4
        // and returns true. A sum exactly at the threshold stores 0.
        int sum = player_exp + num;
        int value = ReturnExp(player_lv);//表格中需要的经验值

        if (sum > value)
        {
            SetExpNumber((sum - value));
            SetPlayerLv();
            return true;
        }
        else if (sum == value)
        {

            SetExpNumber(0);

            SetPlayerLv();
            return true;
        }

        SetExpNumber(sum);
        return false;
    }

    //返回技能的系数
    private float GetSkillXishu(int id)
    {
        // Returns the ShengJiXishu of the first of 15 skills with this ID, or 0 when none matches.
        float xishu = 0;
        for (int i = 0; i < 15; i++)
        {
            if (skilldate[i].ID == id)
            {
                xishu = skilldate[i].ShengJiXishu;
                return xishu;
            }
        }
        return xishu;
    }
    //技能等级
    public void SetSkillLv(int key, int type, int Skillid)
    {
        AchievementStatic achievementInstance = AchievementStatic.instance;

        // Types 1 and 2 raise skill 1 and skill 2. Any other value raises skill 3. Each level adds
        // the skill's coefficient to the role's matching multiplier in both copies.
        if (type == 1)
        {
            Roledata[key].SkillLV_1 += 1;
            //加系数
            Roledata[key].data.role_SkillXishu_1 = Roledata[key].data.role_SkillXishu_1 + GetSkillXishu(Skillid);
            data.gameData.roledata[key].SkillLV_1 += 1;
            data.gameData.roledata[key].data.role_SkillXishu_1 = data.gameData.roledata[key].data.role_SkillXishu_1 + GetSkillXishu(Skillid);

            if (achievementInstance != null)
            {
                achievementInstance.Set(AchievementNamespace.AchievementType.SkillLevel, Roledata[key].SkillLV_1);
            }
        }
        else if (type == 2)
        {
            Roledata[key].SkillLV_2 += 1;
            //加系数
            Roledata[key].data.role_SkillXishu_2 = Roledata[key].data.role_SkillXishu_2 + GetSkillXishu(Skillid);
            data.gameData.roledata[key].SkillLV_2 += 1;
            data.gameData.roledata[key].data.role_SkillXishu_2 = data.gameData.roledata[key].data.role_SkillXishu_2 + GetSkillXishu(Skillid);

            if (achievementInstance != null)
            {
                achievementInstance.Set(AchievementNamespace.AchievementType.SkillLevel, Roledata[key].SkillLV_2);
            }
        }
        else
        {
            Roledata[key].SkillLV_3 += 1;
            //加系数
            Roledata[key].data.role_SkillXishu_3 = Roledata[key].data.role_SkillXishu_3 + GetSkillXishu(Skillid);
            data.gameData.roledata[key].SkillLV_3 += 1;
            data.gameData.roledata[key].data.role_SkillXishu_3 = data.gameData.roledata[key].data.role_SkillXishu_3 + GetSkillXishu(Skillid);

            if (achievementInstance != null)
            {
                achievementInstance.Set(AchievementNamespace.AchievementType.SkillLevel, Roledata[key].SkillLV_3);
            }
        }
        Save();
    }
    /// <summary>
    /// 武灵网的经验系统（成长)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool AddWLWExp(int key, int num)
    {

        // The threshold is the table experience for the next level. A role at the cap of 100
        // returns false before anything is stored. For example, at level 5 with experience 40,
        // adding 30 against a threshold of 60 leaves 10 at level 6.
        int sum = Roledata[key].Role_exp + num;
        int value = GetWLWexp(Roledata[key].Role_lv + 1);
        if (Roledata[key].Role_lv == wlwdata.Length)
        {
            return false;
        }
        if (sum > value)
        {
            //属性
            SetRoleData(6, key, (sum - value));
            //等级
            SetRoleData(5, key, 1);
            //属性 
            SetRoleData(7, key);
            return true;
        }
        else if (sum == value)
        {
            //属性
            SetRoleData(6, key);
            //等级
            SetRoleData(5, key, 1);
            //属性 
            SetRoleData(7, key);
            return true;
        }
        //属性
        SetRoleData(6, key, sum);
        return false;

    }

    public void Load()
    {
        // Many setters call this first so that they work on the freshly read save.
        data.Load();
    }

    public void Save()
    {
        data.Save();
    }
    /// <summary>
    /// 存储角色经验，角色，关卡，金币
    /// </summary>
    public void Savedata()
    {
        // Pushes in-memory level, experience, gold, stage and role data into the save. The role
        // array is replaced by a shallow Clone of Roledata. The active role's slot, player_roleID
        // minus 1001 (1002 gives 1), is then copied again field by field.
        Load();
        //经验
        data.gameData.player_lv = player_lv;
        data.gameData.player_exp = player_exp;
        //金币
        data.gameData.gold = gold;
        //关卡
        data.gameData.GuankaID = GuankaID;

        //role
        data.gameData.roledata = (RoleData[])Roledata.Clone();
        int key = player_roleID - 1001;
        data.gameData.roledata[key].data = Roledata[key].data;
        data.gameData.roledata[key].Role_exp = Roledata[key].Role_exp;
        data.gameData.roledata[key].Role_lv = Roledata[key].Role_lv;
        Save();
    }

    void InitItem()
    {
        // Copies all 48 slots from the save and then rebuilds itemList.
        for(int i = 0; i < itemID.Length; i ++)
        {
            itemID[i] = data.gameData.itemID[i];
            itemNum[i] = data.gameData.itemNum[i];
        }
        ListAddItem();
    }

    void ListAddItem()
    {
        // Rebuilt from scratch and stops at the first empty slot. An ID missing from the catalogue
        // adds nothing.
        itemList.Clear();
        for(int i = 0; i < itemID.Length; i ++)
        {
            if(itemID[i] == -1)
            {
                break;
            }
            for(int j = 0; j < itemDate.Length; j ++)
            {
                if(itemDate[j].ID == itemID[i])
                {
                    itemList.Add(itemDate[j]);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// The bag counts as full at 48 listed entries, one per slot.
    /// </summary>
    public bool CheckItem()
    {
        if ((itemList.Count) >= 48)
        {
            return true;
        }
        return false;
    }

    //增加物品，修改背包数据，考虑物品增加超过一定数量
    public void AddItem(int itemId, int itemNum)
    {
        // Item 500001 never goes into the bag. Its quantity goes to the active role as growth
        // experience through AddWLWExp.
        if(itemId == 500001)
        {
            AddWLWExp(player_roleID - 1001, itemNum);
            return;
        }
    
        data.Load();
        // Only catalogue IDs are handled. Any other ID just reloads and saves.
        for(int i = 0; i < itemDate.Length; i ++)//检测本身游戏中是否有该物品
        {
            if(itemDate[i].ID == itemId)
            {
                // Item already held: find its first slot, then move j over the following slots
                // with the same ID so the amount goes onto the last stack.
                if(itemList.Contains(itemDate[i]))//容器中是否有
                {
                    for(int j = 0; j < itemID.Length; j ++)
                    {
                        if(itemID[j] == itemId)
                        {
                            // k only limits the number of steps. The test reads itemID[j + 1], and
                            // j moves forward on each match until the next ID differs.
                            for(int k = j; k < itemID.Length - 1; k ++)
                            {
                                if(itemID[j + 1] == itemId)
                                {
                                    j ++;
                                }
                                else if(itemID[j + 1] != itemId)
                                {
                                    break;
                                }
                            }
                            
                            this.itemNum[j] += itemNum;
                            data.gameData.itemNum[j] = this.itemNum[j];
                            // A stack over 99 with room to spare splits in two. For example, 90
                            // plus 40 gives 130. Sort1 opens an empty slot at j and moves the
                            // stack to j + 1. Slot j then gets 99 of the same ID and slot j + 1
                            // keeps 31.
                            if (this.itemNum[j] > 99 && !CheckItem())
                            {
                                Sort1(j);
                                itemID[j] = itemID[j + 1];
                                this.itemNum[j + 1] = this.itemNum[j+1] - 99;
                                this.itemNum[j] = 99;
                                ListAddItem();
                                data.gameData.itemID[j] = itemID[j];
                                data.gameData.itemID[j + 1] = itemID[j + 1];
                                data.gameData.itemNum[j + 1] = this.itemNum[j + 1];
                                data.gameData.itemNum[j] = this.itemNum[j];
                            }
                            else if(this.itemNum[j] > 99 && CheckItem())
                            {
                                this.itemNum[j] = 99;
                                data.gameData.itemNum[j] = this.itemNum[j];
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // New item: refused when the bag is full. Otherwise it goes into the first
                    // empty slot in both copies.
                    if(CheckItem())//满了
                    {
                        return;
                    }
                    itemList.Add(itemDate[i]);
                    for(int j = 0; j < itemID.Length; j ++)
                    {
                        if(itemID[j] == -1)
                        {
                            itemID[j] = itemId;
                            this.itemNum[j] = itemNum;
                            data.gameData.itemID[j] = itemID[j];
                            data.gameData.itemNum[j] = this.itemNum[j];
                            break;
                        }
                    }
                }
                break;
            }
        }
        data.Save();
    }

    /// <summary>
    /// Finds the first empty slot at or after index and moves it down to index by swapping with
    /// each slot in turn, in both copies. Items from index up to the gap shift up one place. For
    /// example, IDs [5,8,-1] with index 0 become [-1,5,8].
    /// </summary>
    private void Sort1(int index)
    {
        for(int i = index; i < itemID.Length; i ++)
        {
            if(itemID[i] == -1)
            {
                for(int j = i; j > index; j--)
                {
                    int temp = itemID[j];
                    itemID[j] = itemID[j - 1];
                    itemID[j - 1] = temp;

                    int temp1 = itemNum[j];
                    itemNum[j] = itemNum[j - 1];
                    itemNum[j - 1] = temp1;


                    int temp3 = data.gameData.itemID[j];
                    data.gameData.itemID[j] = data.gameData.itemID[j - 1];
                    data.gameData.itemID[j - 1] = temp3;

                    int temp2 = data.gameData.itemNum[j];
                    data.gameData.itemNum[j] = data.gameData.itemNum[j - 1];
                    data.gameData.itemNum[j - 1] = temp2;



                }
                break;
            }
        }
    }

    //使用物品,修改背包数据
    public void UseItem(int itemId, int itemNum = 1)
    {
        // Takes the amount from the first slot holding the ID. At zero or below, the slot is
        // cleared to -1 in both copies, the bag is compacted, and one catalogue entry is removed
        // from itemList.
        data.Load();
        for(int i = 0; i < itemID.Length; i ++)
        {
            if(itemID[i] == itemId)
            {
                this.itemNum[i] -= itemNum;
                data.gameData.itemNum[i] = this.itemNum[i];
                if (this.itemNum[i] <= 0)
                {
                    //删除
                    itemID[i] = -1;
                    this.itemNum[i] = -1;
                    data.gameData.itemID[i] = itemID[i];
                    data.gameData.itemNum[i] = this.itemNum[i];
                    //重新排序
                    Sort();

                    for (int j = 0; j < itemDate.Length; j++)//找本物品，删除该容器内容
                    {
                        if (itemDate[j].ID == itemId)
                        {
                            itemList.Remove(itemDate[j]);
                            break;
                        }
                    }
                }
                break;
            }
        }
        data.Save();
    }

    //寻找拥有该id物品的数量
    public int FindItemNum(int itemId)
    {
        // Returns the count of the first matching slot only, so the second half of a split stack
        // is not added.
        for(int i = 0; i < itemID.Length; i ++)
        {
            if(itemID[i] == itemId)
            {
                return itemNum[i];
            }
        }
        return 0;
    }

    //删除物品后,排序
    void Sort()
    {
        // A single forward pass that swaps each -1 with a following item. Because i then reaches
        // the moved -1 again, one cleared slot travels to the end. For example, [7,-1,9,4] becomes
        // [7,9,4,-1]. Counts are packed the same way, since a cleared slot's count is also -1.
        for(int i = 0; i < itemID.Length - 1; i ++)
        {
            if(itemID[i] == -1 && itemID[i + 1] != -1)
            {
                itemID[i] = itemID[i + 1];
                itemID[i + 1] = -1;
                data.gameData.itemID[i] = data.gameData.itemID[i+1];
                data.gameData.itemID[i + 1] = -1;
            }
        }
        for(int i = 0; i < itemNum.Length - 1; i ++)
        {
            if(itemNum[i] == -1 && itemNum[i + 1] != -1)
            {
                itemNum[i] = itemNum[i + 1];
                itemNum[i + 1] = -1;
                data.gameData.itemNum[i] = data.gameData.itemNum[i + 1];
                data.gameData.itemNum[i + 1] = -1;
            }
        }
    }




    /// <summary>
    /// 成就系
    /// </summary>

    public void AchievementStateSet(int id, int isComplete)
    {
        // Sets the state of the first entry with this id in both copies, without saving.
        for(int i = 0; i < achievementSaveInfo.Length; i ++)
        {
            if(achievementSaveInfo[i].id == id)
            {
                achievementSaveInfo[i].isComplete = isComplete;
                data.gameData.achievementSaveInfo[i].isComplete = achievementSaveInfo[i].isComplete;
                break;
            }
        }
    }

    //击杀成就计算
    public bool KillMonster(int i)
    {
        // i is an index into the achievement arrays, not an id. Completion needs state 1 and a
        // count at or above the target. For example, with a target of 50, the kill that takes the
        // count from 49 to 50 returns true once.
        bool isComplete = false;
        achievementSaveInfo[i].completeNum += 1;
        data.gameData.achievementSaveInfo[i].completeNum = achievementSaveInfo[i].completeNum;
        if (achievementSaveInfo[i].completeNum >= achievementDate[i].number && achievementSaveInfo[i].isComplete == 1)
        {
            achievementSaveInfo[i].isComplete = 2;
            // The count is mirrored to the save here, but the 2 state stays in memory until
            // AchievementDataSave runs.
            isComplete = true;
        }
        if (isComplete)
            return true;
        else
            return false;
    }


    /// <summary>
    /// 存储成就对象数据
    /// </summary>
    public void AchievementDataSave()
    {
        // Reloads, copies every in-memory progress entry over the saved one, and saves. This is
        // where states set to 2 by the progress methods reach the save.
        data.Load();
        for(int i = 0; i < achievementSaveInfo.Length; i ++)
        {
            data.gameData.achievementSaveInfo[i] = achievementSaveInfo[i];
        }
        data.Save();
    }

    //成就判断中玩家等级
    public bool LevelChange(int i, int lv)
    {
        // Progress only rises: it keeps the larger of the stored value and lv.
        bool isComplete = false;
        if (achievementSaveInfo[i].completeNum < lv)
        {
            achievementSaveInfo[i].completeNum = lv;
        }
        if (achievementSaveInfo[i].completeNum >= achievementDate[i].number && achievementSaveInfo[i].isComplete == 1)
        {
            achievementSaveInfo[i].isComplete = 2;
            isComplete = true;
        }
        if (isComplete)
            return true;
        else
            return false;
    }


    /// <summary>
    /// 成就判断武灵网的数量
    /// </summary>
    /// <param name="i"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool Compare(int i, int num)
    {
        // Overwrites progress with num. Completion needs exact equality with the target, so a
        // value that jumps past the target does not complete.
        bool isComplete = false;
        achievementSaveInfo[i].completeNum = num;
        if (achievementSaveInfo[i].completeNum == achievementDate[i].number && achievementSaveInfo[i].isComplete == 1)
        {
            achievementSaveInfo[i].isComplete = 2;
            isComplete = true;
        }
        if (isComplete)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 成就判断金钱获得数量
    /// </summary>
    /// <param name="i"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool GetGold(int i, int num)
    {
        bool isComplete = false;
        // Adds the gold amount to the progress in memory only; AchievementDataSave writes it out.
        achievementSaveInfo[i].completeNum += num;
        // Uses at-or-above, so a large single gain past the target still completes the
        // achievement.
        if (achievementSaveInfo[i].completeNum >= achievementDate[i].number && achievementSaveInfo[i].isComplete == 1)
        {
            achievementSaveInfo[i].isComplete = 2;
            isComplete = true;
        }
        if (isComplete)
            return true;
        else
            return false;
    }

    public void UpdataTime()
    {
        // Records the current date as the last-seen date in both copies and saves.
        data.Load();
        oldTime_day = CurDay_Net;
        oldTime_month = CurMonth_Net;
        oldTime_year = CurYear_Net;
        data.gameData.oldTime_day = oldTime_day;
        data.gameData.oldTime_month = oldTime_month;
        data.gameData.oldTime_year = oldTime_year;
        data.Save();
    }

    public void UpdateAchievementDateLoginDays()
    {
        data.Load();
        // Resets every LoginDays achievement to progress 0 and state 1 in both copies.
        for (int i = 0; i < achievementDate.Length; i++)
        {
            if (achievementDate[i].achievementType == AchievementNamespace.AchievementType.LoginDays)
            {
                achievementSaveInfo[i].completeNum = 0;
                achievementSaveInfo[i].isComplete = 1;
                data.gameData.achievementSaveInfo[i].completeNum = achievementSaveInfo[i].completeNum;
                data.gameData.achievementSaveInfo[i].isComplete = achievementSaveInfo[i].isComplete;
            }
        }
        data.Save();
    }
    public bool AchievementDateLoginDays(int i, int num = 1)
    {
        bool isComplete = false;
        achievementSaveInfo[i].completeNum += num;
        // Completes only when progress equals the target exactly, after adding num (1 by default).
        if (achievementSaveInfo[i].completeNum == achievementDate[i].number && achievementSaveInfo[i].isComplete == 1)
        {
            achievementSaveInfo[i].isComplete = 2;
            isComplete = true;
        }
        if (isComplete)
            return true;
        else
            return false;
    }
    public void SetOnlineTimeLength()
    {
        // Reports one unit to the online-time achievement every 60 seconds while the achievement
        // system exists, and retries every 5 seconds until it does.
        AchievementStatic achievementInstance = AchievementStatic.instance;
        if (achievementInstance != null)
        {
            achievementInstance.Set(AchievementNamespace.AchievementType.OnlineTimeLength, 1);
            Invoke("SetOnlineTimeLength", 60);
        }
        else
        {
            Invoke("SetOnlineTimeLength", 5);
        }
    }
    public void SetOnlineTime()
    {
        data.Load();
        // Resets every OnlineTimeLength achievement to progress 0 and state 1 in both copies.
        for (int i = 0; i < achievementDate.Length; i++)
        {
            if (achievementDate[i].achievementType == AchievementNamespace.AchievementType.OnlineTimeLength)
            {
                achievementSaveInfo[i].completeNum = 0;
                achievementSaveInfo[i].isComplete = 1;
                data.gameData.achievementSaveInfo[i].completeNum = achievementSaveInfo[i].completeNum;
                data.gameData.achievementSaveInfo[i].isComplete = achievementSaveInfo[i].isComplete;
            }
        }
        data.Save();
    }

    public int GetItemNum_ID(int id)
    {
        // Same lookup as FindItemNum: the first matching slot's count, or 0.
        for (int i = 0; i < itemID.Length; i++)
        {
            if (id.Equals(itemID[i]))
            {
                return itemNum[i];
            }
        }
        return 0;
    }

    public void AudioChangeSave()
    {
        // Writes the current audio flag and volume into the save after a reload.
        data.Load();
        data.gameData.AudioOpen = AudioOpen;
        data.gameData.AudioVolume = AudioVolume;
        data.Save();
    }

    public int GetLibaoIndex(string itemid)
    {
        for (int i = 0; i < shopDate.Length; i++)
        {
            // Matches shop entries by string id and returns libaoid parsed as an int, or -1 when
            // none match. int.Parse throws if libaoid is not numeric.
            if (shopDate[i].id.Equals(itemid))
            {
                return int.Parse(shopDate[i].libaoid);
            }
        }
        return -1;
    }

    public void SCLibaoBuySucess()
    {
        data.Load();
        // Sets the pack-bought flag in both copies after a reload, then saves.
        SCLibao = true;
        data.gameData.SCLibao = true;
        data.Save();
    }

    public void TYLibaoBuySucess()
    {
        data.Load();
        // Same pattern as the flag above, for the other pack.
        TYLibao = true;
        data.gameData.TYLibao = true;
        data.Save();
    }

    public void FristLevelUp()
    {
        data.Load();
        // Records in both copies that the first level-up has happened.
        ISFristLevelUp = true;
        data.gameData.ISFristLevelUp = true;
        data.Save();
    }
}
