using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// One builder per scene the code loads, laid out as the editor would: only the objects,
    /// named children and components the scripts look up or dereference, and the buttons the
    /// editor wired.
    /// </summary>
    public static partial class Scenes
    {
        public const string MainUI = "MainUI";
        /// <summary>The stage-select scene (MainUI's start button carries this name).</summary>
        public const string GuanKa = "GuanKa";
        public const string Loading = "Loading";
        /// <summary>The battle scene: the stage table's name for every stage, loaded by MovieTest.</summary>
        public const string Battle = "test";
        public const string Shop = "Shop";
        public const string Achievement = "Achievement";

        /// <summary>Name of the gift-pack centre's object (the billing SDK answers it).</summary>
        public const string LibaoCenterName = "LibaoCenter";

        public static void Register()
        {
            Engine.RegisterScene(MainUI, BuildMainUI);
            Engine.RegisterScene(GuanKa, BuildGuanKa);
            Engine.RegisterScene(Loading, BuildLoading);
            Engine.RegisterScene(Battle, BuildBattle);
            Engine.RegisterScene(Shop, BuildShop);
            Engine.RegisterScene(Achievement, BuildAchievement);
        }

        /// <summary>The scene's button-click sound (BtnClick_AudioTool), added first to the buttons built while it is set.</summary>
        static BtnClick_AudioTool clickSound;

        /// <summary>A button with the click sound and one listener target.method(arg).</summary>
        static Button Btn(string name, Transform parent, Object target, string method, string arg = null, bool active = true)
        {
            Button b = Ed.Button(name, parent, active);
            if (clickSound != null) b.AddCall(clickSound, "BtnClick_Normal");
            if (target != null) b.AddCall(target, method, arg);
            return b;
        }

        /// <summary>A button carrying OutScene with the scene name it loads (OutScene plays its own sound).</summary>
        static OutScene SceneButton(string name, Transform parent, string scene)
        {
            Button b = Ed.Button(name, parent);
            OutScene o = b.gameObject.AddComponent<OutScene>();
            o.name = scene;
            b.AddCall(o, "OutScenes");
            return o;
        }

        static Transform Canvas(string name = "Canvas")
        {
            GameObject c = Ed.Ui(name);
            c.AddComponent<Canvas>();
            clickSound = c.AddComponent<BtnClick_AudioTool>();
            return c.transform;
        }

        // ------------------------------------------------------------------ shared parts

        /// <summary>
        /// The first scene's persistent objects: the sound manager and the Player with its save,
        /// its table loaders and LoadTXT. Both keep themselves by their own DontDestroyOnLoad.
        /// Built before the scene's other objects, so their Start runs first.
        /// </summary>
        static Player BuildPersistent()
        {
            GameObject audio = Ed.Obj("AudioMange");
            AudioMange am = audio.AddComponent<AudioMange>();
            AudioClicpSouces sources = audio.AddComponent<AudioClicpSouces>();
            sources.AudioClips = Clips.All();
            am.UIAudioSources1 = Ed.Audio("UIAudioSources1", audio.transform);
            am.UIAudioSources2 = Ed.Audio("UIAudioSources2", audio.transform);
            am.UIAudioSources3 = Ed.Audio("UIAudioSources3", audio.transform);
            am.PlayerAudioSources = Ed.Audio("PlayerAudioSources", audio.transform);
            am.SceneBgmSources = Ed.Audio("SceneBgmSources", audio.transform, Clips.Get("UI"));
            am.SceneBgmSources.loop = true;
            am.Monster1Sources = Ed.Audio("Monster1Sources", audio.transform);
            am.Monster2Sources = Ed.Audio("Monster2Sources", audio.transform);

            GameObject p = Ed.Obj("Player");
            Player player = p.AddComponent<Player>();
            player.data = p.AddComponent<GameDataManager>();
            player._Music = p.AddComponent<AudioSource>();
            player._Music.clip = Clips.Get("UI");
            player._Music.loop = true;
            player._Listener = p.AddComponent<AudioListener>();
            LoadTXT txt = p.AddComponent<LoadTXT>();
            txt.exp = p.AddComponent<LoadPlayer_EXP>();
            txt.role = p.AddComponent<LoadRloeData>();
            txt.wlw = p.AddComponent<LoadWLWData>();
            txt.mdate = p.AddComponent<LoadMonsterDate>();
            txt.minfo = p.AddComponent<LoadMonsterInfo>();
            txt.mnum = p.AddComponent<LoadMonsterNum>();
            txt._skillDate = p.AddComponent<LoadSkillDate>();
            txt.guanka = p.AddComponent<LoadGuanka>();
            txt.itemInfo = p.AddComponent<LoadItemInfo>();
            txt.shopInfo = p.AddComponent<LoadShopInfo>();
            txt.buff = p.AddComponent<LoadBuff>();
            txt.achievementInfo = p.AddComponent<LoadAchievementDate>();
            txt.libapdata = p.AddComponent<LoadLibaoData>();
            return player;
        }

        /// <summary>The scene's achievement notice: AchievementStatic with its tip (Image, Text) and effect.</summary>
        static AchievementStatic BuildAchievementStatic(Transform parent)
        {
            GameObject go = Ed.Ui("AchievementStatic", parent);
            AchievementStatic a = go.AddComponent<AchievementStatic>();
            GameObject tip = Ed.Panel("AchievementTip", go.transform, false);
            a.image = Ed.Image("Image", tip.transform);
            a.text = Ed.Text("Text", tip.transform);
            a.success = tip;
            a.effect = Ed.Panel("AchievementEffect", go.transform, false);
            // The tip's frame grows in (ChangeScale, started by Show) and then shows its mark.
            ChangeScale grow = Ed.Ui("AchievementFrame", tip.transform).AddComponent<ChangeScale>();
            grow.go = Ed.Panel("AchievementMark", grow.transform);
            return a;
        }

        /// <summary>
        /// The gift-pack centre: LibaoCenter on the object the billing SDK answers, LibaoPanel on its
        /// own child (on one object, the SDK's SendMessage would reach both and grant a pack twice),
        /// the mask, and the 14 pack panels (LibaoInit, id "1".."14"), each with Buy and Close.
        /// </summary>
        static LibaoCenter BuildLibao(Transform parent)
        {
            GameObject go = Ed.Ui(LibaoCenterName, parent);
            LibaoCenter center = go.AddComponent<LibaoCenter>();
            LibaoPanel panel = Ed.Ui("LibaoPanel", go.transform).AddComponent<LibaoPanel>();
            center.Libaopanel = panel;
            panel.Mask = Ed.Panel("LibaoMask", go.transform, false);
            panel.Mask.AddComponent<Blocker>();
            panel.LibaoInits = new LibaoInit[14];
            for (int i = 1; i <= 14; i++)
            {
                GameObject pack = Ed.Panel("Libao_" + i, go.transform, false);
                LibaoInit init = pack.AddComponent<LibaoInit>();
                init.id = i.ToString();
                Btn("LibaoBuy", pack.transform, init, "Buy");
                Btn("LibaoClose", pack.transform, panel, "Hide");
                panel.LibaoInits[i - 1] = init;
            }
            return center;
        }

        /// <summary>
        /// The hero panel: UpDataWLW (portrait, stats, level, experience bar, deploy / unlock /
        /// level-up, models and skill icons), GengHuanWlw (browse) and Role_TypeButton (deploy,
        /// unlock, level up), the skill tooltip.
        /// </summary>
        static UpDataWLW BuildHeroPanel(Transform parent, out GameObject panel)
        {
            panel = Ed.Panel("HeroPanel", parent, false);
            Transform p = panel.transform;
            UpDataWLW w = panel.AddComponent<UpDataWLW>();
            GengHuanWlw browse = panel.AddComponent<GengHuanWlw>();
            browse.wlw = w;
            Role_TypeButton type = panel.AddComponent<Role_TypeButton>();
            type.wlw = w;

            w.name = Ed.Image("RoleImage", p);
            w.name1 = Ed.Image("RoleImage1", p);
            w.roleName = Ed.Text("RoleName", p);
            w.Atk = Ed.Text("Atk", p);
            w.Armor = Ed.Text("Armor", p);
            w.Hp = Ed.Text("Hp", p);
            w.RoleLv = Ed.Text("RoleLv", p);
            w.jingyan = Ed.Ui("Jingyan", p);
            w.RoleExpTiao = Ed.Image("ExpBar", w.jingyan.transform);
            w.JieSuo_string = Ed.Ui("JieSuoTip", p);
            w.JiesuoText_string = Ed.Text("JieSuoText", w.JieSuo_string.transform);
            Button unlock = Btn("JieSuoButton", p, type, "SetJieSuo");
            w.JieSuoButton = unlock.gameObject;
            w.JieSuoGold = Ed.Text("JieSuoGold", unlock.transform);
            w.YichuzhanObject = Ed.Panel("Yichuzhan", p);
            w.ChuZhanButton = Btn("ChuZhanButton", p, type, "SetChuZhan").gameObject;
            w.LevelUpBtn = Btn("LevelUpButton", p, type, "LevelupBtnClick").gameObject;
            w.ShengJiEffect = Ed.Panel("ShengJiEffect", p, false);
            Btn("NextHero", p, browse, "SetYou");
            Btn("PrevHero", p, browse, "SetZhuo");

            GameObject tipObj = Ed.Panel("SkillTishi", p, false);
            SkillTishiPanel tip = tipObj.AddComponent<SkillTishiPanel>();
            tip.BG = tipObj.GetComponent<Image>();
            tip.TishiText = Ed.Text("TishiText", tipObj.transform);

            Transform models = Ed.Ui("Models", p).transform;
            w.role = new GameObject[5];
            w.skillbutton = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                int id = 1001 + i;
                w.role[i] = Ed.Model("WLW_" + id, models).gameObject;
                GameObject icons = Ed.Ui("SkillIcons_" + id, p);
                for (int s = 1; s <= 3; s++)
                    Btn("Skill_" + id + "_" + s, icons.transform, tip, "Show", i + ":" + s);
                w.skillbutton[i] = icons;
            }
            return w;
        }

        /// <summary>A guide panel (xinshoupanel) with its steps; each step's button hides it and shows what follows.</summary>
        static xinshoupanel BuildGuidePanel(Transform parent, string name, int steps, bool fight, GameObject shengJi)
        {
            GameObject go = Ed.Ui(name, parent);
            xinshoupanel guide = go.AddComponent<xinshoupanel>();
            guide.ISFightScene = fight;
            guide.ShengJiUIl = shengJi;
            guide.Mask = Ed.Panel(name + "Mask", go.transform, false);
            guide.Mask.AddComponent<Blocker>();
            guide.xinshous = new GameObject[steps];
            for (int i = 0; i < steps; i++)
                guide.xinshous[i] = Ed.Panel(name + "_" + i, go.transform, false);
            return guide;
        }

        // ------------------------------------------------------------------ MainUI

        /// <summary>
        /// Main menu. The first time also the persistent Player and sound manager (they keep
        /// themselves across loads; coming back to MainUI finds them alive).
        /// </summary>
        static void BuildMainUI()
        {
            Player player = null;
            if (Object.FindObjectOfType(typeof(Player)) == null) player = BuildPersistent();

            Transform canvas = Canvas();
            GameObject guide = Ed.Panel("XinShou_Main", canvas, false);
            guide.AddComponent<UIDepth>().order = 10;
            if (player != null) player._object_xinshou = guide;
            BuildAchievementStatic(canvas);

            GameObject initObj = Ed.Ui("InitMain", canvas);
            InitMain init = initObj.AddComponent<InitMain>();
            Transform top = Ed.Ui("TopBar", canvas).transform;
            init.player_lv = Ed.Text("Level", top);
            init.player_gold = Ed.Text("Gold", top);
            init.player_gold.gameObject.AddComponent<TextSpacing>();
            init.player_zuan = Ed.Text("Diamond", top);
            init._object_xinshou = guide;
            init.MainSceneEffect = Ed.Panel("MainSceneEffect", canvas, false);
            BuildMainSceneEffect(init.MainSceneEffect);
            BuildTouchEffect(canvas);
            initObj.AddComponent<ISFightScene>();

            Transform stage = Ed.Obj("Heroes").transform;
            init.jiaose = new GameObject[5];
            init.ation = new Animator[5];
            init.ation2 = new Animator[5];
            init.idie1Time = new float[5];
            init.idie2Time = new float[5];
            for (int i = 0; i < 5; i++)
            {
                Animator a = Ed.Model("JiaoSe_" + (1001 + i), stage);
                a.gameObject.AddComponent<Panel>();     // the hero on show is part of the screen
                init.jiaose[i] = a.gameObject;
                BuildMenuHero(a.gameObject, i);
                init.ation[i] = a;
                init.ation2[i] = a;
                init.idie1Time[i] = 3f;
                init.idie2Time[i] = 3f;
            }
            Btn("NextButton", canvas, init, "NextBtnClick");
            Btn("ForwardButton", canvas, init, "ForwardBtnClick");
            init.JieSuoBtn = Btn("JieSuoBtn", canvas, init, "CharactorBuyClick").gameObject;

            SceneButton("StartButton", canvas, GuanKa);
            SceneButton("ShopButton", canvas, Shop);
            SceneButton("AchievementButton", canvas, Achievement);

            GameObject heroPanel;
            init.wlw = BuildHeroPanel(canvas, out heroPanel);
            AddLevelUpSound(init.wlw.LevelUpBtn);
            TanChuang openHero = Btn("HeroButton", canvas, null, null).gameObject.AddComponent<TanChuang>();
            openHero._object = heroPanel;
            openHero.GetComponent<Button>().AddCall(openHero, "OnOpenPanel");
            openHero.GetComponent<Button>().AddCall(init, "SetJiaoSeActive", "false");
            Button heroClose = Btn("HeroClose", heroPanel.transform, openHero, "OnClosePanel");
            heroClose.AddCall(init, "SetJiaoSe");
            heroClose.AddCall(init, "InitUI");

            GameObject desObj = Ed.Panel("RoleDes", canvas, false);
            RoleDesInit des = desObj.AddComponent<RoleDesInit>();
            des.RoleLv = Ed.Text("DesRoleLv", desObj.transform);
            des.RoleName = Ed.Image("DesRoleName", desObj.transform);
            des.RoleDes = Ed.Image("DesRoleDes", desObj.transform);
            Btn("RoleDesButton", canvas, des, "ShowState", "true");
            Btn("RoleDesClose", desObj.transform, des, "ShowState", "false");

            // The menu's guide (after the first battle): step 0, then step 1, whose close ends it.
            xinshoupanel menuGuide = BuildGuidePanel(canvas, "XinShouPanel", 2, false, null);
            Button step0 = Btn("XinShouNext", menuGuide.xinshous[0].transform, menuGuide, "Hide", "0");
            step0.AddCall(menuGuide, "xinshou2");
            Btn("XinShouDone", menuGuide.xinshous[1].transform, menuGuide, "Hide", "1");

            // A pack's buy (the billing answer comes within the click) and close refresh the top bar.
            foreach (LibaoInit pack in BuildLibao(canvas).Libaopanel.LibaoInits)
            {
                pack.transform.Find("LibaoBuy").GetComponent<Button>().AddCall(init, "InitUI");
                pack.transform.Find("LibaoClose").GetComponent<Button>().AddCall(init, "InitUI");
            }
        }

        // ------------------------------------------------------------------ stage select

        /// <summary>
        /// Stage select: "UI" with the stage list ("Di": InitGuanKa's 99 buttons under "Gen"),
        /// the effect "Texiao", the start button "Image/Button" (GoGame); "InitGuanKa" with
        /// InitGuanKaRole (holders, plaques, role models, hero panel).
        /// </summary>
        static void BuildGuanKa()
        {
            Transform ui = Canvas("UI");
            BuildAchievementStatic(ui);
            GameObject guide = Ed.Panel("XinShou_GuanKa", ui, false);
            Ed.Panel("Texiao", ui, false);
            GameObject di = Ed.Panel("Di", ui);
            Scrollbar bar = Ed.Ui("Bar", di.transform).AddComponent<Scrollbar>();
            GameObject gen = Ed.Ui("Gen", di.transform);
            AddStageListParts(ui, di);

            Transform image = Ed.Ui("Image", ui).transform;
            Button start = Btn("Button", image, null, null, null, false);
            GoGame goGame = start.gameObject.AddComponent<GoGame>();
            start.AddCall(goGame, "OnGame");

            // Back to the current stage without choosing: CloseYun.
            CloseYun current = Btn("CurrentStage", di.transform, null, null).gameObject.AddComponent<CloseYun>();
            current.StartBtn = start.gameObject;
            current.GetComponent<Button>().AddCall(current, "OnClose");
            // Open the stage list again (the start button hides meanwhile): TanChuang.
            TanChuang list = Btn("ChooseStage", ui, null, null).gameObject.AddComponent<TanChuang>();
            list._object = di;
            list.StartBtn = start.gameObject;
            list.GetComponent<Button>().AddCall(list, "OnOpenPanel");
            SceneButton("BackButton", ui, MainUI);

            // Templates the scripts instantiate (kept under an inactive holder, as prefab stand-ins).
            Transform templates = Ed.Obj("Templates", null, false).transform;
            GameObject cleared = StageButton("GuanKa_Cleared", templates);
            GameObject currentT = StageButton("GuanKa_Current", templates);
            GameObject locked = StageButton("GuanKa_Locked", templates);
            GameObject[] roles = new GameObject[5];
            for (int i = 0; i < 5; i++) roles[i] = Ed.Model("Role_" + (1001 + i), templates).gameObject;
            foreach (GameObject r in roles) r.AddComponent<Panel>();     // so is the deployed hero here

            GameObject initObj = Ed.Ui("InitGuanKa", ui);
            InitGuanKaRole role = initObj.AddComponent<InitGuanKaRole>();
            InitGuanKa stages = initObj.AddComponent<InitGuanKa>();
            stages.dangqian = currentT;
            stages.tongguan = cleared;
            stages.suo = locked;
            stages.gen = gen;
            stages.bar = bar;
            stages._object_xinshou = guide;

            role.roles = roles;
            role.shang = Ed.Obj("Shang", initObj.transform, false);
            role.zhong = Ed.Obj("Zhong", initObj.transform, false);
            role.xia = Ed.Obj("Xia", initObj.transform, false);
            role.GuankaNumber = new Text[3];
            role.tiao = new Image[3];
            role.paizi = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                role.paizi[i] = Ed.Image("Paizi" + (i + 1), initObj.transform);
                role.GuankaNumber[i] = Ed.Text("PaiziNumber", role.paizi[i].transform);
                role.tiao[i] = Ed.Image("Tiao" + (i + 1), initObj.transform);
            }

            GameObject heroPanel;
            role.wlw = BuildHeroPanel(ui, out heroPanel);
            TanChuang openHero = Btn("HeroButton", ui, null, null).gameObject.AddComponent<TanChuang>();
            openHero._object = heroPanel;
            openHero.GetComponent<Button>().AddCall(openHero, "OnOpenPanel");
            Btn("HeroClose", heroPanel.transform, openHero, "OnClosePanel");

            BuildLibao(ui);
        }

        /// <summary>A stage button template: GuanKaButton, a "GuankaNumber" text, pressed → OnGuanka.</summary>
        static GameObject StageButton(string name, Transform parent)
        {
            Button b = Btn(name, parent, null, null);
            GuanKaButton g = b.gameObject.AddComponent<GuanKaButton>();
            b.AddCall(g, "OnGuanka");
            Ed.Text("GuankaNumber", b.transform);
            return b.gameObject;
        }

        // ------------------------------------------------------------------ Loading

        /// <summary>Loading: MovieTest plays the hero's film and voice, then loads the battle scene.</summary>
        static void BuildLoading()
        {
            clickSound = null;
            GameObject go = Ed.Panel("Loading", null);
            MovieTest movie = go.AddComponent<MovieTest>();
            movie.movAudio = go.AddComponent<AudioSource>();
            movie.clip = new AudioClip[5];
            for (int i = 0; i < 5; i++) movie.clip[i] = Clips.Get((1001 + i) + "Show");
            movie.rend = go.AddComponent<Renderer>();
        }

        // ------------------------------------------------------------------ shop

        /// <summary>
        /// Shop: "OpenShop" opens the shop panel (ShopStore, ChooseIcon) and fills it
        /// (StartUpdate, SetItemInfo), as its editor-wired click does; four tabs, four lists
        /// (item → grid → view → panel), the prompt, the confirm dialog, the gift-pack centre.
        /// </summary>
        static void BuildShop()
        {
            Transform canvas = Canvas();
            BuildAchievementStatic(canvas);

            GameObject panel = Ed.Panel("ShopPanel", canvas, false);
            Transform p = panel.transform;
            ShopStore store = panel.AddComponent<ShopStore>();
            ChooseIcon tabs = panel.AddComponent<ChooseIcon>();
            store.zuanText = Ed.Text("Diamond", p);

            string[] names = { "Recommended", "Fighting", "Bag", "Diamond" };
            GameObject[] views = new GameObject[4];
            GameObject[] chooses = new GameObject[4];
            GameObject[] grids = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                Button tab = Btn(names[i] + "Tab", p, tabs, "OnClick" + (i + 1));
                tab.gameObject.AddComponent<Toggle>();
                chooses[i] = Ed.Image(names[i] + "Choose", tab.transform).gameObject;
                views[i] = Ed.Panel(names[i] + "View", p);
                grids[i] = Ed.Ui(names[i] + "Grid", views[i].transform);
            }
            tabs.recommendedChoose = chooses[0];
            tabs.recommended = views[0];
            tabs.fightingChoose = chooses[1];
            tabs.fighting = views[1];
            tabs.bagChoose = chooses[2];
            tabs.bag = views[2];
            tabs.diamondChoose = chooses[3];
            tabs.diamond = views[3];
            store.recommendedGrid = grids[0];
            store.fightingGrid = grids[1];
            store.bagGrid = grids[2];
            store.diamondGrid = grids[3];

            PremptLerp lerp = Prompt(p);
            store.premptLerp = lerp;
            Btn("PromptClose", lerp.transform, store, "HidPremptLerp");

            GameObject sure = Ed.Panel("Sure", p, false);
            BuyShop buy = sure.AddComponent<BuyShop>();
            buy.text = Ed.Text("SureText", sure.transform);
            buy.premptLerp = lerp;
            Btn("SureOk", sure.transform, buy, "Sure");
            Btn("SureCancel", sure.transform, buy, "Close");
            store.sure = sure;

            Btn("ShopClose", p, store, "OnClickClose");

            Transform templates = Ed.Obj("Templates", null, false).transform;
            store.shop = ShopItemTemplate(templates);

            Button open = Btn("OpenShop", canvas, panel, "SetActive", "true");
            open.AddCall(store, "StartUpdate");
            open.AddCall(store, "SetItemInfo");
            open.AddCall(open.gameObject, "SetActive", "false");     // the opened panel covers it

            BuildLibao(canvas);
        }

        /// <summary>The goods item the shop instantiates: ShopItem with its icon, texts, hot mark and price (text → box → row).</summary>
        static GameObject ShopItemTemplate(Transform parent)
        {
            Button b = Btn("ShopItem", parent, null, null);
            ShopItem item = b.gameObject.AddComponent<ShopItem>();
            b.AddCall(item, "OnClick");
            Transform t = b.transform;
            item.icon = Ed.Image("Icon", t);
            item.numText = Ed.Text("Num", t);
            item.nameText = Ed.Text("Name", t);
            item.desText = Ed.Text("Des", t);
            item.re = Ed.Panel("Hot", t);
            Transform row = Ed.Ui("PriceRow", t).transform;
            Transform box = Ed.Ui("PriceBox", row).transform;
            item.buyPriceText = Ed.Text("Price", box);
            item.yuanText = Ed.Text("Yuan", row);
            return b.gameObject;
        }

        // ------------------------------------------------------------------ achievements

        /// <summary>
        /// Achievements: "OpenAchievements" opens the list panel (AchievementSet) and fills it
        /// (StartUpdate, SetAchievement) as its editor-wired click does; four tabs switch the
        /// four lists (item → grid → view → panel); each item's "Claim" state is its claim button.
        /// </summary>
        static void BuildAchievement()
        {
            Transform canvas = Canvas();
            BuildAchievementStatic(canvas);

            GameObject panel = Ed.Panel("AchievementPanel", canvas, false);
            Transform p = panel.transform;
            AchievementSet set = panel.AddComponent<AchievementSet>();
            set.text = Ed.Text("Diamond", p);

            string[] names = { "Other", "Fighting", "GrowUp", "PassThrough" };
            GameObject[] views = new GameObject[4];
            GameObject[] grids = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                views[i] = Ed.Panel(names[i] + "View", p);
                grids[i] = Ed.Ui(names[i] + "Grid", views[i].transform);
            }
            for (int i = 0; i < 4; i++)
            {
                Button tab = Btn(names[i] + "Tab", p, null, null);
                for (int j = 0; j < 4; j++) tab.AddCall(views[j], "SetActive", i == j ? "true" : "false");
            }
            set.otherGrid = grids[0];
            set.fightingGrid = grids[1];
            set.growUpGrid = grids[2];
            set.passThroughGrid = grids[3];

            set.premptLerp = Prompt(p);
            Btn("AchievementClose", p, set, "OnClick");

            Transform templates = Ed.Obj("Templates", null, false).transform;
            set.prefab = AchievementItemTemplate(templates);

            Button open = Btn("OpenAchievements", canvas, panel, "SetActive", "true");
            open.AddCall(set, "StartUpdate");
            open.AddCall(set, "SetAchievement");
            open.AddCall(open.gameObject, "SetActive", "false");     // the opened panel covers it
        }

        /// <summary>The prompt "Prompt" (PremptLerp) with its text "PromptText", hidden until it has something to say.</summary>
        static PremptLerp Prompt(Transform parent)
        {
            GameObject prompt = Ed.Panel("Prompt", parent, false);
            PremptLerp lerp = prompt.AddComponent<PremptLerp>();
            lerp.text = Ed.Text("PromptText", prompt.transform);
            return lerp;
        }

        /// <summary>One achievement row: AchievementItem with icon, description, progress, reward count and three states (1 doing, 2 claim button, 3 done).</summary>
        static GameObject AchievementItemTemplate(Transform parent)
        {
            GameObject go = Ed.Ui("AchievementItem", parent);
            AchievementItem item = go.AddComponent<AchievementItem>();
            Transform t = go.transform;
            item.image = Ed.Image("Icon", t);
            item.name = Ed.Text("Des", t);
            item.progressBar = Ed.Image("Progress", t);
            item.progressBarText = Ed.Text("ProgressText", t);
            item.numText = Ed.Text("RewardNum", t);
            item.gamestate = new GameObject[3];
            item.gamestate[0] = Ed.Panel("Doing", t);
            item.gamestate[1] = Btn("Claim", t, item, "OnClick").gameObject;
            item.gamestate[2] = Ed.Panel("Done", t);
            return go;
        }
    }
}
