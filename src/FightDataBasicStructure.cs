/*
 * Declares plain data records for fights: skills, per-stage monster stats, stage spawn groups,
 * monster assets with coefficient values, buffs and stage drops. They carry no behaviour, and
 * other code fills and reads their public fields.
 */
using UnityEngine;

// 战斗的结构体
#region 怪物Info
/// <summary>技能json的基础结构，对应skill.txt</summary>
public struct SkillDate
{
    public int ID;
    public string SkillName;
    public string SkillJieshao;
    public int SkillXiaoguo;
    public string SkillSpriteName;
    public float SkillLengque;
    /// <summary>
    /// Five fixed MoShiID fields rather than an array, so a sixth slot needs a new field.
    /// </summary>
    public int MoShiID1;
    public int MoShiID2;
    public int MoShiID3;
    public int MoShiID4;
    public int MoShiID5;
    public float ShengJiXishu;
    public int MaxLV;
    public int Skillgold;
}

/// <summary>关卡对应的 怪物数据，对应guanka.txt</summary>
public struct MonsterDate
{
    /// <summary>
    /// Normal monster values and Boss values sit as separate field groups in one record per
    /// GuankaID.
    /// </summary>
    public int GuankaID;
    public int MonsterAtk;
    public int MonsterArmor;
    public int MonsterHp;
    public float MonsterBaoJi;
    public float MonsterShanBi;
    public int XiaoGold;
    public int MaxGold;
    public int BossAtk;
    public int BossArmor;
    public int Bosshp;
    public float BossShanbi;
    public float BossBaoji;
    public int XiaoExp;
    public int BossExp;
}

/// <summary>关卡的数据</summary>
public struct GuankaMonsterNumber
{
    public int ID;
    public int Weizhi;
    public int Type;
    /// <summary>
    /// Up to three monster id and count pairs per record; the numeric suffix links each id to its
    /// count.
    /// </summary>
    public int monsterID_1;
    public int monsterNumber_1;
    public int monsterID_2;
    public int monsterNumber_2;
    public int monsterID_3;
    public int monsterNumber_3;
}

/// <summary>怪物数据</summary>
public struct MonsterInfo
{
    public int ID;
    public string name;
    public string path;
    public float scale;
    public float atkCoefficient;
    public float armorCoefficient;
    public float hpCoefficient;
}
#endregion

/// <summary>豆包数据</summary>
public struct BuffTxT
{
    public int buff_id;
    public string buff_name;
    public int buff_debuff;
    public int buff_type;
    public int buff_ShuxingID;
    public float buff_zhi;
    public int buff_chixu;
    public float buff_time;
    public string buff_spritename;
    public string buff_ziyuan;
    public int buff_diejia;
    public int buff_tidai;
    public string buff_miaosu;
}

/// <summary>关卡掉落json的基础结构，对应guanka.txt</summary>
public struct GuankaDiaoluo
{
    public int id;
    public string guankaName;
    public int jiangli1;
    public int jiangli1Num;
    public int jiangli2;
    public int jiangli2Num;
    public int jiangli3;
    public int jiangli3Num;
    /// <summary>
    /// monsterD and BossD sit beside the three jiangli id and count pairs.
    /// </summary>
    public int monsterD;
    public int BossD;
}
