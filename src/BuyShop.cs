/*
 * Shows a purchase confirmation panel and carries out the purchase the player confirms. SetText
 * must run first. It activates the panel and stores the item id, count, price and currency. It
 * also looks up the item's display name in the player's item table and writes the question into
 * the text field. Sure then reads those stored values, either charging diamonds for the item or
 * granting diamonds, and reports the outcome through premptLerp; Close hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GoodsNamespace;

public class BuyShop : MonoBehaviour
{
    public Text text;
    public PremptLerp premptLerp;
    private int id;
    private int num;
    private int buyPrice;
    private MoneyType moneyType;
    /// <summary>
    /// Filled by SetText from the first itemDate entry whose ID matches; when none matches it keeps
    /// the value an earlier call set.
    /// </summary>
    private string itemName;

    private void Start()
    {
        
    }

    
	public void SetText(int id, int num, int buyPrice, MoneyType moneyType)
    {
        gameObject.SetActive(true);
        this.id = id;
        this.num = num;
        this.buyPrice = buyPrice;
        this.moneyType = moneyType;
        //获取物品名称
        for (int i = 0; i < Player.GetInstance().itemDate.Length; i++)
        {
            if (Player.GetInstance().itemDate[i].ID == id)
            {
                itemName = Player.GetInstance().itemDate[i].ItemName;
                break;
            }
        }
        // Any currency other than the two handled below leaves moneyName null, which string.Format
        // renders as an empty string.
        string moneyName = null;
        if (moneyType == MoneyType.Diamond)
        {
            moneyName = "钻石";
        }
        else if (moneyType == MoneyType.Rmb)
        {
            moneyName = "元";
        }
        // The price is wrapped in rich-text color and size tags, so the Text component must have
        // rich text enabled for them to render as markup.
        string str = string.Format("请问你确定用<color=red><size=45>{0}</size></color>{1}购买{2}个{3}吗？", this.buyPrice, moneyName, this.num, itemName);
        text.text = str;
    }

	/// <summary>
    /// 确定购买
    /// </summary>
    public void Sure()
    {
        if (moneyType == MoneyType.Diamond)
        {
            // The item is granted and the panel closed only when UseZuan reports that the diamonds
            // were deducted.
            if (Player.GetInstance().UseZuan(buyPrice))
            {
                Player.GetInstance().AddItem(id, num);
                Close();
                string s = string.Format("获得{0}个{1}",num,itemName);
                premptLerp.IsLerp(s);
            }
            else
            {
                string s = "钻石不足!";
                premptLerp.IsLerp(s);
            }
        }
        else if (moneyType == MoneyType.Rmb)
        {
            // In the Rmb branch num is added directly to the diamond balance and no item is
            // granted.
            Player.GetInstance().AddZuan(num);
            string s = string.Format("获得{0}个{1}", num, "钻石");
            premptLerp.IsLerp(s);
        }
    }

	/// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
