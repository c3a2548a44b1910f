/*
 * Holds the whole saved player state in one class, and its constructor builds a new-game baseline.
 * Fixed-size arrays carry roles (5), stages (99), item slots (48) and achievements (144). Stage
 * and achievement entries store id i+1 at index i, so id n sits at index n-1. Only the first role
 * and the first stage start with their lock flags set to true.
 */
using UnityEngine;


public class GameData
{
    /// <summary>存档的秘钥</summary>
    public string key;
    public bool found;
    public bool Xinshou;
	public bool Xinshou1;
    public int gold;
    public int zuan;
    public int player_lv;
    public int player_exp;
    public Role_Info[] roleinfo;
    public bool roleType;
    public int player_roleID;
    public RoleData[] roledata;
    public float GuankaCoefficient;
    public int GuankaID;
    public GuankaType[] guanka;
    /// <summary>
    /// itemID and itemNum are parallel arrays of 48 slots, and itemID[i] and itemNum[i] describe
    /// the same slot. The constructor loops over itemID.Length and writes both arrays, so the two
    /// must stay the same length.
    /// </summary>
    public int[] itemID = new int[48];
    public int[] itemNum = new int[48];
	public AchievementSaveInfo[] achievementSaveInfo = new AchievementSaveInfo[144] ;

	public int oldTime_day;
	public int oldTime_month;
	public int oldTime_year;
    public bool AudioOpen;
	public float AudioVolume = 1;
	public bool SCLibao;
	public bool TYLibao;
    public bool ISFristLevelUp;

    /// <summary>
    /// Set to true by its initializer, and the constructor leaves it unchanged.
    /// </summary>
    public bool ISFristGame = true;
	
	public GameData()
	{
		found = false;
		gold = 3000;
		zuan = 0;
		player_lv = 1;
		player_exp = 0;
        Xinshou = false;
        roleType = false;
        // All five role configs get every field set to 0 or null, the same values a new struct
        // holds.
        roleinfo = new Role_Info[5];
        for (int i = 0; i < 5; i++)
        {
            roleinfo[i].role_id = 0;
            roleinfo[i].role_Spritename = null;
            roleinfo[i].role_name = null;
            roleinfo[i].role_Atk = 0;
            roleinfo[i].role_Armor = 0;
            roleinfo[i].role_hp = 0;
            roleinfo[i].role_hprecover = 0;
            roleinfo[i].role_speed = 0;
            roleinfo[i].role_skillID_1 = 0;
            roleinfo[i].role_skillID_2 = 0;
            roleinfo[i].role_skillID_3 = 0;
            roleinfo[i].role_gold = 0;
            roleinfo[i].role_Lvsuo =0;
            roleinfo[i].role_BaoJi = 0; 
            roleinfo[i].role_ShanBi = 0; 
            roleinfo[i].role_Gongji = 0;
            roleinfo[i].role_Fangyu = 0;
            roleinfo[i].role_Shengming = 0;
            roleinfo[i].role_BaoJiXishu = 0; 
            roleinfo[i].role_ShanBiXishu = 0; 
            roleinfo[i].role_SkillXishu_1 = 0;
            roleinfo[i].role_SkillXishu_2 = 0;
            roleinfo[i].role_SkillXishu_3 = 0;
        }
        // 1001 is the first id listed in Role_Info's summary.
        player_roleID = 1001;
        GuankaID = 1;
        roledata = new RoleData[5];
        for (int i = 0;i< 5;i++)
        {
            roledata[i].Role_exp = 0;
            roledata[i].Role_lv = 1;
            roledata[i].SkillLV_1 = 1;
            roledata[i].SkillLV_2 = 1;
            roledata[i].SkillLV_3 = 1;
            // Only index 0 gets Role_suo = true, and the other four start false. All five start at
            // level 1 with all three skill levels at 1.
            if (i == 0)
            {
                roledata[i].Role_suo = true;
            }
            else
            {
                roledata[i].Role_suo = false;
            }
        }
        guanka = new GuankaType[99];
        for (int i = 0; i < 99; i++)
        {
            guanka[i].ID = i + 1;
            // Stage 1 (index 0) is the only stage with suo set to true, and no stage starts with
            // tongguan set.
            if (i == 0)
            {
                guanka[i].suo = true;
            }
            else
            {
                guanka[i].suo = false;
            }
            guanka[i].tongguan = false;
        }
        GuankaCoefficient = 1;
        for (int i = 0; i < itemID.Length; i++)
        {
            itemID[i] = -1;
            itemNum[i] = -1;
        }

        //成就
        for (int i = 0; i < achievementSaveInfo.Length; i++)
        {
            achievementSaveInfo[i].id = i+1;
            achievementSaveInfo[i].completeNum = 0;
            // isComplete starts at 1, which the AchievementSaveInfo summary gives as the claimed
            // state, rather than the -1 default.
            achievementSaveInfo[i].isComplete = 1;
        }
		oldTime_day = 0;
		oldTime_month = 0;
		oldTime_year = 0;
        AudioOpen = true;
		AudioVolume = 1;
    }
}
