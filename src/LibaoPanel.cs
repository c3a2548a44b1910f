/*
 * Runs the gift-pack popup and its purchase flow. Show opens one LibaoInit page behind Mask. Buy
 * maps a pack id to an SDK order code and sends it to the current Android activity, and AwardGet
 * later grants the pack's three item slots from player.LibaoDatas and closes the popup. ISBuy
 * blocks new orders until Hide or BuyFail clears it, LastIndex ties Hide to the page Show opened,
 * and LibaoCenter's del1 callback runs once on a grant and is dropped on any close.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class LibaoPanel : MonoBehaviour
{

    public LibaoInit[] LibaoInits;

    private bool ISBuy;

    private Player player;

    public GameObject Mask;

    private int LastIndex;

    private string SdkName;

    private float price;

    private void Start()
    {
        player = Player.GetInstance();
    }

    /// <summary>
    /// index is one-based, so Show(1) opens LibaoInits[0]. Hide needs an earlier Show, because with
    /// LastIndex still 0 it would index -1.
    /// </summary>
    public void Show(int index)
    {
        Mask.SetActive(true);


        LibaoInits[(index - 1)].Show();
        LastIndex = index;


    }

    public void Buy(string id)
    {
        // Taps made while an order is pending are ignored until Hide or BuyFail clears ISBuy.
        if (!ISBuy)
        {
            ISBuy = true;

            libaoinfoinit(id);
            Buy();
        }

    }


    private void Buy()
    {
        // AndroidJavaClass goes through JNI, so this path needs an Android player. It calls the
        // Java method order on the current activity, passing SdkName.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("order", SdkName);
            }
        }
    }



    /// <summary>
    /// After granting the items, flags pack "1" or "6" on the player. It then runs del1 once before
    /// calling Hide, because Hide would clear del1.
    /// </summary>
    public void AwardGet(string id)
    {
       

        AwardGet(player.LibaoDatas[id].item1id, player.LibaoDatas[id].item1num);
        AwardGet(player.LibaoDatas[id].item2id, player.LibaoDatas[id].item2num);
        AwardGet(player.LibaoDatas[id].item3id, player.LibaoDatas[id].item3num);

        if (id.Equals("1"))
        {
            player.TYLibaoBuySucess();
        }
        else if (id.Equals("6"))
        {
            player.SCLibaoBuySucess();
        }

        if (LibaoCenter.GetInstance.del1 != null)
        {
            LibaoCenter.GetInstance.del1();
            LibaoCenter.GetInstance.del1 = null;
        }

       




        Hide();

    }


    private void AwardGet(string id, int num)
    {
        if (id.Equals("-1"))
        {
            return;
        }
        // Ids with empty cases grant nothing and never reach int.Parse. "500002" goes to AddGold
        // and "500003" to AddZuan. Any other id must be numeric, or int.Parse throws a
        // FormatException.
        switch (id)
        {
            case "1002":
                break;

            case "1003":
                break;

            case "1004":
                break;

            case "1005":
                break;

            case "511113":
            break;




            case "500002":
                player.AddGold(num);
                break;

            case "500003":
                player.AddZuan(num);
                break;

            default:
                player.AddItem(int.Parse(id), num);
                break;

        }
    }



    public void Hide()
    {

        LibaoInits[(LastIndex - 1)].Hide();


        Mask.SetActive(false);



        // Lets a closed panel accept a new order even if no purchase result arrived.
        ISBuy = false;


        if (LibaoCenter.GetInstance.del1 != null)
        {
            LibaoCenter.GetInstance.del1 = null;
        }



    }

    public void BuyFail()
    {
        ISBuy = false;
    }

    /// <summary>
    /// An id outside "1" to "14" falls to default and leaves SdkName and price as the previous call
    /// set them.
    /// </summary>
    private void libaoinfoinit(string id)
    {
        switch (id)
        {
            case "1":
                SdkName = "001";
                price = 0.1f;
                break;


            case "2":
                SdkName = "002";
                price = 6;
                break;

            case "3":
                SdkName = "003";
                price = 10;
                break;

            case "4":
                SdkName = "004";
                price = 20;
                break;

            case "5":
                SdkName = "005";
                price = 30;
                break;

            case "6":
                SdkName = "006";
                price = 6;
                break;

            case "7":
                SdkName = "007";
                price = 20;
                break;

            case "8":
                SdkName = "008";
                price = 30;
                break;

            case "9":
                SdkName = "009";
                price = 20;
                break;

            case "10":
                SdkName = "010";
                price = 30;
                break;

            case "11":
                SdkName = "011";
                price = 10;
                break;

            case "12":
                SdkName = "012";
                price = 20;
                break;

            case "13":
                SdkName = "013";
                price = 30;
                break;

            case "14":
                SdkName = "014";
                price = 20;
                break;

            default:
                break;

        }
    }


}
