/*
 * Tracks achievement progress during play and pops up a notice when one is reached. Callers use
 * the static instance's Set with an achievement type and value; Set scans player.achievementDate
 * for matching rows, asks Player to update each, and for a reported hit stores the row's id and
 * schedules Show one second later. Show fills the notice from that id, starts the effect and a
 * DOTween scale, and schedules Hid after three seconds. Start also saves achievement data every
 * ten seconds and, on the first entry after a game start, polls until the network date is known to
 * advance daily login and online-time progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 负责计算成就状态及数据保存。
/// </summary>
public class AchievementStatic : MonoBehaviour
{
    /// <summary>
    /// 创建实例化对象
    /// </summary>
    public static AchievementStatic instance;

    /// <summary>
    /// 给成就进行赋值的图片控件
    /// </summary>
    public Image image;
    /// <summary>
    /// 给成就进行赋值的文本控件
    /// </summary>
    public Text text;

    /// <summary>
    /// 成就完成时需要显示的提示标签和特效的对象
    /// </summary>
    public GameObject effect;
    /// <summary>
    /// Show looks up children named "Image" and "Text" under this object, so both must exist; Start
    /// tolerates a null success or effect, but Show and Hid need both assigned.
    /// </summary>
    public GameObject success;

    /// <summary>
    /// 定义是否运行缩小放大的变量控制提示标签的缩小放大
    /// </summary>
    public bool isScale;

    /// <summary>
    /// 获取主角的数据
    /// </summary>
    Player player;

    /// <summary>
    /// 给成就设置值
    /// </summary>
    int id;

    /// <summary>
    /// 当前成就是否达成
    /// </summary>
    bool isReach;

    /// <summary>
    /// Awake stores this component as the static instance that ChangeScale and other callers reach;
    /// the last one to wake overwrites any earlier one.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 延时进行一些初始化的方法
    /// </summary>
    void Start()
    {
        player = Player.GetInstance();
        // isScale is the flag ChangeScale polls each frame; Show sets it and ChangeScale clears
        // it.
        isScale = false;
        // isPlayGame is cleared right away, so the date check is started once per game start
        // rather than in every scene holding this component.
        if (player.isPlayGame)
        {
            Invoke("InitTime", 1);
            player.isPlayGame = false;
        }
        if (effect != null)
        {
            effect.SetActive(false);
        }
        if (success != null)
        {
            success.SetActive(false);
        }
        // Save first runs after one second and then repeats every ten seconds.
        InvokeRepeating("Save", 1f, 10f);
    }
    //这个是10秒保存一次，判断是否有成就没有保存。
    void Save()
    {
        player.AchievementDataSave();
    }
    //这个初始化时间是加载到相应的场景中都会执行
    void InitTime()
    {
        //判断数据是否已经读取成功
        if (player.CurDay_Net != 0 && player.CurMonth_Net != 0 && player.CurYear_Net != 0)
        {
            // Every zero among the network day, month and year means the date has not arrived yet;
            // the else branch retries in one second, so this keeps polling until all three are
            // set. A month change updates login days before the day check below.
            if (player.oldTime_month != player.CurMonth_Net)
            {
                player.UpdateAchievementDateLoginDays();
            }
            //判断时间是否更新
            if (player.CurYear_Net != player.oldTime_year
                || player.CurMonth_Net != player.oldTime_month
                //年月日相同 是否 已经更改 因为更改数据是在 刚刚进来的那一下
                || ((player.CurYear_Net == player.oldTime_year
                && player.CurMonth_Net == player.oldTime_month
                && player.oldTime_day != player.CurDay_Net)))
            {
                // The condition holds whenever the stored date differs from the network date in
                // year, month or day; UpdataTime, SetOnlineTime and one LoginDays step then run
                // for that new day.
                player.UpdataTime();
                player.SetOnlineTime();
                Set(AchievementNamespace.AchievementType.LoginDays, 1);
            }
            // Each time this runs, every OnlineTimeLength row still in state 1 restarts its
            // completeNum at 0; rows in states 2 or 3 keep their count.
            for (int i = 0; i < player.achievementDate.Length; i++)
            {
                if (player.achievementDate[i].achievementType == AchievementNamespace.AchievementType.OnlineTimeLength)
                {
                    if (player.achievementSaveInfo[i].isComplete == 1)
                    {
                        player.achievementSaveInfo[i].completeNum = 0;
                    }
                }
            }
            // Clears any pending InitTime; the success path schedules no new one, so polling ends
            // here.
            CancelInvoke("InitTime");
        }
        else
        {
            Invoke("InitTime", 1);
        }
    }

    /// <summary>
    /// 成就设置接口统一用来设置成就的进度并显示达成提示
    /// </summary>
    /// <param name="achievementType">成就的类型</param>
    /// <param name="num">需要进行设置的参数</param>
    public void Set(AchievementNamespace.AchievementType achievementType, int num)
    {
        // Fetched again so Set works even when called before Start has assigned player.
        player = Player.GetInstance();
        //判断成就的类型
        switch (achievementType)
        {
            //由于杀怪的编号可能是0 所以直接循环判断是否该类型的成就类型如果是则进行判断是否达成，达成则显示提示
            case AchievementNamespace.AchievementType.KillMonsterNum:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == AchievementNamespace.AchievementType.KillMonsterNum)
                    {
                        // KillMonsterNum ignores num; each matching row is updated independently
                        // through KillMonster.
                        isReach = player.KillMonster(i);
                        if (isReach == true)
                        {
                            Invoke("Show", 1);
                            // id is read only when Show runs a second later, so if several rows
                            // are reached, or Set is called again within that second, the notice
                            // shows the last id stored; Show also cancels the other pending Show
                            // calls, so one notice appears.
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.SkillLevel:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        // SkillLevel, RoleLevel and PlayerLevel all go through LevelChange with
                        // the same num.
                        isReach = player.LevelChange(i, num);
                        if (isReach == true)
                        {
                            Invoke("Show", 1);
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.SingleBattleItemUseNum:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        isReach = player.Compare(i, num);
                        if (isReach == true)
                        {
                            Invoke("Show", 1);
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.UnlockRole:
                // UnlockRole matches rows whose number equals num without checking
                // achievementType; only the first such row still in state 1 moves to state 2, and
                // the break ends the scan.
                player.Load();
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].number == num)
                    {
                        if (player.achievementSaveInfo[i].isComplete == 1)
                        {
                            player.AchievementStateSet(player.achievementDate[i].id, 2);
                            Invoke("Show", 1);
                            id = player.achievementDate[i].id;
                            break;
                        }
                    }
                }
                player.Save();
                break;
            case AchievementNamespace.AchievementType.RoleLevel:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        isReach = player.LevelChange(i, num);
                        if (isReach == true)
                        {
                            // In a scene named "test" the progress still updates and id is stored,
                            // but no notice is scheduled.
                            if (Application.loadedLevelName != "test")
                            { 
                                Invoke("Show", 1);
                            }
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.PlayerLevel:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        isReach = player.LevelChange(i, num);
                        if (isReach == true)
                        {
                            if (Application.loadedLevelName != "test")
                            {
                                Invoke("Show", 1);
                            }
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.Checkpoint:
                // Checkpoint, UnlockRole and LoginDays wrap their updates in player.Load and Save;
                // the other cases call no save here.
                player.Load();
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        isReach = player.Compare(i, num);
                        if (isReach == true)
                        {
                            Invoke("Show", 1);
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                player.Save();
                break;
            case AchievementNamespace.AchievementType.GetGoldNum:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == AchievementNamespace.AchievementType.GetGoldNum)
                    {
                        isReach = player.GetGold(i, num);
                        if (isReach == true)
                        {
                            if (Application.loadedLevelName != "test")
                            {
                                Invoke("Show", 1);
                            }
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.OnlineTimeLength:
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        // OnlineTimeLength and LoginDays both advance through
                        // AchievementDateLoginDays by 1 and ignore num.
                        isReach = player.AchievementDateLoginDays(i, 1);
                        if (isReach == true)
                        {
                            Invoke("Show", 1);
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                break;
            case AchievementNamespace.AchievementType.LoginDays:
                player.Load();
                for (int i = 0; i < player.achievementDate.Length; i++)
                {
                    if (player.achievementDate[i].achievementType == achievementType)
                    {
                        isReach = player.AchievementDateLoginDays(i, 1);
                        if (isReach == true)
                        {
                            Invoke("Show", 1);
                            id = player.achievementDate[i].id;
                        }
                    }
                }
                player.Save();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示方法用来动态调整提示方框和显示时的特效
    /// </summary>
    public void Show()
    {
        // Cancelling pending Show and Hid makes a repeated notice restart its three-second display
        // instead of being hidden early by an older Hid.
        CancelInvoke("Show");
        CancelInvoke("Hid");
        // The panel starts at zero scale; the tween below grows it to 0.25 in 0.15 s and ReCover
        // then settles it at 0.1 in 0.1 s.
        success.transform.localScale = Vector3.zero;
        success.SetActive(true);
        image = success.transform.Find("Image").GetComponent<Image>();
        text = success.transform.Find("Text").GetComponent<Text>();
        // The row is found by id; if none matches, the panel keeps whatever text and sprite it
        // showed before.
        for (int i = 0; i < player.achievementDate.Length; i++)
        {
            if (player.achievementDate[i].id == id)
            {
                text.text = player.achievementDate[i].des;
                for (int j = 0; j < player.itemDate.Length; j++)
                {
                    if (player.itemDate[j].ID == player.achievementDate[i].rewardItem)
                    {
                        string imageURL = "Image/Item/" + player.itemDate[j].ItemIcon;
                        image.sprite = Resources.Load(imageURL.Trim(), typeof(Sprite)) as Sprite;
                        break;
                    }
                }
                break;
            }
        }
        // Raises the flag ChangeScale watches to run its own grow-in.
        isScale = true;
        effect.SetActive(true);
        //计时关闭提示框和特效
        Invoke("Hid", 3);
        success.transform.DOScale(Vector3.one * 0.25f, 0.15f).onComplete = ReCover;
    }
    /// <summary>
    /// 隐藏提示框和特效
    /// </summary>
    private void Hid()
    {
        success.SetActive(false);
        effect.SetActive(false);
    }
    /// <summary>
    /// 调整大小
    /// </summary>
    void ReCover()
    {
        // 0.1 is the scale the notice keeps until Hid deactivates it.
        success.transform.DOScale(Vector3.one * 0.1f, 0.1f);
    }
}
