using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单个成就控制脚本
/// </summary>
public class AchievementItem : MonoBehaviour
{
    /// <summary>
    /// 获取到的物品的图片
    /// </summary>
    public Image image;

    /// <summary>
    /// 展示成就达成的描述
    /// </summary>
    public Text name;
    /// <summary>
    /// 进度条指示进度，
    /// </summary>
    public Image progressBar;
    /// <summary>
    /// 用来说明完成进度的情况比如  成功完成3/3次
    /// </summary>
    public Text progressBarText;

    /// <summary>
    /// 控制成就不同状态下的显示
    /// </summary>
    public GameObject[] gamestate;

    /// <summary>
    /// 奖励物品的数量
    /// </summary>
    public Text numText;

    void Start()
    {
        // The owning AchievementSet is expected three levels up: item, then grid, then panel.
        achievementSet = transform.parent.parent.parent.GetComponent<AchievementSet>();
    }

    /// <summary>
    /// 子成就的编号
    /// </summary>
    int achievementId;
    /// <summary>
    /// 奖励物品的编号
    /// </summary>
    int rewardItemId;
    /// <summary>
    /// 奖励物品的数量
    /// </summary>
    int num;
    /// <summary>
    /// 用来获取数据
    /// </summary>
    AchievementSet achievementSet;

    /// <summary>
    /// 初始化方法用于将读取到的子成就的数据通过该方法赋值给子成就的各个显示参数
    /// </summary>
    /// <param name="achievementId"></param>
    /// <param name="rewardItemId">奖励物品的编号</param>
    /// <param name="num">奖励物品的数量</param>
    /// <param name="imageName">图片名称</param>
    /// <param name="name">子成就的描述</param>
    /// <param name="progressBar">进度条显示值</param>
    /// <param name="progressBarText">进度条文本</param>
    /// <param name="gamestate">成就的状态</param>
    public void SetItem(int achievementId, int rewardItemId, int num, string imageName, string name, float progressBar, string progressBarText, int gamestate)
    {
        this.achievementId = achievementId;
        this.rewardItemId = rewardItemId;
        this.num = num;
        //图片赋值
        string imageURL = "Image/Item/" + imageName;
        image.sprite = Resources.Load(imageURL.Trim(), typeof(Sprite)) as Sprite;
        //描述赋值
        if (num >= 10000)
        {
            // Integer division drops the remainder, so 25000 shows as 2万 and 9999 shows as is.
            imageURL = num / 10000 + "万";
        }
        else
        {
            imageURL = num.ToString();
        }
        numText.text = imageURL;
        this.name.text = name;
        //进度条参数赋值
        this.progressBar.fillAmount = progressBar;
        //进度条数字显示赋值
        this.progressBarText.text = progressBarText;
        //状态选择
        for (int i = 1; i < this.gamestate.Length + 1; i++)
        {
            if (i == gamestate)
            {
                this.gamestate[i - 1].SetActive(true);
            }
            else
            {
                this.gamestate[i - 1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 成就点击事件
    /// </summary>
    public void OnClick()
    {
        object[] objectArray = new object[3];
        //子成就id
        objectArray[0] = achievementId;
        //奖励物品id
        objectArray[1] = rewardItemId;
        //奖励物品数量
        objectArray[2] = num;
        // Covers a click arriving before Start has run.
        if (achievementSet == null)
        {
            achievementSet = transform.parent.parent.parent.GetComponent<AchievementSet>();
        }
        achievementSet.OnClickButton(objectArray);
        // A claimed item is moved to the end of its list, matching how SetAchievement orders state
        // 3.
        gameObject.transform.SetAsLastSibling();
        //点击领取按钮将成就设置为第三状态----已完成
        SetState(3);
    }

    /// <summary>
    /// 设置成就的状态
    /// </summary>
    /// <param name="gamestate"></param>
    public void SetState(int gamestate)
    {
        for (int i = 1; i < this.gamestate.Length + 1; i++)
        {
            if (i == gamestate)
            {
                this.gamestate[i - 1].SetActive(true);
            }
            else
            {
                this.gamestate[i - 1].SetActive(false);
            }
        }
    }
}
