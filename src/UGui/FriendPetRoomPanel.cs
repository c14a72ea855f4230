/*
 * Shows a friend's pet room while the player visits: ShowPanel sets this panel's sorting order,
 * fills toys, decorations and team pets from the visit JSON, and then plays the loading
 * transition. When the friend is not yet shiny, finishing that transition places the event buttons
 * at random positions through SetEventButton. Clicking one of those buttons sends the shiny
 * request, marks the friend in saved data and shows any reward. Closing plays the leave-scene
 * transition, and AfterClose then plays the enter-scene one. The instance keeps the visited
 * friend's id and one reused loading parameter object across visits.
 */
namespace UGui
{
    using ZalviMex.NetworkData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Util;

    public class FriendPetRoomPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/FriendPetRoomPanel";

        public CountNumberUI CountAwardUi;
        public CountNumberUI CountFeedUi;
        public TimerUI FeedTimerUi;

        public Text FriendName;
        public TeamMembers TeamMembers;
        public DecorationManager DecorationManager;

        public Image PrefabPlaceHolder;
        public GridLayoutGroup ToyPlaceRoot;
        public GameObject ButtonEventListRoot;
        public Button PrefabButtonEvent;

        /// <summary>
        /// Created on the first ShowPanel and kept for later visits, so its sorting order is set
        /// again each time.
        /// </summary>
        private LoadingPanel LoadingPanel;

        public string VisitFriendId { get; private set; }

        /// <summary>
        /// One instance reused for every visit, so its transition callback must be set or removed
        /// on each ShowPanel.
        /// </summary>
        private LoadingParam PetLoadingParam = new LoadingParam()
        {
            Transition = ETransition.EnterScene,
            ShowLoading = false,
            ShowLoadingAni = false,
            ShowTips = false,

            ShowLoadingBar = false,
            ShowBackground = false,
        };

        /// <summary>
        /// Built on the first read and then cached, so the placeholder set and its names are fixed
        /// for the panel's lifetime.
        /// </summary>
        private List<Image> _toyPlaceHolders;
        public List<Image> ToyPlaceHolders
        {
            get
            {
                if (_toyPlaceHolders != null)
                {
                    return _toyPlaceHolders;
                }

                _toyPlaceHolders = ToyPlaceRoot.gameObject.GetComponentsInChildren<Image>(PrefabPlaceHolder, 4);
                // Each placeholder is renamed to the prefab name plus its index, for example
                // "Slot_0", "Slot_1". RefreshToyPlace later uses the name to record which picture
                // a slot holds.
                string name = PrefabPlaceHolder.name;
                for (int i = 0; i < _toyPlaceHolders.Count; i++)
                {
                    _toyPlaceHolders[i].name = name + "_" + i.ToString();
                }

                return _toyPlaceHolders;
            }
        }

        public bool Active
        {
            get { return this.gameObject.activeSelf; }
            set { this.gameObject.SetActive(value); }
        }

        [Header("Interactive")]

        public List<Button> ButtonEventList;
        public int RandomPosX;
        public int RandomPosY;

