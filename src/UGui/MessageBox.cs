namespace UGui
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// A message box over the panels, made from its prefab for each message: a title, a text and an OK button;
    /// a question also has a Cancel button and may show how much the player has of a currency; an input box has
    /// an input field. A button closes the box, then runs its callback and the close callback.
    /// </summary>
    public class MessageBox : MonoBehaviour
    {
        public const string PrefabPath = "UGuiPrefabs/MessageBox";

        public enum E_MessageBoxTitle
        {
            Notice,
            Warning,
            Infomation,
        }

        public Text TextTitle;
        public Text TextMessage;
        public Button ButtonOk;
        public Text TextOk;
        public Button ButtonCancel;
        public Text TextCancel;
        public InputField InputText;
        public PlayerHaveUI PlayerHave;

        private Action _okCallback;
        private Action<bool> _confirmCallback;
        private Action<string> _inputCallback;
        private Action _closeCallback;

        /// <summary>
        /// A new box, on top of the panels and of the other boxes.
        /// </summary>
        public static MessageBox Instance
        {
            get
            {
                GameObject go = Instantiate(Resources.Load<GameObject>(PrefabPath), CanvasControl.Instance.transform);
                go.name = "MessageBox";
                CanvasControl.Instance.ResortingPanel();
                return go.GetComponent<MessageBox>();
            }
        }

        public static MessageBox ShowMessage(E_MessageBoxTitle inTitle, string inMessage, Action inCallback = null)
        {
            return Instance.Show(LocalizeManager.Instance.GetMessage("MessageBox_Title_" + inTitle), inMessage, inCallback);
        }

        public static MessageBox ShowMessage(string inTitle, string inMessage, Action inCallback = null)
        {
            return Instance.Show(inTitle, inMessage, inCallback);
        }

        public static MessageBox ShowConfirmMessage(string inTitle, string inMessage, Action<bool> inCallback, PlayerHaveUI.OwnerKindParam inHave = null)
        {
            return Instance.ShowConfirm(inTitle, inMessage, inCallback, inHave);
        }

        public static MessageBox ShowConfirmMessage(string inTitle, string inMessage, string inOkLabel, string inCancelLabel, Action<bool> inCallback)
        {
            MessageBox box = Instance.ShowConfirm(inTitle, inMessage, inCallback);
            UIHelper.SetText(box.TextOk, inOkLabel);
            UIHelper.SetText(box.TextCancel, inCancelLabel);
            return box;
        }

        /// <summary>
        /// OK gives the typed text; Cancel closes without calling back.
        /// </summary>
        public static MessageBox ShowInputMessage(string inTitle, string inMessage, Action<string> inCallback, string inPlaceholder = null)
        {
            MessageBox box = Instance.Open(inTitle, inMessage, true, true);
            box._inputCallback = inCallback;
            box.InputText.text = string.Empty;
            Text placeholder = box.InputText.placeholder as Text;
            if (placeholder != null)
                placeholder.text = inPlaceholder;
            return box;
        }

        public MessageBox Show(string inTitle, string inMessage, Action inCallback = null)
        {
            _okCallback = inCallback;
            return Open(inTitle, inMessage, false, false);
        }

        /// <summary>
        /// OK calls back true, Cancel false. With inHave, the box shows the player's amount of that kind.
        /// </summary>
        public MessageBox ShowConfirm(string inTitle, string inMessage, Action<bool> inCallback, PlayerHaveUI.OwnerKindParam inHave = null)
        {
            _confirmCallback = inCallback;
            Open(inTitle, inMessage, true, false);
            UIHelper.SetActive(PlayerHave, inHave != null);
            if (inHave != null)
                PlayerHave.Refresh(inHave);
            return this;
        }

        public void SetOnCloseCallback(Action inCallback)
        {
            _closeCallback = inCallback;
        }

        public void OnOkButtonClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            Close();
            if (_okCallback != null)
                _okCallback();
            if (_confirmCallback != null)
                _confirmCallback(true);
            if (_inputCallback != null)
                _inputCallback(InputText.text);
            if (_closeCallback != null)
                _closeCallback();
        }

        public void OnCancelButtonClicked()
        {
            UIAudioHelper.Play(eAudioType.Cancel);
            Close();
            if (_confirmCallback != null)
                _confirmCallback(false);
            if (_closeCallback != null)
                _closeCallback();
        }

        private MessageBox Open(string inTitle, string inMessage, bool inCancel, bool inInput)
        {
            UIHelper.SetText(TextTitle, inTitle);
            UIHelper.SetText(TextMessage, inMessage);
            UIHelper.SetText(TextOk, LocalizeManager.Instance.GetMessage("Button_OK"));
            UIHelper.SetText(TextCancel, LocalizeManager.Instance.GetMessage("Button_Cancel"));
            UIHelper.SetActive(ButtonCancel, inCancel);
            UIHelper.SetActive(InputText, inInput);
            UIHelper.SetActive(PlayerHave, false);
            return this;
        }

        private void Close()
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
            CanvasControl.Instance.ResortingPanel();
        }
    }
}
