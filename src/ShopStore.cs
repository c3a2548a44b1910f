/*
 * Runs the shop screen. StartUpdate caches the Player, shows the diamond balance and builds one
 * ShopItem tile per shopDate entry into four category grids. It then hides every grid except the
 * recommended one. SetItemInfo fills each tile's display, and Update watches the player's
 * zuanIsChance flag to refresh price colors and the balance. Tiles report clicks through
 * SetPromptWindow, which pays with diamonds and grants an item or gold, or passes real-money goods
 * to LibaoCenter; BagItemReduce removes a bought bag tile and shrinks its grid.
 */
using UnityEngine;
using UnityEngine.UI;
using GoodsNamespace;
using UnityEngine.SceneManagement;

public class ShopStore : MonoBehaviour 
{
    public Text zuanText;
    public GameObject shop;
    public GameObject recommendedGrid;
    public GameObject fightingGrid;
    public GameObject bagGrid;
    public GameObject diamondGrid;
    public PremptLerp premptLerp;


    private int zuanNum;
    /// <summary>
    /// Assigned in StartUpdate; Update and SetPromptWindow read it, so StartUpdate must run before
    /// the first frame's Update.
    /// </summary>
    private Player player;
    /// <summary>
    /// Tile counts per grid; each tile adds 160 to its grid's height.
    /// </summary>
    private int recommendedCount = 0;
    private int fightingCount = 0;
    private int bagCount = 0;
    private int diamondCount = 0;

    /// <summary>
    /// Same length and index order as player.shopDate; entries are null where no tile is kept.
    /// </summary>
    private ShopItem[] shopItemArray;

    /// <summary>
    /// 完成购买的产品的p属性保留，以便刷新
    /// </summary>
    private int id;
    private int num;
    private float buyPrice;
    private MoneyType moneyType;

    /// <summary>
    /// 确认购买
    /// </summary>
    public GameObject sure;

    private string GoodsId;

   
    public void StartUpdate()
    {
        player = Player.GetInstance();
        zuanNum = player.zuan;
        zuanText.text = zuanNum.ToString();

        SetShop();
       
        //默认
        fightingGrid.transform.parent.gameObject.SetActive(false);
        bagGrid.transform.parent.gameObject.SetActive(false);
        diamondGrid.transform.parent.gameObject.SetActive(false);
    }

    public void HidPremptLerp()
    {
        premptLerp.SetIsLerp();
        premptLerp.Hid();
    }

    /// <summary>
    /// The flag is shared through Player; it is cleared after each refresh so the colors are
    /// recomputed only once per change.
    /// </summary>
    private void Update()
    {
        //当钻石被改变时，也可能被付费接口改变，产生交互记忆，需要判断
        if (player.zuanIsChance)
        {
            SetColor();
            player.zuanIsChance = false;
        }
    }

	/// <summary>
    /// 设置商品颜色
    /// </summary>
    void SetColor()
    {
        for (int i = 0; i < shopItemArray.Length; i++)
        {
            if (shopItemArray[i] != null)
            {
                shopItemArray[i].SetColor();
            }
        }
        zuanNum = player.zuan;
        zuanText.text = zuanNum.ToString();
    }


