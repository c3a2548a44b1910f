/*
 * Drives the main screen. Start fills the level, gold and diamond labels from the Player
 * singleton, shows the tutorial object for new players and selects the active hero. CurIndex, the
 * hero index 0 to 4, is shared by the browse buttons, the idle animation chain and the unlock
 * flow. Each change to it calls JiaoSeInit and then SetAction, so the visible model, show clip,
 * unlock button and idle chain all follow the same hero. Unlocking goes through LibaoCenter, which
 * calls JiesuoSucess back through del1.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitMain : MonoBehaviour {

    public Text player_lv;          //角色等级
    public Text player_gold;        //角色金币
    public Text player_zuan;        //角色钻石
    public UpDataWLW wlw;

    public Animator[] ation;
    public Animator[] ation2;
    public float[] idie1Time;
    public float[] idie2Time;

    public GameObject[] jiaose;     //角色
    public GameObject[] texiao1;    //选中后的特效
    public GameObject[] texiao2;    //地下
    public GameObject _object_xinshou;  //新手

    public GameObject MainSceneEffect;  //主商店待机粒子特效
    /// <summary>
    /// Index of the shown hero, equal to role ID minus 1001; it selects entries in jiaose, ation2,
    /// idie2Time and Roledata, so those need at least five items.
    /// </summary>
    private int CurIndex;              //当前索引

    public GameObject JieSuoBtn;     //角色解锁按钮
    private bool ISMainSceneEffectShow = true; //判断是否打开特效

	// Use this for initialization
	void Start () {
        Player playerdate = Player.GetInstance();
        if (!playerdate.Xinshou)
        {
            _object_xinshou.SetActive(true);
        }
        else
        {
            _object_xinshou.SetActive(false);
        }
        // gameMusic is cleared after first use, so Start switches music on only once.
        if(playerdate.gameMusic)
        {
            Player.GetInstance().Set_Music(true);
            playerdate.gameMusic = false;
        }
        player_lv.text = playerdate.player_lv.ToString();

        float coins = 0;
        // Gold above 10000 is shown in units of 10000 with the "F" format, e.g. 12345 becomes
        // "1.23万" under a two-decimal culture; 10000 and below show as whole numbers.
        if (playerdate.gold > 10000)
        {
            coins = playerdate.gold / 10000.0f;
            player_gold.text = coins.ToString("F") + "万";
        }
        else
        {
            coins = playerdate.gold;
            player_gold.text = coins.ToString();
        }

        player_zuan.text = playerdate.zuan.ToString();
        int reExp = playerdate.ReturnExp(playerdate.player_lv);
        float exp = (float)playerdate.player_exp / (float)reExp;
        wlw.InitWLWData(playerdate.player_roleID);
        // The browsing ID starts at the active hero.
        playerdate.GengHuanID = playerdate.player_roleID;
        SetJiaoSe();//设置角色可选项

        // Five seconds after start, the idle particle effect is shown or hidden according to
        // ISMainSceneEffectShow.
        Invoke("MainSceneEffectShow", 5.0f);

        AudioMange.GetInstance.SceneBgmAudioSourcePlay("UI");
    }

    //初始化显示UI数字
    public void InitUI()
    {
        // Repeats the label refresh from Start without touching the hero, music or tutorial state.
        Player playerdate = Player.GetInstance();
        player_lv.text = playerdate.player_lv.ToString();

        float coins = 0;
        if (playerdate.gold > 10000)
        {
            coins = playerdate.gold / 10000.0f;
            player_gold.text = coins.ToString("F") + "万";
        }
        else
        {
            coins = playerdate.gold;
            player_gold.text = coins.ToString();
        }

        player_zuan.text = playerdate.zuan.ToString();
        int reExp = playerdate.ReturnExp(playerdate.player_lv);
        float exp = (float)playerdate.player_exp / (float)reExp;
    }

    //设置是否显示角色
    public void SetJiaoSeActive(bool or)
    {
        // Shows or hides all five hero models together, ignoring CurIndex.
        for (int i = 0; i < 5; i++)
        {
            jiaose[i].SetActive(or);     
        }
    }

    // 设置角色
    public void SetJiaoSe()
    {
        Player playerdate = Player.GetInstance();
        // Resyncs the browsed hero with the saved one, e.g. role 1004 gives index 3.
        CurIndex = playerdate.player_roleID - 1001;

        JiaoSeInit();
        SetAction();
    }

    //初始化角色
    private void JiaoSeInit()
    {
        for (int i = 0; i < 5; i++)
        {
            if(CurIndex == i)
            {
                jiaose[i].SetActive(true);
            }
            else
            {
                jiaose[i].SetActive(false);
            }
        }

        // Plays the show clip of the hero now in view; an index outside 0 to 4 plays nothing.
        switch (CurIndex)
        {
            case 0:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1001Show", false);
                break;
            case 1:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1002Show", false);
                break;
            case 2:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1003Show", false);
                break;
            case 3:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1004Show", false);
                break;
            case 4:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1005Show", false);
                break;
            default:
                break;
        }
        
        CharactorjiesuoInit();
    }

    

    public void SetAction()
    {
        // A new idle chain replaces the one still pending from the hero shown before.
        CancelInvoke("StopAction1");
        CancelInvoke("StopAction2");
        CancelInvoke("SetAction");
        // The integer Random.Range(1, 3) yields 1 or 2, so the two idles are equally likely.
        int randAction = Random.Range(1,3);
        if (randAction == 1)//打哈欠
        {
            ation2[CurIndex].SetBool("Daiji1", true);
            // The idle flag stays on for that hero's idie2Time entry, in seconds.
            Invoke("StopAction1", idie2Time[CurIndex]);
        }
        else
        {
            ation2[CurIndex].SetBool("Daiji2", true);
            Invoke("StopAction2", idie2Time[CurIndex]);
        }
    }
    private void StopAction1()
    {
        ation2[CurIndex].SetBool("Daiji1", false);
        // The next idle follows after 4 to 7 seconds, since the integer upper bound is excluded.
        int time = Random.Range(4, 8);
        Invoke("SetAction", time);
    }

    private void StopAction2()
    {
        ation2[CurIndex].SetBool("Daiji2", false);
        int time = Random.Range(4, 8);
        Invoke("SetAction", time);
    }

    private void MainSceneEffectShow()
    {
        MainSceneEffect.SetActive(ISMainSceneEffectShow);
    }

    //切换下一个角色
    public void NextBtnClick()
    {
        CurIndex++;
        // Wraps from the fifth hero back to the first; ForwardBtnClick wraps the other way.
        if (CurIndex > 4)
        {
            CurIndex = 0;
        }

        JiaoSeInit();
        SetAction();
    }

    //切换上一个角色
    public void ForwardBtnClick()
    {
        CurIndex--;
        if (CurIndex < 0)
        {
            CurIndex = 4;
        }
        JiaoSeInit();
        SetAction();
    }

    //角色解锁
    public void CharactorBuyClick()
    {
        // The LibaoCenter entry is CurIndex plus 1, e.g. index 2 opens entry 3; del1 is assigned
        // right after Show, replacing any earlier callback.
        LibaoCenter.GetInstance.Show(1 + CurIndex);
        LibaoCenter.GetInstance.del1 = JiesuoSucess;
    }

    private void JiesuoSucess()
    {
        JieSuoBtn.SetActive(false);
        Player player = Player.GetInstance();
        // Records the unlock for CurIndex, then makes that hero both the browsed and the active
        // one and refreshes the panel.
        player.SetRoleData(4, CurIndex, 0);
        player.GengHuanID = CurIndex + 1001;
        player.SetRoleID(player.GengHuanID);
        wlw.InitWLWData(player.GengHuanID);
    }

    private void CharactorjiesuoInit()
    {
        Player player = Player.GetInstance();

        // The unlock button shows only for heroes whose Role_suo flag is false.
        if (player.Roledata[CurIndex].Role_suo)
        {
            JieSuoBtn.SetActive(false);
        }
        else
        {
            JieSuoBtn.SetActive(true);
        }
    }
}
