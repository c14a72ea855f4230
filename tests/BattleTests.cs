/*
 * Drives the battle screens through Screens and Program command strings, then reads the outcome
 * off the live Unity hierarchy, Time.timeScale and the shared GameServer state. Each test opens a
 * screen with Screens.Open, acts with "click" and "tick" commands, and asserts on labels, object
 * visibility and server totals. A test that swaps a GameServer route handler puts it back in a
 * finally block, because every test in the "Game" collection shares that server.
 */
using System.Linq;
using Host;
using Server;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalviMex;

namespace Tests
{
    /// <summary>
    /// The battle: the stage goals and the pause panel, the victory page after the server's battle-end answer, and the
    /// tap mini-game.
    /// </summary>
    [Collection("Game")]
    public class BattleTests
    {
        /// <summary>
        /// Page ends with a slash, so child names are appended to it directly, while Pause and
        /// Goals get a leading slash at each use.
        /// </summary>
        private const string Pause = "UGui/BattlePausePanel", Goals = Pause + "/ConditionUI", Page = "UGui/BattleVictoryPanel/Page/";
        private const string Game = "UGui/LittleGamePanel";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from EngineLoop.Reset
        /// followed by Screens.StartGame, not from whatever the previous test left open.
        /// </summary>
        public BattleTests()
        {
            EngineLoop.Reset();
            Screens.StartGame();
        }

        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// GameObject.Find returns only active objects, so this is false both for a missing object
        /// and for one that exists but is hidden.
        /// </summary>
        private static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Checks the star objects with suffixes 0, 1 and 2; each entry is true when that star is
        /// active.
        /// </summary>
        private static bool[] Stars(string path) { return new[] { Shown(path + "0"), Shown(path + "1"), Shown(path + "2") }; }

        [Fact]
        public void Goals_ShowEachConditionWithItsNameOrNumber_AndTheStarsMet()
        {
            // The strings after the screen name are the battle id, a difficulty, and the stars met
            // this run with one digit per star, so "010" should light only the middle star.
            Screens.Open("BattlePause", "104", "0", "010");
            Assert.Equal(new[] { "Bring Mochi into the battle", "Use Fish Snack", "Launch Pounce" },
                new[] { Text(Goals + "/Condition0"), Text(Goals + "/Condition1"), Text(Goals + "/Condition2") });
            Assert.Equal(new[] { false, true, false }, Stars(Goals + "/Star"));

            // Stars saved from an earlier clear (102: 1 0 1) stay on over the current ones.
            Screens.Open("BattlePause", "102", "0", "010");
            // Battle 102 has a different second goal, so the condition labels follow the battle
            // that was opened.
            Assert.Equal("Fight with at most 3 members", Text(Goals + "/Condition1"));
            // 0 1 0 from this run plus 1 0 1 saved lights every star.
            Assert.Equal(new[] { true, true, true }, Stars(Goals + "/Star"));
        }

