/*
 * Settings hub that opens other panels and handles account linking. BeforeOpen reads SignInType
 * and the stored password from PlayerPrefs to decide which buttons show and whether the label says
 * set or reset. Setting a password validates the input locally and sends it to the server only if
 * it differs from the stored one; on success it stores it and shows the ID and password panel.
 * Facebook login registers the Facebook user ID as the account, saves Facebook as the sign-in
 * type, and hides both the connect and password buttons.
 */
namespace UGui
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;
    using UnityEngine.UI;
    using Util;
    using ZalviMex;
    using System.Collections;
    

	public class SystemPanel : BaseUiPanel
	{
        public const string Name = "UGuiPrefabs/SystemPanel";

        public Button FacebookConnectBtn;
        public Button SetPwdBtn;
        public Text TextSetPassword;

        public Text TextPlayerID;
        public Text TextPlayerPwd;
        public GameObject PanelSetPassword;

		/// <summary>
		/// PlayerPrefs key holding the last password set; an empty or missing value means none has
		/// been set yet.
		/// </summary>
		public static string strSetPasswordPref = "SetPassword";

        public bool SystemConnect
        {
            get;
            protected set;
        }

        public override void BeforeOpen()
        {
            // The connect button hides only when SignInType is stored and equals Facebook; the
            // password button shows when SignInType is Device or not stored, since Device is the
            // default.
            UIHelper.SetActive(FacebookConnectBtn, !(PlayerPrefs.HasKey("SignInType") && PlayerPrefs.GetInt("SignInType", -1) == (int)eLoginType.Facebook));
            UIHelper.SetActive(SetPwdBtn, (PlayerPrefs.GetInt("SignInType", (int)eLoginType.Device) == (int)eLoginType.Device));
            UIHelper.SetText(TextSetPassword, LocalizeManager.Instance.GetMessage(string.IsNullOrEmpty(PlayerPrefs.GetString(strSetPasswordPref)) ? "SystemPanel_SetPassword" : "SystemPanel_ResetPassword"));
        }

        public void OnButtonCloseClicked()
		{
            UIAudioHelper.Play(eAudioType.Cancel);
			ClosePanel();
		}

		public void OnSettingButtonClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            // Refresh is called only when ShowPanel returned a panel.
            OptionPanel panel = CanvasControl.Instance.ShowPanel<OptionPanel>("UGuiPrefabs/OptionPanel");
            if (panel != null)
            {
                panel.Refresh();
            }
        }

		public void OnAnnouceButtonClicked()
		{
            UIAudioHelper.Play(eAudioType.Enter);
            AnnouncePanel panel = CanvasControl.Instance.ShowPanel<AnnouncePanel>("UGuiPrefabs/AnnouncePanel");
			panel.Refresh (null);
		}
		public void OnLoginBounceButtonClicked()
		{
            UIAudioHelper.Play(eAudioType.Enter);
            DailyLoginRewardPanel panel = CanvasControl.Instance.ShowPanel<DailyLoginRewardPanel>("UGuiPrefabs/DailyLoginRewardPanel");
			panel.Refresh ();
		}
		public void OnNotifyButtonClicked()
		{
		}

        public void OnStaffButtonClicked()
        {
            // Refreshing shows the staff list and reapplies its canvas order above the characters.
            StaffListPanel panel = CanvasControl.Instance.ShowPanel<StaffListPanel>(StaffListPanel.Name);
            panel.Refresh();
        }

		public void OnLicenseAgreeButtonClicked()
		{
            UIAudioHelper.Play(eAudioType.Enter);
            TermsOfServicePanel panel = CanvasControl.Instance.ShowPanel<TermsOfServicePanel>("UGuiPrefabs/TermsOfServicePanel");
            // The same terms panel opens with 0 here and with 1 from the CS button.
            panel.OnRefresh(0);
		}
		public void OnCSButtonClicked()
		{
            UIAudioHelper.Play(eAudioType.Enter);
            TermsOfServicePanel panel = CanvasControl.Instance.ShowPanel<TermsOfServicePanel>("UGuiPrefabs/TermsOfServicePanel");
			panel.OnRefresh (1);
		}

        public void OnFacebookConnectButtonClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            // Requests read permissions; AuthCallback runs with the login result.
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            Facebook.Unity.FB.LogInWithReadPermissions(perms, AuthCallback);
        }

        /// <summary>
        /// Accepts 6 to 10 ASCII letters or digits; e.g. abc123 passes, abc12 is too short and
        /// abc-123 fails the pattern. Every rejected input falls through to the error message.
        /// </summary>
        public void OnSetPasswordButtonClicked(bool inOpen)
        {
            MessageBox.ShowInputMessage(LocalizeManager.Instance.GetMessage("SystemPanel_EnterPassword")
                , LocalizeManager.Instance.GetMessage("SystemPanel_EnterPassword"), result =>
                {
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result.Length >= 6 && result.Length <= 10)
                        {
                            System.Text.RegularExpressions.Regex RegLetterNumberOnly = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$");
                            if (RegLetterNumberOnly.IsMatch(result))
                            {
                                string OldPwd = PlayerPrefs.GetString(strSetPasswordPref,string.Empty);
                                string NewPwd = result;
                                // Re-entering the stored password skips the server call and shows
                                // the success panel straight away.
                                if (NewPwd.Equals(OldPwd))
                                {
                                    ShowPwsSuccess(result);
                                }
                                else
                                {
                                    JSONObject jsonData = new JSONObject();
                                    jsonData.AddField("acc", PlayerPrefs.GetString("accountName", string.Empty));
                                    jsonData.AddField("pwd", result);
                                    // The server call sends the stored accountName; the password
                                    // is saved locally only after ServerCallbackCheck passes.
                                    ManagerConnect.Revision.SetFastPwd(jsonData, _value =>
                                    {
                                        string hintstring = LocalizeManager.Instance.GetMessage("EventObj_Error");
                                        if(!ManagerInfo.ServerCallbackCheck(hintstring,_value))
                                        {
                                            return;
                                        }
                                        ShowPwsSuccess(result);
                                    });
                                }
                                // This return keeps accepted input from reaching the error box
                                // below.
                                return;
                            }
                        }
                    }
                    MessageBox.ShowMessage(LocalizeManager.Instance.GetMessage("EventObj_Error"), LocalizeManager.Instance.GetMessage("SystemPanel_PwsError"));
                }, LocalizeManager.Instance.GetMessage("SystemPanel_EnterPassword"));
        }

        /// <summary>
        /// Persists the password to PlayerPrefs and shows it with the player ID; the button label
        /// switches to reset.
        /// </summary>
        private void ShowPwsSuccess(string inPws)
        {
            UIHelper.SetActive(PanelSetPassword, true);
            PlayerPrefs.SetString(strSetPasswordPref, inPws);
            UIHelper.SetText(TextPlayerID, string.Format(LocalizeManager.Instance.GetMessage("SystemPanel_PlayerID"), ManagerMain.GameMain.PlayerID));
            UIHelper.SetText(TextPlayerPwd, string.Format(LocalizeManager.Instance.GetMessage("SystemPanel_PlayerPwd"), inPws));
            UIHelper.SetText(TextSetPassword, LocalizeManager.Instance.GetMessage("SystemPanel_ResetPassword"));
        }

        public void OnPwdPanelCloseButtonClieked()
        {
            UIHelper.SetActive(PanelSetPassword, false);
        }

        public void OnScreenshotButtonClicked()
        {
            StartCoroutine(Capture());
        }

        /// <summary>
        /// Yields to end of frame after requesting the screenshot, then hides the password panel.
        /// </summary>
        IEnumerator Capture()
        {
            Application.CaptureScreenshot("../../../Screenshots/Screenshot.png");
            yield return new WaitForEndOfFrame();
            OnPwdPanelCloseButtonClieked();
        }

        /// <summary>
        /// The connect button stays interactable only while not logged in. A logged-in user's ID is
        /// registered with an empty password and type 1. On failure the button is re-enabled; on
        /// success the account name and sign-in type are saved and flushed with PlayerPrefs.Save.
        /// </summary>
        private void AuthCallback(Facebook.Unity.ILoginResult result)
        {
            UIHelper.SetInteractable(FacebookConnectBtn, !Facebook.Unity.FB.IsLoggedIn);
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
                string UserID = aToken.UserId;
                JSONObject json = new JSONObject();
                json.AddField("acc", UserID);
                json.AddField("pwd", string.Empty);
                json.AddField("type", "1");
                ManagerConnect.Login.DoAccountRegister(json, _value=>
                {
                    string hintstring = LocalizeManager.Instance.GetMessage("ServerTitle_2024");
                    if (!ManagerInfo.ServerCallbackCheck(hintstring, _value))
                    {
                        UIHelper.SetInteractable(FacebookConnectBtn, true);
                        return;
                }
                    PlayerPrefs.SetString("accountName", UserID);
                    PlayerPrefs.SetInt("SignInType", (int)eLoginType.Facebook);
                    PlayerPrefs.Save();
                    UIHelper.SetActive(FacebookConnectBtn, false);
                    MessageBox.ShowMessage(LocalizeManager.Instance.GetMessage("SystemPanel_FBConnectTitle"),
                                                             LocalizeManager.Instance.GetMessage("SystemPanel_FBConnectSuccess"));
                    UIHelper.SetActive(SetPwdBtn, false);
                });
            }
        }
    }
}
