using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The battle of stage 1 on a fresh save: the fight by itself, the win and the loss,
    /// a skill cast, the skill upgrade, and the damage, death and wave rules the battle rests on.
    /// </summary>
    public class BattleTests : TestGame
    {
        /// <summary>Fresh save → stage select → stage 1 → Loading → the battle, the guide's start panel up.</summary>
        void OpenStage1()
        {
            Start();
            Run("click StartButton", "wait 0.1", "click GuanKa_Current(Clone)", "wait 2.5", "click UI/Image/Button", "wait 0.1");
            Assert.Equal("test", Engine.CurrentScene);
        }

        /// <summary>The guide's start: the first wave comes, then the guide pauses time at its skill step (hero held).</summary>
        void StartStage1()
        {
            OpenStage1();
            Assert.Equal("", Run("click XinShouStart", "wait 0.02"));
        }

        /// <summary>The guide's five skill steps, each followed by its 0.5 s of running time.</summary>
        void FinishGuide()
        {
            for (int i = 0; i < 5; i++) Assert.Equal("", Run("click XinShouOk", "wait 0.6"));
        }

        static BattleManager Battle { get { return BattleManager.GetInstance(); } }

        static GameObject Hero { get { return Battle.getPlayer()[0] as GameObject; } }

        static List<Soldier> Monsters
        {
            get
            {
                List<Soldier> list = new List<Soldier>();
                foreach (GameObject m in Battle.getMonsters()) list.Add(m.GetComponent<Soldier>());
                return list;
            }
        }

        static void WaitFor(Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds && !done(); t += 0.1f) GameHost.Game.Wait(0.1f);
            Assert.True(done());
        }

        static int Count(GameData save, int item)
        {
            int n = 0;
            for (int i = 0; i < save.itemID.Length; i++) if (save.itemID[i] == item) n += save.itemNum[i];
            return n;
        }

        // ------------------------------------------------------------------ the battle played

        [Fact]
        public void Stage1IsFoughtAndWonWithoutInput()
        {
            StartStage1();
            Assert.Equal("Player", Hero.tag);
            Assert.Equal(2, Monsters.Count);
            FinishGuide();

            string fight = Run("wait 4", "show");
            Assert.True(Battle.MonsterKillNum > 0);
            Assert.True(int.Parse(Regex.Match(fight, @"BattleGold: (\d+)").Groups[1].Value) > 3000);
            Assert.DoesNotContain("BattleExp: 0/50", fight);

            WaitFor(() => GameObject.Find("UI/Win/GameObject") != null, 60);
            string screen = Run("show");
            Assert.Contains("Win", Regex.Match(screen, "panels: .*").Value);
            Assert.Contains("MonsterKillNum: 9", screen);
            Assert.Matches(@"Time: \d+分\d+秒", screen);
            // Stage 1 pays 20 hero experience, one 500004 and one 500008.
            Assert.Contains("Item2/Text: 20", screen);
            Assert.Contains("Item1/Text: 1", screen);
            Assert.Contains("Item3/Text: 1", screen);

            Player.data.Load();
            GameData save = Player.data.gameData;
            Assert.Equal(4, Count(save, 500004));
            Assert.Equal(1, Count(save, 500008));
            Assert.True(save.guanka[0].tongguan);
            Assert.True(save.guanka[1].suo);
        }

        [Fact]
        public void UnderTheGuidesMaskOnlyTheGuidesButtonIsPressed()
        {
            Start();
            Run(Steps.ToBattle);
            Run(Steps.WinFirstBattle);
            string s = Run("click BackGuanka_Button", "show");
            Assert.StartsWith("'BackGuanka_Button' is covered\n", s);
            Assert.Contains("buttons: XinShouOk\n", s);
            Assert.Equal("", Run("click XinShouOk", "click BackGuanka_Button", "wait 0.1"));
            Assert.Equal("GuanKa", Engine.CurrentScene);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void TooWeakAHeroLosesAndTheStageSelectRunsAgain()
        {
            StartStage1();
            Hero.GetComponent<Soldier>().Power = 0;
            FinishGuide();

            WaitFor(() => GameObject.Find("UI/Lose") != null, 60);
            string screen = Run("wait 1", "show");
            Assert.DoesNotContain("Win", Regex.Match(screen, "panels: .*").Value);
            Assert.Contains("MonsterKillNum: 0", screen);
            Assert.Matches(@"Time: \d+分\d+秒", screen);
            Player.data.Load();
            Assert.False(Player.data.gameData.guanka[1].suo);

            // Back to the stage select: the pause under the Lose panel must not follow, or its timers never run.
            Assert.Equal("", Run("click LoseBack_Button", "wait 0.1", "click GuanKa_Current(Clone)", "wait 2.5", "click UI/Image/Button"));
            Run("wait 0.1");
            Assert.Equal("test", Engine.CurrentScene);
        }

        [Fact]
        public void ASkillHitsTheMonstersInRangeAndCoolsDown()
        {
            StartStage1();
            FinishGuide();
            WaitFor(() => Monsters.Exists(m => Vector3.Distance(m.transform.position, Hero.transform.position) < 6), 10);
            List<Soldier> near = Monsters.FindAll(m => Vector3.Distance(m.transform.position, Hero.transform.position) < 6);
            List<int> before = near.ConvertAll(m => m.life);
            Transform button = Hero.transform.Find("Player_UI/Skill1");
            Text cd = button.Find("CDTime").GetComponent<Text>();

            Assert.Equal("", Run("click Skill1", "wait 2"));
            for (int i = 0; i < near.Count; i++) Assert.True(near[i].life < before[i]);
            float left = float.Parse(cd.text, CultureInfo.InvariantCulture);
            Assert.InRange(left, 2.5f, 3.5f);
            Assert.True(button.Find("CD").GetComponent<Image>().fillAmount < 1);

            Run("wait 3.5");
            Assert.False(cd.gameObject.activeSelf);
            Assert.Equal(0f, button.Find("CD").GetComponent<Image>().fillAmount);
        }

        [Fact]
        public void UpgradingASkillSpendsItsCostUntilTheGoldRunsOut()
        {
            OpenStage1();
            const string up = "click Gameui_normal/Beibao/SkillRow3/SkillUpButton";
            // Skill 3 costs level × 200: 200 + 400 + 600 + 800 + 1000 spend the 3000 exactly.
            for (int lv = 1; lv <= 5; lv++)
            {
                int gold = Player.gold;
                Assert.Equal("", Run(up));
                Assert.Equal(lv + 1, Player.Roledata[0].SkillLV_3);
                Assert.Equal(gold - lv * 200, Player.gold);
            }
            Assert.Equal("", Run(up));
            Assert.Equal(6, Player.Roledata[0].SkillLV_3);
            Assert.Equal(0, Player.gold);
            Assert.Equal(1, Player.Roledata[0].SkillLV_1);
            Assert.Equal(1, Player.Roledata[0].SkillLV_2);
            string screen = Run("click BeibaoButton", "wait 0.6", "show");
            Assert.Contains("BattleGold: 0", screen);
            Assert.Equal("1200", GameObject.Find("Gameui_normal/Beibao/SkillRow3/SkillGold").GetComponent<Text>().text);
            Player.data.Load();
            Assert.Equal(0, Player.data.gameData.gold);
            Assert.Equal(6, Player.data.gameData.roledata[0].SkillLV_3);
        }

        [Fact]
        public void TheLastStageWonStaysClearedAfterARestart()
        {
            Start();
            Run("wait 4.5");
            GameData save = Player.data.gameData;
            for (int i = 0; i < 99; i++) save.guanka[i].suo = true;
            for (int i = 0; i < 98; i++) save.guanka[i].tongguan = true;
            save.GuankaID = 99;
            save.Xinshou = save.Xinshou1 = true;
            Player.Save();
            Start();
            Run("click StartButton", "wait 0.1", "click GuanKa_Current(Clone)", "wait 2.5", "click UI/Image/Button", "wait 0.1");
            Assert.Equal("test", Engine.CurrentScene);
            // The stage's monsters outmatch a new hero: each is struck down as it comes. The game
            // restarts as the boss falls, before the kill's pay saves anything.
            Harm harm = Hero.GetComponent<Harm>();
            WaitFor(() =>
            {
                foreach (Soldier m in Monsters) harm.SkillAlone(m.gameObject, 1000000, 1000000);
                return Player.guanka[98].tongguan;
            }, 60);

            Start();
            Assert.True(Player.guanka[98].tongguan);
        }

        [Fact]
        public void TheSkillPanelClosesBackBelowWhereverItsCanvasStands()
        {
            OpenStage1();
            GameObject.Find("Gameui_normal").transform.position = new Vector3(640, 360, 0);
            Transform panel = GameObject.Find("Gameui_normal/Beibao").transform;
            Run("click BeibaoButton", "wait 0.6");
            Assert.Equal(Vector3.zero, panel.localPosition);
            Run("click BeibaoClose", "wait 0.6");
            Assert.Equal(-650f, panel.localPosition.y);
        }

        [Fact]
        public void ASkillStopsAtItsTablesMaximumLevel()
        {
            OpenStage1();
            Player.AddGold(100000);
            const string up = "click Gameui_normal/Beibao/SkillRow1/SkillUpButton";
            for (int i = 0; i < 9; i++) Run(up);
            Assert.Equal(10, Player.Roledata[0].SkillLV_1);
            int gold = Player.gold;
            Assert.Equal("", Run(up));
            Assert.Equal(10, Player.Roledata[0].SkillLV_1);
            Assert.Equal(gold, Player.gold);
        }

        // ------------------------------------------------------------------ the rules

        /// <summary>Puts the first monster one unit before the hero, the others out of reach, and rescans the hero's surroundings.</summary>
        static Soldier OneMonsterAtTheHero()
        {
            Vector3 at = Hero.transform.position;
            List<Soldier> monsters = Monsters;
            for (int i = 0; i < monsters.Count; i++) monsters[i].transform.position = at + new Vector3(0, 0, i == 0 ? 1 : 20);
            Hero.GetComponent<BattleEntityAOI>().Scanning();
            return monsters[0];
        }

        /// <summary>
        /// The hero's hit: (int)(power × 0.1 / (armor × 0.5) × power) ±10%, doubled on a crit, none on
        /// a dodge (the hero's level and role chances, ×100 against a roll of 0..100).
        /// </summary>
        [Theory]
        [InlineData(0f, 0f, 90, 110)]
        [InlineData(2f, 0f, 180, 220)]
        [InlineData(0f, 2f, 0, 1)]
        public void TheHeroHitsByPowerAgainstArmor(float baoji, float shanbi, int min, int max)
        {
            StartStage1();
            Player.Roledata[0].data.role_BaoJi = baoji;
            Player.Roledata[0].data.role_ShanBi = shanbi;
            Hero.GetComponent<Soldier>().Power = 100;
            Soldier monster = OneMonsterAtTheHero();
            monster.Armor = 20;
            monster.life = 1000;

            Hero.GetComponent<Harm>().HarmMonster();
            Assert.InRange(1000 - monster.life, min, max - 1);
        }

        /// <summary>
        /// The hero's hit and a skill's reach each monster in range on its own: one that dodges shows
        /// its miss on its own bar and the next is still hit, and one already removed is passed over.
        /// </summary>
        [Fact]
        public void TheHerosHitReachesEachMonsterPastADodgeOrARemovedOne()
        {
            StartStage1();
            Player.Roledata[0].data.role_ShanBi = 0.5f;
            Hero.GetComponent<Soldier>().Power = 100;
            List<Soldier> monsters = Monsters;
            foreach (Soldier m in monsters) m.transform.position = Hero.transform.position + new Vector3(0, 0, 1);
            Hero.GetComponent<BattleEntityAOI>().Scanning();
            Harm harm = Hero.GetComponent<Harm>();
            GameObject bar = monsters[0].GetComponent<HpSoldier>().hp_show;
            Func<int> misses = () => Array.FindAll(bar.GetComponentsInChildren<Transform>(true), t => t.name == "Shanbi(Clone)").Length;
            bool nextHit = false;
            for (int i = 0; i < 20 && !nextHit; i++)
            {
                foreach (Soldier m in monsters) m.life = 1000;
                int before = misses();
                harm.HarmMonster();
                if (monsters[0].life == 1000) Assert.Equal(before + 1, misses());
                nextHit = monsters[0].life == 1000 && monsters[1].life < 1000;
            }
            Assert.True(nextHit);

            Player.Roledata[0].data.role_ShanBi = 0;
            UnityEngine.Object.DestroyImmediate(monsters[0].gameObject);
            monsters[1].life = 1000;
            harm.HarmMonster();
            Assert.True(monsters[1].life < 1000);
            int life = monsters[1].life;
            harm.Skillround(Hero.transform.position, 10, 10);
            Assert.True(monsters[1].life < life);
        }

        /// <summary>
        /// A skill gives its bounds as 1.1 and 0.9 × its power (Skill1_2 and the others); the power is
        /// rolled between them, then ±10%: hits from 0.81 to 1.21 × the power, not only from the top.
        /// </summary>
        [Fact]
        public void ASkillsHitsVaryAroundItsPower()
        {
            StartStage1();
            Player.Roledata[0].data.role_BaoJi = 0;
            Soldier monster = OneMonsterAtTheHero();
            List<int> hits = new List<int>();
            for (int i = 0; i < 40; i++)
            {
                monster.life = 100000;
                Hero.GetComponent<Harm>().Skillround(Hero.transform.position, 1100, 900);
                hits.Add(100000 - monster.life);
            }
            Assert.All(hits, hit => Assert.InRange(hit, 810, 1210));
            Assert.Contains(hits, hit => hit < 990);
        }

        /// <summary>
        /// A monster's hit on the hero: the same formula with the hero's armor and the stage's monster
        /// chances; with the shield up the shield takes it all, and an emptied shield closes.
        /// </summary>
        [Theory]
        [InlineData(0f, 0f, false, 90, 110)]
        [InlineData(2f, 0f, false, 180, 220)]
        [InlineData(0f, 2f, false, 0, 1)]
        [InlineData(0f, 0f, true, 90, 110)]
        public void AMonsterHitsTheHeroByPowerAgainstArmor(float baoji, float shanbi, bool shield, int min, int max)
        {
            StartStage1();
            Player.monsterdate[0].MonsterBaoJi = baoji;
            Player.monsterdate[0].MonsterShanBi = shanbi;
            Player.buff_HuDunBool = shield;
            Soldier hero = Hero.GetComponent<Soldier>();
            hero.Armor = 20;
            hero.life = hero.MaxLife = 1000;
            hero.HuDun = hero.MaxHuDun = 50;
            Soldier monster = Monsters[0];

            monster.GetComponent<Harm>().HarmPlayer(100, monster);
            Assert.InRange(shield ? 50 - hero.HuDun : 1000 - hero.life, min, max - 1);
            // The other pool is untouched.
            Assert.Equal(shield ? 1000 : 50, shield ? hero.life : hero.HuDun);
            Assert.False(Player.buff_HuDunBool);
        }

        /// <summary>
        /// A skill hits the monsters within 6 of the hero; a monster's death is handled once however
        /// often it is hit after, and pays the stage's gold and experience 0.1 s later.
        /// </summary>
        [Fact]
        public void ASkillKillsInRangeOnceAndTheKillPays()
        {
            StartStage1();
            Soldier near = OneMonsterAtTheHero();
            Soldier far = Monsters[1];
            far.transform.position = Hero.transform.position + new Vector3(0, 0, 8);
            near.life = 1;
            Harm harm = Hero.GetComponent<Harm>();

            harm.Skillround(Hero.transform.position, 10, 10);
            harm.Skillround(Hero.transform.position, 10, 10);
            Assert.Equal(50, far.life);
            Assert.Equal(1, Battle.MonsterKillNum);
            Assert.Equal(new List<Soldier> { far }, Monsters);

            string screen = Run("click XinShouOk", "wait 0.2", "show");
            Assert.Equal(3010, Player.gold);
            Assert.Equal(10, Player.Roledata[0].Role_exp);
            Assert.Equal(10, Player.player_exp);
            Assert.Contains("BattleGold: 3010", screen);
            Assert.Contains("BattleExp: 10/50", screen);
        }

        /// <summary>
        /// Only the last monster of a wave brings the next wave; after the last wave the boss warning,
        /// then the boss; the boss's death wins (WinGame hides the HUD).
        /// </summary>
        [Fact]
        public void TheLastMonsterBringsTheNextWaveThenTheBossThenTheWin()
        {
            StartStage1();
            Harm harm = Hero.GetComponent<Harm>();
            foreach (int size in new[] { 2, 3, 3 })
            {
                Assert.Equal(size, Monsters.Count);
                int waves = Battle.GetlistCount();
                for (int left = size - 1; left >= 0; left--)
                {
                    harm.SkillAlone(Monsters[0].gameObject, 1000, 1000);
                    if (left > 0) Assert.Equal(left, Monsters.Count);
                }
                Assert.Equal(Math.Max(waves - 1, 0), Battle.GetlistCount());
                Run("wait 0.02");
            }
            Assert.Empty(Monsters);
            Assert.Equal(1, Battle.GetBossCount());

            FinishGuide();
            Transform warning = GameObject.Find("BossTishi/BossImage").transform;
            Assert.Equal(Vector3.one, warning.localScale);
            Assert.Empty(Monsters);
            WaitFor(() => Monsters.Count > 0, 2);
            Assert.Equal(Vector3.zero, warning.localScale);
            Soldier boss = Assert.Single(Monsters);
            Assert.Equal(6, boss.id);
            Assert.Equal(160, boss.life);
            Assert.True(GameObject.Find("Gameui_normal") != null);

            harm.SkillAlone(boss.gameObject, 1000, 1000);
            Assert.Equal(9, Battle.MonsterKillNum);
            Assert.True(GameObject.Find("Gameui_normal") == null);
        }
    }
}
