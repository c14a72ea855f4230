/*
 * Shares a screen capture to Facebook after the player confirms a localized dialog. FaceBookShare
 * checks sign-in, picks the dialog text and post caption for the share type, and on confirm either
 * starts ShareScreenshot on the given MonoBehaviour or first asks for publish permission through
 * GetPublishPermissions, which then starts the same coroutine. ShareScreenshot waits for the
 * dialog held in CurMessageBox to close, encodes the frame as PNG and posts it with the caption to
 * the Graph API photos endpoint. The PlayerPrefs keys "SignInType" and "PublishPermissions" keep
 * sign-in and permission state between sessions.
 */
namespace Util
{
    using Facebook;
    using Facebook.Unity;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using UGui;

    public class FaceBookHelpe
    {
        /// <summary>
        /// Created on the first read of Instance and returned unchanged afterwards.
        /// </summary>
        private static FaceBookHelpe instance = null;
        public static FaceBookHelpe Instance
        {
            get
            {
                if (FaceBookHelpe.instance == null)
                {
                    FaceBookHelpe.instance = new FaceBookHelpe();
                }
                return FaceBookHelpe.instance;
            }
        }

        public InputField userInput;
        /// <summary>
        /// Last dialog opened by FaceBookShare; ShareScreenshot polls it, so a newer share replaces
        /// the dialog that a pending upload waits on.
        /// </summary>
        private MessageBox CurMessageBox;
        private SystemPanel SystemPanel;

        public bool IsFaceBookLogin()
        {
            if (SystemPanel == null)
            {
                // The lookup result is cached; if no panel is found it stays null and the search
                // repeats on the next call.
                SystemPanel = CanvasControl.Instance.FindPanel<SystemPanel>();
            }
            if (SystemPanel != null && SystemPanel.SystemConnect)
            {
                return true;
            }
            // Falls back to the stored sign-in type when no connected SystemPanel is found. Only
            // the Facebook sign-in type counts as signed in.
            return PlayerPrefs.HasKey("SignInType") && PlayerPrefs.GetInt("SignInType", -1) == (int)eLoginType.Facebook;
        }

        public void FaceBookShare(ShareType inType, MonoBehaviour comp, System.Action inCloseCallback = null)
        {
            // Returns without opening a dialog or attaching inCloseCallback when not signed in.
            if (IsFaceBookLogin() == false)
            {
                return;
            }

            string MessageText = string.Empty; 
            string shareMessageText = string.Empty;
            // If inType matches no case, both texts stay empty and the dialog still opens.
            switch (inType)
            {
                case ShareType.Gacha:
                    MessageText = LocalizeManager.Instance.GetMessage("FaceBook_ShareGachaMessage");
                    shareMessageText = LocalizeManager.Instance.GetMessage("FaceBook_ShareGacha");
                    break;
                case ShareType.Battle:
                    MessageText = LocalizeManager.Instance.GetMessage("FaceBook_ShareBattleMessage");
                    shareMessageText = LocalizeManager.Instance.GetMessage("FaceBook_ShareBattle");
                    break;
                case ShareType.PetRoom:
                    MessageText = LocalizeManager.Instance.GetMessage("FaceBook_SharePetRoomMessage");
                    shareMessageText = LocalizeManager.Instance.GetMessage("FaceBook_SharePetRoom");
                    break;
            }

            CurMessageBox = MessageBox.ShowConfirmMessage(
                LocalizeManager.Instance.GetMessage("FaceBook_ShareTitle")
                , MessageText
                , LocalizeManager.Instance.GetMessage("Button_FaceBookShare")
                , LocalizeManager.Instance.GetMessage("Button_Leave")
                , (bool result) =>
                {
                    if (result)
                    {
                        // 権限があるかどうかで処理を分岐
                        if (IsFaceBookLogin() && PlayerPrefs.GetInt("PublishPermissions", -1) == 1)
                        {
                            // The coroutine runs on comp, so disabling or destroying comp before
                            // the upload stops it.
                            comp.StartCoroutine(ShareScreenshot(shareMessageText));
                        }
                        else
                        {
                            GetPublishPermissions(shareMessageText, comp);
                        }
                    }
                });

            if (inCloseCallback != null)
            {
                // Attached after the dialog exists, since it is set on the returned CurMessageBox.
                CurMessageBox.SetOnCloseCallback(inCloseCallback);
            }
        }

