/*
 * Popup announcing a newly opened system: Refresh picks the icon by enum index systemopentype - 1
 * and looks up text under SystemOpenHintInfo_ plus the type number. It then resizes the icon and
 * replays the tween.
 */
namespace UGui
{
    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    public class SystemOpenHintPanel : BaseUiPanel
	{
        public const string Name = "UGuiPrefabs/SystemOpenHintPanel";

        public Text SystemOpenInfoText;
        public Image SystemIconImage;
        public EnumIcon SystemEnumIcon;
        public DOTweenAnimation tweencontrol;
        /// <summary>
        /// typeParam 1：换装系统开放
        /// typeParam 2：Boss关卡解锁
        /// typeParam 3：战力系统解锁提示
        /// </summary>
        public void Refresh(int systemopentype)
        {
            // Type 1 maps to enum index 0 and key SystemOpenHintInfo_1.
            UIHelper.SetEnum(SystemEnumIcon, systemopentype - 1);
            string key = string.Format("{0}{1}", "SystemOpenHintInfo_", systemopentype);
            UIHelper.SetText(SystemOpenInfoText, LocalizeManager.Instance.GetMessage(key));
            SystemIconImage.SetNativeSize();
            tweencontrol.DORestart();
        }

        public void OnGoSystemTutorialClicked()
        {
            // 跳转至主线界面
            ManagerTempInfo.Temp.EventCache.Init();
            ManagerMain.GameMain.ChangeScene(E_Scene.MainGame, string.Empty);
        }

        public void OnButtonCloseClicked()
        {
            OnClosePanel();
        }

        private void OnClosePanel()
        {
            ClosePanel();
        }
    }
}
