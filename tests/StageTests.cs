/*
 * Drives the battle menu, the activity chapter and ranking screens and the PvP team panel through
 * Screens.Open and Program.Run commands (click, drag, tick), then reads back the UI objects, the
 * active scene and the server state. All setup goes through shared static state: Flags, Player,
 * ManagerTempInfo and Server.GameServer. Each test therefore seeds its flags before the screen
 * reads them, or calls the panel's Refresh method afterwards. The last group calls EventHelper,
 * BattlePrepareHelper and SortHelper directly, and pins down the star totals, preconditions and
 * biscuit checks that the map screens display.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using ManagerSave;
using UGui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZalviMex;

namespace Tests
{
    /// <summary>
    /// The stages: the battle menu's chapter list and stage map (focus, launch, star rewards, biscuits), the
    /// activity chapters and leaderboard, and the PvP team.
    /// </summary>
    [Collection("Game")]
    public class StageTests
    {
        /// <summary>
        /// P is the battle page, S the stage map under it. Bars is completed with a chapter index,
        /// so Bars + "1" names the second chapter bar.
        /// </summary>
        private const string P = "UGui/BattleMenuPanel/MainBattlePage/";
        private const string S = P + "MBStageUi/";
        private const string Bars = P + "MBChapterUi/ChapterBarContainer/ChapterBar_";

        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// GameObject.Find returns only active objects, so this is true only while the object and
        /// all its parents are active; a hidden part reads as false.
        /// </summary>
        private static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Reads the Selectable on the object, so it works for buttons and any other selectable
        /// control.
        /// </summary>
        private static bool On(string path) { return Program.Find(path).GetComponent<Selectable>().IsInteractable(); }

        /// <summary>
        /// The event flags are added after the menu opens but before the chapter click, so the
        /// stage map is built with them. The stage map component is found by S without its trailing
        /// slash.
        /// </summary>
        private static MainBattleStageUI OpenChapter(params int[] doneEvents)
        {
            Screens.Open("BattleMenu");
            Flags.EventFlags.AddRange(doneEvents);
            Program.Run("click " + Bars + "0/ButtonChapter");
            return Program.Find(S.TrimEnd('/')).GetComponent<MainBattleStageUI>();
        }

        [Fact]
        public void ChapterList_HasABarPerChapter_ScrolledToTheFurthest()
        {
            Screens.Open("BattleMenu");
            var scroll = Program.Find(P + "MBChapterUi/ChapterBarScrollRect").GetComponent<ScrollRect>();
            Assert.Equal("Chapter 1|The Quiet Woods", Text(Bars + "0/TextChapterTitle") + "|" + Text(Bars + "0/TextChapterName"));
            Assert.Equal("Across the River", Text(Bars + "1/TextChapterName"));
            Assert.True(On(Bars + "0/ButtonChapter"));
            Assert.False(On(Bars + "1/ButtonChapter"));
            // With only the first chapter open, the second bar is locked and the list rests at the
            // top, a normalized position of 1.
            Assert.Equal(1f, scroll.verticalNormalizedPosition);

            // Marking event 101041 done opens chapter 2. Refresh rebuilds the bars from the new
            // flags, and with two open chapters the list scrolls to the furthest one, at 0.5.
            Flags.EventFlags.Add(101041);
            CanvasControl.Instance.FindPanel<BattleMenuPanel>().Refresh();
            Assert.True(On(Bars + "1/ButtonChapter"));
            Assert.Equal(0.5f, scroll.verticalNormalizedPosition);
        }

        [Fact]
        public void StageMap_ShowsTheChapter_AndEachNodeByKind()
        {
            OpenChapter();
            // Chapter 1's header texts: the place name, the chapter title and the slogan.
            Assert.Equal("Maple Forest|Chapter 1 The Quiet Woods|Something stirs among the trees.", Text(S + "StageLocalName") + "|" + Text(S + "ChapterName") + "|" + Text(S + "ChapterSlogan1"));
            Assert.Equal("Forest Road", Text(S + "StageEntry_0/NormalStageEntry/StageBattleName"));
            Assert.Equal("Stage_Mission", Program.Find(S + "StageEntry_2/BossStageEntry/ImageType/MyImage").GetComponent<Image>().sprite.name);
            Assert.Equal("Stage_Boss", Program.Find(S + "StageEntry_3/BossStageEntry/ImageType/MyImage").GetComponent<Image>().sprite.name);
            Assert.Equal("Crow King", Text(S + "StageEntry_3/BossStageEntry/StageBattleName"));
            // Stage 1 earned stars 1 and 3 but not star 2, the same pattern the launch test later
            // finds in BattleStarArray.
            Assert.Equal(new[] { true, false, true }, new[] { 1, 2, 3 }.Select(i => Shown(S + "StageEntry_1/NormalStageEntry/FinishedStar" + i)));
            // Only path markers 0 and 1 are active on this chapter; marker 2 is not.
            Assert.Equal(new[] { true, true, false }, new[] { 0, 1, 2 }.Select(i => Shown(S + "StagePos_" + i)));
            // The locked boss is dimmed, has no button and shows its character badge.
            Assert.Equal(0.3f, Program.Find(S + "StageEntry_3/BossStageEntry/CircleImage").GetComponent<Image>().color.a, 3);
            Assert.False(Shown(S + "StageEntry_3/BossStageEntry/StageButton"));
            Assert.Equal("Reward_2", Program.Find(S + "StageEntry_3/BossStageEntry/RewardType/MyImage").GetComponent<Image>().sprite.name);
            Assert.True(Shown(S + "StageEntry_0/NormalStageEntry/AndyRenderer"));
            // With a single open chapter, neither Prev nor Next can be used.
            Assert.False(On(S + "ButtonPrev"));
            Assert.False(On(S + "ButtonNext"));
        }

        [Fact]
        public void PrevAndNext_FollowTheOpenChapters()
        {
            // Event 101041 done opens chapter 2, which enables Next on chapter 1.
            OpenChapter(101041);
            Assert.True(On(S + "ButtonNext"));
            Program.Run("click " + S + "ButtonNext");
            Assert.Equal("Old Bridge", Text(S + "StageLocalName"));
            // Chapter 2 is the last open chapter, so on it Prev turns on and Next turns off.
            Assert.True(On(S + "ButtonPrev"));
            Assert.False(On(S + "ButtonNext"));
            // The chest shows the gift of its final event: a character fragment.
            Assert.Equal("Icon_Char_2", Program.Find(S + "StageEntry_0/BossStageEntry/RewardType/MyImage").GetComponent<Image>().sprite.name);
            Assert.True(Shown(S + "StageEntry_0/BossStageEntry/FragmentFrame"));
            Program.Run("click " + S + "ButtonPrev");
            Assert.Equal("Maple Forest", Text(S + "StageLocalName"));
            // Entry 0 was a chest in chapter 2. Back in chapter 1, its type image must be hidden
            // again rather than kept from the chest.
            Assert.False(Program.Find(S + "StageEntry_0").GetComponent<StageEntryHandler>().ImageType.isActiveAndEnabled);
        }

        [Fact]
        public void FocusStage_ShowsCostDropsAndTheLaunchState()
        {
            var stage = OpenChapter();
            // The cost label reads cost/owned: the first stage costs 5 of the 8 biscuits held. It
            // is the tutorial, so launch stays off.
            Assert.Equal("5/8|Tutorial stage", Text(S + "BisuitCost") + "|" + Text(S + "LanuchMainBattleButton/LanuchMainBattleText"));
            Assert.False(On(S + "LanuchMainBattleButton"));

            // Focusing stage 1 (cost 8) turns the label into a replay and lists its drops under
            // GiftUI.
            Program.Run("click " + S + "StageEntry_1/NormalStageEntry/StageButton");
            Assert.Equal("8/8|Play again", Text(S + "BisuitCost") + "|" + Text(S + "LanuchMainBattleButton/LanuchMainBattleText"));
            Assert.Equal("Silk Ribbon", Text(S + "GiftUI/GiftIconPrefab(Clone)/TextName"));

            // With 7 biscuits against a cost of 8 the label reads 8/7 in red and launch is off.
            // RefreshFocusStageInfo is called so the map shows the new count.
            Player.PlayerBiscuit = 7;
            stage.RefreshFocusStageInfo();
            Assert.Equal("8/7|Not enough biscuits.", Text(S + "BisuitCost") + "|" + Text(S + "LanuchMainBattleButton/LanuchMainBattleText"));
            Assert.False(On(S + "LanuchMainBattleButton"));
            Assert.Equal(Color.red, stage.BisuitCost.color);

            // Entry 2 is a mission stage: the biscuit cost is hidden and the button leads to its
            // map.
            Program.Run("click " + S + "StageEntry_2/BossStageEntry/StageButton");
            Assert.Equal("Go to map", Text(S + "LanuchMainBattleButton/LanuchMainBattleText"));
            Assert.False(Shown(S + "CostBisuit"));
            // Advancing mission 1 to step 1 and refreshing turns the label to complete and
            // disables launch.
            Flags.MissionFlags.Find(x => x.ID == 1).Step = 1;
            stage.RefreshFocusStageInfo();
            Assert.Equal("Mission complete", Text(S + "LanuchMainBattleButton/LanuchMainBattleText"));
            Assert.False(On(S + "LanuchMainBattleButton"));
        }

        [Fact]
        public void Launch_StartsTheBattle_TheNextMissionAsks_AndAnUnclearedStageGoesToTheMap()
        {
            OpenChapter();
            Program.Run("click " + S + "StageEntry_1/NormalStageEntry/StageButton");
            // Launching stage 1 loads its battle scene and fills NewBattleCache with battle 102,
            // event 101021 and the stage's star row; the battle menu's IsExecEvent is set.
            Program.Run("click " + S + "LanuchMainBattleButton");
            Assert.Equal("Scene_102", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { 102, 101021 }, new[] { ManagerTempInfo.Temp.NewBattleCache.BattleID, ManagerTempInfo.Temp.NewBattleCache.EventID });
            Assert.Equal(new[] { true, false, true }, ManagerTempInfo.Temp.NewBattleCache.BattleStarArray);
            Assert.True(CanvasControl.Instance.FindPanel<BattleMenuPanel>().IsExecEvent);

            // The next stage is the mission at entry 2, so a prompt asks to go to its map while
            // the chapter bar list is active.
            Program.Run("click " + S + "ButtonNextStage");
            Assert.Equal("This stage is a mission. Go to its map?", Text("UGui/MessageBox/TextMessage"));
            Assert.True(Shown(Bars + "0"));
            // Confirming the prompt loads the town scene.
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.Equal("Scene_Town", SceneManager.GetActiveScene().name);

            // From the town the chapter is opened again, and launching the mission entry loads the
            // story map.
            Program.Run("click " + Bars + "0/ButtonChapter");
            Program.Run("click " + S + "StageEntry_2/BossStageEntry/StageButton");
            Program.Run("click " + S + "LanuchMainBattleButton");
            Assert.Equal("MainStoryMap", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void StarReward_IsClaimedThroughTheServer_ThenTheStarsShow()
        {
            var stage = OpenChapter();
            // Chapter 1 holds 5 of 9 stars, so the slider sits at 5/9, about 0.556. The next
            // reward's icon is a coin, and the plain count label stays hidden while a reward is
            // waiting.
            Assert.Equal("5|9|Icon_Coin", Text(S + "StarMidCount") + "|" + Text(S + "StarMaxCount") + "|" + stage.StarImage.MyImage.sprite.name);
            Assert.Equal(5f / 9, stage.StarSlider.value, 3);
            Assert.False(Shown(S + "StarCount"));

            // Claiming goes through the server. The 500 coins bring the save to 3500, and reward
            // id "1" is stored both in Player.StarReward and in the server's star_reward list,
            // which holds it as a JSON string, hence the quotes.
            Program.Run("click " + S + "ButtonGetStarReward");
            Assert.Equal("500 coins", Text("UGui/RewardPanel/TextReward"));
            Assert.Equal(3500, Player.PlayerCoin);
            Assert.Equal(new[] { "1" }, Player.StarReward);
            Assert.Equal("\"1\"", Server.GameServer.State["star_reward"][0].ToString());
            // After the claim the count label replaces the reward icon and the claim button is
            // disabled.
            Assert.Equal("5/9", Text(S + "StarCount"));
            Assert.False(stage.ButtonGetStarReward.enabled);
            Assert.False(Shown(S + "StarImage"));

            // The server gives a reward once.
            JSONObject again = null;
            // Calls the connect layer directly with the same id; the callback keeps the reply so
            // its error field can be read.
            ManagerConnect.Battle.BattleGetStarReward(new JSONObject("{\"id\":1}"), v => again = v);
            Assert.Equal(Server.GameServer.ErrorClaimed, again.GetIntValue("error"));
        }

        [Fact]
        public void BiscuitButton_OpensTheShopsCrystalPackagePage()
        {
            OpenChapter();
            Program.Run("click " + S + "CostBisuit");
            Assert.Equal(ShopPanel.EShopPage.CrystalPackage, CanvasControl.Instance.FindPanel<ShopPanel>().CurrentPage);
        }

        [Fact]
        public void StarRow_ShowsTheGivenStars()
        {
            // Builds a bare StarUI with three child images and no prefab. SetStar(2) must activate
            // the first two images and hide the third.
            var row = new GameObject("Stars").AddComponent<StarUI>();
            row.ImageStars = Enumerable.Range(0, 3).Select(i => Prefabs.Child(row.transform, "Star" + i).AddComponent<Image>()).ToList();
            row.SetStar(2);
            Assert.Equal(new[] { true, true, false }, row.ImageStars.Select(i => i.gameObject.activeSelf));
        }

        [Fact]
        public void ActivityChapters_HaveABarForEachEvent()
        {
            Screens.Open("ActivityBattleChapter");
            var bars = Program.Find("UGui/ActivityBattleChapterUI/ChapterBarContainer").GetComponentsInChildren<GeneralActivityChapterBar>();
            // Two events give two bars, each showing its event's name.
            Assert.Equal(new[] { "Old Bridge", "Crow King" }, bars.Select(b => b.TextName.text));
        }

        [Fact]
        public void Leaderboard_ShowsTopThreeAndMyRow_AndLoadsMoreAtMostEvery3Seconds()
        {
            Screens.Open("ActivityBattleRank");
            const string R = "UGui/ActivityBattleRankUI/";
            var ui = Program.Find(R.TrimEnd('/')).GetComponent<ActivityBattleRankUI>();
            // The top three rows and the player's own row are filled from the ranking reply; the
            // player's rank 5 shows no laurel.
            Assert.Equal(new[] { "Kuro", "Sora", "Momo" }, new[] { ui.Rank1, ui.Rank2, ui.Rank3 }.Select(r => r.NameText.text));
            Assert.Equal("Mimi|LV.5|Score:640|Rank:5", string.Join("|", new[] { ui.MyRank.NameText, ui.MyRank.LvText, ui.MyRank.ScoreText, ui.MyRank.RankText }.Select(t => t.text)));
            Assert.False(ui.MyRank.LaurelIcon.gameObject.activeSelf);
            // The first page holds 9 rows and the scroll view starts at 0.8.
            Assert.Equal(0.8f, ui.Scroll.verticalNormalizedPosition, 3);
            Assert.Equal(9, ui.RankInfos.Count);

            // Each drag down asks for the next page. The first drag adds 9 rows for 18. A second
            // drag within 3 seconds loads nothing. After tick 3 the wait has passed and the last 2
            // rows arrive, for 20.
            Program.Run("drag " + R + "Scroll 0 -20");
            Assert.Equal(18, ui.RankInfos.Count);
            Program.Run("drag " + R + "Scroll 0 -20");
            Assert.Equal(18, ui.RankInfos.Count);
            Program.Run("tick 3");
            Program.Run("drag " + R + "Scroll 0 -20");
            Assert.Equal(20, ui.RankInfos.Count);
        }

        [Fact]
        public void Leaderboard_EmptyEventShowsTheNoticeAndNoLaurel_AFailedPageLetsTheNextLoad()
        {
            // Event 9002 has no ranking: the empty notice shows, the player's rank reads "Rank:-"
            // and the laurel is hidden.
            Screens.Open("ActivityBattleRank", "9002");
            const string R = "UGui/ActivityBattleRankUI/";
            Assert.True(Shown(R + "EmptyTopInfoText"));
            Assert.Equal("Rank:-", Text(R + "MyRank/RankText"));
            Assert.False(Shown(R + "MyRank/LaurelIcon"));

            int calls = 0;
            Screens.Open("ActivityBattleRank");
            // Swaps the server route so the first page request fails and later ones answer
            // normally. The finally block restores the normal handler so other tests are
            // unaffected.
            Server.GameServer.On("/activity/ranking_top", r => ++calls == 1 ? Server.GameServer.Error(1) : Server.GameServer.RankingTop(r));
            try
            {
                // The failing drag shows an error box. Confirming it and dragging again with no
                // tick between still loads 18 rows, so a failed page doesn't start the 3-second
                // wait.
                Program.Run("drag " + R + "Scroll 0 -20");
                Program.Run("click UGui/MessageBox/ButtonOk");
                Program.Run("drag " + R + "Scroll 0 -20");
                Assert.Equal(18, Program.Find(R.TrimEnd('/')).GetComponent<ActivityBattleRankUI>().RankInfos.Count);
            }
            finally
            {
                Server.GameServer.On("/activity/ranking_top", Server.GameServer.RankingTop);
            }
        }

        [Fact]
        public void PvpTeam_ShowsPagesByTab_LocksFragments_AndSavesTheTeamOnClose()
        {
            Screens.Open("PvpTeamPanel");
            const string B = "UGui/PvpTeamPanel/MainBoardUi/";
            // The character page lists both characters. The fragment tab is off while the fragment
            // switch is unset.
            Assert.Equal(new[] { "Mochi", "Rex" }, Program.Find("UGui/PvpTeamPanel/CharacterPage").GetComponent<CharacterPage>().CharacterIcons.Select(i => i.TextName.text));
            Assert.False(On(B + "Fragment/ButtonPage"));
            // The team tab shows Rex in slot 1, and slot 0 starts focused.
            Program.Run("click " + B + "TeamUp/ButtonPage");
            Assert.Equal("Rex", Text("UGui/PvpTeamPanel/BattleTeamPage/Slot_1/TextName"));
            Assert.True(Shown("UGui/PvpTeamPanel/BattleTeamPage/Slot_0/FocusObject"));

            // A slot's click focuses it; a character's click puts it there; the first slot leads.
            Program.Run("click UGui/PvpTeamPanel/BattleTeamPage/Slot_1");
            Program.Run("click " + B + "Character/ButtonPage");
            Program.Run("click UGui/PvpTeamPanel/CharacterPage/Icon1");
            Program.Run("click " + B + "TeamUp/ButtonPage");
            Assert.Equal("Mochi", Text("UGui/PvpTeamPanel/BattleTeamPage/Slot_1/TextName"));
            Program.Run("click " + B + "Character/ButtonPage");
            Program.Run("click UGui/PvpTeamPanel/CharacterPage/Icon2");
            // Closing saves the team to both the server and Player as members [2,1,0] with leader
            // 2. Character 2 leads and the prepare panel names Rex as leader.
            Program.Run("click " + B + "ButtonClose");
            Assert.Equal("[2,1,0]", Server.GameServer.State["pvp_team"]["members"].ToString());
            Assert.Equal(2, Server.GameServer.State["pvp_team"].GetIntValue("LeaderId"));
            Assert.Equal(2, Player.PvpTeams.CurrentTeam.LeaderId);
            Assert.Equal("Rex", Text("UGui/PvpPreparePanel/TextLeader"));

            // No leader shows no name.
            Player.PvpTeams.CurrentTeam.LeaderId = 0;
            // RefreshTeamUI rereads the team after the leader is cleared.
            CanvasControl.Instance.FindPanel<PvpPreparePanel>().RefreshTeamUI();
            Assert.Equal("", Text("UGui/PvpPreparePanel/TextLeader"));
        }

        [Fact]
        public void FragmentPage_OpensWhenItsSwitchIsOn_AndShowsItsHint()
        {
            Screens.Open("PvpTeamPanel");
            Flags.SystemSwitches.Add(eSystemSwitchType.FragmentSystem);
            // The panel is closed and shown again on page 0 after the switch is set, so the
            // fragment tab is built with the switch on.
            CanvasControl.Instance.FindPanel<PvpTeamPanel>().ClosePanel();
            CanvasControl.Instance.ShowPanel<PvpTeamPanel>(PvpTeamPanel.Name).SetDefaultPage(0);
            Program.Run("click UGui/PvpTeamPanel/MainBoardUi/Fragment/ButtonPage");
            Assert.Equal("A fragment can be used now.", Text("UGui/PvpTeamPanel/FragmentPage/TextHint"));
        }

        // ---- The rules the stage map rests on ----

        [Fact]
        public void Events_StarsPreconditionsAndTheFurthestChapter()
        {
            Screens.Open("BattleMenu");
            int got, total;
            // On Easy, chapter 1 holds 5 of 9 stars and chapter 2 holds 3 of 6.
            Util.EventHelper.GetStarCount(1, out got, out total, eBattleDifficulty.Easy);
            Assert.Equal(new[] { 5, 9 }, new[] { got, total });
            Util.EventHelper.GetStarCount(2, out got, out total, eBattleDifficulty.Easy);
            Assert.Equal(new[] { 3, 6 }, new[] { got, total });
            // Event 101041 can't start yet, while 101011 can.
            Assert.False(Util.EventHelper.CheckEventPreCondition(ManagerData.GameData.GetEvent(101041)));
            Assert.True(Util.EventHelper.CheckEventPreCondition(ManagerData.GameData.GetEvent(101011)));
            // The furthest chapter is 1 until 101041 and 102011 are done, then 2. The last stage
            // counts as passed only once 102021 is done as well.
            Assert.Equal(1, Flags.GetMainBattleEventMaxChapterIndex());
            Assert.False(Flags.IsPassMainBattleEventLastStage());

            Flags.EventFlags.AddRange(new[] { 101041, 102011 });
            Assert.Equal(2, Flags.GetMainBattleEventMaxChapterIndex());
            Assert.False(Flags.IsPassMainBattleEventLastStage());
            Flags.EventFlags.Add(102021);
            Assert.True(Flags.IsPassMainBattleEventLastStage());
            // Battle info 0 exists with ID 0, and an unknown id 999 yields a disabled info. An
            // unknown battle gives an empty wave list rather than none.
            Assert.Equal(0, ManagerData.GameData.GetNewBattleInfo(0, eBattleDifficulty.Easy).ID);
            Assert.False(ManagerData.GameData.GetNewBattleInfo(999, eBattleDifficulty.Easy).Enable);
            Assert.Empty(ManagerData.GameData.GetBattle(999).Waves);
        }

        [Fact]
        public void BattlePrepare_RefusesWithoutEnoughBiscuits()
        {
            Screens.Open("BattleMenu");
            // Battle 102 is ready with the starting biscuits but not with 7, and the refusal also
            // shows the biscuit message. Battle 0 is ready even with 0 biscuits.
            Assert.True(BattlePrepareHelper.IsReadyForBattle(102, eBattleDifficulty.Easy));
            Player.PlayerBiscuit = 7;
            Assert.False(BattlePrepareHelper.IsReadyForBattle(102, eBattleDifficulty.Easy));
            Assert.Equal("Not enough biscuits.", Text("UGui/MessageBox/TextMessage"));
            Player.PlayerBiscuit = 0;
            Assert.True(BattlePrepareHelper.IsReadyForBattle(0, eBattleDifficulty.Easy));
        }

        [Fact]
        public void SortHelper_SortsByFieldsThenProperties_KeepingTiesInOrder()
        {
            // Gifts 1 and 3 share quality 2. Descending puts gift 2 (quality 3) first, then 1 and
            // 3 in list order. Ascending gives 1, 3, then 2. In both, ties keep their input order.
            var gifts = new List<baseGift> { new baseGift { GiftID = 1, Quality = 2 }, new baseGift { GiftID = 2, Quality = 3 }, new baseGift { GiftID = 3, Quality = 2 } };
            var option = new SortOption { FieldNames = new[] { "Quality" } };
            Assert.Equal(new[] { 2, 1, 3 }, Util.SortHelper.Sort(gifts, option, ESortDirection.Desc).Select(g => g.GiftID));
            Assert.Equal(new[] { 1, 3, 2 }, Util.SortHelper.Sort(gifts, option, ESortDirection.Asc).Select(g => g.GiftID));
            var words = new List<string> { "ccc", "a", "bb" };
            // Length is a property of string, so this checks sorting by a property name.
            Assert.Equal(new[] { "a", "bb", "ccc" }, Util.SortHelper.Sort(words, new SortOption { FieldNames = new[] { "Length" } }, ESortDirection.Asc));
        }
    }
}