        /// <summary>
        /// The order of the sorting steps matters: the panel sits one above the dock, team members
        /// start one above this canvas, and the loading panel goes five above that. RewardPanel
        /// uses +4, which puts it below the loading overlay.
        /// </summary>
        public void ShowPanel(JSONObject inJson, string inFriendId, string inName, int inShiny)
        {
            if (this.LoadingPanel == null)
            {
                this.LoadingPanel = CanvasControl.Instance.ShowPanel<LoadingPanel>(LoadingPanel.Name);
            }

            this.ButtonEventList = this.ButtonEventListRoot.GetComponentsInChildren<Button>(PrefabButtonEvent, 0);

            DockPanel dock = CanvasControl.Instance.FindPanel<DockPanel>();
            this.transform.SetSiblingIndex(MainGameBasePanel.Instance.transform.GetSiblingIndex() + 1);
            base.PanelCanvas.sortingOrder = dock.PanelCanvas.sortingOrder + 1;

            this.TeamMembers.SortOrderStart = base.GetComponent<Canvas>().sortingOrder + 1;
            this.LoadingPanel.PanelCanvas.sortingOrder = this.TeamMembers.SortOrderStart + 5;

            // The counts are set directly here rather than through the update path, because this
            // is a fresh display.
            this.RefreshInteractiveCount(inUpdateCount: false);
            this.RefreshToyPlace(inJson["toy"]);
            this.RefreshRoomPart(inJson["applydecorations"]);
            this.RefreshTeamMembers(inJson["character"]);
            CanvasControl.Instance.ResortingPanel();

            this.VisitFriendId = inFriendId;
            UIHelper.SetText(this.FriendName, string.Format(LocalizeManager.Instance.GetMessage("FriendVisit_FriendName"), inName));

            // The event buttons appear only for a friend who is not yet shiny. Plain assignment
            // replaces any handler already on the shared param. The else branch removes the
            // handler left by an earlier visit so that the buttons do not appear again.
            if (inShiny == 0)
            {
                this.PetLoadingParam.OnTransitionEnterDone = this.SetEventButton;
            }
            else
            {
                this.PetLoadingParam.OnTransitionEnterDone -= this.SetEventButton;
            }

            this.LoadingPanel.Refresh(this.PetLoadingParam);

            UIAudioHelper.Play(eAudioType.ChangeScene);
        }

        /// <summary>
        /// Left empty so the base resort does nothing for this panel; the event buttons' particles
        /// are sorted in SetEventButton instead.
        /// </summary>
        protected override void ParticleRendererResort() { }

        /// <summary>
        /// Runs when the enter transition finishes. Each button's particle renderer is sorted one
        /// above the canvas's last sort order so that it draws over the UI. Unity's integer
        /// Random.Range excludes the maximum, so RandomPosX = 300 gives x in 0..299.
        /// </summary>
        public void SetEventButton()
        {
            this.ButtonEventList = this.ButtonEventListRoot.GetComponentsInChildren<Button>(PrefabButtonEvent, 1);

            foreach (Button buttonEvent in this.ButtonEventList)
            {
                Renderer tempRenderer =
                    buttonEvent.GetComponentInChildren<ParticleSystem>().GetComponent<Renderer>();

                CanvasControl.ParticleRendererResort(tempRenderer.gameObject,
                    CanvasControl.Instance.gameObject.layer,
                    CanvasControl.Instance.Canvas.sortingLayerName,
                    CanvasControl.Instance.LastSortOrder + 1);

                buttonEvent.transform.localPosition = new Vector2(
                    UnityEngine.Random.Range(0, this.RandomPosX),
                    UnityEngine.Random.Range(0, this.RandomPosY));
            }
        }

        /// <summary>
        /// The button is hidden at once, before the reply arrives, so the same event cannot be sent
        /// twice.
        /// </summary>
        public void OnButtonEventClicked(Button inButton)
        {
            inButton.SetActive(false);

            ManagerConnect.Friend.FriendShiny(VisitFriendId, (reply) =>
            {
                // Marks the local friend record as shiny. A friend missing from saved data is
                // skipped, but the reward is still handled.
                GeneralFriendInfo.FriendInfoData data = ManagerSave.Player.GetFriend(VisitFriendId);
                if (data != null)
                {
                    data.IsShiny = 1;
                }

                if (reply.HasField("reward"))
                {
                    // The reward panel and the saved reward update run only when the reply's
                    // reward parses to a non-null object.
                    RewardData rewardData = JsonHelper.JSONObjectToObject<RewardData>(reply["reward"]);
                    if (rewardData != null)
                    {
                        RewardPanel rewardPanel = CanvasControl.Instance.ShowPanel<RewardPanel>(RewardPanel.Name);
                        if (rewardPanel != null)
                        {
                            rewardPanel.PanelCanvas.sortingOrder = TeamMembers.SortOrderStart + 4;
                            rewardPanel.Refresh(rewardData);
                        }

                        ManagerSave.Player.UpdateReward(reply["reward"], new LogParam()
                        {
                            Event = string.Empty,
                            Action = "FriendShiny",
                            Label = string.Empty,
                            Value = 0,
                        });
                    }
                }
            });
        }

