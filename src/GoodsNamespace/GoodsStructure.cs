/*
 * Declares the shop goods record and two enums, one for the goods category and one for paying with
 * diamonds or real money. This LeafType is a different enum from AchievementNamespace.LeafType, so
 * GoodsInfo names both enums with the GoodsNamespace prefix.
 */
using UnityEngine;

namespace GoodsNamespace
{
    /// <summary>
    /// Recommended:"推荐",Fighting:"战斗",Bag:"背包",Diamond:"钻石",No:"人民币"
    /// </summary>
    public enum LeafType
    {
        Recommended,//推荐
        Fighting,//战斗
        Bag,//背包
        Diamond,//钻石
        No,//人民币
    }

    /// <summary>
    /// Diamond:钻石兑换,Rmb:人民币购买
    /// </summary>
    public enum MoneyType
    {
        Diamond,//钻石兑换
        Rmb,//人民币购买
    }
}

/// <summary>商品数据</summary>
public struct GoodsInfo
{
    public string id;
    public GoodsNamespace.LeafType leafType;
    public GoodsNamespace.MoneyType moneyType;
    public string itemId;
    public string itemName;
    public int num;
    public float price;
    public string bagId;
    public string libaoid;
}
