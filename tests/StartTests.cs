using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Host command sequences the tests share.</summary>
    static class Steps
    {
        /// <summary>Main menu → stage select → stage 1 → Loading → the battle.</summary>
        public static readonly string[] ToBattle =
        {
            "click StartButton", "wait 1", "click CurrentStage", "wait 3", "click Image/Button", "wait 3",
        };

        /// <summary>In the first battle: start the guided waves, close the five skill steps, fight until the win panel pauses the game.</summary>
        public static readonly string[] WinFirstBattle =
        {
            "click XinShouStart", "wait 0.5", "click XinShouOk", "wait 0.5", "click XinShouOk", "wait 0.5",
            "click XinShouOk", "wait 0.5", "click XinShouOk", "wait 0.5", "click XinShouOk", "wait 40",
        };
    }

    public class StartTests : TestGame
    {
        [Fact]
        public void FirstStartShowsANewPlayerLoadsEveryTableAndGivesTheStarterItemsFourSecondsIn()
        {
            Start();
            string screen = Run("wait 0.5", "show");
            Assert.Contains("scene: MainUI", screen);
            Assert.Contains("Level: 1\n", screen);
            Assert.Contains("Gold: 3000\n", screen);
            Assert.Contains("Diamond: 0\n", screen);

            // The last data row of each table reached Player at index row - 1: no table was cut
            // short and no bad number stopped LoadTXT before the later tables.
            Player p = Player;
            Assert.Equal(5000, p.LibaoDatas["14"].item1num);
            Assert.Equal(999999999, p.lv_exp[99]._Exp);
            Assert.Equal(3f, p.roleinfo[4].role_SkillXishu_3);
            Assert.Equal(416, p.wlwdata[99].role_Atk);
            Assert.Equal(1030, p.monsterdate[98].BossExp);
            Assert.Equal("Roles/Monsters/9", p.monsterinfo[8].path);
            Assert.Equal(9, p.monsternum[395].monsterID_1);
            Assert.Equal(200, p.skilldate[14].Skillgold);
            Assert.Equal(500012, p.itemDate[11].ID);
            Assert.Equal("6", p.shopDate[14].libaoid);
            Assert.Equal("反弹50%受到的伤害", p.buff[7].buff_miaosu);
            Assert.Equal(500012, p.achievementDate[143].rewardItem);
            Assert.Equal(9, p.guankadate[98].BossD);
            System.DateTime today = System.DateTime.Now;
            Assert.Equal(new[] { today.Year, today.Month, today.Day }, new[] { p.CurYear_Net, p.CurMonth_Net, p.CurDay_Net });

            Run("wait 3.3");
            Assert.Equal(0, p.FindItemNum(500004));
            Run("wait 0.3");
            Assert.Equal(new[] { 500004, 500005, 500006, -1 }, p.itemID[..4]);
            Assert.Equal(new[] { 3, 3, 3, -1 }, p.itemNum[..4]);
        }

        [Fact]
        public void ARestartWithTheSameSaveKeepsTheGoldSpentAndEarnedAndGivesNoSecondStarterSet()
        {
            Start();
            Run("wait 4.5");
            Run(Steps.ToBattle);
            // The skill panel's upgrade of skill 1 (level 1) costs 100 gold; the nine kills pay 90
            // and the player's level.
            Run("click BeibaoButton", "wait 1", "click Event OnSkillUp 0", "click BeibaoClose", "wait 1");
            Assert.Equal(2900, Player.gold);
            Run(Steps.WinFirstBattle);
            Assert.Equal(2990, Player.gold);
            Assert.Empty(Engine.Errors);

            Start();
            string screen = Run("wait 4.5", "show");
            Assert.Contains("Gold: 2990\n", screen);
            Assert.Contains("Level: 2\n", screen);
            Assert.Equal(2, Player.Roledata[0].SkillLV_1);
            // The three starters and the stage's reward, with no second starter set.
            Assert.Equal(4, Player.FindItemNum(500004));
        }

        /// <summary>The player's level and experience, the first hero's level and experience.</summary>
        static int[] Earned()
        {
            return new[] { Player.player_lv, Player.player_exp, Player.Roledata[0].Role_lv, Player.Roledata[0].Role_exp };
        }

        [Fact]
        public void WhatTheFirstBattleEarnsIsSavedWhicheverKillBringsTheLevelUp()
        {
            for (int seed = 1; seed <= 6; seed++)
            {
                Start(seed);
                Run("wait 4.5");
                Run(Steps.ToBattle);
                Run(Steps.WinFirstBattle);
                string menu = Run("click XinShouOk", "click BackMain_Button", "wait 0.1", "show");
                int[] shown = Earned();
                Assert.Contains("Level: 2\n", menu);

                Start();
                Assert.Equal(shown, Earned());
                Assert.Empty(Engine.Errors);
                Engine.Reset();
                Directory.Delete(SaveFolder, true);
            }
        }
    }
}