        /// <summary>
        /// All placeholders are hidden first, so slots not listed in the JSON stay hidden and null
        /// JSON leaves the room empty.
        /// </summary>
        public void RefreshToyPlace(JSONObject inToyJson)
        {
            foreach (Image image in ToyPlaceHolders)
            {
                image.SetActive(false);
            }

            if (inToyJson == null)
            {
                return;
            }

            for (int idx = 0; idx < inToyJson.Count; idx++)
            {
                JSONObject toyJson = inToyJson[idx];
                int placeIndex = toyJson["index"].IntNum;
                int toyId = toyJson["id"].IntNum;

                // Each entry's "index" picks the slot directly and must be within the placeholder
                // list.
                Image imageToy = ToyPlaceHolders[placeIndex];
                unitShopItem shopItemInfo = new unitShopItem();
                shopItemInfo.SetInfo(toyId);

                imageToy.SetActive(true);
                // The slot name works as a cache key. When the slot already holds this picture id,
                // the sprite load is skipped and the image is only shown again.
                if (imageToy.name != shopItemInfo.Info.PlacePictureId)
                {
                    ManagerBundle.GameBundle.GetSpriteAsync(shopItemInfo.Info.PlacePictureId, E_BundleKind.ShopItems,
                        (inSprite) =>
                        {
                            // The sprite arrives asynchronously; Unity's null check skips an image
                            // destroyed before the load completes.
                            if (imageToy != null)
                            {
                                imageToy.sprite = inSprite;
                                imageToy.SetNativeSize();
                            }
                        });

                    // The name is set straight away, before the sprite arrives, so a later refresh
                    // with the same toy does not request it again.
                    imageToy.name = shopItemInfo.Info.PlacePictureId;
                }
            }
        }

        /// <summary>
        /// Listed parts are only shown; none are hidden here. Null data shows none.
        /// </summary>
        public void RefreshRoomPart(JSONObject inPartJson)
        {
            if (inPartJson == null)
            {
                return;
            }

            for (int idx = 0; idx < inPartJson.Count; idx++)
            {
                int partId = inPartJson[idx].IntNum;
                this.DecorationManager.Show(partId);
            }
        }

        public void RefreshTeamMembers(JSONObject inTeamJson)
        {
            if (inTeamJson == null)
            {
                return;
            }

            // Pet ids are collected in JSON order and passed together for a direct refresh.
            List<int> petIdList = new List<int>();
            for (int idx = 0; idx < inTeamJson.Count; idx++)
            {
                JSONObject petInfo = inTeamJson[idx];
                int petId = petInfo["id"].IntNum;

                petIdList.Add(petId);
            }
            this.TeamMembers.SetTeamMembers(petIdList, inDirectRefresh: true);
        }

        /// <summary>
        /// The leave-scene loading transition starts before the panel closes. AfterClose then
        /// requests the enter-scene transition.
        /// </summary>
        public void OnButtonCloseClicked()
        {
            LoadingPanel loadingPanel = CanvasControl.Instance.ShowPanel<LoadingPanel>(LoadingPanel.Name);
            loadingPanel.Refresh(LoadingParam.LeaveSceneParam);

            UIAudioHelper.Play(eAudioType.ChangeScene);

            this.ClosePanel();
        }

        public override void AfterClose()
        {
            LoadingPanel loadingPanel = CanvasControl.Instance.ShowPanel<LoadingPanel>(LoadingPanel.Name);
            loadingPanel.Refresh(LoadingParam.EnterSceneParam);
        }

        #region # Interactive #

        /// <summary>
        /// FeedTimerUi is visible only while feeding is not available. Pass false to set counts
        /// directly and true to use UpdateNumber.
        /// </summary>
        public void RefreshInteractiveCount(bool inUpdateCount = true)
        {
            unitInteractiveData data = ManagerSave.Player.InteractiveData;
            FeedTimerUi.SetActive(!data.Feedable);
            if (inUpdateCount)
            {
                CountAwardUi.UpdateNumber(data.AwardCount);
                CountFeedUi.UpdateNumber(data.FeedCount);
            }
            else
            {
                CountAwardUi.SetNumber(data.AwardCount);
                CountFeedUi.SetNumber(data.FeedCount);
            }
        }

        #endregion
    }
}
