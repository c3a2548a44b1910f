/*
 * Builds the achievement panel from the player's achievement table. StartUpdate hides three of the
 * four category lists and calls InstantiateAchievementGameObject, which creates one prefab item
 * per achievement row, parents it under its category grid and sizes each grid by its item count.
 * SetAchievement must run after that, because it reads achievementItem by the same row index i to
 * fill each item and reorder it by completion state. When an item is clicked it calls
 * OnClickButton, which stores state 3 for that achievement, grants the reward and shows a notice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 将所有的成就加载到一个界面上进行展示
/// </summary>
public class AchievementSet : MonoBehaviour
{
    /// <summary>
    /// 子成就预制件用于加载实例化
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// 一个挂着成就的子成就列表
    /// </summary>
    private AchievementItem[] achievementItem;

    /// <summary>
    /// 其他成就列表
    /// </summary>
    public GameObject otherGrid;
    /// <summary>
    /// 战斗成就列表
    /// </summary>
    public GameObject fightingGrid;
    /// <summary>
    /// 成长成就列表
    /// </summary>
    public GameObject growUpGrid;
    /// <summary>
    /// 通关成就列表
    /// </summary>
    public GameObject passThroughGrid;

    /// <summary>
    /// Set only by StartUpdate from Player.GetInstance, and every other method here reads it, so
    /// StartUpdate must run before SetAchievement or OnClickButton.
    /// </summary>
    Player player;

    /// <summary>
    /// 提示领取成功的文本控制器
    /// </summary>
    public PremptLerp premptLerp;
    /// <summary>
    /// Shows the player's diamond count; SetAchievement and OnClickButton both rewrite it from
    /// player.zuan.
    /// </summary>
    public Text text;

    /// <summary>
    /// 所有的类型的大小，用来调整列表的大小
    /// </summary>
    int otherCount;
    /// <summary>
    /// These counters start at zero and are only ever incremented, so each call of
    /// InstantiateAchievementGameObject adds to whatever totals an earlier call left behind.
    /// </summary>
    int fightingCount;
    int growUpCount;
    int passThroughCount;


    public void StartUpdate()
    {
        player = Player.GetInstance();
        //隐藏不显示的列表
        fightingGrid.transform.parent.gameObject.SetActive(false);
        growUpGrid.transform.parent.gameObject.SetActive(false);
        passThroughGrid.transform.parent.gameObject.SetActive(false);

        InstantiateAchievementGameObject();
    }

    /// <summary>
    /// 对成就面板进行初始化，通过读取到的成就的进度数据动态调整成就的显示列表
    /// </summary>
    void InstantiateAchievementGameObject()
    {
        // One slot per row of player.achievementDate, and the slot index equals the row index,
        // which SetAchievement relies on when it pairs achievementItem[i] with
        // achievementSaveInfo[i].
        achievementItem = new AchievementItem[player.achievementDate.Length];
        for (int i = 0; i < player.achievementDate.Length; i++)
        {
            // A prefab is created for every row; when leafType matches no case the default branch
            // leaves it unparented at the scene root, yet it is still stored in achievementItem.
            GameObject go = Instantiate<GameObject>(prefab);
            //判断该成就的类型，将对应的成就加载到指定的成就类型上
            switch (player.achievementDate[i].leafType)
            {
                case AchievementNamespace.LeafType.Other:
                    otherCount++;
                    go.transform.SetParent(otherGrid.transform);
                    break;
                case AchievementNamespace.LeafType.Fighting:
                    fightingCount++;
                    go.transform.SetParent(fightingGrid.transform);
                    break;
                case AchievementNamespace.LeafType.GrowUp:
                    growUpCount++;
                    go.transform.SetParent(growUpGrid.transform);
                    break;
                case AchievementNamespace.LeafType.PassThrough:
                    passThroughCount++;
                    go.transform.SetParent(passThroughGrid.transform);
                    break;
                default:
                    break;
            }
            // SetParent by default keeps the world transform, which changes local scale and
            // position; forcing scale 1 and local position zero removes the offsets left by
            // reparenting.
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            achievementItem[i] = go.GetComponent<AchievementItem>();
        }
        //根据加载的子成就的数量调整列表的大小
        otherGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, otherCount * 160);
        // Each grid is 720 wide and 160 tall per item, so a category with 3 items gets a 720 × 480
        // rect and a category with none collapses to height 0.
        fightingGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, fightingCount * 160);
        growUpGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, growUpCount * 160);
        passThroughGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(720, passThroughCount * 160);
    }

    /// <summary>
    /// 将读取文本的成就字段都读出来，并通过输出查找到的数据给成就赋值，让成就得以完全读取和展示
    /// </summary>
    public void SetAchievement()
    {
        // Rows are walked in order and both player arrays are indexed by i, so achievementSaveInfo
        // needs at least as many entries as achievementDate.
        for (int i = 0; i < player.achievementDate.Length; i++)
        {
            //通过子成就的已完成状态动态的调整子成就左右，将当前为领取奖励和未完成的成就都调整到最前方
            switch (player.achievementSaveInfo[i].isComplete)
            {
                case 1:
                    break;
                case 2:
                    // State 1 leaves the item in place, state 2 moves it to the top and state 3 to
                    // the bottom. Since rows are handled in order, a later state-2 row lands above
                    // an earlier one: if rows 4 and 7 are both in state 2, the list starts 7, 4.
                    achievementItem[i].gameObject.transform.SetAsFirstSibling();
                    break;
                case 3:
                    achievementItem[i].gameObject.transform.SetAsLastSibling();
                    break;
            }
            //获取子成就的编号
            int id = player.achievementDate[i].id;
            //获取子成就奖励物品的图标名字
            string imageName = null;
            //获取子成就奖励物品的id
            int rewardItemId = player.achievementDate[i].rewardItem;
            //获取子成就奖励物品的数量
            int rewardNum = player.achievementDate[i].rewardNum;
            // The whole item table is scanned without stopping, so if several entries share the
            // reward id the last one's icon wins; if none match, imageName stays null and SetItem
            // builds its path from "Image/Item/" alone.
            for (int j = 0; j < player.itemDate.Length; j++)
            {
                if (player.itemDate[j].ID == player.achievementDate[i].rewardItem)
                {
                    imageName = player.itemDate[j].ItemIcon;
                }
            }
            //获取子成就的描述
            string name = player.achievementDate[i].des;
            //获取子成就的进度并转换成进度条的进度
            float progressBar = (float)player.achievementSaveInfo[i].completeNum / (float)player.achievementDate[i].number;
            //获取子成就的进度
            string progressBarText = player.achievementSaveInfo[i].completeNum.ToString() + " / " + player.achievementDate[i].number.ToString();
            // The generic ratio and text computed above are replaced for some types: UnlockRole
            // and Checkpoint show 0/1 or 1/1 from the state alone, GetGoldNum rewrites only the
            // text as a percentage, and OnlineTimeLength only the text; the remaining types keep
            // the generic values.
            switch (player.achievementDate[i].achievementType)
            {
                //按顺序读取每个成就的实际进度
                case AchievementNamespace.AchievementType.KillMonsterNum:
                    break;
                case AchievementNamespace.AchievementType.SkillLevel:
                    break;
                case AchievementNamespace.AchievementType.SingleBattleItemUseNum:
                    break;
                case AchievementNamespace.AchievementType.UnlockRole:
                    // State 1 counts as not reached; states 2 and 3 both show a full bar.
                    if (player.achievementSaveInfo[i].isComplete == 1)
                    {
                        progressBar = 0;
                        progressBarText = "0 / 1";
                    }
                    else
                    {
                        progressBar = 1;
                        progressBarText = "1 / 1";
                    }
                    break;
                case AchievementNamespace.AchievementType.RoleLevel:
                    break;
                case AchievementNamespace.AchievementType.PlayerLevel:
                    break;
                case AchievementNamespace.AchievementType.Checkpoint:
                    if (player.achievementSaveInfo[i].isComplete == 1)
                    {
                        progressBar = 0;
                        progressBarText = "0 / 1";
                    }
                    else
                    {
                        progressBar = 1;
                        progressBarText = "1 / 1";
                    }
                    break;
                case AchievementNamespace.AchievementType.GetGoldNum:
                    // Example: completeNum 2500 of number 10000 gives 0.25, shown as "25.0 /
                    // 100%"; the bar keeps the ratio computed earlier.
                    float num = (float)player.achievementSaveInfo[i].completeNum / (float)player.achievementDate[i].number;
                    progressBarText = (num * 100).ToString("f1") + " / " + 100 + "%";
                    break;
                case AchievementNamespace.AchievementType.OnlineTimeLength:
                    if (player.achievementSaveInfo[i].isComplete == 1)
                    {
                        // This form has no spaces around the slash. Once past state 1 the text
                        // reads number/number whatever completeNum holds, while the bar still uses
                        // the generic ratio.
                        progressBarText = player.achievementSaveInfo[i].completeNum.ToString() + "/" + player.achievementDate[i].number.ToString();
                    }
                    else
                    {
                        progressBarText = player.achievementDate[i].number.ToString() + "/" + player.achievementDate[i].number.ToString();
                    }
                    break;
                case AchievementNamespace.AchievementType.LoginDays:
                    break;
                default:
                    break;
            }
            //将成就的是否完成状态读出
            int state = player.achievementSaveInfo[i].isComplete;
            //将子成就的各个值通过子成就的SetItem方法动态赋值到子成就上
            achievementItem[i].SetItem(id, rewardItemId, rewardNum, imageName, name, progressBar, progressBarText, state);
        }
        //设置钻石显示数量
        text.text = player.zuan.ToString();
    }

    /// <summary>
    /// 领取按钮执行此方法
    /// </summary>
    /// <param name="objectArray"></param>
    public void OnClickButton(object[] objectArray)
    {
        // The layout is fixed by AchievementItem.OnClick: achievement id, reward item id, reward
        // count, each a boxed int; unboxing throws if a slot holds another type.
        int achievementId = (int)objectArray[0];
        int rewardItemId = (int)objectArray[1];
        int rewardNum = (int)objectArray[2];
        // The state change to 3 is wrapped in its own Load and Save before any reward is granted.
        player.Load();
        player.AchievementStateSet(achievementId, 3);
        player.Save();
        //奖励物品的编号为钻石
        if (rewardItemId == 500003)
        {
            // The diamond branch calls only AddZuan, while the gold branch wraps AddGold in its
            // own Load/Save and then passes the same amount to ChengjiuGold; every other id goes
            // through AddItem.
            player.AddZuan(rewardNum);
        }
        //奖励物品的编号为金币
        else if (rewardItemId == 500002)
        {
            player.Load();
            player.AddGold(rewardNum);
            player.Save();
            player.ChengjiuGold(rewardNum);
        }
        //以上都不属于时的其他正常的物品
        else
        {
            player.AddItem(rewardItemId, rewardNum);
        }
        //成就领取时的奖励提示
        string detailedView = null;
        // If the reward id is not in the item table, detailedView stays null and that null is
        // passed to premptLerp.IsLerp.
        for (int i = 0; i < player.itemDate.Length; i++)
        {
            if (player.itemDate[i].ID == rewardItemId)
            {
                detailedView = string.Format("获得{0}个{1}", rewardNum, player.itemDate[i].ItemName);
            }
        }
        // Refreshed after the reward is granted, so a diamond reward shows in the count at once.
        text.text = player.zuan.ToString();
        premptLerp.IsLerp(detailedView);

    }

    /// <summary>
    /// 返回成就面板的方法
    /// </summary>
    public void OnClick()
    {
        // Loads the scene by name, so a scene called "MainUI" must be included in the build.
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainUI");
    }

}
