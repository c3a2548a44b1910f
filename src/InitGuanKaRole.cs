/*
 * Builds the level-select view for the current hero and keeps it up to date. Start instantiates
 * the five hero prefabs once under one of three level panels, finds the furthest flagged level and
 * stores it in Player.UpGuankaID. Info later re-parents those same instances and redraws the
 * labels for any level number, so it needs Start to have run first, since mrole is only filled
 * there. Both show only the hero matching Player.player_roleID and start a timed idle chain,
 * ActionRanStart and StopAction via Invoke, which drives the shared anim field.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitGuanKaRole : MonoBehaviour {

    /// <summary>
    /// Hero prefabs indexed by role ID minus 1001; Start reads the first five, so at least five are
    /// required.
    /// </summary>
    public GameObject[] roles;//角色

    /// <summary>
    /// Three level panels; heroes go under xia for level 1 and under zhong otherwise, while shang
    /// is only ever hidden.
    /// </summary>
    public GameObject shang;
    public GameObject zhong;
    public GameObject xia;

    /// <summary>
    /// Three labels for a window of level numbers: 1, 2, 3 for level 1, otherwise the level and its
    /// neighbours, e.g. 5 shows 4, 5, 6.
    /// </summary>
    public Text[] GuankaNumber;//關卡名字

    public UpDataWLW wlw;

    /// <summary>
    /// The five hero instances created in Start and reused by Info and SetScale; index i holds the
    /// copy of roles[i].
    /// </summary>
    private GameObject[] mrole;

    /// <summary>
    /// tiao and paizi each hold three images; every branch sets all three to the same sprites, and
    /// paizi[2] is hidden only for level 99.
    /// </summary>
    public Image[] tiao;

    public Image[] paizi;

    /// <summary>
    /// Animator of the hero being shown, read by ActionRanStart and StopAction; replaced whenever
    /// another hero is activated.
    /// </summary>
    private Animator anim;

	// Use this for initialization
	void Start () {
        Player player = Player.GetInstance();
        mrole = new GameObject[5];
        // If player_roleID is outside 1001 to 1005, roleIndex matches no index and the loop at the end
        // hides every role.
        int roleIndex = player.player_roleID - 1001;
        int guanka = 0;
        // The browsing ID starts at the active hero, so the GengHuanWlw arrows cycle from it.
        player.GengHuanID = player.player_roleID;
        wlw.InitWLWData(player.player_roleID);
        // Scans the first 99 level entries and keeps the ID of the last one whose suo flag is set,
        // so later entries override earlier ones; with none set, guanka stays 0 and the final else
        // branch shows -1, 0, 1.
        for (int i = 0; i < 99; i++)
        {
            if (player.guanka[i].suo)
            {
                guanka = player.guanka[i].ID;            
            }
        }
        // Saved so that SetGuanka can later redraw the same level through Info.
        player.UpGuankaID = guanka;
        string path1 = string.Empty;
        string path2 = string.Empty;
        // Level 1 has no previous level, so it uses the lower panel and counts upward; level 99
        // and every other value use the middle panel.
        if (guanka == 1)
        {
            xia.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                // Each copy spawns at the panel's transform and is parented to it, then scaled by
                // 100 and moved to local z 71.98 while keeping its local x and y.
                mrole[i] = Instantiate(roles[i], xia.transform.position, xia.transform.rotation) as GameObject;
                mrole[i].transform.parent = xia.transform;
                mrole[i].transform.localScale = new Vector3(100,100,100);
                mrole[i].transform.localPosition = new Vector3(mrole[i].transform.localPosition.x, mrole[i].transform.localPosition.y, 71.98f);
            }
            GuankaNumber[0].text = guanka.ToString();
            GuankaNumber[1].text = (guanka + 1).ToString();
            GuankaNumber[2].text = (guanka + 2).ToString();

            path2 = "Image/GuanKa/1001_1";
            paizi[0].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[1].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[2].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;

            path1 = "Image/GuanKa/1001";
            tiao[0].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[1].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[2].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
        }
        else if (guanka == 99)
        {
            zhong.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                mrole[i] = Instantiate(roles[i], zhong.transform.position, zhong.transform.rotation) as GameObject;
                mrole[i].transform.parent = zhong.transform;
                mrole[i].transform.localScale = new Vector3(100, 100, 100);
                mrole[i].transform.localPosition = new Vector3(mrole[i].transform.localPosition.x, mrole[i].transform.localPosition.y, 71.98f);
            }
            GuankaNumber[0].text = (guanka - 1).ToString();
            GuankaNumber[1].text = (guanka).ToString();
            GuankaNumber[2].text = (guanka + 1).ToString();
            path2 = "Image/GuanKa/1001_1";
            paizi[0].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[1].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[2].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;

            path1 = "Image/GuanKa/1001";
            tiao[0].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[1].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[2].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;

            // Level 99 is the last, so the third sign, which would stand for level 100, is hidden.
            paizi[2].gameObject.SetActive(false);
        }
        else
        {
            zhong.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                mrole[i] = Instantiate(roles[i], zhong.transform.position, zhong.transform.rotation) as GameObject;
                mrole[i].transform.parent = zhong.transform;
                mrole[i].transform.localScale = new Vector3(100, 100, 100);
                mrole[i].transform.localPosition = new Vector3(mrole[i].transform.localPosition.x, mrole[i].transform.localPosition.y, 71.98f);
            }
            GuankaNumber[0].text = (guanka - 1).ToString();
            GuankaNumber[1].text = (guanka).ToString();
            GuankaNumber[2].text = (guanka + 1).ToString();

            path2 = "Image/GuanKa/1001_1";
            paizi[0].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[1].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[2].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;

            path1 = "Image/GuanKa/1001";
            tiao[0].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[1].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[2].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;

            // Set explicitly so the third sign is visible whatever its state in the scene.
            paizi[2].gameObject.SetActive(true);
        }

        // Only the hero at roleIndex stays active; its Animator becomes anim and its idle chain
        // starts.
        for (int i = 0; i < 5; i++)
        {
            if (i == roleIndex)
            {
                mrole[i].SetActive(true);
                anim = mrole[i].GetComponent<Animator>();
                ActionRanStart();
            }
            else
            {
                mrole[i].SetActive(false);
            }
        }
	}

    /// <summary>
    /// Redraws the view for the level that Start stored in UpGuankaID.
    /// </summary>
    public void SetGuanka()
    {
        Info(Player.GetInstance().UpGuankaID);
    }



    //根据获得的输入信息切换背景图片和关卡信息
    //获取信息
    public void Info(int id)
    {        
        // All three panels are hidden first, so exactly one is visible afterwards. The heroes are
        // moved rather than recreated, with local position reset to (0, 0, 71.98) and scale reset
        // to 100.
        shang.SetActive(false);
        zhong.SetActive(false);
        xia.SetActive(false);
        string path1 = string.Empty;
        string path2 = string.Empty;
        // Same split as Start: level 1 goes under xia numbered 1, 2, 3; level 99 under zhong
        // numbered 98, 99, 100; any other id under zhong centred on it, e.g. 42 gives 41, 42, 43.
        if (id == 1)
        {
            xia.SetActive(true);
               
            for (int i = 0; i < 5; i++)
            {
                mrole[i].transform.parent = xia.transform;
                mrole[i].transform.localPosition = new Vector3(0, 0, 71.98f);
                mrole[i].transform.localRotation = new Quaternion(0, 0, 0, 0);
                mrole[i].transform.localScale = new Vector3(100, 100, 100);
            }
            GuankaNumber[0].text = id.ToString();
            GuankaNumber[1].text = (id + 1).ToString();
            GuankaNumber[2].text = (id + 2).ToString();
            path2 = "Image/GuanKa/1001_1";
            paizi[0].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[1].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[2].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;

            path1 = "Image/GuanKa/1001";
            tiao[0].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[1].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[2].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;

            // Unlike Start, the level 1 branch here also makes the third sign visible, undoing a
            // hide left by an earlier call for level 99.
            paizi[2].gameObject.SetActive(true);
        }
        else if (id == 99)
        {
            zhong.SetActive(true);
           
            for (int i = 0; i < 5; i++)
            {
                mrole[i].transform.parent = zhong.transform;
                mrole[i].transform.localScale = new Vector3(100, 100, 100);
                mrole[i].transform.localPosition = new Vector3(0, 0, 71.98f);
                mrole[i].transform.localRotation = new Quaternion(0,0,0,0);
            }
            GuankaNumber[0].text = (id - 1).ToString();
            GuankaNumber[1].text = (id).ToString();
            GuankaNumber[2].text = (id + 1).ToString();
            path2 = "Image/GuanKa/1001_1";
            paizi[0].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[1].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[2].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;

            path1 = "Image/GuanKa/1001";
            tiao[0].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[1].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[2].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;

            paizi[2].gameObject.SetActive(false);
        }
        else
        {
            zhong.SetActive(true);
            
            for (int i = 0; i < 5; i++)
            {
                mrole[i].transform.parent = zhong.transform;
                mrole[i].transform.localScale = new Vector3(100, 100, 100);
                mrole[i].transform.localPosition = new Vector3(0, 0, 71.98f);
                mrole[i].transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
            GuankaNumber[0].text = (id - 1).ToString();
            GuankaNumber[1].text = (id).ToString();
            GuankaNumber[2].text = (id + 1).ToString();
            path2 = "Image/GuanKa/1001_1";
            paizi[0].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[1].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;
            paizi[2].overrideSprite = Resources.Load(path2.Trim(), typeof(Sprite)) as Sprite;

            path1 = "Image/GuanKa/1001";
            tiao[0].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[1].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;
            tiao[2].overrideSprite = Resources.Load(path1.Trim(), typeof(Sprite)) as Sprite;

            paizi[2].gameObject.SetActive(true);
        }

        // The role is read from Player again here, so a hero changed since Start is the one shown;
        // IDs outside 1001 to 1005 hide all five.
        int roleIndex = Player.GetInstance().player_roleID - 1001;
        for (int i = 0; i < 5; i++)
        {
            if (i == roleIndex)
            {
                mrole[i].SetActive(true);
                anim = mrole[i].GetComponent<Animator>();
                ActionRanStart();
            }
            else
            {
                mrole[i].SetActive(false);
            }
        }

        // The hero's show clip plays on every Info call but is not played from Start.
        AudioPlay();
    }


    /// <summary>
    /// Plays the clip named after the role ID plus "Show", e.g. 1003 plays "1003Show"; any other ID
    /// plays nothing.
    /// </summary>
    private void AudioPlay()
    {
        switch (Player.GetInstance().player_roleID)
        {
            case 1001:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1001Show", false);
                break;
            case 1002:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1002Show", false);
                break;
            case 1003:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1003Show", false);
                break;
            case 1004:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1004Show", false);
                break;
            case 1005:
                AudioMange.GetInstance.PlayerAudioSourcePlay("1005Show", false);
                break;
            default:
                break;
        }
    }

    //获得关卡名
    string GetNames(int id)
    {
        // Returns the guankaName of the last of the first 99 guankadate entries whose id matches,
        // or an empty string when none matches.
        string names = string.Empty;
        Player player = Player.GetInstance();
        for (int i = 0; i < 99; i++)
        {
            if(player.guankadate[i].id == id)
            {
                names = player.guankadate[i].guankaName;
            }
        }
        return names;
    }

    /// <summary>
    /// Hides all three panels and all five hero instances, so mrole must already have been filled
    /// by Start.
    /// </summary>
    public void SetScale() {
        xia.SetActive(false);
        zhong.SetActive(false);
        shang.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            mrole[i].SetActive(false);
        }   
    }

    /// <summary>
    /// Sets one idle flag on anim and schedules StopAction two seconds later.
    /// </summary>
    private void ActionRanStart()
    {
        // A new idle chain replaces the one still pending.
        CancelInvoke("StopAction");
        CancelInvoke("ActionRanStart");
        // The integer Random.Range excludes its upper bound, so n runs from 0 to 99: 51 to 99 (49
        // values) picks Daiji1, and 0 to 50 (51 values) picks Daiji2.
        int n = UnityEngine.Random.Range(0, 100);
        if (n > 50)
        {
            anim.SetBool("Daiji1", true);
            Invoke("StopAction", 2.0f);
        }
        else
        {
            anim.SetBool("Daiji2", true);
            Invoke("StopAction", 2.0f);
        }
    }
    /// <summary>
    /// Clears both idle flags and restarts the chain; the integer Random.Range(2, 3) always returns
    /// 2, so the next idle begins two seconds later.
    /// </summary>
    private void StopAction()
    {
        anim.SetBool("Daiji1", false);
        anim.SetBool("Daiji2", false);
        Invoke("ActionRanStart", UnityEngine.Random.Range(2, 3));
    }
}