    /// <summary>
    /// 设置礼包
    /// </summary>
    void SetShop()
    {
        // Sized to shopDate so index i of a tile always matches its source row.
        shopItemArray = new ShopItem[player.shopDate.Length];
        for (int i = 0; i < player.shopDate.Length; i++)
        {
            GameObject _object = Instantiate(shop);
            bool IsHot = false;

            //查看分类
            switch (player.shopDate[i].leafType)
            {
                case LeafType.Recommended:
                    IsHot = true;
                    _object.transform.SetParent(recommendedGrid.transform);
                    recommendedCount++;
                    break;
                case LeafType.Fighting:
                    IsHot = false;
                    _object.transform.SetParent(fightingGrid.transform);
                    fightingCount++;
                    break;
                case LeafType.Bag:
                    /////////////////////////////土豪、首充礼包只显示1份
                    if (player.shopDate[i].libaoid.Equals("1") && Player.GetInstance().TYLibao)
                    {
                        Destroy(_object);
                    }
                    else if (player.shopDate[i].libaoid.Equals("6") && Player.GetInstance().SCLibao)
                    {
                        Destroy(_object);
                    }
                    else
                    {
                        IsHot = false;
                        _object.transform.SetParent(bagGrid.transform);
                        bagCount++;
                    }
                    break;
                case LeafType.Diamond:
                    IsHot = false;
                    _object.transform.SetParent(diamondGrid.transform);
                    diamondCount++;
                    break;
                case LeafType.No:
                    Destroy(_object);
                    break;
                // Unknown categories leave the tile without a grid parent.
                default:
                    break;
            }

            
            if (_object != null)
            {
                shopItemArray[i] = _object.GetComponent<ShopItem>();
                _object.transform.localPosition = Vector3.zero;
                _object.transform.localScale = Vector3.one;
                shopItemArray[i].SetInfo(player.shopDate[i].itemId, player.shopDate[i].num.ToString(), player.shopDate[i].price.ToString(), player.shopDate[i].moneyType, IsHot, player.shopDate[i].id);
            }
            else
            {
                shopItemArray[i] = null;
            }
        }
        // The width is fixed at 720 and the height is count × 160; for example, 5 recommended
        // tiles give 800.
        recommendedGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, recommendedCount*160);
        fightingGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, fightingCount * 160);
        bagGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, bagCount * 160);
        diamondGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, diamondCount * 160);
    }

	/// <summary>
    /// 进入场景时设置产品信息
    /// </summary>
    public void SetItemInfo()
    {
        for (int i = 0; i < shopItemArray.Length; i++)
        {
            if (shopItemArray[i] != null)
            {
                shopItemArray[i].UpdateInfo();
            }
        }
        SetColor();
    }

  
    /// <summary>
    /// 关闭商店
    /// </summary>
    public void OnClickClose()
    {
        SceneManager.LoadScene("MainUI");
    }


    /// <summary>
    /// 设置确认购买窗口
    /// </summary>
    public void SetPromptWindow(object[] objectArray)
    {
        // A value of the wrong type in any slot throws InvalidCastException here.
        id = (int)objectArray[0];
        num = (int)objectArray[1];
        buyPrice = (float)objectArray[2];
        moneyType = (MoneyType)objectArray[3];
        GoodsId = (string)objectArray[4];
        if (moneyType == MoneyType.Diamond)
        {
            // The int cast truncates the float price, so 9.9 charges 9 diamonds.
            if (player.UseZuan((int)buyPrice))
            {
                // Id 500002 is credited through AddGold instead of being added as an item.
                if (id == 500002)
                {
                    //金币购买
                    player.AddGold(num);
                }
                else
                {
                    player.AddItem(id, num);
                }
                //弹出提示窗口
                string name = null;
                // The last match wins; an unknown id leaves name null, which shows as empty text.
                for (int i = 0; i < player.itemDate.Length; i++)
                {
                    if (player.itemDate[i].ID == id)
                    {
                        name = player.itemDate[i].ItemName;
                    }
                }
                string s = string.Format("获得{0}个{1}", ChangeNum(num), name);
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
            // Real-money goods are handed to LibaoCenter using the index Player derives from
            // GoodsId; nothing is charged here.
            LibaoCenter.GetInstance.Show(player.GetLibaoIndex(GoodsId));
        }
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
            result = num / 10000 + "." + (num % 10000 / 100).ToString("00") + "万";
        }
        else
        {
            result = num.ToString();
        }

        return result;
    }


    /// <summary>
    /// 物品删除，联系相应的Item
    /// </summary>
    /// <param name="id"></param>
    public void BagItemReduce(string id)
    {
        for (int i = 0; i < shopItemArray.Length; i++)
        {
            if (shopItemArray[i] != null)
            {
                // The comparison is exact, so a leading "\n" in Selfid must match too. DeleteItem
                // passes the tile's own Selfid, so it finds its own tile.
                if (shopItemArray[i].Selfid.Equals(id))
                {
                    GameObject.Destroy(shopItemArray[i].gameObject);
                    shopItemArray[i] = null;
                    break;
                }
            }
        }

        // bagCount is decreased even when no tile matched the id.
        bagCount--;//删除,计数减
        bagGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, bagCount * 160);
    }
}
