/*
 * Declares the role records: the static config for each role, one stat row per level, the mutable
 * save entry, and a stage record. The save entry wraps a role config with its level, experience,
 * lock flag and three skill levels. The stage record holds an id with lock and clear flags.
 * GameData keeps fixed arrays of RoleData and GuankaType built from these types.
 */
using UnityEngine;


/// <summary>角色属性数据，对应role.txt</summary>
public struct Role_Info
{
    /// <summary>共5个角色 id 1001 1002 1003 </summary>
    public int role_id;
    /// <summary>此角色所对应的美术动作文件</summary>
    public string role_Spritename;
    /// <summary>角色姓名</summary>
    public string role_name;
    public int role_Atk;
    public int role_Armor;
    public int role_hp;
    public float role_hprecover;
    public int role_speed;
    /// <summary>此角色技能</summary>
    public int role_skillID_1;
    public int role_skillID_2;
    public int role_skillID_3;
    /// <summary>此角色的开放购买所需金币数</summary>
    public int role_gold;
    /// <summary>此角色的开放等级</summary>
    public int role_Lvsuo;
    public float role_BaoJi;
    public float role_ShanBi;
    public float role_Gongji;
    public float role_Fangyu;
    public float role_Shengming;
    public float role_BaoJiXishu;
    public float role_ShanBiXishu;
    public float role_SkillXishu_1;
    public float role_SkillXishu_2;
    public float role_SkillXishu_3;
}

/// <summary>角色的升级属性，对应升级属性txt</summary>
public struct Role_LvData
{
    /// <summary>
    /// One row per level; the row carries its own role_Lv value instead of relying on its position
    /// in a list.
    /// </summary>
    public int role_Lv;
    public int role_Exp;
    public int role_Atk;
    public int role_Armor;
    public int role_hp;
    public float role_BaoJi;
    public float role_ShanBi;
}

/// <summary>缓存数据的基础结构</summary>
public struct RoleData
{
    /// <summary>角色属性数据</summary>
    public Role_Info data;
    /// <summary> 此角色的等级 </summary>
    public int Role_lv;
    /// <summary> 角色经验值 </summary>
    public int Role_exp;
    /// <summary> 此角色是否被上锁 </summary>
    public bool Role_suo;

    /// <summary> 此角色的技能等级 </summary>
    public int SkillLV_1;
    public int SkillLV_2;
    public int SkillLV_3;
}

/// <summary>副本记录</summary>
public struct GuankaType
{
    /// <summary>关卡id</summary>
    public int ID;
    /// <summary>关卡是否上锁</summary>
    public bool suo;
    /// <summary>关卡是否通关 存档*******</summary>
    public bool tongguan;
}
