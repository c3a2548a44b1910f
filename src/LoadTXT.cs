/*
 * Copies the rows of thirteen table components into the Player returned by Player.GetInstance().
 * Start schedules Info 0.02 seconds later, and Info calls one loader method per table in a fixed
 * order. Most loaders walk rows 1 through GetSize() - 2, parse each cell by column with int.Parse
 * or float.Parse, and write row i into element i - 1 of a Player collection; LoadLibaoData instead
 * adds rows to player.LibaoDatas keyed by id. Numeric code cells become enum values through switch
 * statements. The role table is read only while player.roleType is false, and the Player is saved
 * after those rows are in.
 */
using UnityEngine;

public class LoadTXT : MonoBehaviour
{
    /// <summary>
    /// Each table field must reference a component before Info runs; a null one makes its loader
    /// throw a NullReferenceException, and the loaders after it in Info never run.
    /// </summary>
    public LoadPlayer_EXP exp;                      //经验表格
    public LoadRloeData role;                       //角色表格
    public LoadWLWData wlw;                         //无尽经验表格
    public LoadMonsterDate mdate;                   //怪物属性表格
    public LoadMonsterInfo minfo;                   //怪物表格
    public LoadMonsterNum mnum;                     //怪物出怪表格
    public LoadSkillDate _skillDate;                //技能表格
    public LoadGuanka guanka;                       //关卡表格
    public LoadItemInfo itemInfo;                   //道具数据表
    public LoadShopInfo shopInfo;                   //商城表格
    public LoadBuff buff;                           //BUFF表格
    public LoadAchievementDate achievementInfo;     //成就表格
    public LoadLibaoData libapdata;                 //礼包数据

