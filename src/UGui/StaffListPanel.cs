/*
 * Shows the staff list screen with clickable character renderers, each popping up a chat bubble
 * for a few seconds. Start puts every character on the parent panel's sorting layer and sets its
 * sorting order from its local Y. Chat canvases then sit one order above the highest character and
 * the staff list two above. Clicks go through OnCharactorButtonClicked, which keeps at most one
 * bubble and timer alive. It also records each clicked name so a thanks box appears once every
 * character but the pet has been clicked.
 */
namespace UGui
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class StaffListPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/StaffListPanel";
        public GameObject StaffList;
        public GameObject ParentPanel;
        public List<MeshRenderer> TotalCharactors;
        public List<Canvas> TotalChats;
        public float ShowChatTime = 2.0f; 
        private Image CurChat;
        private Coroutine CurCoroutine;
        /// <summary>
        /// Names of characters already clicked; a name is added once, so repeated clicks on one
        /// character never count twice toward the thanks message.
        /// </summary>
        private List<string> CharactorsChicked = new List<string>();
        private string SamSkinName = "50004";
        /// <summary>
        /// Highest character sortingOrder found in Start; chats use +1, the staff list +2 and the
        /// thanks box +3, so they always draw above every character.
        /// </summary>
        private int MaxOrderLayer = 0;
        //在Inspector裡面目前沒有做 SortingLayer 和 sortingOrder 的設定
        //Canvas 預設使用 RenderMode.ScreenSpaceOverlay 渲染模式，也就是使用先繪(Ｏverlay)原則
        //也就是說越後繪製者越會置於畫面前端
        //每一個面板上的按鈕都會有自己的UI渲染順位，這樣一來按鈕就會比較容易被正確點擊到
        //如果要讓不同面板上的按鈕有層級渲染層級關係就需要設置面板的Sort Order

        //SortingLayer 與 SortingOrder 的關係
        //每一個畫面的渲染順序，可以先用SortingLayer做第一層區分，相同的SortingLayer再用Sorting Order做第二層區分

        private void Start()
        {
            Canvas HomePanelCanvas = ParentPanel.GetComponent<Canvas>();

            if (TotalCharactors == null)
            {
                return;
            }
            foreach (var ThisCharactor in TotalCharactors)
            {
                // Below, the order is |localPosition.y| cast to int, e.g. y = -120.7 gives 120 and
                // y = -30 gives 30, so the lower character draws in front.
                ThisCharactor.gameObject.layer = this.gameObject.layer;
                if (HomePanelCanvas != null)
                    ThisCharactor.sortingLayerID = HomePanelCanvas.sortingLayerID;
                //先設定角色所在的SortingLayer與HomePanel保持相同
                ThisCharactor.sortingOrder = Mathf.Abs((int)ThisCharactor.transform.localPosition.y);
                //Ｙ軸越低者則表示他延伸到鏡頭面前，所以應該要把他往前拉
                //而Ｙ軸越高則表示他是走向遠方，所以應該要把他往後推
                if (MaxOrderLayer < ThisCharactor.sortingOrder)
                    MaxOrderLayer = ThisCharactor.sortingOrder;
                ThisCharactor.transform.SetAsLastSibling();
            }
            foreach (var ThisChat in TotalChats)
                ThisChat.sortingOrder = MaxOrderLayer + 1;
            StaffList.GetComponent<Canvas>().sortingOrder = MaxOrderLayer + 2;
            Canvas.ForceUpdateCanvases();
        }

        public void Refresh()
        {
            StaffList.GetComponent<Canvas>().sortingOrder = MaxOrderLayer + 2;
            Canvas.ForceUpdateCanvases();
            UIHelper.SetActive(StaffList, true);
        }

        public void OnCharactorButtonClicked(Image inImageChat)
        {
            // Stopping the previous timer first keeps it from later hiding a bubble or clearing
            // CurCoroutine while the new one runs.
            if (CurCoroutine != null)
            {
                StopCoroutine(CurCoroutine);
                CurCoroutine = null;
            }
            if (CurChat != null)
            {
                UIHelper.SetActive(CurChat, false);
            }
            CurChat = inImageChat;
            CurCoroutine = StartCoroutine(ShowChat(inImageChat));
            var ClickedCharactor = inImageChat.transform.parent;
            if (inImageChat.transform.parent.name == "CharSam")
            {
                //Sam的動畫播放結束後會播放隨機表情，因此這邊要將其動畫切回原本的狀態
                var Sam = inImageChat.transform.parent.GetComponent<SkeletonAnimation>();
                if (Sam.initialSkinName != SamSkinName)
                    ChangeSkin(Sam, SamSkinName);
            }
            // The pet never counts, which is why completion compares against TotalCharactors.Count
            // - 1: with 6 entries, the box shows when the 5th distinct non-pet name is added.
            if ((!CharactorsChicked.Contains(ClickedCharactor.name)) && ClickedCharactor.name != "CharPet")
            {
                CharactorsChicked.Add(ClickedCharactor.name);
                //當角色被personage過後，則將其存放到List<>裡面，避免重複出現感謝序列
                if (CharactorsChicked.Count == (TotalCharactors.Count - 1))
                {
                    //當所有的角色都被personage過時就可以觸發感謝文字
                    var ThanksMessageBox = MessageBox.ShowMessage(LocalizeManager.Instance.GetMessage("StaffListPanel_Title"), LocalizeManager.Instance.GetMessage("StaffListPanel_Thankyou"),null);
                    var ThanksMessageBoxCanvas = ThanksMessageBox.GetComponent<Canvas>();
                    // UGui layer with order MaxOrderLayer + 3 puts the box above the staff list at
                    // +2.
                    ThanksMessageBoxCanvas.sortingLayerID = SortingLayer.NameToID("UGui");
                    ThanksMessageBoxCanvas.sortingOrder = MaxOrderLayer + 3;
                    StaffList.GetComponent<Canvas>().sortingOrder = MaxOrderLayer + 2;
                    Canvas.ForceUpdateCanvases();
                }
            }
        }

        public void OnChocoButtonClicked()
        {
            UIHelper.SetActive(StaffList, true);
        }

        public void OnCloseButtonClicked()
        {
            ClosePanel();
        }

        public void OnStaffListButtonClicked()
        {
            UIHelper.SetActive(StaffList, false);
        }

        /// <summary>
        /// Shows the bubble for ShowChatTime seconds, hides it, then clears CurCoroutine so the
        /// next click finds nothing to stop.
        /// </summary>
        private IEnumerator ShowChat(Image inImageChat)
        {
            UIHelper.SetActive(inImageChat, true);
            yield return new WaitForSeconds(ShowChatTime);
            UIHelper.SetActive(inImageChat, false);
            CurCoroutine = null;
        }

        public void ChangeSkin(SkeletonAnimation inSkeletonAnimation,string inSkinName)
        {
            inSkeletonAnimation.ChangeSkin(inSkinName);
        }
    }
}