        [Fact]
        public void Pause_ShowsGoalsDropsAndStars_FreezesTime_FightResumes()
        {
            Screens.Open("BattlePause", "101", "0", "100");
            // For battle 101 at difficulty 0, the third goal is the five-round limit, which
            // matches the Easy value DataTests reads from the table.
            Assert.Equal("Win within 5 rounds", Text(Goals + "/Condition2"));
            Assert.Equal("Fish Bone", Text(Pause + "/GiftUI/Grid/IconTemplate(Clone)/TextName"));
            Assert.Equal("BG_Forest", Program.Find(Pause + "/BackgroundImage").GetComponent<Image>().sprite.name);
            // Opening the pause panel stops game time.
            Assert.Equal(0f, Time.timeScale);

            // Fight closes the panel and sets time back to 1. The battle's own pause button then
            // brings the same panel back and freezes time again.
            Program.Run("click " + Pause + "/ButtonFight");
            Assert.False(Shown(Pause));
            Assert.Equal(1f, Time.timeScale);
            Program.Run("click Battle/ViewSystem/ButtonPause");
            Assert.True(Shown(Pause));
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void Pause_RetreatRunsTheCallersRetreatOnce()
        {
            Screens.Open("BattlePause");
            int retreats = 0;
            // Refresh replaces the retreat action with the caller's. A second click must not call
            // it again, and the panel neither closes nor restarts time, so whatever happens next
            // is up to the caller.
            CanvasControl.Instance.FindPanel<BattlePausePanel>().Refresh(() => retreats++);
            Program.Run("click " + Pause + "/ButtonRetreat");
            Program.Run("click " + Pause + "/ButtonRetreat");
            Assert.Equal(1, retreats);
            Assert.Equal(0f, Time.timeScale);

            // The battle's own retreat leaves: the panel closes and time runs again.
            Screens.Open("BattlePause");
            Program.Run("click " + Pause + "/ButtonRetreat");
            Assert.True(Object.FindObjectOfType<GameBattleMode>().IsRetreat);
            Assert.False(Shown(Pause));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void Pause_OtherBattleKindsHideGoalsAndDrops_ADisabledBattleLeavesTimeRunning()
        {
            // The fourth argument gives the battle kind. An Activity battle hides the goals and
            // the drop list but still pauses time.
            Screens.Open("BattlePause", "101", "0", "000", "Activity");
            Assert.False(Shown(Goals));
            Assert.False(Shown(Pause + "/GiftUI"));
            Assert.Equal(0f, Time.timeScale);

            // Battle 101 does not enable difficulty 2, so the first condition stays empty and time
            // is left at 1.
            Screens.Open("BattlePause", "101", "2");
            Assert.Equal(string.Empty, Text(Goals + "/Condition0"));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void Victory_StarsPopOneByOne_PointsCountUp_ExperienceShows_NextFinishesThenGoesOn()
        {
            Screens.Open("BattleVictory");
            // While the victory page is up, the friendly commander's mesh renderer is off.
            Assert.False(Object.FindObjectsOfType<FighterCommander>().First(x => x.IsFriend).GetComponent<MeshRenderer>().enabled);
            // Stars appear on a timer: the first by 1.75 s and the second 0.3 s later. The third
            // is still off at 2.05 s.
            Program.Run("tick 1.75");
            Assert.Equal(new[] { true, false, false }, Stars(Page + "VictoryTran/Star"));
            Program.Run("tick 0.3");
            Assert.Equal(new[] { true, true, false }, Stars(Page + "VictoryTran/Star"));
            // By 4.25 s in total, the reward counts have reached 30 creative points, 150 coins and
            // 15 crystals.
            Program.Run("tick 2.2");
            Assert.Equal(new[] { "30", "150", "15" }, new[] { Text(Page + "CreativeIcon/Count"), Text(Page + "CoinIcon/Count"), Text(Page + "CrystalIcon/Count") });
            var icons = Object.FindObjectsOfType<VictoryFighterIcon>();
            // Each line joins an icon's level text and experience text, in the order
            // FindObjectsOfType returned the icons.
            Assert.Equal(new[] { "Lv.5 60/100", "Lv.4 0/80" }, icons.Select(x => x.TextLevel.text + " " + x.TextExp.text));
            // The second character levelled up, so its marker is on. The continue prompt is still
            // hidden.
            Assert.True(icons[1].LevelUpObject.activeSelf);
            Assert.False(Shown(Page + "ContinueObject"));

            // The first Next click finishes the experience bar, where 60/100 fills 0.6 (checked to
            // three decimals), and only then does the continue prompt show. The second click
            // leaves the page.
            Program.Run("click " + Page + "NextStepButton");
            Assert.Equal(0.6f, icons[0].ImageExp.fillAmount, 3);
            Assert.True(Shown(Page + "ContinueObject"));
            Program.Run("click " + Page + "NextStepButton");
            Assert.False(Shown("UGui/BattleVictoryPanel"));
        }

        [Fact]
        public void Victory_CrystalsOnlyForNewStars_TheServerKeepsStarsCoinsAndLevels()
        {
            // Battle 102 already holds stars 1 0 1, so clearing it with 111 adds only the middle
            // one.
            Screens.Open("BattleVictory", "102", "0", "111");
            Program.Run("tick 4");
            // With one new star the crystal count is 5, and no creative points are shown for this
            // battle.
            Assert.Equal(new[] { "300", "5" }, new[] { Text(Page + "CoinIcon/Count"), Text(Page + "CrystalIcon/Count") });
            Assert.False(Shown(Page + "CreativeIcon"));
            var flag = GameServer.State["flags_battle"].list.First(x => x.GetIntValue("BattleID") == 102);
            Assert.True(flag["BattleStarArray"].list.All(x => x.b));
            // The server totals move by the same amounts, starting from 3000 coins and 50
            // crystals: 3000 + 300 = 3300 and 50 + 5 = 55. The second character entry ends at
            // level 3 with 30 exp.
            Assert.Equal(new[] { 3300, 55 }, new[] { GameServer.State.GetIntValue("coin"), GameServer.State.GetIntValue("crystal") });
            Assert.Equal(new[] { 3, 30 }, new[] { GameServer.State["characters"][1].GetIntValue("level"), GameServer.State["characters"][1].GetIntValue("exp") });
        }

        [Fact]
        public void Victory_EntriesOutOfIconOrderOrWithoutAnIcon_PairByCharacter_DontHoldTheExit()
        {
            // Rebuilds the battle-end answer so it no longer follows icon order: the character
            // list is reversed, one entry is raised to level 10, and an entry for character 0 is
            // added, which has no icon.
            GameServer.On("/battle/end", r =>
            {
                var a = GameServer.BattleEnd(r);
                a["characters"].list.Reverse();
                a["characters"][1].SetField("character_level", 10);   // character 1 reaches the second talent
                a["characters"].Add(new JSONObject("{\"character_id\":0}"));
                return a;
            });
            try
            {
                Screens.Open("BattleVictory");
                // Entries are paired with icons by character id, so despite the reversed order
                // only character 1 is listed as unlocking a talent.
                Assert.Equal(new[] { 1 }, Object.FindObjectOfType<VictoryPage>().GetTalentUnlockList());
                Program.Run("tick 4");
                Program.Run("click " + Page + "NextStepButton");
                // Two Next clicks still close the page, so the unmatched character 0 entry does
                // not hold the exit.
                Program.Run("click " + Page + "NextStepButton");
                Assert.False(Shown("UGui/BattleVictoryPanel"));
            }
            finally
            {
                // Restores the default handler so the override cannot reach later tests that share
                // GameServer.
                GameServer.On("/battle/end", GameServer.BattleEnd);
            }
        }

        /// <summary>
        /// Set by the mini-game's finish callback. It stays null until the player leaves the panel,
        /// and each test's new instance starts it at null.
        /// </summary>
        private (eLittleGameResult, int)? result;

        private void PlayTapGame()
        {
            // Opens the tap game for character 1 and stores the grade and its number in result
            // when the game reports them.
            CanvasControl.Instance.ShowPanel<LittleGamePanel>(LittleGamePanel.Name, p => p.Play(5, new JSONObject("{\"CharacterId\":1}"), (r, v) => result = (r, v)));
        }

        private static void Tap(int times)
        {
            for (int i = 0; i < times; i++)
                Program.Run("click " + Game + "/Game/ButtonTap");
        }

        [Fact]
        public void TapGame_HintsFollowTheThresholds_TheLastBreaksTheBox_TheOwnerReadsTheResult()
        {
            PlayTapGame();
            Assert.Equal("Tap fast!", Text(Game + "/TextHint"));
            // After one second the game starts. From then on, every three taps raise the hint one
            // grade, and the tap icon sprite becomes "Tap_" plus that hint.
            Program.Run("tick 1");
            foreach (var hint in new[] { "Good", "Great", "Perfect" })
            {
                Tap(3);
                Assert.Equal(hint, Text(Game + "/TextHint"));
                Assert.Equal("Tap_" + hint, Program.Find(Game + "/TapIcon/MyImage").GetComponent<Image>().sprite.name);
            }
            // The tenth tap breaks the box and turns the tap button off.
            Tap(1);
            Assert.False(Program.Find(Game + "/Game/ButtonTap").GetComponent<Button>().interactable);
            Program.Run("tick 1");
            // The result is not reported while the panel stays open. Return hands over Perfect
            // with number 3 and closes the panel.
            Assert.Null(result);
            Program.Run("click " + Game + "/ButtonReturn");
            Assert.Equal((eLittleGameResult.Perfect, 3), result);
            Assert.False(Shown(Game));
        }

        [Fact]
        public void TapGame_EachCharactersSpineExportHoldsEveryAnimationPlayed()
        {
            foreach (int id in new[] { 1, 2, 3, 51, 52 })
            {
                // Loads each character's battle skeleton from SDataPath plus its BattleMold.sData,
                // then requires an animation for every E_Anim name.
                var data = Resources.Load<SkeletonDataAsset>(ManagerInfo.SDataPath + ManagerData.GameData.GetCharacter(id).BattleMold.sData).GetSkeletonData(false);
                Assert.All(System.Enum.GetNames(typeof(E_Anim)), a => Assert.NotNull(data.FindAnimation(a)));
            }
        }

        [Fact]
        public void TapGame_TapsBeforeTheStartDontCount_TimeOutEndsWithTheGradeReached()
        {
            PlayTapGame();
            // These two taps land before the one-second start and are dropped.
            Tap(2);
            Program.Run("tick 1");
            Tap(4);
            // The four counted taps pass the first threshold of three but not the second of six.
            // Six seconds end the game by time, so Return reports Good with number 1.
            Program.Run("tick 6");
            Program.Run("click " + Game + "/ButtonReturn");
            Assert.Equal((eLittleGameResult.Good, 1), result);
        }
    }
}
