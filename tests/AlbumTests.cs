/*
 * Drives the album panel through the host's Program commands and asserts on the texts, sprites and
 * active state found at fixed hierarchy paths. The constructor opens the album, and xUnit builds a
 * new instance for every test, so each test starts on the album's default page. Helpers turn a
 * container's active children into one string, either their child texts joined by "|" or a run of
 * 1/0 marks, so one assertion checks a whole list in on-screen order. Reopen closes the panel and
 * shows it again, so changes written into Flags or Player are read again. The "Game" collection
 * keeps these tests from running in parallel with others that share the same game state.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using ManagerSave;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalviMex;

namespace Tests
{
    /// <summary>
    /// The album: its pages, the teams, pets and enemies with the character detail, and the story replay.
    /// </summary>
    [Collection("Game")]
    public class AlbumTests
    {
        /// <summary>
        /// Prefix for every character-page path; it ends with "/" so a child name can be appended
        /// directly.
        /// </summary>
        private const string Chars = "UGui/AlbumPanel/CharacterPage/";
        /// <summary>
        /// Container of the first chapter's story units; each active child is one replayable
        /// battle.
        /// </summary>
        private const string Story = "UGui/AlbumPanel/StoryPage/Container/Chapter0/Container";

        public AlbumTests()
        {
            Screens.Open("AlbumPanel");
        }

        /// <summary>
        /// Program.Find resolves the path and the first Text component is read, so a path without a
        /// Text fails the test rather than returning empty.
        /// </summary>
        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// GameObject.Find only returns active objects, so this is false both for an object that is
        /// hidden and for one that does not exist.
        /// </summary>
        private static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>Closes the album and opens it again as the base does, without a new login.</summary>
        private static void Reopen()
        {
            Program.Run("click UGui/AlbumPanel/MainBoardUi/ButtonClose");
            // Shows the panel with the same default-page call the base uses, so the pages rebuild
            // from current data instead of reusing the open instance.
            CanvasControl.Instance.ShowPanel<AlbumPanel>(AlbumPanel.Name).SetDefaultPage(3);
        }

        private static List<GameObject> Items(string container)
        {
            // Only children with activeSelf set are kept, so pooled but inactive items are
            // skipped; the order is sibling order, which is the order the assertions compare.
            return Program.Find(container).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToList();
        }

        private static string Texts(string container, string child)
        {
            // Example: three active items whose TitleText children read A, B and C give "A|B|C";
            // an item missing the named child makes Transform.Find return null and the test
            // throws.
            return string.Join("|", Items(container).Select(g => g.transform.Find(child).GetComponent<Text>().text));
        }

        private static string Marks(string container, string child)
        {
            // Example: three items where only the first item's child is active give "100"; only
            // the child's own active flag counts, not its parents'.
            return string.Join("", Items(container).Select(g => g.transform.Find(child).gameObject.activeSelf ? "1" : "0"));
        }

        [Fact]
        public void Album_OpensOnTheCharacterPage_LocksWikiAndItem_AndCloses()
        {
            Assert.True(Shown(Chars + "ComboPage"));
            Assert.False(Shown("UGui/AlbumPanel/StoryPage"));
            var pages = Program.Find("UGui/AlbumPanel/MainBoardUi").GetComponent<ZalviMexBoardUi>().PageButtons;
            // Page buttons are compared in their declared order; only the second and fourth accept
            // clicks.
            Assert.Equal(new[] { false, true, false, true }, pages.Select(p => p.ButtonPage.IsInteractable()));
            Program.Run("click UGui/AlbumPanel/MainBoardUi/ButtonClose");
            Assert.False(Shown("UGui/AlbumPanel"));
            // FindPanel returning null shows that closing removes the panel rather than only
            // deactivating it.
            Assert.Null(CanvasControl.Instance.FindPanel<AlbumPanel>());
        }

        [Fact]
        public void CharacterTabs_ShowComboPetOrEnemy()
        {
            // Each tab is clicked in turn, ending on the combo tab, so every switch starts from a
            // different page.
            foreach (var (tab, page) in new[] { ("PetEnum", "PetPage"), ("EnemyEnum", "EnemyPage"), ("ComboEnum", "ComboPage") })
            {
                Program.Run("click " + Chars + tab);
                // The three page names are filtered down to those shown; equality with a
                // one-element array proves exactly one page is active.
                Assert.Equal(new[] { page }, new[] { "ComboPage", "PetPage", "EnemyPage" }.Where(p => Shown(Chars + p)));
                // The selected tab's image uses its own name with a "_1" suffix.
                Assert.Equal(tab + "_1", Program.Find(Chars + tab + "/MyImage").GetComponent<Image>().sprite.name);
            }
        }

        [Fact]
        public void Teams_ShowOwnedOverTotal_MarkTheClaimable_AndOpenTheirDetail()
        {
            const string list = Chars + "ComboPage/ComboList/Container", detail = Chars + "ComboPage/ComboDetail/";
            Assert.Equal("Pantry Patrol|Cat Nap Club|Lone Runner", Texts(list, "TitleText"));
            Assert.Equal("2/2|1/2|1/1", Texts(list, "ProgressText"));
            // Only the first team, with all members owned, carries the claim mark; only the third
            // shows as finished, and the header counts just that one out of three.
            Assert.Equal("100", Marks(list, "ExclamationImage"));
            Assert.Equal("001", Marks(list, "FinishObject"));
            Assert.Equal("Collected 1/3", Text(Chars + "ComboPage/ComboList/ProgressText"));
            Assert.Equal("Pantry Patrol", Text(detail + "TitleText"));
            Assert.Equal("Mochi|Rex", Texts(detail + "Container", "NameText"));
            Assert.Equal("x20|x3", Texts(detail + "PrizeContainer", "TextCount"));
            // The claim button shows because the default detail is the claimable first team.
            Assert.True(Shown(detail + "ButtonObject"));

            // The button's listener is invoked directly, so no click path is needed for the pooled
            // item.
            Items(list)[1].GetComponent<Button>().onClick.Invoke();
            Assert.Equal("Cat Nap Club", Text(detail + "TitleText"));
            Assert.Equal("Mochi|Tama", Texts(detail + "Container", "NameText"));
            Assert.Equal("x500", Texts(detail + "PrizeContainer", "TextCount"));
            Assert.False(Shown(detail + "ButtonObject"));
            // Selecting the second team moves the focus frame to it and hides the claim button,
            // since that team is only 1/2 owned.
            Assert.Equal("010", Marks(list, "RectFocus"));

            // A member obtained while the album is open counts when the team page shows again.
            var tama = new unitCharacter();
            // The new character is only appended to Player.Characters; the open page is not
            // notified.
            tama.SetData(3);
            Player.Characters.Add(tama);
            // Leaving the team tab and returning rebuilds the list, which picks up the added
            // member without reopening the album.
            Program.Run("click " + Chars + "PetEnum");
            Program.Run("click " + Chars + "ComboEnum");
            Assert.Equal("2/2|2/2|1/1", Texts(list, "ProgressText"));
        }

        [Fact]
        public void Teams_TheClaimableComeFirst_AndAllClaimedSaysComplete()
        {
            const string list = Chars + "ComboPage/ComboList/Container";
            // Clearing every album flag makes no team count as claimed.
            Flags.AlbumFlags.Clear();
            Reopen();
            // Claimable teams sort first, so the fully owned single-member team moves ahead of the
            // team that is still one member short.
            Assert.Equal("Pantry Patrol|Lone Runner|Cat Nap Club", Texts(list, "TitleText"));
            Assert.Equal("110", Marks(list, "ExclamationImage"));
            Assert.Equal("Collected 0/3", Text(Chars + "ComboPage/ComboList/ProgressText"));
            Assert.False(AlbumHelper.IsCompleteAndMayGetPrize(ManagerData.GameData.GetAlbumList()[0]));

            // Marks combo ids 1 to 3 as claimed; the added member then completes the last team, so
            // every team is finished.
            Flags.AlbumFlags.AddRange(new[] { 1, 2, 3 }.Select(id => new AlbumFlag { Kind = eAlbumType.Combo, DataID = id }));
            var tama = new unitCharacter();
            tama.SetData(3);
            Player.Characters.Add(tama);
            Reopen();
            Assert.Equal("000", Marks(list, "ExclamationImage"));
            Assert.Equal("111", Marks(list, "FinishObject"));
            Assert.False(Shown(Chars + "ComboPage/ComboDetail/ButtonObject"));
            // Once every team is claimed, the header switches from the "Collected n/m" form to
            // "All n collected!".
            Assert.Equal("All 3 collected!", Text(Chars + "ComboPage/ComboList/ProgressText"));
        }

        [Fact]
        public void PetAlbum_ShowsOwnedAndNewPets_TheProgress_AndADetail()
        {
            Program.Run("click " + Chars + "PetEnum");
            const string icons = Chars + "PetPage/Container", detail = Chars + "PetPage/CharDetail/";
            Assert.Equal("Tama|Mochi|Rex", Texts(icons, "NameText"));
            Assert.Equal("011", Marks(icons, "MaskObject"));
            Assert.Equal("001", Marks(icons, "NewObject"));
            Assert.Equal("010", Marks(icons, "FocusObject"));
            Assert.Equal("Collected 2/3", Text(Chars + "PetPage/ProgressText"));
            // The default detail is the focused pet, the second icon.
            Assert.Equal("Scottish Fold - Mochi", Text(detail + "TitleText"));
            Assert.Equal("Idle", Program.Find(detail + "SkeleAnim").GetComponent<SkeletonAnimation>().AnimationName);

            Program.Run("click " + icons + "/Pet0/IconButton");
            Assert.Equal("Calico - Tama", Text(detail + "TitleText"));
            // An unowned pet's picture is tinted black at quarter alpha, its animation is hidden
            // and the interactive button is disabled.
            Assert.Equal(new Color(0, 0, 0, 0.25f), Program.Find(detail + "PictureImage").GetComponent<Image>().color);
            Assert.False(Shown(detail + "SkeleAnim"));
            Assert.False(Program.Find(detail + "InteractiveButton").GetComponent<Button>().IsInteractable());
        }

        [Fact]
        public void EnemyAlbum_UnlocksByEventFlag_CountsTheUnlocked_AndShowsADetail()
        {
            Program.Run("click " + Chars + "EnemyEnum");
            const string icons = Chars + "EnemyPage/Container", detail = Chars + "EnemyPage/CharDetail/";
            Assert.Equal("01", Marks(icons, "MaskObject"));
            // Only one of the two enemies is unlocked at the start.
            Assert.Equal("Collected 1/2", Text(Chars + "EnemyPage/ProgressText"));
            Assert.Equal("Green Slime", Text(detail + "TitleText"));
            Assert.Equal(new Color(1, 1, 1, 0.25f), Program.Find(detail + "PictureImage").GetComponent<Image>().color);

            Flags.EventFlags.Add(3);
            // Refresh reads the event flags again; adding flag 3 unlocks the second enemy and
            // moves the detail to it.
            Program.Find(Chars + "EnemyPage").GetComponent<AlbumCharEnemyPage>().Refresh();
            Assert.Equal("All 2 collected!", Text(Chars + "EnemyPage/ProgressText"));
            Assert.Equal("Night Crow", Text(detail + "TitleText"));

            Flags.EventFlags.Clear();
            Program.Find(Chars + "EnemyPage").GetComponent<AlbumCharEnemyPage>().Refresh();
            Assert.Equal("Collected 0/2", Text(Chars + "EnemyPage/ProgressText"));
            // With no event flags nothing is unlocked and the detail title is left empty.
            Assert.Equal("", Text(detail + "TitleText"));
        }

        [Fact]
        public void CharacterDetail_ClickPlaysTheNextActionOnce_ThenIdle()
        {
            // loopIdx is static and outlives a test, so it is reset to start the action sequence
            // from a known point.
            AlbumCharDetail.loopIdx = 0;
            Program.Run("click " + Chars + "PetEnum");
            var pet = Program.Find(Chars + "PetPage/CharDetail/SkeleAnim").GetComponent<SkeletonAnimation>();
            // The pet's model is scaled by 100 and turned 180 degrees on y, while the enemy's
            // below stays at 0.
            Assert.Equal(new[] { 100f, 180f }, new[] { pet.transform.localScale.x, pet.transform.localEulerAngles.y });
            Program.Run("click " + Chars + "PetPage/CharDetail/InteractiveButton");
            Assert.Equal("Atk2", pet.AnimationName);
            Program.Run("tick 0.5");
            Program.Run("click " + Chars + "PetPage/CharDetail/InteractiveButton");
            // A click while the action is still playing does not start the next one, so the
            // animation stays Atk2.
            Assert.Equal("Atk2", pet.AnimationName);
            Program.Run("tick 0.5");
            // Half a second plus half a second completes the action, after which it falls back to
            // Idle.
            Assert.Equal("Idle", pet.AnimationName);

            // The enemy's next action after Atk2 is Atk again.
            Program.Run("click " + Chars + "EnemyEnum");
            var enemy = Program.Find(Chars + "EnemyPage/CharDetail/SkeleAnim").GetComponent<SkeletonAnimation>();
            Assert.Equal(0f, enemy.transform.localEulerAngles.y);
            // The enemy detail reads the same static index the pet advanced.
            Program.Run("click " + Chars + "EnemyPage/CharDetail/InteractiveButton");
            Assert.Equal("Atk", enemy.AnimationName);
        }

        [Fact]
        public void StoryList_NamesTheUnlockedBattles_AndHidesTheOthers()
        {
            Program.Run("click UGui/AlbumPanel/MainBoardUi/Story/ButtonPage");
            // Locked battles show a placeholder title and their replay button is disabled.
            Assert.Equal("Forest Road|Old Bridge|？？？", Texts(Story, "StoryTitle"));
            Assert.Equal(new[] { true, true, false }, Items(Story).Select(g => g.GetComponent<AlbumStoryUnit>().ReplayButton.IsInteractable()));
            Assert.Equal("100", Marks(Story, "ImageNext"));
        }

        [Fact]
        public void StoryReplay_PlaysBothConversations_ThenTheAlbumComesBack()
        {
            Program.Run("click UGui/AlbumPanel/MainBoardUi/Story/ButtonPage");
            Program.Run("click " + Story + "/Story0/ReplayButton");
            // Starting a replay hides the album while the talk runs.
            Assert.False(Shown("UGui/AlbumPanel"));
            var lines = new List<string>();
            // Each pass reads the current line, clicks to advance and ticks so the next line can
            // appear; three passes cover the opening talk and the ending.
            for (int i = 0; i < 3; i++)
            {
                lines.Add(Text("UGui/TalkPanel/TextTalk"));
                Program.Run("click UGui/TalkPanel/TextTalk");
                Program.Run("tick 0.25");
            }
            Assert.Equal(new[] { "Mochi: Something rustles in the bushes.", "Rex: I'll go first!", "Mochi: The road is quiet again." }, lines);
            Assert.False(Shown("UGui/TalkPanel"));
            // When the talk ends the album returns with the replayed story focused.
            Assert.True(Shown(Story + "/Story0/FocusObject"));

            // No opening talk: the ending plays at once.
            Items(Story)[1].GetComponent<AlbumStoryUnit>().OnReplayClick();
            Assert.Equal("Rex: The bridge held. Home we go.", Text("UGui/TalkPanel/TextTalk"));
            Assert.False(Shown("UGui/AlbumPanel"));
            Program.Run("click UGui/TalkPanel/TextTalk");
            // One click ends the single-line ending and the album comes back on the story page.
            Assert.True(Shown("UGui/AlbumPanel/StoryPage"));
        }

        [Fact]
        public void Album_ReopenedAfterClosing_StillListsEveryPet()
        {
            Program.Run("click " + Chars + "PetEnum");
            // Reopening after leaving the pet tab must rebuild the full pet list, not an empty
            // one.
            Reopen();
            Program.Run("click " + Chars + "PetEnum");
            Assert.Equal("Tama|Mochi|Rex", Texts(Chars + "PetPage/Container", "NameText"));
        }
    }
}