    /// <summary>
    /// Calling Info directly here could run before a table component's Start, and LoadWLWData, for
    /// one, fills its Array only in Start, so GetSize would hit a null Array; the 0.02 second
    /// Invoke gives those Start calls time to happen first.
    /// </summary>
    void Start()
    {
        // 开始加载数据表格
        Invoke("Info", 0.02f);
    }
    /// <summary>
    /// Runs each loader once, in the order below. A parse exception or a too-short Player
    /// collection in any loader ends Info at that point, so every table after it stays unfilled;
    /// moving a call changes which tables are lost in such a failure.
    /// </summary>
    void Info()
    {

        // LoadLibaoData adds entries to player.LibaoDatas rather than overwriting slots by index
        // like the calls after it.
        LoadLibaoData();
        LoadExpInfo();                              //等级表格
        LoadRoleInfo();                             //角色表格
        LoadWLWEXP();                               //无尽模式经验表格
        LoadMdate();                                //怪物属性表格
        LoadMInfo();                                //怪物表格
        LoadMNumber();                              //怪物出怪表格
        LoadSkillDate();                            //技能表格
        LoadItemInfo();                             //道具数据表
        LoadShopInfo();                             //商城表格
        Loadbuff();                                 //BUFF表格
        LoadAchievementInfo();						//成就表格
        // LoadGuankaDate runs last, so a failure in any earlier table also leaves
        // player.guankadate unfilled.
        LoadGuankaDate();
    }
    // 礼包数据表
    void LoadLibaoData()
    {
        Player player = Player.GetInstance();
        // i starts at 1 to pass over row 0 and stops before GetSize() - 1, so the final row the
        // table returns is never read; with GetSize() of 5, rows 1, 2 and 3 are loaded.
        for (int i = 1; i < libapdata.GetSize() - 1; i++)
        {
            LibaoData newlibao = new LibaoData();
            // Only the id is cleaned of \n: it is a row's first cell, and a table split at CR from
            // CR LF text, as LoadWLWData does, leaves \n at the front of every row after the
            // first. The cleaned string becomes the key passed to LibaoDatas.Add.
            newlibao.id = libapdata.GetDataByRowAndCol(i, 0).Replace("\n",string.Empty);
            // price stays a string; columns 1 and 3 are not read, and the item cells come in id
            // and count pairs at columns 4 and 5, 6 and 7, 8 and 9.
            newlibao.price = libapdata.GetDataByRowAndCol(i, 2);
            newlibao.item1id = libapdata.GetDataByRowAndCol(i, 4);
            // Each count cell must hold an integer; an empty or non-numeric cell makes int.Parse
            // throw a FormatException, which ends this loop and the rest of Info.
            newlibao.item1num = int.Parse(libapdata.GetDataByRowAndCol(i, 5));
            newlibao.item2id = libapdata.GetDataByRowAndCol(i, 6);
            newlibao.item2num = int.Parse(libapdata.GetDataByRowAndCol(i, 7));
            newlibao.item3id = libapdata.GetDataByRowAndCol(i, 8);
            newlibao.item3num = int.Parse(libapdata.GetDataByRowAndCol(i, 9));
            // Entries are keyed by the cleaned id, so a lookup into LibaoDatas has to use the id
            // without the leading \n.
            player.LibaoDatas.Add(newlibao.id, newlibao);
        }
    }
    // 关卡表(new)
    void LoadGuankaDate()
    {
        Player player = Player.GetInstance();
        for (int i = 1; i < guanka.GetSize() - 1; i++)
        {
            string guan_id = guanka.GetDataByRowAndCol(i, 0);
            // If the first cell carries a leading \n, as rows split at CR do in LoadWLWData,
            // int.Parse still reads it because it allows leading and trailing white space; that is
            // why the integer ids here need no Replace.
            int id = int.Parse(guan_id);
            // The name is copied as is, with no trimming.
            string guan_name = guanka.GetDataByRowAndCol(i, 1);
            string guan_jiangli1_id = guanka.GetDataByRowAndCol(i, 2);
            // Columns 2 to 7 are three pairs, jiangli1 to jiangli3 each followed by its Num value;
            // all six must be integers, so none may be left blank even when unused.
            int jiangli1 = int.Parse(guan_jiangli1_id);
            string guan_jiangli1_num = guanka.GetDataByRowAndCol(i, 3);
            int jiangli1Num = int.Parse(guan_jiangli1_num);
            string guan_jiangli2_id = guanka.GetDataByRowAndCol(i, 4);
            int jiangli2 = int.Parse(guan_jiangli2_id);
            string guan_jiangli2_num = guanka.GetDataByRowAndCol(i, 5);
            int jiangli2Num = int.Parse(guan_jiangli2_num);
            string guan_jiangli3_id = guanka.GetDataByRowAndCol(i, 6);
            int jiangli3 = int.Parse(guan_jiangli3_id);
            string guan_jiangli3_num = guanka.GetDataByRowAndCol(i, 7);
            int jiangli3Num = int.Parse(guan_jiangli3_num);
            string guan_monster = guanka.GetDataByRowAndCol(i, 8);
            // monsterD and BossD come from columns 8 and 9. Every cell of the row is parsed before
            // any field is written, so a bad cell throws while player.guankadate[index] is still
            // untouched.
            int monsterD = int.Parse(guan_monster);
            string guan_boss = guanka.GetDataByRowAndCol(i, 9);
            int BossD = int.Parse(guan_boss);
            // The slot is chosen by row position, not by the id cell, so player.guankadate must
            // already hold at least GetSize() - 2 entries; row 1 goes to slot 0, row 2 to slot 1.
            int index = i - 1;
            player.guankadate[index].id = id;
            player.guankadate[index].guankaName = guan_name;
            player.guankadate[index].jiangli1 = jiangli1;
            player.guankadate[index].jiangli1Num = jiangli1Num;
            player.guankadate[index].jiangli2 = jiangli2;
            player.guankadate[index].jiangli2Num = jiangli2Num;
            player.guankadate[index].jiangli3 = jiangli3;
            player.guankadate[index].jiangli3Num = jiangli3Num;
            player.guankadate[index].monsterD = monsterD;
            player.guankadate[index].BossD = BossD;
        }
    }
    // BUFF表格(new)
    void Loadbuff()
    {
        Player player = Player.GetInstance();

        // player.buff is filled the same way, row i into slot i - 1, and must be long enough for
        // every data row.
        for (int i = 1; i < buff.GetSize() - 1; i++)
        {
            string buff_id = buff.GetDataByRowAndCol(i, 0);
            int id = int.Parse(buff_id);
            string buff_name = buff.GetDataByRowAndCol(i, 1);
            string buff_debuff = buff.GetDataByRowAndCol(i, 2);
            int debuff = int.Parse(buff_debuff);
            string buff_type = buff.GetDataByRowAndCol(i, 3);
            int type = int.Parse(buff_type);
            string buff_shuxing = buff.GetDataByRowAndCol(i, 4);
            int shuxing = int.Parse(buff_shuxing);
            // Column 5 is skipped: buff_zhi jumps from column 4 to column 6, so adding or removing
            // a column in the table shifts every read after it.
            string buff_zhi = buff.GetDataByRowAndCol(i, 6);
            // buff_zhi and buff_time are floats; the other numeric cells are integers, so a
            // decimal such as 2.5 in one of those makes int.Parse throw.
            float zhi = float.Parse(buff_zhi);
            string buff_chixu = buff.GetDataByRowAndCol(i, 7);
            int chixu = int.Parse(buff_chixu);
            string buff_time = buff.GetDataByRowAndCol(i, 8);
            float time = float.Parse(buff_time);
            string buff_zhujian = buff.GetDataByRowAndCol(i, 9);
            // buff_zhujian is stored as buff_spritename; it and buff_ziyuan stay raw strings.
            string buff_ziyuan = buff.GetDataByRowAndCol(i, 10);
            string buff_diejia = buff.GetDataByRowAndCol(i, 11);
            int diejia = int.Parse(buff_diejia);
            string buff_tidai = buff.GetDataByRowAndCol(i, 12);
            int tidai = int.Parse(buff_tidai);
            // Columns 13 and 14 are passed over; the description comes from column 15 and is
            // stored without parsing.
            string buff_miaosu = buff.GetDataByRowAndCol(i, 15);

            // All parsing above happens before the first write, so a throwing row leaves
            // player.buff[index] as it was.
            int index = i - 1;
            player.buff[index].buff_id = id;
            player.buff[index].buff_name = buff_name;
            player.buff[index].buff_debuff = debuff;
            player.buff[index].buff_type = type;
            player.buff[index].buff_ShuxingID = shuxing;
            player.buff[index].buff_zhi = zhi;
            player.buff[index].buff_chixu = chixu;
            player.buff[index].buff_time = time;
            player.buff[index].buff_spritename = buff_zhujian;
            player.buff[index].buff_ziyuan = buff_ziyuan;
            player.buff[index].buff_diejia = diejia;
            player.buff[index].buff_tidai = tidai;
            player.buff[index].buff_miaosu = buff_miaosu;
        }
    }
    // 技能表(new)
    void LoadSkillDate()
    {
        Player player = Player.GetInstance();
        for (int i = 1; i < _skillDate.GetSize() - 1; i++)
        {
            string skill_id = _skillDate.GetDataByRowAndCol(i, 0);
            // As in the other loaders, each numeric cell must parse, and player.skilldate needs a
            // slot for every data row.
            int id = int.Parse(skill_id);
            string skill_name = _skillDate.GetDataByRowAndCol(i, 1);
            string skill_miaosu = _skillDate.GetDataByRowAndCol(i, 2);
            string skill_xiaoguo = _skillDate.GetDataByRowAndCol(i, 3);
            int xiaoguo = int.Parse(skill_xiaoguo);
            string skill_zhujian = _skillDate.GetDataByRowAndCol(i, 4);
            string skill_time = _skillDate.GetDataByRowAndCol(i, 5);
            // Column 5 becomes SkillLengque as a float, so fractional values such as 1.5 are kept.
            float Lengque = float.Parse(skill_time);
            string skill_moshi1 = _skillDate.GetDataByRowAndCol(i, 6);
            // Columns 6 to 10 fill MoShiID1 to MoShiID5 in order; each must be an integer even
            // when not used.
            int mdID1 = int.Parse(skill_moshi1);
            string skill_moshi2 = _skillDate.GetDataByRowAndCol(i, 7);
            int mdID2 = int.Parse(skill_moshi2);
            string skill_moshi3 = _skillDate.GetDataByRowAndCol(i, 8);
            int mdID3 = int.Parse(skill_moshi3);
            string skill_moshi4 = _skillDate.GetDataByRowAndCol(i, 9);
            int mdID4 = int.Parse(skill_moshi4);
            string skill_moshi5 = _skillDate.GetDataByRowAndCol(i, 10);
            int mdID5 = int.Parse(skill_moshi5);
            string skill_xishu = _skillDate.GetDataByRowAndCol(i, 11);
            // ShengJiXishu is a float, while MaxLV and Skillgold from columns 12 and 13 are
            // integers.
            float Xishu = float.Parse(skill_xishu);
            string skill_max = _skillDate.GetDataByRowAndCol(i, 12);
            int Max = int.Parse(skill_max);
            string skill_gold = _skillDate.GetDataByRowAndCol(i, 13);
            int Skillgold = int.Parse(skill_gold);

            // Row i is written to player.skilldate[i - 1], so the table's row order is the slot
            // order.
            int index = i - 1;
            player.skilldate[index].ID = id;
            player.skilldate[index].SkillName = skill_name;
            player.skilldate[index].SkillJieshao = skill_miaosu;
            player.skilldate[index].SkillXiaoguo = xiaoguo;
            player.skilldate[index].SkillSpriteName = skill_zhujian;

            player.skilldate[index].SkillLengque = Lengque;
            player.skilldate[index].MoShiID1 = mdID1;
            player.skilldate[index].MoShiID2 = mdID2;
            player.skilldate[index].MoShiID3 = mdID3;
            player.skilldate[index].MoShiID4 = mdID4;
            player.skilldate[index].MoShiID5 = mdID5;
            player.skilldate[index].ShengJiXishu = Xishu;
            player.skilldate[index].MaxLV = Max;
            player.skilldate[index].Skillgold = Skillgold;
        }
    }
    // 怪物出怪表格(new)
    void LoadMNumber()
    {
        Player player = Player.GetInstance();
        for (int i = 1; i < mnum.GetSize() - 1; i++)
        {
            // Columns 0 to 2 give ID, Weizhi and Type; columns 3 to 8 are three monsterID and
            // monsterNumber pairs, all integers.
            string monsterNum_ID = mnum.GetDataByRowAndCol(i, 0);
            int id = int.Parse(monsterNum_ID);
            string weizhi_id = mnum.GetDataByRowAndCol(i, 1);
            int weizhi = int.Parse(weizhi_id);
            string monsterType_id = mnum.GetDataByRowAndCol(i, 2);
            int type = int.Parse(monsterType_id);
            string monsterD_id_1 = mnum.GetDataByRowAndCol(i, 3);
            int monsterID_1 = int.Parse(monsterD_id_1);
            string monsterN_1 = mnum.GetDataByRowAndCol(i, 4);
            int monsterNumber_1 = int.Parse(monsterN_1);
            string monsterD_id_2 = mnum.GetDataByRowAndCol(i, 5);
            int monsterID_2 = int.Parse(monsterD_id_2);
            string monsterN_2 = mnum.GetDataByRowAndCol(i, 6);
            int monsterNumber_2 = int.Parse(monsterN_2);
            string monsterD_id_3 = mnum.GetDataByRowAndCol(i, 7);
            int monsterID_3 = int.Parse(monsterD_id_3);
            string monsterN_3 = mnum.GetDataByRowAndCol(i, 8);
            int monsterNumber_3 = int.Parse(monsterN_3);
            // player.monsternum must hold at least GetSize() - 2 entries; a shorter collection
            // throws on the first row past its end.
            int index = i - 1;
            player.monsternum[index].ID = id;
            player.monsternum[index].Weizhi = weizhi;
            player.monsternum[index].Type = type;
            player.monsternum[index].monsterID_1 = monsterID_1;
            player.monsternum[index].monsterNumber_1 = monsterNumber_1;
            player.monsternum[index].monsterID_2 = monsterID_2;
            player.monsternum[index].monsterNumber_2 = monsterNumber_2;
            player.monsternum[index].monsterID_3 = monsterID_3;
            player.monsternum[index].monsterNumber_3 = monsterNumber_3;
        }
    }
    // 怪物表格(new)
    void LoadMInfo()
    {
        Player player = Player.GetInstance();
        for (int i = 1; i < minfo.GetSize() - 1; i++)
        {
            string monsterInfo_id = minfo.GetDataByRowAndCol(i, 0);
            int id = int.Parse(monsterInfo_id);
            string name = minfo.GetDataByRowAndCol(i, 1);
            // path is kept as the raw cell text.
            string path = minfo.GetDataByRowAndCol(i, 2);
            string scale_id = minfo.GetDataByRowAndCol(i, 3);
            // scale and the three coefficients are floats, so a value like 1.2 parses while a
            // blank cell throws.
            float scale = float.Parse(scale_id);
            string atk_id = minfo.GetDataByRowAndCol(i, 4);
            float atk = float.Parse(atk_id);
            string armor_id = minfo.GetDataByRowAndCol(i, 5);
            float armor = float.Parse(armor_id);
            string hp_id = minfo.GetDataByRowAndCol(i, 6);
            float hp = float.Parse(hp_id);
            // Row i goes to player.monsterinfo[i - 1]; the ID cell does not affect which slot is
            // written.
            int index = i - 1;
            player.monsterinfo[index].ID = id;
            player.monsterinfo[index].name = name;
            player.monsterinfo[index].path = path;
            player.monsterinfo[index].scale = scale;
            player.monsterinfo[index].atkCoefficient = atk;
            player.monsterinfo[index].armorCoefficient = armor;
            player.monsterinfo[index].hpCoefficient = hp;
        }
    }
    // 怪物属性表格(new)
    void LoadMdate()
    {
        Player player = Player.GetInstance();
        for (int i = 1; i < mdate.GetSize() - 1; i++)
        {
            // Column 0 is stored as GuankaID, but the row's position decides which monsterdate
            // slot is written, so rows must already be in slot order; the id is never checked
            // against the slot.
            string guankaID = mdate.GetDataByRowAndCol(i, 0);
            int id = int.Parse(guankaID);
            string M_atk = mdate.GetDataByRowAndCol(i, 1);
            int monsterAtk = int.Parse(M_atk);
            string M_armor = mdate.GetDataByRowAndCol(i, 2);
            int monsterArmor = int.Parse(M_armor);
            string M_hp = mdate.GetDataByRowAndCol(i, 3);
            int monsterHp = int.Parse(M_hp);
            string M_baoji = mdate.GetDataByRowAndCol(i, 4);
            // The four rate cells, columns 4, 5, 11 and 12, are floats; every other cell in this
            // table is parsed as an integer.
            float monsterBaoji = float.Parse(M_baoji);
            string M_shanbi = mdate.GetDataByRowAndCol(i, 5);
            float monsterShanbi = float.Parse(M_shanbi);
            string minGold = mdate.GetDataByRowAndCol(i, 6);
            int XiaoGold = int.Parse(minGold);
            string maxGold = mdate.GetDataByRowAndCol(i, 7);
            int MaxGold = int.Parse(maxGold);
            string Boss_Atk = mdate.GetDataByRowAndCol(i, 8);
            int bossAtk = int.Parse(Boss_Atk);
            string Boss_Armor = mdate.GetDataByRowAndCol(i, 9);
            int bossArmor = int.Parse(Boss_Armor);
            string Boss_Blood = mdate.GetDataByRowAndCol(i, 10);
            int bosshp = int.Parse(Boss_Blood);
            string Boss_Bao = mdate.GetDataByRowAndCol(i, 11);
            float Bossbaoji = float.Parse(Boss_Bao);
            string Boss_Shan = mdate.GetDataByRowAndCol(i, 12);
            float Bossshanbi = float.Parse(Boss_Shan);
            string Xiao_Exp = mdate.GetDataByRowAndCol(i, 13);
            int XiaoExp = int.Parse(Xiao_Exp);
            string Boss_Exp = mdate.GetDataByRowAndCol(i, 14);
            int BOSSEXP = int.Parse(Boss_Exp);
            int index = i - 1;
            player.monsterdate[index].GuankaID = id;
            player.monsterdate[index].MonsterAtk = monsterAtk;
            player.monsterdate[index].MonsterArmor = monsterArmor;
            player.monsterdate[index].MonsterHp = monsterHp;
            player.monsterdate[index].MonsterBaoJi = monsterBaoji;
            player.monsterdate[index].MonsterShanBi = monsterShanbi;
            player.monsterdate[index].XiaoGold = XiaoGold;
            player.monsterdate[index].MaxGold = MaxGold;
            player.monsterdate[index].BossAtk = bossAtk;
            player.monsterdate[index].BossArmor = bossArmor;
            player.monsterdate[index].Bosshp = bosshp;
            // BossShanbi is assigned before BossBaoji, but they come from columns 12 and 11
            // respectively, so the order of these two writes has no effect.
            player.monsterdate[index].BossShanbi = Bossshanbi;
            player.monsterdate[index].BossBaoji = Bossbaoji;
            player.monsterdate[index].XiaoExp = XiaoExp;
            player.monsterdate[index].BossExp = BOSSEXP;
        }
    }
    // 等级表格(new)
    void LoadExpInfo()
    {
        Player player = Player.GetInstance();
        // _Lv comes from column 0 while the slot is row minus one, so a table whose first data row
        // is level 1 puts level 1 in lv_exp[0].
        for (int i = 1; i < exp.GetSize() - 1; i++)
        {
            string lv_string = exp.GetDataByRowAndCol(i, 0);
            int _Lv = int.Parse(lv_string);
            string exp_string = exp.GetDataByRowAndCol(i, 1);
            int _Exp = int.Parse(exp_string);
            int index = i - 1;
            player.lv_exp[index]._Lv = _Lv;
            player.lv_exp[index]._Exp = _Exp;
        }
    }
    // 角色表格(new)
    void LoadRoleInfo()
    {
        Player player = Player.GetInstance();

        // The role table is loaded only while player.roleType is false; when it is true, this run
        // skips the rows, every InitRoleData call and Save.
        if (!player.roleType)
        {
            // SetRoleType is called before any row is read, so it has already run even if a later
            // row throws and the loop stops partway.
            player.SetRoleType();
            for (int i = 1; i < role.GetSize() - 1; i++)
            {
                // Columns 0 to 22 are all read; a decimal in an integer column such as role_Atk
                // (3) or role_gold (11) makes int.Parse throw.
                string role_id = role.GetDataByRowAndCol(i, 0);
                int id = int.Parse(role_id);
                string role_spritename = role.GetDataByRowAndCol(i, 1);
                string role_name = role.GetDataByRowAndCol(i, 2);
                string role_Atk = role.GetDataByRowAndCol(i, 3);
                int atk = int.Parse(role_Atk);
                string role_Armor = role.GetDataByRowAndCol(i, 4);
                int armor = int.Parse(role_Armor);
                string role_hp = role.GetDataByRowAndCol(i, 5);
                int hp = int.Parse(role_hp);
                string role_hpre = role.GetDataByRowAndCol(i, 6);
                float hprecover = float.Parse(role_hpre);
                string role_speed = role.GetDataByRowAndCol(i, 7);
                // role_speed is parsed as an integer, not a float.
                int speed = int.Parse(role_speed);
                string role_skill1 = role.GetDataByRowAndCol(i, 8);
                int skillid1 = int.Parse(role_skill1);
                string role_skill2 = role.GetDataByRowAndCol(i, 9);
                int skillid2 = int.Parse(role_skill2);
                string role_skill3 = role.GetDataByRowAndCol(i, 10);
                int skillid3 = int.Parse(role_skill3);
                string role_gold = role.GetDataByRowAndCol(i, 11);
                int gold = int.Parse(role_gold);
                string role_suo = role.GetDataByRowAndCol(i, 12);
                int LvSuo = int.Parse(role_suo);
                string role_bao = role.GetDataByRowAndCol(i, 13);
                float Baoji = float.Parse(role_bao);
                string role_shan = role.GetDataByRowAndCol(i, 14);
                float Shanbi = float.Parse(role_shan);
                string role_gongji = role.GetDataByRowAndCol(i, 15);
                float gongji = float.Parse(role_gongji);
                string role_fangyu = role.GetDataByRowAndCol(i, 16);
                float fangyu = float.Parse(role_fangyu);
                string role_sm = role.GetDataByRowAndCol(i, 17);
                float shengming = float.Parse(role_sm);
                string role_bj = role.GetDataByRowAndCol(i, 18);
                float baojixishu = float.Parse(role_bj);
                string role_shanb = role.GetDataByRowAndCol(i, 19);
                float shanbixishu = float.Parse(role_shanb);
                string role_ski1 = role.GetDataByRowAndCol(i, 20);
                float xishu1 = float.Parse(role_ski1);
                string role_ski2 = role.GetDataByRowAndCol(i, 21);
                float xishu2 = float.Parse(role_ski2);
                string role_ski3 = role.GetDataByRowAndCol(i, 22);
                float xishu3 = float.Parse(role_ski3);

                // Each row fills roleinfo[i - 1] and is then handed to InitRoleData with that same
                // index.
                int index = i - 1;
                player.roleinfo[index].role_id = id;
                player.roleinfo[index].role_Spritename = role_spritename;
                player.roleinfo[index].role_name = role_name;
                player.roleinfo[index].role_Atk = atk;
                player.roleinfo[index].role_Armor = armor;
                player.roleinfo[index].role_hp = hp;
                player.roleinfo[index].role_hprecover = hprecover;
                player.roleinfo[index].role_speed = speed;
                player.roleinfo[index].role_skillID_1 = skillid1;
                player.roleinfo[index].role_skillID_2 = skillid2;
                player.roleinfo[index].role_skillID_3 = skillid3;
                player.roleinfo[index].role_gold = gold;
                player.roleinfo[index].role_Lvsuo = LvSuo;
                player.roleinfo[index].role_BaoJi = Baoji;
                player.roleinfo[index].role_ShanBi = Shanbi;
                player.roleinfo[index].role_Gongji = gongji;
                player.roleinfo[index].role_Fangyu = fangyu;
                player.roleinfo[index].role_Shengming = shengming;
                player.roleinfo[index].role_BaoJiXishu = baojixishu;
                player.roleinfo[index].role_ShanBiXishu = shanbixishu;
                player.roleinfo[index].role_SkillXishu_1 = xishu1;
                player.roleinfo[index].role_SkillXishu_2 = xishu2;
                player.roleinfo[index].role_SkillXishu_3 = xishu3;
                // InitRoleData is called row by row, right after the slot is filled, with the
                // index and the filled entry.
                player.InitRoleData(index, player.roleinfo[index]);
            }
            // Save runs once, after every role row has been stored; an exception in the loop means
            // it is not reached.
            player.Save();
        }
    }
    // 无推模式经验表(new)
    void LoadWLWEXP()
    {
        Player player = Player.GetInstance();
        // wlw is the LoadWLWData component, whose grid comes from the txt/wlw_exp resource split
        // at CR and at commas.
        for (int i = 1; i < wlw.GetSize() - 1; i++)
        {
            string WLW_lv_id = wlw.GetDataByRowAndCol(i, 0);
            int lv = int.Parse(WLW_lv_id);
            string WLW_exp_id = wlw.GetDataByRowAndCol(i, 1);
            int exp = int.Parse(WLW_exp_id);
            string WLW_Atk_id = wlw.GetDataByRowAndCol(i, 2);
            int atk = int.Parse(WLW_Atk_id);
            string WLW_Armor_id = wlw.GetDataByRowAndCol(i, 3);
            int armor = int.Parse(WLW_Armor_id);
            string WLW_hp_id = wlw.GetDataByRowAndCol(i, 4);
            int hp = int.Parse(WLW_hp_id);
            string WLW_Baoj_id = wlw.GetDataByRowAndCol(i, 5);
            // Columns 5 and 6 are floats; columns 0 to 4 are integers.
            float bao = float.Parse(WLW_Baoj_id);
            string WLW_Shanb_id = wlw.GetDataByRowAndCol(i, 6);
            float shan = float.Parse(WLW_Shanb_id);
            // Row i goes to player.wlwdata[i - 1], which must have a slot for every data row.
            int index = i - 1;
            player.wlwdata[index].role_Lv = lv;
            player.wlwdata[index].role_Exp = exp;
            player.wlwdata[index].role_Atk = atk;
            player.wlwdata[index].role_Armor = armor;
            player.wlwdata[index].role_hp = hp;
            player.wlwdata[index].role_BaoJi = bao;
            player.wlwdata[index].role_ShanBi = shan;
        }
    }
    // 道具数据表
    void LoadItemInfo()
    {
        Player player = Player.GetInstance();
        // itemDate slots are filled field by field from columns 0 to 10. Parsing and writing
        // interleave here, so a bad cell can leave a slot partly written.
        for (int i = 1; i < itemInfo.GetSize() - 1; i++)
        {
            // 道具ID
            player.itemDate[i - 1].ID = int.Parse(itemInfo.GetDataByRowAndCol(i, 0));
            // 道具图标
            player.itemDate[i - 1].ItemIcon = itemInfo.GetDataByRowAndCol(i, 1);
            // 道具名字
            player.itemDate[i - 1].ItemName = itemInfo.GetDataByRowAndCol(i, 2);
            // 道具类型
            switch (itemInfo.GetDataByRowAndCol(i, 3))
            {
                // The type code in column 3 must match one of these strings exactly; "01" or " 1"
                // fall through to default.
                case "1": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.Exp; break;
                case "2": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.Gold; break;
                case "3": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.Zuan; break;
                case "4": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.FixedBox; break;
                case "5": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.RandomBox; break;
                case "6": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.AchievementItem; break;
                case "7": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.FightingItem; break;
                case "8": player.itemDate[i - 1].ItemType = ItemNamespace.ItemType.Powersource; break;
                // On an unknown code ItemType keeps the value it already had, and the handling of
                // column 5 below follows that value.
                default: break;
            }
            // 道具使用等级
            player.itemDate[i - 1].UseLv = int.Parse(itemInfo.GetDataByRowAndCol(i, 4));
            // 道具值
            if (player.itemDate[i - 1].ItemType == ItemNamespace.ItemType.Powersource)
            {
                // Powersource values are three integers joined by ':'; "10:5:120" gives Atk 10,
                // Def 5 and Hp 120. Fewer than three parts throws an IndexOutOfRangeException.
                string[] values = itemInfo.GetDataByRowAndCol(i, 5).Split(':');
                // Parts beyond the third are ignored.
                player.itemDate[i - 1].AddAttribute.Atk = int.Parse(values[0]);
                player.itemDate[i - 1].AddAttribute.Def = int.Parse(values[1]);
                player.itemDate[i - 1].AddAttribute.Hp = int.Parse(values[2]);
            }
            else if (player.itemDate[i - 1].ItemType == ItemNamespace.ItemType.FixedBox || player.itemDate[i - 1].ItemType == ItemNamespace.ItemType.RandomBox)
            {
                // Box values are id:num:per triples in a row; "101:2:0.3:102:1:0.7" splits into
                // six parts.
                string[] values = itemInfo.GetDataByRowAndCol(i, 5).Split(':');
                // The array holds values.Length / 3 awards, so six parts give two. The part count
                // must be a multiple of three, or the loop reads past the parts or the array.
                player.itemDate[i - 1].BaoAward = new ItemNamespace.BoxAward[values.Length / 3];
                // n moves through the parts three at a time while m counts awards: n = 0 and 3 map
                // to m = 0 and 1.
                for (int n = 0, m = 0; n < values.Length; n += 3, m++)
                {
                    // The award id stays a string; num and per are parsed.
                    player.itemDate[i - 1].BaoAward[m].id = values[n];
                    player.itemDate[i - 1].BaoAward[m].num = int.Parse(values[n + 1]);
                    player.itemDate[i - 1].BaoAward[m].per = float.Parse(values[n + 2]);
                    // BoxAllPer adds up the per values onto whatever it held before; for the
                    // example it grows by 0.3 + 0.7 = 1.0.
                    player.itemDate[i - 1].BoxAllPer += player.itemDate[i - 1].BaoAward[m].per;
                }
            }
            else
            {
                // Any other ItemType keeps column 5 unparsed in Value.
                player.itemDate[i - 1].Value = itemInfo.GetDataByRowAndCol(i, 5);
            }

            // 是否抽屉可以获得
            player.itemDate[i - 1].BoxAbstractNum = int.Parse(itemInfo.GetDataByRowAndCol(i, 6));
            // 道具使用时的叠加个数
            player.itemDate[i - 1].SuperpositionNum = int.Parse(itemInfo.GetDataByRowAndCol(i, 7));
            // 道具使用类型
            switch (itemInfo.GetDataByRowAndCol(i, 8))
            {
                // Column 8 maps to UseType in the same way, matching exact strings.
                case "1": player.itemDate[i - 1].UseType = ItemNamespace.UseType.BagUse; break;
                case "2": player.itemDate[i - 1].UseType = ItemNamespace.UseType.AtonceUse; break;
                case "3": player.itemDate[i - 1].UseType = ItemNamespace.UseType.FightingUse; break;
                // An unknown code leaves UseType unchanged.
                default: break;
            }
            // 道具描述
            player.itemDate[i - 1].Des = itemInfo.GetDataByRowAndCol(i, 9);
            // 宝箱道具使用时产生的数量
            player.itemDate[i - 1].BoxItemNum = int.Parse(itemInfo.GetDataByRowAndCol(i, 10));
        }
    }
    // 商城表格
    private void LoadShopInfo()
    {
        Player player = Player.GetInstance();
        // Each shop row fills shopDate[i - 1]; id, itemId, itemName, bagId and libaoid stay
        // strings, and bagId and libaoid both take column 7, while num and price are parsed.
        for (int i = 1; i < shopInfo.GetSize() - 1; i++)
        {
            // ID
            player.shopDate[i - 1].id = shopInfo.GetDataByRowAndCol(i, 0);
            // 商城分类
            switch (shopInfo.GetDataByRowAndCol(i, 1))
            {
                // Category codes are "1" to "4" plus "99", each matched as an exact string.
                case "1": player.shopDate[i - 1].leafType = GoodsNamespace.LeafType.Recommended; break;
                case "2": player.shopDate[i - 1].leafType = GoodsNamespace.LeafType.Fighting; break;
                case "3": player.shopDate[i - 1].leafType = GoodsNamespace.LeafType.Bag; break;
                case "4": player.shopDate[i - 1].leafType = GoodsNamespace.LeafType.Diamond; break;
                // "99" maps to LeafType.No.
                case "99": player.shopDate[i - 1].leafType = GoodsNamespace.LeafType.No; break;
                // Any other code leaves leafType as it already was.
                default: break;
            }
            // 购买所需货币类型
            switch (shopInfo.GetDataByRowAndCol(i, 2))
            {
                // Only codes "1" and "2" set moneyType.
                case "1": player.shopDate[i - 1].moneyType = GoodsNamespace.MoneyType.Diamond; break;
                case "2": player.shopDate[i - 1].moneyType = GoodsNamespace.MoneyType.Rmb; break;
                // Any other currency code leaves moneyType as it was.
                default: break;
            }

            // 道具id
            player.shopDate[i - 1].itemId = shopInfo.GetDataByRowAndCol(i, 3);
            // 道具名字
            player.shopDate[i - 1].itemName = shopInfo.GetDataByRowAndCol(i, 4);
            // 道具个数
            player.shopDate[i - 1].num = int.Parse(shopInfo.GetDataByRowAndCol(i, 5));
            // 价格
            player.shopDate[i - 1].price = float.Parse(shopInfo.GetDataByRowAndCol(i, 6));
            // 对应礼包id
            player.shopDate[i - 1].bagId = shopInfo.GetDataByRowAndCol(i, 7);
            // 礼包ID
            player.shopDate[i - 1].libaoid = shopInfo.GetDataByRowAndCol(i, 7);
        }
    }
    // 成就表(new)
    private void LoadAchievementInfo()
    {
        Player player = Player.GetInstance();
        // id, number, rewardItem and rewardNum are integers; leafType and achievementType come
        // from the code columns 1 and 3.
        for (int i = 1; i < achievementInfo.GetSize() - 1; i++)
        {
            //成就ID
            player.achievementDate[i - 1].id = int.Parse(achievementInfo.GetDataByRowAndCol(i, 0));
            //成就类型（成就版本）
            switch (achievementInfo.GetDataByRowAndCol(i, 1))
            {
                // Only codes "1" to "4" set leafType.
                case "1": player.achievementDate[i - 1].leafType = AchievementNamespace.LeafType.Other; break;
                case "2": player.achievementDate[i - 1].leafType = AchievementNamespace.LeafType.Fighting; break;
                case "3": player.achievementDate[i - 1].leafType = AchievementNamespace.LeafType.GrowUp; break;
                case "4": player.achievementDate[i - 1].leafType = AchievementNamespace.LeafType.PassThrough; break;
                // Unmatched codes leave leafType as it was.
                default: break;
            }
            //成就描述
            player.achievementDate[i - 1].des = achievementInfo.GetDataByRowAndCol(i, 2);
            //类型
            switch (achievementInfo.GetDataByRowAndCol(i, 3))
            {
                // Column 3 takes codes "1" to "10"; matching is on the whole string, so "10" hits
                // only its own case.
                case "1": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.KillMonsterNum; break;
                case "2": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.SkillLevel; break;
                case "3": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.SingleBattleItemUseNum; break;
                case "4": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.UnlockRole; break;
                case "5": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.RoleLevel; break;
                case "6": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.PlayerLevel; break;
                case "7": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.Checkpoint; break;
                case "8": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.GetGoldNum; break;
                case "9": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.OnlineTimeLength; break;
                case "10": player.achievementDate[i - 1].achievementType = AchievementNamespace.AchievementType.LoginDays; break;
                // Any other code keeps the achievementType value already in the slot.
                default: break;
            }
            //数量
            player.achievementDate[i - 1].number = int.Parse(achievementInfo.GetDataByRowAndCol(i, 4));
            //奖励道具ID
            player.achievementDate[i - 1].rewardItem = int.Parse(achievementInfo.GetDataByRowAndCol(i, 5));
            //奖励数量
            player.achievementDate[i - 1].rewardNum = int.Parse(achievementInfo.GetDataByRowAndCol(i, 6));
        }
    }
}
