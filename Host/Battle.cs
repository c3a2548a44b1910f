using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Ground height of the battle map (the skills move the hero's model back to it).</summary>
        public const float Ground = 13.1f;

        /// <summary>Distance between neighbouring rooms of the 3×3 map.</summary>
        public const float RoomSpacing = 6f;

        /// <summary>
        /// The battle scene ("test"): camera (SmoothFollow, ShakeCamera), "BattleManger" with the
        /// nine rooms R_0..R_8, the HUD "Gameui_normal" (Event: Skill_Button, skill 4, gold and
        /// experience), "UI" (ShengJi, Win, Lose), the guide (XinShou start, xinshoupanel steps
        /// 0..8), "InitDate" (InfoGameDate), "InitBuff" (Buff), the boss warning (BossTishi).
        /// </summary>
        static void BuildBattle()
        {
            clickSound = null;
            GameObject cam = Ed.Obj("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(RoomSpacing, Ground + 5f, -10f);
            cam.AddComponent<Camera>();
            SmoothFollow follow = cam.AddComponent<SmoothFollow>();
            Ed.Set(follow, "distance", 10f);
            Ed.Set(follow, "height", 5f);
            Ed.Set(follow, "rotationDamping", 3f);
            Ed.Set(follow, "heightDamping", 2f);
            cam.AddComponent<ShakeCamera>();

            Transform ui = Canvas("UI");
            BuildAchievementStatic(ui);

            // Level-up notice (OnGold), closed by its button or after 4 s (ShengJiButton).
            GameObject shengji = Ed.Panel("ShengJi", ui, false);
            Ed.Text("Min", shengji.transform);
            Ed.Text("Max", shengji.transform);
            ShengJiButton shengjiButton = shengji.AddComponent<ShengJiButton>();
            shengjiButton.Panel = shengji;
            Btn("ShengJiClose", shengji.transform, shengjiButton, "Button");

            // Win panel: three reward slots, kill count, time, back to stage select / main menu.
            GameObject win = Ed.Panel("Win", ui, false);
            BuildWinEffect(win.transform);
            Transform winContent = Ed.Ui("GameObject", win.transform).transform;
            for (int i = 1; i <= 3; i++)
            {
                Transform item = Ed.Ui("Item" + i, winContent).transform;
                Ed.Image("Image", item);
                Ed.Text("Text", item);
            }
            Ed.Text("MonsterKillNum", winContent);
            Ed.Text("Time", winContent);
            SceneButton("BackGuanka_Button", winContent, GuanKa);
            SceneButton("BackMain_Button", winContent, MainUI);

            GameObject lose = Ed.Panel("Lose", ui, false);
            Ed.Text("MonsterKillNum", lose.transform);
            Ed.Text("Time", lose.transform);
            SceneButton("LoseBack_Button", lose.transform, GuanKa);
            SceneButton("LoseMain_Button", lose.transform, MainUI);
            // LoseGame freezes time under the panel: its back buttons first call ShengJiButton.Button
            // (hides the panel, timeScale back to 1), then load.
            ShengJiButton loseResume = lose.AddComponent<ShengJiButton>();
            loseResume.Panel = lose;
            foreach (string back in new[] { "LoseBack_Button", "LoseMain_Button" })
                lose.transform.Find(back).GetComponent<Button>().onClick.Insert(0, new PersistentCall { target = loseResume, method = "Button" });

            // Boss warning: the image pops from scale 0.
            GameObject bossObj = Ed.Ui("BossTishi", ui);
            BossTishi boss = bossObj.AddComponent<BossTishi>();
            boss.image = Ed.Image("BossImage", bossObj.transform);
            boss.image.transform.localScale = Vector3.zero;

            // Intro clouds (BattleManager shows Yun2 when coming back with the effect).
            GameObject gameui = Ed.Ui("Gameui", ui);
            Ed.Panel("Yun2", Ed.Ui("Yun", gameui.transform).transform, false);

            // The HUD.
            GameObject hud = Ed.Ui("Gameui_normal", ui);
            BuildSkillPanel(hud.transform);
            GameObject dateObj = Ed.Obj("InitDate");
            InfoGameDate date = dateObj.AddComponent<InfoGameDate>();
            date.gold = Ed.Text("BattleGold", hud.transform);
            date.jingyan = Ed.Text("BattleExp", hud.transform);
            Ed.Obj("InitBuff").AddComponent<Buff>();

            // The battle manager and the map.
            GameObject bmObj = Ed.Obj("BattleManger");
            BattleManager bm = bmObj.AddComponent<BattleManager>();
            bm._maxRoom = 9;
            bmObj.AddComponent<ISFightScene>().IsFightScene = true;
            for (int i = 0; i < bm._maxRoom; i++)
            {
                GameObject room = Ed.Obj("R_" + i, bmObj.transform);
                room.transform.position = new Vector3((i % 3) * RoomSpacing, Ground, (i / 3) * RoomSpacing);
            }

            // The guide: steps 0..8; step 3..7 walk through the skills with the hero held, 8 follows the win.
            xinshoupanel guide = BuildGuidePanel(ui, "XinShouPanel", 9, true, shengji);
            Button step0 = Btn("XinShouNext", guide.xinshous[0].transform, guide, "Hide", "0");
            step0.AddCall(guide, "xinshou2");
            for (int i = 1; i < 9; i++) Btn("XinShouOk", guide.xinshous[i].transform, guide, "Hide", i.ToString());
            bm.xinshoupanel = guide;

            // The guide's start (first battle): starts the waves, then the skill walk-through.
            GameObject start = Ed.Panel("XinShou", ui, false);
            XinShou xs = start.AddComponent<XinShou>();
            Button startButton = Btn("XinShouStart", start.transform, xs, "OnXinShou");
            startButton.AddCall(guide, "Show", "3");
            bm.xinshou = start;
        }

        /// <summary>
        /// "Event" (Skill_Button): the skill panel "Beibao" that slides in (names, descriptions,
        /// upgrade costs and power of the three skills), the per-role button groups it hides, the
        /// HUD buttons, and the skill-4 button (Skill4Normal).
        /// </summary>
        static void BuildSkillPanel(Transform hud)
        {
            GameObject ev = Ed.Ui("Event", hud);
            Skill_Button sb = ev.AddComponent<Skill_Button>();
            GameObject buttons = Ed.Ui("HudButtons", hud);
            sb._object = buttons;
            Btn("BeibaoButton", buttons.transform, sb, "OnBeibao");
            sb.button = new GameObject[5];
            for (int i = 0; i < 5; i++) sb.button[i] = Ed.Ui("RoleButtons_" + (1001 + i), hud);

            Image beibao = Ed.Image("Beibao", hud);
            beibao.transform.localPosition = new Vector3(0, -650f, 0);
            sb.image = beibao;
            sb.Sprite = new Image[3];
            sb.name = new Text[3];
            sb.jieshao = new Text[3];
            sb.gold_Text = new Text[3];
            sb.lv_text = new Text[3];
            sb.weili = new Text[3];
            sb.sprite_gold = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                Transform row = Ed.Ui("SkillRow" + (i + 1), beibao.transform).transform;
                sb.Sprite[i] = Ed.Image("SkillIcon", row);
                sb.name[i] = Ed.Text("SkillName", row);
                sb.jieshao[i] = Ed.Text("SkillDes", row);
                sb.gold_Text[i] = Ed.Text("SkillGold", row);
                sb.lv_text[i] = Ed.Text("SkillLv", row);
                sb.weili[i] = Ed.Text("SkillPower", row);
                sb.sprite_gold[i] = Ed.Image("SkillGoldIcon", row);
                Btn("SkillUpButton", row, sb, "OnSkillUp", i.ToString());
            }
            Btn("BeibaoClose", beibao.transform, sb, "CloseBeibao");

            Button skill4 = Btn("Skill4Button", hud, null, null);
            Skill4Normal s4 = skill4.gameObject.AddComponent<Skill4Normal>();
            skill4.AddCall(s4, "StartSkill");
            s4.ID = "4";
            s4.name = "skill4";
            s4.SkillTime = 2.5f;
            s4.time = 20f;
            s4.mimage = Ed.Image("CD", skill4.transform);
            s4.mimage.fillAmount = 0;
            s4._mtext = Ed.Ui("CDTime", skill4.transform, false);
            s4.mtext = s4._mtext.AddComponent<Text>();
            s4.Skill4Prefab = Resources.Load(Prefabs.Skill4Mark) as GameObject;
            sb.Skill4Button = skill4.gameObject;
        }
    }

    /// <summary>
    /// The prefabs the code loads: heroes Roles/Heros/1001..1005, monsters Roles/Monsters/1..9, and
    /// the effects they instantiate (damage popups, skill-4 mark). Built on first load, kept as
    /// assets; Instantiate makes live copies.
    /// </summary>
    public static class Prefabs
    {
        public const string HarmText = "Effects/HarmText";
        public const string PlayerHarmText = "Effects/PlayerHarmText";
        public const string BaojiText = "Effects/BaojiText";
        public const string Shanbi = "Effects/Shanbi";
        public const string JiaXue = "Effects/JiaXue";
        public const string SkillText = "Effects/SkillText";
        public const string Skill4Mark = "Effects/Skill4";

        public static void Register()
        {
            for (int id = 1001; id <= 1005; id++)
            {
                int hero = id;
                Engine.RegisterPrefab("Roles/Heros/" + hero, delegate { return Hero(hero); });
            }
            for (int id = 1; id <= 9; id++)
            {
                int monster = id;
                Engine.RegisterPrefab("Roles/Monsters/" + monster, delegate { return Monster(monster); });
            }
            Engine.RegisterPrefab(HarmText, delegate { return Popup("HarmText"); });
            Engine.RegisterPrefab(PlayerHarmText, delegate { return Popup("PlayerHarmText"); });
            Engine.RegisterPrefab(BaojiText, delegate { return Popup("BaojiText"); });
            Engine.RegisterPrefab(JiaXue, delegate { return Popup("JiaXue"); });
            Engine.RegisterPrefab(SkillText, delegate { return Popup("SkillText"); });
            Engine.RegisterPrefab(Shanbi, delegate
            {
                GameObject go = Ed.Ui("Shanbi");
                go.AddComponent<Image>();
                return go;
            });
            Engine.RegisterPrefab(Skill4Mark, delegate
            {
                GameObject go = Ed.Obj("Skill4Mark");
                go.AddComponent<AutoDestory_Effect>().DestoryTime = 0.5f;
                // Its blast ends before the mark does.
                Ed.Obj("Skill4Blast", go.transform).AddComponent<AutoDestory>().AutoDestorytime = 0.25f;
                return go;
            });
        }

        static GameObject Popup(string name)
        {
            GameObject go = Ed.Ui(name);
            go.AddComponent<Text>();
            return go;
        }

        static GameObject Load(string path) { return Resources.Load(path) as GameObject; }

        /// <summary>What heroes and monsters share: fighter, AI and its states, animation (model child), hit points and popups, skill anchors, navigation.</summary>
        static GameObject Fighter(string name, string tag, float radius, float thinking, float attDistance, float speed, float barHeight)
        {
            GameObject go = Ed.Obj(name);
            go.tag = tag;
            Transform t = go.transform;
            Soldier soldier = go.AddComponent<Soldier>();
            soldier.attDistance = attDistance;
            BattleEntityAOI aoi = go.AddComponent<BattleEntityAOI>();
            aoi.radius = radius;
            aoi.thinkingTime = thinking;
            go.AddComponent<SoldierAI_Controller>();
            go.AddComponent<SoldierAI_IDLE>();
            go.AddComponent<SoldierAI_Chase>();
            go.AddComponent<SoldierAI_Attack>();
            go.AddComponent<SoldierAI_BeHit>();
            go.AddComponent<SoldierAI_Dead>();
            NavMeshAgent nav = go.AddComponent<NavMeshAgent>();
            nav.speed = speed;
            go.AddComponent<Renderer>();

            Ed.Model("Model", t);
            go.AddComponent<RoleAnimation>();
            go.AddComponent<Harm>();

            HpSoldier hp = go.AddComponent<HpSoldier>();
            hp.soldier = soldier;
            hp.y = barHeight;
            hp.hp_show = Ed.Ui("HpShow", t, false);
            hp.slider = Ed.Ui("HpSlider", hp.hp_show.transform).AddComponent<Slider>();
            hp.slider.value = 1;
            hp.Hudun2 = Ed.Ui("HuDunShow", t, false);
            hp.HuDun = Ed.Ui("HuDunSlider", hp.Hudun2.transform).AddComponent<Slider>();
            hp.mtext = Load(Prefabs.HarmText);
            hp.Zhujiao = Load(Prefabs.PlayerHarmText);
            hp.baoji = Load(Prefabs.BaojiText);
            hp.Shanbi = Load(Prefabs.Shanbi);
            hp.jiaxue = Load(Prefabs.JiaXue);
            hp.mSkilltext = Load(Prefabs.SkillText);

            OnTestPosition test = go.AddComponent<OnTestPosition>();
            test.test = Ed.Obj("test", t);
            test.test1 = Ed.Obj("test1", t);
            return go;
        }

        /// <summary>
        /// A hero (tag Player): besides the fighter parts, gold and experience per kill (OnGold),
        /// win and loss (WinGame, LoseGame), the camera targets, the level-up effect
        /// "shengji_effect", entrance effects (RoleScale), attack and skill effects (SetXianShi),
        /// voices (Music), the skill camera (Skill_Canera, ShakeCamera) and its three skills with
        /// their buttons under "Player_UI".
        /// </summary>
        static GameObject Hero(int id)
        {
            GameObject go = Fighter("Hero" + id, "Player", 40f, 0.5f, 2f, 6f, Scenes.Ground + 2.5f);
            Transform t = go.transform;
            go.GetComponent<Soldier>().id = id;
            OnTestPosition test = go.GetComponent<OnTestPosition>();
            test.test.transform.localPosition = new Vector3(0, 0, 3f);
            test.test1.transform.localPosition = new Vector3(0, 0, 2f);

            go.AddComponent<OnGold>();
            go.AddComponent<WinGame>();
            go.AddComponent<LoseGame>();

            GameObject camTarget = Ed.Obj("CameraTarget", t);
            camTarget.tag = "CameraTarget";
            Ed.Obj("CameraTarget_Win", t).transform.localPosition = new Vector3(0, 0, 3f);
            Ed.Obj("shengji_effect", t, false);

            RoleScale scale = go.AddComponent<RoleScale>();
            scale.role = t.Find("Model").gameObject;
            scale.ruchang = Ed.Obj("ruchang", t, false);
            scale.chuchang = Ed.Obj("chuchang", t, false);
            scale.roleChuChang = Ed.Obj("roleChuChang", t, false);

            SetXianShi fx = go.AddComponent<SetXianShi>();
            fx.attck = Ed.Obj("attck", t, false);
            fx.skill1 = Ed.Obj("skill1", t, false);
            fx.skill2 = Ed.Obj("skill2", t, false);
            fx.skill3 = Ed.Obj("skill3", t, false);

            Music music = go.AddComponent<Music>();
            music.movAudio = go.AddComponent<AudioSource>();
            music.role1 = Clips.Set("role1_", 5);
            music.role2 = Clips.Set("role2_", 5);
            music.role3 = Clips.Set("role3_", 5);
            music.role4 = Clips.Set("role4_", 5);
            music.role5 = Clips.Set("role5_", 5);
            music.run = Clips.Get("run");

            Skill_Canera skillCam = go.AddComponent<Skill_Canera>();
            GameObject camObj = Ed.Obj("SkillCamera", t, false);
            camObj.transform.localPosition = new Vector3(0, 3f, -6f);
            ShakeCamera shake = camObj.AddComponent<ShakeCamera>();
            skillCam.camera = camObj;
            GameObject playerUi = Ed.Ui("Player_UI", t);
            skillCam.Player_UI = playerUi;
            skillCam.skill4_3_1 = Ed.Obj("skill4_3_1", t, false);
            skillCam.skill4_3_2 = Ed.Obj("skill4_3_2", t, false);

            GameObject model = scale.role;
            switch (id)
            {
                case 1001:
                    AddSkill<Skill1_2>(playerUi, 1, "StartSkill", 5f, model, shake);
                    AddSkill<Skill1_1>(playerUi, 2, "StartSkill", 8f, model, shake);
                    AddSkill<Skill1_3>(playerUi, 3, "OnHuanying", 12f, model, shake);
                    break;
                case 1002:
                    AddSkill<Skill2_1>(playerUi, 1, "StartSkill", 5f, model, shake);
                    AddSkill<Skill2_2>(playerUi, 2, "StartSkill", 8f, model, shake);
                    AddSkill<Skill2_3>(playerUi, 3, "StartSkill", 12f, model, shake);
                    break;
                case 1003:
                    AddSkill<Skill3_1>(playerUi, 1, "StartSkill", 5f, model, shake);
                    AddSkill<Skill2Normal>(playerUi, 2, "StartSkill", 8f, model, shake);
                    AddSkill<Skill3Normal>(playerUi, 3, "OnHuanying", 12f, model, shake);
                    break;
                case 1004:
                    AddSkill<Skill1Normal>(playerUi, 1, "StartSkill", 5f, model, shake);
                    AddSkill<Skill2Normal>(playerUi, 2, "StartSkill", 8f, model, shake);
                    AddSkill<Skill3Normal>(playerUi, 3, "OnHuanying", 12f, model, shake);
                    break;
                default:
                    AddSkill<Skill1Normal>(playerUi, 1, "StartSkill", 5f, model, shake);
                    AddSkill<Skill2Normal>(playerUi, 2, "StartSkill", 8f, model, shake);
                    AddSkill<Skill5_3>(playerUi, 3, "StartSkill", 12f, model, shake);
                    break;
            }
            return go;
        }

        /// <summary>
        /// Skill slot n of the hero: an object "Skill{n}" under Player_UI with the skill and its
        /// button (pressed → method), its cooldown image "CD" and countdown text "CDTime". The
        /// fields every skill has (cooldown, image, text) and those some have (the model, the
        /// camera shake) are set by name, as the editor serializes them.
        /// </summary>
        static void AddSkill<T>(GameObject playerUi, int slot, string method, float time, GameObject model, ShakeCamera shake) where T : Skill
        {
            Button b = Ed.Button("Skill" + slot, playerUi.transform);
            T skill = b.gameObject.AddComponent<T>();
            b.AddCall(skill, method);
            skill.ID = slot.ToString();
            skill.name = "skill" + slot;
            skill.SkillTime = 2f;
            skill.hureNum = 3;
            skill.huerTime = 0.5f;
            Image cd = Ed.Image("CD", skill.transform);
            cd.fillAmount = 0;
            GameObject cdTime = Ed.Ui("CDTime", skill.transform, false);
            object[] fields = { "time", time, "mimage", cd, "mtext", cdTime.AddComponent<Text>(), "_mtext", cdTime, "_object", model, "shake", shake, "shakecamera", shake };
            for (int i = 0; i < fields.Length; i += 2)
            {
                System.Reflection.FieldInfo f = typeof(T).GetField((string)fields[i]);
                if (f != null) f.SetValue(skill, fields[i + 1]);
            }
        }

        /// <summary>A monster (Soldier.id = its id): the fighter parts, the hit effect "mingzhong1", the death marker.</summary>
        static GameObject Monster(int id)
        {
            GameObject go = Fighter("Monster" + id, "Monster", 30f, 1f, 1.5f, 3f, Scenes.Ground + 2.5f);
            Transform t = go.transform;
            go.GetComponent<Soldier>().id = id;
            go.GetComponent<OnTestPosition>().test.transform.localPosition = new Vector3(0, 0, -3f);
            go.AddComponent<MostDead>();
            Ed.Obj("mingzhong1", t, false);
            return go;
        }
    }
}
