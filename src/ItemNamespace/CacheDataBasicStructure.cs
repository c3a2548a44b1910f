/*
 * Declares the item config record and the ItemNamespace types it uses: item category, use context,
 * a flat Atk/Def/Hp bonus, and a box reward entry. ItemDate is declared outside the namespace, so
 * it refers to those types with the ItemNamespace prefix.
 */
using UnityEngine;

/// <summary>物品信息json的基础结构，对应item.txt</summary>
public struct ItemDate
{
    public int ID;
    public string ItemIcon;
    public string ItemName;
    public ItemNamespace.ItemType ItemType;
    public int UseLv;
    /// <summary>
    /// Value is a string, unlike the numeric fields around it.
    /// </summary>
    public string Value;
    public ItemNamespace.AddAttribute AddAttribute;
    /// <summary>
    /// Each BoxAward entry carries its own id string, count and per value. BoxAllPer,
    /// BoxAbstractNum and BoxItemNum belong to the item itself and sit beside the array.
    /// </summary>
    public ItemNamespace.BoxAward[] BaoAward;
    public float BoxAllPer;
    public int BoxAbstractNum;
    public int SuperpositionNum;
    public ItemNamespace.UseType UseType;
    public string Des;
    public int BoxItemNum;
}

/// <summary>物品item 的命名空间</summary>
namespace ItemNamespace
{
    /// <summary>物件类型枚举</summary>
    public enum ItemType
    {
        /// <summary>经验类</summary>
        Exp,
        /// <summary>金币类</summary>
        Gold,
        /// <summary>钻石类</summary>
        Zuan,
        /// <summary>固定开宝箱</summary>
        FixedBox,
        /// <summary>随机开宝箱</summary>
        RandomBox,
        /// <summary>成就类</summary>
        AchievementItem,
        /// <summary>100战斗道具（buff）</summary>
        FightingItem,
        /// <summary>升级卡</summary>
        Powersource
    };

    /// <summary>属性提升</summary>
    public struct AddAttribute
    {
        /// <summary>属性攻击</summary>
        public int Atk;
        /// <summary>属性防御</summary>
        public int Def;
        /// <summary>属性生命值</summary>
        public int Hp;
    }

    /// <summary>使用类型</summary>
    public enum UseType
    {
        /// <summary>背包使用</summary>
        BagUse,
        /// <summary>战斗中使用</summary>
        FightingUse,
        /// <summary>立即使用</summary>
        AtonceUse
    }

    /// <summary>宝箱奖励信息</summary>
    public struct BoxAward
    {
        /// <summary>内容</summary>
        public string id;
        /// <summary>数量</summary>
        public int num;
        /// <summary>概率</summary>
        public float per;
    }
}
