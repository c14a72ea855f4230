// The host's system screens: the system menu and the panels it opens, the staff credits, the feature-unlocked
// hint, the screen transition, the announcements, and a share button as the victory page has it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UGui;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Screens
    {
        /// <summary>
        /// A button's call with one argument as the inspector sets it (an object, else a text for a bool or number);
        /// a copy calls its own copied target and object.
        /// </summary>
        public class ArgButton : MonoBehaviour
        {
            /// <summary>
            /// The component that receives the click; the method is looked up by name on its
            /// runtime type at every click and is never cached.
            /// </summary>
            public Component Target;
            public string Method;
            /// <summary>
            /// When this is set, it is passed as the argument and Arg is ignored.
            /// </summary>
            public UnityEngine.Object ObjectArg;
            /// <summary>
            /// Used only when ObjectArg is null. It is converted with the invariant culture to the
            /// method's first parameter type, so "0.5" reads the same under every device culture.
            /// </summary>
            public string Arg;

            public void Click()
            {
                // GetMethod matches by name alone, so Method must name a public method of Target's
                // type that takes exactly one parameter.
                var m = Target.GetType().GetMethod(Method);
                // The != uses Unity's object comparison, so a destroyed ObjectArg counts as
                // absent. For example, the password button's "true" becomes a bool true when the
                // handler's parameter is bool.
                m.Invoke(Target, new[] { ObjectArg != null ? ObjectArg : Convert.ChangeType(Arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
            }

            /// <summary>
            /// Every call adds another ArgButton and stores the call's target and argument on it,
            /// then wires its Click to go.
            /// </summary>
            public static void Wire(GameObject go, Component target, string method, UnityEngine.Object objectArg, string arg = null)
            {
                var a = go.AddComponent<ArgButton>();
                a.Target = target; a.Method = method; a.ObjectArg = objectArg; a.Arg = arg;
                Prefabs.Wire(go, "", a.Click);
            }
        }

        /// <summary>The victory page's share button, the screen's stand-in for the page.</summary>
        public class ShareButton : MonoBehaviour
        {
            /// <summary>
            /// Passes this component and a callback that only writes a console line when the share
            /// box closes.
            /// </summary>
            public void Click() { Util.FaceBookHelpe.Instance.FaceBookShare(Util.FaceBookHelpe.ShareType.Battle, this, () => Console.WriteLine("share box closed")); }
        }

        /// <summary>
        /// Each name is registered with a builder delegate, not a built object. The first five use
        /// this file's builders; the rest come straight from Prefabs.Build with their panel type.
        /// </summary>
        public static void RegisterSystemPrefabs()
        {
            Resources.RegisterPrefab(SystemPanel.Name, SystemPanelPrefab);
            Resources.RegisterPrefab(StaffListPanel.Name, StaffListPrefab);
            Resources.RegisterPrefab(SystemOpenHintPanel.Name, SystemOpenHintPrefab);
            Resources.RegisterPrefab(FullScreenPanel.Name, FullScreenPrefab);
            Resources.RegisterPrefab(AnnouncePanel.Name, AnnouncePrefab);
            Resources.RegisterPrefab("UGuiPrefabs/OptionPanel", () => Prefabs.Build<OptionPanel>("OptionPanel"));
            Resources.RegisterPrefab("UGuiPrefabs/DailyLoginRewardPanel", () => Prefabs.Build<DailyLoginRewardPanel>("DailyLoginRewardPanel"));
            Resources.RegisterPrefab("UGuiPrefabs/MixItemPanel", () => Prefabs.Build<MixItemPanel>("MixItemPanel"));
            Resources.RegisterPrefab("UGuiPrefabs/TermsOfServicePanel", () =>
            {
                var root = Prefabs.Build<TermsOfServicePanel>("TermsOfServicePanel");
                // Pages gets two named children in a fixed order: index 0 is the terms page and
                // index 1 the customer-service page.
                root.GetComponent<TermsOfServicePanel>().Pages = new List<GameObject> { Prefabs.Child(root.transform, "PageTerms"), Prefabs.Child(root.transform, "PageCustomerService") };
                return root;
            });
        }

        /// <summary>
        /// Shorthand for the builders below: wires handler to root's child named name.
        /// </summary>
        private static void Button(GameObject root, string name, UnityAction handler) { Prefabs.Wire(Prefabs.Child(root.transform, name), "", handler); }

        /// <summary>SystemPanel [Facebook|Device]: the menu, with the sign-in type saved first if given.</summary>
        private static void SystemScreen(string[] args)
        {
            // The sign-in type is saved as the enum's numeric value, so "Device" saves 0 and
            // "Facebook" saves 1. An unknown name makes Enum.Parse throw before the panel is
            // shown.
            if (args.Length > 0) PlayerPrefs.SetInt("SignInType", (int)Enum.Parse<eLoginType>(args[0]));
            CanvasControl.Instance.ShowPanel<SystemPanel>(SystemPanel.Name);
        }

        private static GameObject SystemPanelPrefab()
        {
            var root = Prefabs.Build<SystemPanel>("SystemPanel");
            var p = root.GetComponent<SystemPanel>();
            // The password texts are moved under their button and panel before wiring. The false
            // argument keeps their local layout instead of their world position.
            p.TextSetPassword.transform.SetParent(p.SetPwdBtn.transform, false);
            p.TextPlayerID.transform.SetParent(p.PanelSetPassword.transform, false);
            p.TextPlayerPwd.transform.SetParent(p.PanelSetPassword.transform, false);
            Button(p.PanelSetPassword, "ButtonClose", p.OnPwdPanelCloseButtonClieked);
            Button(p.PanelSetPassword, "ButtonScreenshot", p.OnScreenshotButtonClicked);
            // The password panel is hidden only after its own buttons are wired.
            p.PanelSetPassword.SetActive(false);
            Prefabs.Wire(p.FacebookConnectBtn.gameObject, "", p.OnFacebookConnectButtonClicked);
            // This handler takes an argument, so it goes through ArgButton; the text "true" is
            // converted to the handler's parameter type at click time.
            ArgButton.Wire(p.SetPwdBtn.gameObject, p, "OnSetPasswordButtonClicked", null, "true");
            Button(root, "ButtonOption", p.OnSettingButtonClicked);
            Button(root, "ButtonAnnounce", p.OnAnnouceButtonClicked);
            Button(root, "ButtonLoginBonus", p.OnLoginBounceButtonClicked);
            Button(root, "ButtonStaff", p.OnStaffButtonClicked);
            Button(root, "ButtonLicense", p.OnLicenseAgreeButtonClicked);
            Button(root, "ButtonCS", p.OnCSButtonClicked);
            Button(root, "ButtonClose", p.OnButtonCloseClicked);
            return root;
        }

        /// <summary>StaffListPanel: the credits as the system menu opens them.</summary>
        private static void StaffScreen(string[] args)
        {
            // Refresh runs on the panel ShowPanel returns, so it runs each time this screen opens.
            CanvasControl.Instance.ShowPanel<StaffListPanel>(StaffListPanel.Name).Refresh();
        }

        private static GameObject StaffListPrefab()
        {
            var root = Prefabs.Build<StaffListPanel>("StaffListPanel");
            var p = root.GetComponent<StaffListPanel>();
            p.StaffList.AddComponent<Canvas>();
            p.ParentPanel.AddComponent<Canvas>();
            Prefabs.Child(p.StaffList.transform, "TextStaff").AddComponent<Text>().text = "Producer: Sam / Director: Andy / Art: Choko";
            Button(p.StaffList, "ButtonHide", p.OnStaffListButtonClicked);
            // The credit list starts hidden; its ButtonHide is already wired.
            p.StaffList.SetActive(false);
            p.TotalCharactors = new List<MeshRenderer>();
            p.TotalChats = new List<Canvas>();
            // Three characters are placed at fixed heights. Dropping a name's first four letters
            // picks its chat sprite, so "CharPet" gives "Chat_Pet".
            foreach (var (name, y) in new[] { ("CharSam", -120), ("CharAndy", -200), ("CharPet", -60) })
            {
                var ch = Prefabs.Child(p.ParentPanel.transform, name);
                ch.transform.localPosition = new Vector3(0, y, 0);
                // TotalCharactors and TotalChats are filled in the same loop, so index i in one
                // matches index i in the other.
                p.TotalCharactors.Add(ch.AddComponent<MeshRenderer>());
                var chat = Prefabs.Child(ch.transform, "Chat");
                var image = chat.AddComponent<Image>();
                image.sprite = Sprite.Named("Chat_" + name.Substring(4));
                p.TotalChats.Add(chat.AddComponent<Canvas>());
                chat.SetActive(false);
                // The click passes the character's own chat Image, so the handler receives the
                // bubble that belongs to the clicked character.
                ArgButton.Wire(ch, p, "OnCharactorButtonClicked", image);
            }
            // Index 0 is the loop's first tuple, so only that character gets the skeleton
            // animation and its skin.
            var sam = p.TotalCharactors[0].gameObject.AddComponent<SkeletonAnimation>();
            sam.skeletonDataAsset = Resources.Load<SkeletonDataAsset>("Spine/Spine_Sam");
            sam.initialSkinName = "50005";
            Button(root, "ButtonChoco", p.OnChocoButtonClicked);
            Button(root, "ButtonClose", p.OnCloseButtonClicked);
            return root;
        }

        /// <summary>SystemOpenHintPanel &lt;type 1-3&gt;</summary>
        private static void SystemOpenHintScreen(string[] args)
        {
            // With no argument the hint type is 1; a non-numeric argument makes int.Parse throw.
            CanvasControl.Instance.ShowPanel<SystemOpenHintPanel>(SystemOpenHintPanel.Name).Refresh(args.Length > 0 ? int.Parse(args[0]) : 1);
        }

        private static GameObject SystemOpenHintPrefab()
        {
            // Built by hand rather than with Prefabs.Build. The Image, the enum icon and the tween
            // all sit on one icon child, and Prefabs.Fill runs only after they are assigned.
            var root = new GameObject("SystemOpenHintPanel");
            var p = root.AddComponent<SystemOpenHintPanel>();
            var icon = Prefabs.Child(root.transform, "SystemIconImage");
            p.SystemIconImage = icon.AddComponent<Image>();
            p.SystemEnumIcon = icon.AddComponent<EnumIcon>();
            p.SystemEnumIcon.MyImage = p.SystemIconImage;
            // The icon order is costume, boss, power.
            p.SystemEnumIcon.Icons = new List<Sprite> { Sprite.Named("SystemOpen_Costume"), Sprite.Named("SystemOpen_Boss"), Sprite.Named("SystemOpen_Power") };
            p.tweencontrol = icon.AddComponent<DG.Tweening.DOTweenAnimation>();
            p.tweencontrol.animationType = DG.Tweening.DOTweenAnimationType.Scale;
            p.tweencontrol.endValueV3 = Vector3.one;
            p.tweencontrol.duration = 0.3f;
            // The scale tween to Vector3.one over 0.3 seconds neither plays on start nor is killed
            // when it ends, so it stays available to play again.
            p.tweencontrol.autoPlay = p.tweencontrol.autoKill = false;
            Prefabs.Fill(p);
            Button(root, "ButtonGo", p.OnGoSystemTutorialClicked);
            Button(root, "ButtonClose", p.OnButtonCloseClicked);
            return root;
        }

        /// <summary>
        /// FullScreenPanel [Play|FadeIn|FadeOut|AndyChoko] [seconds] [colour] [half]: the transition, its callbacks
        /// printed.
        /// </summary>
        private static void FullScreenScreen(string[] args)
        {
            var p = CanvasControl.Instance.ShowPanel<FullScreenPanel>(FullScreenPanel.Name);
            // Returns the argument at index i, or the default when there are fewer arguments. For
            // example, {"FadeOut","2"} runs Play(false, 2, Black, false).
            string Arg(int i, string def) => args.Length > i ? args[i] : def;
            // Colour must be a member name of eFullScreenColor or Enum.Parse throws; the seconds
            // use the invariant culture.
            float seconds = float.Parse(Arg(1, "0.5"), CultureInfo.InvariantCulture);
            var color = Enum.Parse<FullScreenPanel.eFullScreenColor>(Arg(2, "Black"));
            // Only the exact text "half" turns half on.
            bool half = Arg(3, "") == "half";
            // The callbacks print the image alpha when they run. Only the default and AndyChoko
            // modes receive them; FadeIn and FadeOut get none.
            Action faded = () => Console.WriteLine("faded: alpha=" + p.MyImage.color.a);
            Action complete = () => Console.WriteLine("complete: alpha=" + p.MyImage.color.a + " andy x=" + p.AndyChokoTran.localPosition.x);
            switch (Arg(0, "Play"))
            {
                case "FadeIn": p.Play(true, seconds, color, half); break;
                case "FadeOut": p.Play(false, seconds, color, half); break;
                case "AndyChoko": p.PlayAndyChoko(seconds, faded, complete); break;
                // Any unrecognised mode, including "Play", takes this branch.
                default: p.Play(seconds, faded, complete, color, half); break;
            }
        }

        private static GameObject FullScreenPrefab()
        {
            var root = new GameObject("FullScreenPanel");
            var p = root.AddComponent<FullScreenPanel>();
            var image = Prefabs.Child(root.transform, "MyImage");
            p.MyImage = image.AddComponent<Image>();
            // The image starts fully transparent (alpha 0), so nothing shows until a transition
            // changes it.
            p.MyImage.color = new Color(0, 0, 0, 0);
            p.BgColor = image.AddComponent<EnumColor>();
            p.BgColor.MyGraphic = p.MyImage;
            p.BgColor.Colors = new List<Color> { Color.black, Color.white, Color.red, Color.green, Color.blue, Color.yellow };
            p.AndyChokoTran = (RectTransform)Prefabs.Child(root.transform, "AndyChoko").transform;
            p.AndyChokoTran.gameObject.AddComponent<Image>().sprite = Sprite.Named("AndyChoko");
            // The AndyChoko child starts hidden; the complete callback above prints its local x.
            p.AndyChokoTran.gameObject.SetActive(false);
            return root;
        }

        /// <summary>AnnouncePanel: every announcement's banner, as the system menu opens it.</summary>
        private static void AnnounceScreen(string[] args)
        {
            // Opening passes null to Refresh rather than a chosen announcement.
            CanvasControl.Instance.ShowPanel<AnnouncePanel>(AnnouncePanel.Name).Refresh(null);
        }

        private static GameObject AnnouncePrefab()
        {
            var root = Prefabs.Build<AnnouncePanel>("AnnouncePanel");
            var p = root.GetComponent<AnnouncePanel>();
            // The template's click targets the template and passes it as the argument, so a copy
            // of it calls its own copied board.
            ArgButton.Wire(p.BoardTemplate.gameObject, p.BoardTemplate, "onButtonClick", p.BoardTemplate);
            p.BoardTemplate.gameObject.AddComponent<IndexName>().Prefix = "Board";
            // The template gets an IndexName with the prefix "Board" and is then hidden.
            p.BoardTemplate.gameObject.SetActive(false);
            return root;
        }

        /// <summary>FaceBookShare [SignedIn]: the victory page's share button, with the Facebook sign-in saved if given.</summary>
        private static void ShareScreen(string[] args)
        {
            // "SignedIn" may appear at any argument position; it saves the Facebook value, 1.
            if (args.Contains("SignedIn")) PlayerPrefs.SetInt("SignInType", (int)eLoginType.Facebook);
            var go = new GameObject("VictoryPage");
            // A new VictoryPage object gets a ButtonShare child whose click calls the ShareButton
            // added to the page.
            Prefabs.Wire(Prefabs.Child(go.transform, "ButtonShare"), "", go.AddComponent<ShareButton>().Click);
        }
    }
}