        /// <summary>
        /// シェアに必要なPublishPermissions権限を取得する
        /// 権限取得後に、シェアも処理をおこなう
        /// </summary>
        private void GetPublishPermissions(string inMsg,MonoBehaviour comp)
        {
            // シェアするのに必要かつ非審査済みのPublishPermissions権限を取得。
            List<string> permissions = new List<string>()
                {
                    "publish_actions"
                };
            FB.LogInWithPublishPermissions(permissions, result =>
            {
                if (FB.IsLoggedIn)
                {
                    // Reset to 0 first, so a login that lacks the permission is recorded as denied
                    // and the next confirmed share asks again.
                    PlayerPrefs.SetInt("PublishPermissions", 0);

                    foreach (string str in AccessToken.CurrentAccessToken.Permissions)
                    {
                        if (str == "publish_actions")
                        {
                            // 権限を取得していたら記録する
                            PlayerPrefs.SetInt("PublishPermissions", 1);
                            comp.StartCoroutine(ShareScreenshot(inMsg));
                            break;
                        }
                    }

                    // Saved whether or not the permission was found; when FB.IsLoggedIn is false
                    // nothing is stored and no share starts.
                    PlayerPrefs.Save();
                }
            });
        }

        private IEnumerator ShareScreenshot(string inMsg)
        {
            // Waiting for Message Close
            while (CurMessageBox.GetActive())
            {
                // Yields one frame per check until the dialog is inactive, which keeps the dialog
                // out of the capture.
                yield return true;
            }

            // ReadPixels needs the finished frame, so capture waits until rendering for this frame
            // is done.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;
            // RGB24 drops alpha and false disables mipmaps; a 1920x1080 screen gives a 1920x1080
            // texture read from the bottom-left origin.
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();

            byte[] screenshot = tex.EncodeToPNG();
            // The PNG bytes are already copied out, so the texture's native memory can be freed
            // here.
            Object.Destroy(tex);

            var wwwForm = new WWWForm();
            // The "image" file and "message" field form the multipart body sent to the photos
            // endpoint.
            wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");
            wwwForm.AddField("message", inMsg);

            // ShareScreenshotCallback only logs the raw response.
            FB.API("me/photos", HttpMethod.POST, ShareScreenshotCallback, wwwForm);
        }

        private void FeedShareCallback(IShareResult result)
        {
            Debug.Log("RawResult" + result.RawResult);
        }

        private void ShareScreenshotCallback(IGraphResult result)
        {
            Debug.Log("RawResult" + result.RawResult);
        }


        // おそらく使わない機能
        private void GetFriendCallback(IGraphResult result)
        {
            if (result.Error != null)
            {
                // On error the response is logged and not parsed.
                Debug.LogError("\n\nFREAK OUT FROM JSON\n\n" + result.Error + "\n\n");
            }
            else if (result.RawResult != string.Empty)
            {
                // Expects a "data" array whose entries hold id, name and a picture.data list, of
                // which index 1 is logged.
                JSONObject data = new JSONObject(result.RawResult, -2);

                for (int i = 0; i < data["data"].Count; i++)
                {
                    JSONObject friendData = data["data"][i];
                    Debug.Log(friendData["id"].str + " / " + friendData["name"].str + " / " + friendData["picture"]["data"][1].str);
                }
                Debug.Log("RawResult" + result.RawResult);
            }
        }

        /// <summary>
        /// Chooses the localization key pair that FaceBookShare uses for the dialog text and
        /// caption.
        /// </summary>
        public enum ShareType
        {
            Gacha,
            Battle,
            PetRoom
        }
    }
}
