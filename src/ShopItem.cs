/*
 * Drives one product tile in the shop. ShopStore creates the tile and calls SetInfo with raw table
 * strings. UpdateInfo then fills icon, name, description, formatted count and price from the
 * player's item table; SetItemInfo does both steps at once. SetColor tints the diamond price red
 * when the balance is too low. A click passes the stored id, count, price, currency and Selfid to
 * the ShopStore three parents up. For the entries 800035 and 800036 it also registers DeleteItem,
 * so the tile can be removed after the purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using GoodsNamespace;
using DG.Tweening;

/// <summary>
/// 必须继承父物体,父物体进行初始化.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public Image icon;
    public Text numText;
    public Text nameText;
    public Text desText;
    /// <summary>
    /// Hot-item marker, shown only when isHot is true.
    /// </summary>
    public GameObject re;
    public Text buyPriceText;//钻石数量
    public Text yuanText;//元显示文本

    private int id;
    private int num;
    /// <summary>
    /// Kept as float and compared with the integer diamond balance in SetColor.
    /// </summary>
    private float buyPrice;
    private MoneyType moneyType;
    public bool isHot;

    /// <summary>
    /// Found by walking exactly three parents up, so the tile must sit at that depth under the
    /// ShopStore object.
    /// </summary>
    private ShopStore shopStore;
    /// <summary>
    /// 对应excel表的一个id
    /// </summary>
    public string Selfid;

    private void Start()
    {
        // OnClick repeats this lookup when the field is still null.
        shopStore = transform.parent.parent.parent.GetComponent<ShopStore>();
        
    }

	/// <summary>
    /// 设置颜色
    /// </summary>
    public void SetColor()
    {
        // Either branch clears zuanIsChance.
        if (Player.GetInstance().zuan < buyPrice)
        {
            buyPriceText.color = Color.red;
            Player.GetInstance().zuanIsChance = false;
        }
        else
        {
            buyPriceText.color = Color.white;
            Player.GetInstance().zuanIsChance = false;
        }
    }

	/// <summary>
    /// 设置商品属性
    /// </summary>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <param name="buyPrice"></param>
    /// <param name="moneyType"></param>
    /// <param name="isHot">是否为热销商品</param>
    public void SetInfo(string id, string num, string buyPrice, MoneyType moneyType, bool isHot,string _Selfid)
    {
        // The strings must be plain numbers; int.Parse and float.Parse throw FormatException
        // otherwise.
        this.id = int.Parse(id);
        this.num = int.Parse(num);
        this.buyPrice = float.Parse(buyPrice);
        this.moneyType = moneyType;
        this.isHot = isHot;
        this.Selfid = _Selfid;
    }

    /// <summary>
    /// 产品刚初始化，更新产品属性
    /// </summary>
    public void UpdateInfo()
    {
        //获取，设置图标，名字，描述
        string iconName = null;
        // The loop does not break, so the last matching entry wins. With no match, iconName stays
        // null and the path is just "Image/Item/".
        for (int i = 0; i < Player.GetInstance().itemDate.Length; i++)
        {
            if (Player.GetInstance().itemDate[i].ID == id)
            {
                iconName = Player.GetInstance().itemDate[i].ItemIcon;
                nameText.text = Player.GetInstance().itemDate[i].ItemName;
                desText.text = Player.GetInstance().itemDate[i].Des;
            }
        }
        string fullIconName = "Image/Item/" + iconName;
        // Trim strips surrounding whitespace such as line breaks from the table value before the
        // Resources lookup; a missing sprite leaves icon.sprite null.
        icon.sprite = Resources.Load(fullIconName.Trim(), typeof(Sprite)) as Sprite;
      

        //num数量
        numText.text = ChangeNum(num);
        // Only one price display is visible: the diamond block for Diamond, the yuan text for Rmb;
        // other currencies leave both as they were.
        if (moneyType == MoneyType.Diamond)
        {
            //钻石
            buyPriceText.transform.parent.gameObject.SetActive(true);
            //隐藏平台货币
            yuanText.gameObject.SetActive(false);
            buyPriceText.text = buyPrice.ToString();
        }
        else if (moneyType == MoneyType.Rmb)
        {
            //真实货币
            //隐藏钻石
            buyPriceText.transform.parent.gameObject.SetActive(false);

            //显示
            yuanText.gameObject.SetActive(true);
            // Float formatting drops trailing zeros, so a price of 6 shows as "6元".
            yuanText.text = buyPrice + "元";
        }

        //显示设置
        if (isHot)
        {
            re.SetActive(true);
        }
        else
        {
            re.SetActive(false);
        }

    }

    /// <summary>
    /// 根据Excel数据设置状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <param name="buyPrice"></param>
    /// <param name="moneyType"></param>
    public void SetItemInfo(string id, string num, string buyPrice, MoneyType moneyType)
    {
        //获取，设置图标，名字，描述
        string iconName = null;
        for (int i = 0; i < Player.GetInstance().itemDate.Length; i++)
        {
            // Matching is by string here, unlike the integer match in UpdateInfo, so an id with
            // whitespace or leading zeros will not match.
            if (Player.GetInstance().itemDate[i].ID.ToString() == id)
            {
                iconName = Player.GetInstance().itemDate[i].ItemIcon;
                nameText.text = Player.GetInstance().itemDate[i].ItemName;
                desText.text = Player.GetInstance().itemDate[i].Des;
            }
        }
        string fullIconName = "Image/Item/" + iconName;
        icon.sprite = Resources.Load(fullIconName.Trim(), typeof(Sprite)) as Sprite;

        //num数量
        int shuliang = int.Parse(num);
        numText.text = ChangeNum(shuliang);

       
        if (moneyType == MoneyType.Diamond)
        {
            //钻石
            buyPriceText.transform.parent.gameObject.SetActive(true);
            //隐藏平台货币
            yuanText.gameObject.SetActive(false);
            // The raw string is shown as given, without the float round-trip UpdateInfo uses.
            buyPriceText.text = buyPrice;
        }
        else if (moneyType == MoneyType.Rmb)
        {
            //真实货币
            //隐藏钻石
            buyPriceText.transform.parent.gameObject.SetActive(false);

            //显示
            yuanText.gameObject.SetActive(true);
            yuanText.text = buyPrice + "元";
        }

        //设置购买信息，为了设置红色钻石，购买时内存充值
        this.id = int.Parse(id);
        this.num = int.Parse(num);
        this.buyPrice = float.Parse(buyPrice);
        this.moneyType = moneyType;

        //显示设置
        if (isHot)
        {
            re.SetActive(true);
        }
        else
        {
            re.SetActive(false);
        }
    }

	/// <summary>
    ///  根据条件让某个物体消失
    /// </summary>
    /// <param name="isShow"></param>
    public void SetGameObject(bool isShow)
    {
        icon.gameObject.SetActive(isShow);
        numText.gameObject.SetActive(isShow);
        nameText.gameObject.SetActive(isShow);
        desText.gameObject.SetActive(isShow);
        re.gameObject.SetActive(isShow);
        // Hides the grandparent of the price text, which holds the whole price block.
        buyPriceText.transform.parent.parent.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    public void OnClick()
    {
        // The order and types here match the casts in ShopStore.SetPromptWindow: int, int, float,
        // MoneyType, string. buyPrice must stay a float for the unboxing to succeed.
        object[] objectArray = new object[] { id, num, buyPrice, moneyType, Selfid }; 
        if (shopStore == null)
        {
            shopStore = transform.parent.parent.parent.GetComponent<ShopStore>();
        }
        shopStore.SetPromptWindow(objectArray);

        // A leading newline from the table is removed before comparing. The callback is registered
        // after SetPromptWindow has already run for this click.
        if (Selfid.Replace("\n", string.Empty).Equals("800035") || Selfid.Replace("\n", string.Empty).Equals("800036"))
        {
            LibaoCenter.GetInstance.del1 = new LibaoCenter.voiddel(DeleteItem);
        }
    }

    /// <summary>
    /// Called through the registered LibaoCenter delegate; it moves this tile to the end of its
    /// parent, then ShopStore destroys the tile by Selfid and shrinks the bag grid.
    /// </summary>
    void DeleteItem()
    {
        //设置到 该物体最下，等待购买记录被删除
        this.transform.SetAsLastSibling();
        //发送Excel中身份id
        shopStore.BagItemReduce(Selfid);
    }

    /// <summary>
    /// 改变数量显示格式
    /// </summary>
    /// <param name="num">传入数量</param>
    /// <returns>返回字符串类型</returns>
    string ChangeNum(int num)
    {
        string result = string.Empty;
        if (num >= 10000)
        {
            // For example, 123456 gives 12, then 3456 / 100 = 34, then "12.34万"; 10500 gives
            // "1.05万". Digits below the hundreds are dropped, not rounded.
            result = num / 10000 + "." + (num % 10000 / 100).ToString("00") + "万";
        }
        else
        {
            result = num.ToString();
        }

        return result;
    }
}
