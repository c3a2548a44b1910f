using UnityEngine;

/// <summary>成就的数据</summary>
public struct AchievementDate
{
    /// <summary>id</summary>
    public int id;
    /// <summary>类型</summary>
    public AchievementNamespace.LeafType leafType;
    /// <summary>描述</summary>
    public string des;
    /// <summary>成就类型</summary>
    public AchievementNamespace.AchievementType achievementType;
    /// <summary>成就的数量</summary>
    public int number;
    /// <summary>奖励的物品</summary>
    public int rewardItem;
    /// <summary>奖励的数量</summary>
    public int rewardNum;
}
