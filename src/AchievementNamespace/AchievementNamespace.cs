/*
 * Declares the progress kinds an achievement can track and its category, plus the per-achievement
 * save entry. GameData creates 144 of these save entries with ids 1 to 144, with completeNum 0 and
 * isComplete 1.
 */
using UnityEngine;

/// <summary>成就的配置</summary>
namespace AchievementNamespace
{
    /// <summary>成就进度</summary>
    public enum AchievementType
    {
        KillMonsterNum,//杀怪个数
        SkillLevel,//技能等级
        SingleBattleItemUseNum,//单场战斗道具使用个数
        UnlockRole,//解锁角色
        RoleLevel,//角色等级
        PlayerLevel,//玩家等级
        Checkpoint,//关卡
        GetGoldNum,//游戏币获得数量
        OnlineTimeLength,//在线时长（内存）
        LoginDays//登录天数
    }

    /// <summary>成就类型</summary>
    public enum LeafType
    {
        Other,//其他//默认
        Fighting,//战斗
        GrowUp,//成长
        PassThrough //闯关
    }



}

/// <summary>成就存储器信息</summary>
public struct AchievementSaveInfo
{
    /// <summary>唯一标识类型</summary>
    public int id;
    /// <summary>完成数量</summary>
    public int completeNum;
    /// <summary>是否能领取 -1:默认 0（完成）：可以领取 1：领取成功</summary>
    public int isComplete;
}
