/*
 * Drives the system menu, staff credits, feature hint, transition panel, announcements and
 * Facebook share through Screens.Open and Program.Run. It checks the UI, PlayerPrefs, the server
 * state and the FB stub's posts. The sign-in keys live in PlayerPrefs, which outlast a single
 * test, so the class clears them before and after every test. Several tests first feed the server
 * or the FB stub a failure, a decline or a conflicting account, then check that the screen keeps
 * its buttons and saves nothing.
 */
using System.Linq;
using Facebook.Unity;
using Host;
using Stores;
using UGui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The system screens: the system menu (Facebook link, quick password), the staff credits, the feature-unlocked
    /// hint, the screen transition, the announcements and the Facebook share.
    /// </summary>
    [Collection("Game")]
    public class SystemScreenTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test and disposes it afterwards, so calling Dispose here
        /// clears the keys before each test as well.
        /// </summary>
        public SystemScreenTests() { Dispose(); }

        public void Dispose()
        {
            foreach (var key in new[] { "SignInType", "SetPassword", "accountName", "PublishPermissions" })
                PlayerPrefs.DeleteKey(key);
        }

        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// GameObject.Find returns only active objects, so a hidden panel or button reads as false.
        /// </summary>
        private static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Opens the password box from the system menu, types into its input and confirms.
        /// </summary>
        private static void Password(string typed)
        {
            Program.Run("click UGui/SystemPanel/SetPwdBtn");
            Program.Run("type UGui/MessageBox/InputText " + typed);
            Program.Run("click UGui/MessageBox/ButtonOk");
        }

        [Fact]
        public void SystemMenu_ShowsTheSignInButtons_OpensItsPanels_AndCloses()
        {
            Screens.Open("SystemPanel");
            Assert.True(Shown("UGui/SystemPanel/FacebookConnectBtn"));
            Assert.Equal("Set password", Text("UGui/SystemPanel/SetPwdBtn/TextSetPassword"));
            // Each button must open its panel; the staff button is checked through the panel's
            // StaffList child.
            foreach (var (button, panel) in new[] { ("ButtonOption", "OptionPanel"), ("ButtonAnnounce", "AnnouncePanel"),
                ("ButtonLoginBonus", "DailyLoginRewardPanel"), ("ButtonStaff", "StaffListPanel/StaffList") })
            {
                Program.Run("click UGui/SystemPanel/" + button);
                Assert.True(Shown("UGui/" + panel));
            }
            // License and customer service share TermsOfServicePanel and show one page at a time.
            Program.Run("click UGui/SystemPanel/ButtonLicense");
            Assert.True(Shown("UGui/TermsOfServicePanel/PageTerms"));
            Program.Run("click UGui/SystemPanel/ButtonCS");
            Assert.True(Shown("UGui/TermsOfServicePanel/PageCustomerService"));
            Assert.False(Shown("UGui/TermsOfServicePanel/PageTerms"));
            Program.Run("click UGui/SystemPanel/ButtonClose");
            Assert.False(Shown("UGui/SystemPanel"));

            // Opened as a Facebook sign-in, the menu shows neither the link button nor the
            // password button.
            Screens.Open("SystemPanel", "Facebook");
            Assert.False(Shown("UGui/SystemPanel/FacebookConnectBtn"));
            Assert.False(Shown("UGui/SystemPanel/SetPwdBtn"));
        }

        [Fact]
        public void FacebookLink_RegistersTheAccount_SavesTheSignInType_HidesTheButtons()
        {
            Screens.Open("SystemPanel");
            // A successful link stores the FB test user id as the server account and in
            // accountName, sets SignInType to 1 and hides both sign-in buttons.
            Program.Run("click UGui/SystemPanel/FacebookConnectBtn");
            Assert.Equal("Your account is now linked to Facebook.", Text("UGui/MessageBox/TextMessage"));
            Assert.Equal(FB.TestUserId, Server.GameServer.State.GetStrValue("account"));
            Assert.Equal(FB.TestUserId, PlayerPrefs.GetString("accountName"));
            Assert.Equal(1, PlayerPrefs.GetInt("SignInType"));
            Assert.False(Shown("UGui/SystemPanel/FacebookConnectBtn") || Shown("UGui/SystemPanel/SetPwdBtn"));
            Assert.True(Util.FaceBookHelpe.Instance.IsFaceBookLogin());
        }

        [Fact]
        public void FacebookLink_SaveBoundToAnotherAccount_ShowsTheErrorAndKeepsTheButton()
        {
            Screens.Open("SystemPanel");
            FB.Declines = true;   // a cancelled sign-in leaves the button to try again
            Program.Run("click UGui/SystemPanel/FacebookConnectBtn");
            Assert.True(Program.Find("UGui/SystemPanel/FacebookConnectBtn").GetComponent<Button>().IsInteractable());
            FB.Declines = false;
            // The server reports the save bound to another account of type 1. The link fails with
            // its title, the button stays usable and SignInType is never written.
            Server.GameServer.State.SetField("account", "someone-else");
            Server.GameServer.State.SetField("account_type", "1");
            Program.Run("click UGui/SystemPanel/FacebookConnectBtn");
            Assert.Equal("Facebook link failed", Text("UGui/MessageBox/TextTitle"));
            Assert.True(Program.Find("UGui/SystemPanel/FacebookConnectBtn").GetComponent<Button>().IsInteractable());
            Assert.False(PlayerPrefs.HasKey("SignInType"));
        }

        [Fact]
        public void QuickPassword_SentToTheServer_ShowsThePlayerIdAndPassword()
        {
            Screens.Open("SystemPanel");
            // The password is sent to the server and shown with the player id; afterwards the
            // button offers a reset.
            Password("abc123XY");
            Assert.Equal("abc123XY", Server.GameServer.State.GetStrValue("fast_pwd"));
            Assert.Equal("Player ID: 10001", Text("UGui/SystemPanel/PanelSetPassword/TextPlayerID"));
            Assert.Equal("Password: abc123XY", Text("UGui/SystemPanel/PanelSetPassword/TextPlayerPwd"));
            Assert.Equal("Reset password", Text("UGui/SystemPanel/SetPwdBtn/TextSetPassword"));
            Program.Run("click UGui/SystemPanel/PanelSetPassword/ButtonClose");
            Assert.False(Shown("UGui/SystemPanel/PanelSetPassword"));
        }

        [Fact]
        public void QuickPassword_WrongLengthOrSymbols_ShowTheErrorBox_SamePasswordSkipsTheServer()
        {
            Screens.Open("SystemPanel");
            // Each input breaks the rule of 6 to 10 letters and digits: empty, 5 characters, 11
            // characters, and one with a hyphen.
            foreach (var typed in new[] { "", "abc12", "abcdefghijk", "abc-123" })
            {
                Password(typed);
                Assert.Equal("The password must be 6 to 10 letters and digits.", Text("UGui/MessageBox/TextMessage"));
                Program.Run("click UGui/MessageBox/ButtonOk");
                Assert.False(Shown("UGui/SystemPanel/PanelSetPassword"));
            }
            // When the typed password equals the saved SetPassword, the result panel opens without
            // a request, so the server's fast_pwd is never set.
            PlayerPrefs.SetString("SetPassword", "abcdef");
            Password("abcdef");
            Assert.True(Shown("UGui/SystemPanel/PanelSetPassword"));
            Assert.Equal("", Server.GameServer.State.GetStrValue("fast_pwd"));
        }

        [Fact]
        public void QuickPassword_RefusedByTheServer_ShowsItsErrorOnly()
        {
            Screens.Open("SystemPanel");
            // A different account name makes the server refuse. Only its message shows: no result
            // panel, and SetPassword is not saved.
            PlayerPrefs.SetString("accountName", "not-this-save");
            Password("abcdef1");
            Assert.Equal("This account isn't the save's account.", Text("UGui/MessageBox/TextMessage"));
            Assert.False(Shown("UGui/SystemPanel/PanelSetPassword"));
            Assert.Equal("", PlayerPrefs.GetString("SetPassword"));
        }

        [Fact]
        public void StaffCredits_ChatForItsTime_ThankYouOnceAllAreTapped_PetNotCounted()
        {
            Screens.Open("StaffListPanel");
            var sam = Program.Find("UGui/StaffListPanel/ParentPanel/CharSam").GetComponent<SkeletonAnimation>();
            // Tapping Sam changes its skin and shows a chat bubble that lasts 2 seconds: it is
            // still up at 1.9 and gone at 2.1.
            Program.Run("click UGui/StaffListPanel/ParentPanel/CharSam");
            Assert.Equal("50004", sam.skeleton.Skin.Name);
            Program.Run("tick 1.9");
            Assert.True(Shown("UGui/StaffListPanel/ParentPanel/CharSam/Chat"));
            Program.Run("tick 0.2");
            Assert.False(Shown("UGui/StaffListPanel/ParentPanel/CharSam/Chat"));
            // The pet doesn't count toward the set, so tapping it brings no box. Tapping Andy
            // completes the set and brings the thank-you box, and the pet shows no chat.
            Program.Run("click UGui/StaffListPanel/ParentPanel/CharPet");
            Assert.False(Shown("UGui/MessageBox"));
            Program.Run("click UGui/StaffListPanel/ParentPanel/CharAndy");
            Assert.False(Shown("UGui/StaffListPanel/ParentPanel/CharPet/Chat"));
            Assert.Equal("Thank you for playing!", Text("UGui/MessageBox/TextMessage"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            // The thank-you box comes only once: tapping Sam again brings no box.
            Program.Run("click UGui/StaffListPanel/ParentPanel/CharSam");
            Assert.False(Shown("UGui/MessageBox"));
            Program.Run("click UGui/StaffListPanel/StaffList/ButtonHide");
            Assert.False(Shown("UGui/StaffListPanel/StaffList"));
            Program.Run("click UGui/StaffListPanel/ButtonClose");
            Assert.False(Shown("UGui/StaffListPanel"));
        }

        [Fact]
        public void FeatureHint_ShowsTheTypesIconAndText_TutorialGoesToTheMainGame()
        {
            // Type 2 selects the boss icon and text.
            Screens.Open("SystemOpenHintPanel", "2");
            Assert.Equal("SystemOpen_Boss", Program.Find("UGui/SystemOpenHintPanel/SystemIconImage").GetComponent<Image>().sprite.name);
            Assert.Equal("Boss stages are now open!", Text("UGui/SystemOpenHintPanel/SystemOpenInfoText"));
            string scene = null;
            // The scene load from Go is caught through sceneLoaded, subscribed only around the
            // click.
            System.Action<Scene, LoadSceneMode> loaded = (s, m) => scene = s.name;
            SceneManager.sceneLoaded += loaded;
            Program.Run("click UGui/SystemOpenHintPanel/ButtonGo");
            SceneManager.sceneLoaded -= loaded;
            Assert.Equal("MainGame", scene);
            Program.Run("click UGui/SystemOpenHintPanel/ButtonClose");
            Assert.False(Shown("UGui/SystemOpenHintPanel"));
        }

        [Fact]
        public void Transition_FadesToTheColour_CallsBack_FadesBack_AndHides()
        {
            Screens.Open("FullScreenPanel", "FadeIn", "0");
            var p = CanvasControl.Instance.FindPanel<FullScreenPanel>();
            Color faded = default;
            bool done = false;
            // Fades to white in 0.5 s. The first callback runs at full colour, the second after
            // fading back. A panel shown during the fade must not cover it, so the transition
            // stays the last sibling, drawn on top.
            p.Play(0.5f, () => faded = p.MyImage.color, () => done = true, FullScreenPanel.eFullScreenColor.White);
            CanvasControl.Instance.ShowPanel<OptionPanel>("UGuiPrefabs/OptionPanel");
            Assert.Equal(p.transform, p.transform.parent.GetChild(p.transform.parent.childCount - 1));
            Program.Run("tick 0.5");
            Assert.Equal(Color.white, faded);
            Assert.False(done);
            // A back press halfway doesn't stop the transition. After the second 0.5 s the end
            // callback has run, alpha is 0 and the panel is closed.
            p.OnBackButtonClicked();
            Program.Run("tick 0.5");
            Assert.True(done);
            Assert.Equal(0f, p.MyImage.color.a, 3);
            Assert.False(CanvasControl.Instance.IsPanelShow<FullScreenPanel>());
        }

        [Fact]
        public void Transition_SingleFade_HalfAlpha_StaysShown()
        {
            // A 0.5 s red fade with the half option ends at alpha 0.3 and leaves the panel shown.
            // Play(true, 0.5) then starts from alpha 1 and fades to 0 within 0.6 s.
            Screens.Open("FullScreenPanel", "FadeOut", "0.5", "Red", "half");
            var p = CanvasControl.Instance.FindPanel<FullScreenPanel>();
            Program.Run("tick 0.6");
            Assert.Equal(new Color(1, 0, 0, 0.3f), p.MyImage.color);
            Assert.True(CanvasControl.Instance.IsPanelShow<FullScreenPanel>());
            p.Play(true, 0.5f);
            Assert.Equal(1f, p.MyImage.color.a);
            Program.Run("tick 0.6");
            Assert.Equal(0f, p.MyImage.color.a);
        }

        [Fact]
        public void Transition_AndyChoko_RunsAcrossWhileTheBackgroundSlides()
        {
            Screens.Open("FullScreenPanel", "FadeIn", "0");
            var p = CanvasControl.Instance.FindPanel<FullScreenPanel>();
            bool done = false;
            // After 0.5 s the runner is active, and at 1.5 s the background is at x 0. By 2.5 s
            // the runner has reached x 900 and the background x 1140; the end callback has run and
            // both the runner and the panel are hidden.
            p.PlayAndyChoko(0.5f, null, () => done = true);
            Program.Run("tick 0.5");
            Assert.True(p.AndyChokoTran.gameObject.activeSelf);
            Program.Run("tick 1");
            Assert.Equal(0f, p.MyImage.transform.localPosition.x, 2);
            Program.Run("tick 1");
            Assert.Equal(new[] { 900f, 1140f }, new[] { Mathf.Round(p.AndyChokoTran.localPosition.x), p.MyImage.transform.localPosition.x });
            Assert.True(done);
            Assert.False(p.AndyChokoTran.gameObject.activeSelf || CanvasControl.Instance.IsPanelShow<FullScreenPanel>());
        }

        [Fact]
        public void Banners_ShowTheirSprites_AClickOpensTheNamedPanel()
        {
            Screens.Open("AnnouncePanel");
            // The active boards are the four banners, in the order asserted.
            var boards = Object.FindObjectsOfType<AnnounceBoardInfo>().Where(b => b.gameObject.activeSelf).ToList();
            Assert.Equal(new[] { "Banner_MixFair", "Banner_Update", "Banner_Gacha", "Banner_Welcome" }, boards.Select(b => b.BoardImage.sprite.name));
            // The welcome banner opens no mix panel and the gacha banner opens GachaPanel. The
            // first board, clicked through its path, opens MixItemPanel.
            boards[3].GetComponent<Button>().onClick.Invoke();
            Assert.Null(CanvasControl.Instance.FindPanel<MixItemPanel>());
            boards[2].GetComponent<Button>().onClick.Invoke();
            Assert.True(CanvasControl.Instance.IsPanelShow<GachaPanel>());
            Program.Run("click UGui/AnnouncePanel/BoardList/Board0");
            Assert.True(CanvasControl.Instance.IsPanelShow<MixItemPanel>());
            // After the update banner's click it is the only active board.
            boards[1].GetComponent<Button>().onClick.Invoke();
            Assert.Equal("Banner_Update", Object.FindObjectsOfType<AnnounceBoardInfo>().Single(b => b.gameObject.activeSelf).BoardImage.sprite.name);
            // A panel name that matches nothing must pass without an exception.
            AnnounceTableData.OnOpenPanel(new AnnounceTableData { PanelName = "NoSuchPanel" });
        }

        [Fact]
        public void FacebookShare_SignedIn_PostsTheScreenshot_NotSignedIn_DoesNothing()
        {
            Screens.Open("FaceBookShare");
            // Not signed in, the share button does nothing, not even a box.
            Program.Run("click VictoryPage/ButtonShare");
            Assert.False(Shown("UGui/MessageBox"));

            Screens.Open("FaceBookShare", "SignedIn");
            // Signed in, confirming posts the screenshot with its message a tick later and stores
            // PublishPermissions as 1.
            Program.Run("click VictoryPage/ButtonShare");
            Assert.Equal("Share this victory on Facebook?", Text("UGui/MessageBox/TextMessage"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            Program.Run("tick 0.1");
            Assert.Equal(new[] { "POST me/photos image=Screenshot.png message=Three stars!" }, FB.Posts);
            Assert.Equal(1, PlayerPrefs.GetInt("PublishPermissions"));

            // Confirmed while another share box is open, the share waits frames until that box closes.
            Program.Run("click VictoryPage/ButtonShare");
            Program.Run("click VictoryPage/ButtonShare");
            Program.Run("click UGui/MessageBox/ButtonOk");
            Program.Run("tick 0.1");
            // Confirming one box posts nothing while the other is still open. Confirming the
            // second releases both waiting shares, so the total reaches 3.
            Assert.Single(FB.Posts);
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.Equal(3, FB.Posts.Count);
        }

        [Fact]
        public void Letterbox_Is16To9InsideThePaddings()
        {
            // At 2400x1080 with 200 px padding on each side, 2000x1080 remains. A 16:9 view there
            // is 1920 wide, centred at 200 + 40 = 240 px.
            Screens.Open("CameraAspectRatioController", "2400", "1080", "0", "200", "0", "200");
            Rect r = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
            Assert.Equal(new[] { 240f, 0f, 1920f, 1080f }, new[] { r.x * 2400, r.y * 1080, r.width * 2400, r.height * 1080 }.Select(Mathf.Round));
            // At 2048x1536 with 100 px of vertical padding at each edge, 2048x1336 remains. A 16:9
            // view is 1152 high, placed at 100 + 92 = 192 px.
            Screens.Open("CameraAspectRatioController", "2048", "1536", "100", "0", "100", "0");
            r = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
            Assert.Equal(new[] { 0f, 192f, 2048f, 1152f }, new[] { r.x * 2048, r.y * 1536, r.width * 2048, r.height * 1536 }.Select(Mathf.Round));
            // Sets the screen back to 1920x1080 so later tests don't start at this size.
            Screen.SetResolution(1920, 1080, true);
        }
    }
}
