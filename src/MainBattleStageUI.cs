/*
 * Drives the main-story chapter screen. Refresh loads one chapter from its first stage event,
 * places one stage entry per stage at fixed positions, fills the star-reward bar and picks a
 * focused stage. The focused StageEntryHandler is the state most methods share.
 * RefreshFocusStageInfo turns it into the gift grid, the biscuit cost and the launch button text,
 * and each method that sets the focus calls it afterwards. Chapter paging goes through GetChapter
 * over the page's list of chapter first events. Star rewards are claimed from the server and then
 * redrawn through SetTotalBattleStar. Refresh has to run before the stage-click, next-stage and
 * focus methods, because they read the entry list it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZalviMex.NetworkData;
using UGui;
using ObrivelExtensionMethods;

using DG.Tweening;


public class MainBattleStageUI : MonoBehaviour
{

    private unitEvent _data;

    public Image ChapterBg;
    public Image BossImage;
    public Text StageLocalName;
    public Text ChapterName;
    public Text ChapterSlogan1;
    public Text ChapterSlogan2;
    public StageEntryHandler StageEntryPrefab;
    public List<Transform> StagePositionList;

    /// <summary>
    /// Chapter shown by the previous Refresh. It is compared by ID so the boss and background
    /// sprites are reloaded only when the chapter changes.
    /// </summary>
    private baseEvent event_ChapterFirstStage;
    /// <summary>
    /// Built by Refresh with one entry per stage of the current chapter, in ascending nStageIndex
    /// order. Position i matches StageEventList and StagePositionList at i.
    /// </summary>
    private List<StageEntryHandler> StageEntryList;
    public BattleMenuPanel Panel;
    public BattleGiftGrid GiftUI;

    public StageEntryHandler FocusStage;
    public Text BisuitCost;
    public EnumColor BisuitCostColor;
    public Button LanuchMainBattleButton;    
    public Text LanuchMainBattleText;


    public GameObject CostBisuit;
    
	public Text StarCount;
    public EnumIcon StarImage;
    public Image StarFragmentFrame;
    public Image StarFragmentMask;
    public Button ButtonGetStarReward;
    public Text StarMidCount;
    public Text StarMaxCount;
    public Slider StarSlider;
    public ParticleSystem StarParticle;

    /// <summary>
    /// Endless bob of StarIconBg while a star reward can be claimed. SetStarRewardButton kills it
    /// and may start a new one on each call.
    /// </summary>
    private Tweener StarButtonTweener;
    public GameObject StarIconBg;
    public MainBattlePage Page;
    public Button ButtonPrev;
    public Button ButtonNext;

    /// <summary>
    /// The reward the claim button will request. It is the first unclaimed reward the current star
    /// count has reached, or null when there is none.
    /// </summary>
    private baseStarReward _starRewardData;

    /// <summary>
    /// First stage event of the chapter on screen. Prev and Next step through the chapter list from
    /// it.
    /// </summary>
    public baseEvent CurrentChapter { get; protected set; }

    private void Start()
    {
        // Keeps the star icon and particle drawn above the panel each time the panel's sort orders
        // are reassigned.
        if (Page != null && Page.Panel != null)
        {
            Page.Panel.OnAfterResorted += Resorted;
        }
    }


    /// <summary>
    /// Base name for the stage entries, read once from the prefab, so the entries are renamed
    /// name_0, name_1 and so on.
    /// </summary>
    private string _prefabName = string.Empty;

    public void Refresh(baseEvent ChapterFirstStage)
    {
        CurrentChapter = ChapterFirstStage;
        CheckButtons(CurrentChapter);
        if (string.IsNullOrEmpty(_prefabName))
        {
            _prefabName = StageEntryPrefab.name;
        }


        // Hides every position marker first. The loop below turns back on only the markers for
        // finished stages.
        CloseAllStagePosDisplay();
        StageLocalName.text = Util.EventHelper.GetSceneryName(ChapterFirstStage);
        ChapterName.text = Util.EventHelper.GetChapterTitle(ChapterFirstStage) + " " + Util.EventHelper.GetChapterName(ChapterFirstStage);
        ChapterSlogan1.text = Util.EventHelper.GetStageSlogan1(ChapterFirstStage);
        ChapterSlogan2.text = Util.EventHelper.GetStageSlogan2(ChapterFirstStage);

        // The boss face and the chapter background are requested only when the chapter ID differs
        // from the last one shown.
        if (event_ChapterFirstStage.ID != ChapterFirstStage.ID)
        {
            ManagerBundle.GameBundle.GetSpriteAsync(ChapterFirstStage.Facial, E_BundleKind.Characters, BossImage, true);
            ManagerBundle.GameBundle.GetSpriteAsync(ChapterFirstStage.ChapterBackGround, E_BundleKind.Chapters, ChapterBg, true);
        }
        event_ChapterFirstStage = ChapterFirstStage;

        int Chapter = 1;
        // CharterIndex is a string, so the chapter number is parsed for the data lookups below.
        int.TryParse(ChapterFirstStage.CharterIndex, out Chapter);

        List<baseEvent> StageEventList = ManagerData.GameData.GetMainBattleEventsByChapterIndex(Chapter);
        // Sorting by stage index makes list order follow stage order, so it lines up with the
        // fixed StagePositionList slots.
        SortOption sort = new SortOption { FieldNames = new string[] { "nStageIndex" } };

        StageEventList = Util.SortHelper.Sort(StageEventList, sort, ESortDirection.Asc);

        StageEntryList = this.gameObject.GetComponentsInChildren<StageEntryHandler>(StageEntryPrefab, StageEventList.Count);


        for (int i = 0; i < StageEntryList.Count; i++)
        {
                
            // Entries and position transforms are paired by index, so StagePositionList needs at
            // least as many slots as the chapter has stages.
            StageEntryList[i].transform.position = StagePositionList[i].position;
            StageEntryList[i].name = _prefabName + "_" + i;
            // The last stage's marker stays hidden. Any other marker shows once its stage is
            // cleared on Easy or, for a stage with no battle, once its mission is marked finished.
            if (i < StageEntryList.Count - 1)
            {
                if (ManagerSave.Flags.HasBattleFlag(StageEventList[i].BattleID, eBattleDifficulty.Easy) || IsLockStagePass(StageEventList[i]))
                {
                    StagePositionList[i].gameObject.SetActive(true);
                }
            }
            StageEntryList[i].Refresh(StageEventList[i]);
        }

        SetTotalBattleStar(Chapter);

        // AutoFocusStage runs after the entries are refreshed because it searches StageEntryList
        // for the matching event. The call below then also covers the case where no stage got
        // focus.
        AutoFocusStage(ChapterFirstStage);

        RefreshFocusStageInfo();
    }


    /// <summary>
    /// True only for a stage with no battle (BattleID 0) whose MarkFinishedMissionID mission flag
    /// has reached Step 1. A stage with a battle returns false at once.
    /// </summary>
    private bool IsLockStagePass(baseEvent eventdata)
    {
        if (eventdata.BattleID != 0)
        {
            return false;
        }
        List<unitMission> Flags = ManagerSave.Flags.MissionFlags;
        foreach (var item in Flags)
        {
            if (item.ID == eventdata.MarkFinishedMissionID)
            {
                if (item.Step == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void RefreshFocusStageInfo()
    {
        // With no focus, the gift grid and the cost are hidden and the button simply offers the
        // main battle entry.
        if (FocusStage == null)
        {
            UIHelper.SetActive(GiftUI, false);
            UIHelper.SetActive(CostBisuit, false);
            UIHelper.SetInteractable(LanuchMainBattleButton, true);
            UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage("BattleMenuPanel_MainBattle"));

            return;
        }

        // Drops and biscuit cost are read for Easy difficulty, the only difficulty this screen
        // checks.
        unitBattleInfo battle = ManagerData.GameData.GetNewBattleInfo(FocusStage.EventData.BattleID, eBattleDifficulty.Easy);

        UIHelper.SetActive(GiftUI, true);
        GiftUI.Refresh(battle.Drops, false);

        if (FocusStage.EventData.ID == 101011)//如果是101-1，做特殊文本表现
        {
            UIHelper.SetActive(CostBisuit, true);
            UIHelper.SetText(BisuitCost, battle.Biscuit + "/" + ManagerSave.Player.PlayerBiscuit);

            if (!ManagerSave.Flags.HasBattleFlag(FocusStage.EventData.BattleID, eBattleDifficulty.Easy))
            {
                UIHelper.SetInteractable(LanuchMainBattleButton, true);
                UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage("MainBattleStageUI_ButtonText_GoMap"));
            }
            else
            {
                UIHelper.SetInteractable(LanuchMainBattleButton, false);
                UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage("MainBattleStageUI_ButtonText_TutorialStage"));
            }
        }
        else
        {
            // A battle info ID of 0 means the focused stage has no battle data. The else branch
            // treats it as a story or mission stage.
            if (battle.ID != 0)
            {
                UIHelper.SetActive(CostBisuit, true);
                UIHelper.SetText(BisuitCost, battle.Biscuit + "/" + ManagerSave.Player.PlayerBiscuit);
                // A stage already cleared can be replayed directly, so the cost only matters then.
                // For example, a cost of 6 with 4 biscuits turns the cost red and disables the
                // button. An uncleared stage sends the player to the map.
                if (ManagerSave.Flags.HasBattleFlag(FocusStage.EventData.BattleID, eBattleDifficulty.Easy))
                {
                    if (battle.Biscuit > ManagerSave.Player.PlayerBiscuit)
                    {
                        UIHelper.SetEnum(BisuitCostColor, (int)EnumColor.Red);
                        UIHelper.SetInteractable(LanuchMainBattleButton, false);
                        UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage("Connect_BetteryNotEnough"));
                    }
                    else
                    {
                        UIHelper.SetEnum(BisuitCostColor, (int)EnumColor.White);
                        UIHelper.SetInteractable(LanuchMainBattleButton, true);
                        UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage("Button_OneMore"));
                    }
                }
                else
                {
                    UIHelper.SetEnum(BisuitCostColor, (int)EnumColor.White);
                    UIHelper.SetInteractable(LanuchMainBattleButton, true);
                    UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage("MainBattleStageUI_ButtonText_GoMap"));
                }
            }
            else
            {
                UIHelper.SetInteractable(LanuchMainBattleButton, true);
                string GoString = "MainBattleStageUI_ButtonText_GoMap";
                // For a stage with no battle whose mission flag is at Step 1, the button is
                // disabled and reads as mission complete. Otherwise it leads to the map.
                if (FocusStage.EventData.BattleID == 0)
                {
                    unitMission item = ManagerSave.Flags.MissionFlags.Find(x => x.ID == FocusStage.EventData.MarkFinishedMissionID);
                    if (item != null && item.ID != 0)
                    {
                        if (item.Step == 1)
                        {
                            UIHelper.SetInteractable(LanuchMainBattleButton, false);
                            GoString = "GameQuestHintPanel_MissionComplete";
                        }
                    }
                }
                UIHelper.SetActive(CostBisuit, false);
                UIHelper.SetText(LanuchMainBattleText, LocalizeManager.Instance.GetMessage(GoString));
            }
        }
    }

    private void SetTotalBattleStar(int chapterindex)
    {
        int totalcount = 0;
        int getCount = 0;
        // Fills the chapter star bar from the Easy star counts, then shows the first reward that
        // can be claimed.
        Util.EventHelper.GetStarCount(chapterindex, out getCount, out totalcount, eBattleDifficulty.Easy);

        UIHelper.SetActive(StarFragmentFrame, false);
        UIHelper.SetEnable(StarFragmentMask, false);
        UIHelper.SetText(StarCount, string.Format("{0}/{1}", getCount, totalcount));
        // The midpoint label rounds half the total up. For example, 9 stars gives 4.5 and shows 5.
        UIHelper.SetText(StarMidCount, (Math.Ceiling(totalcount / 2f)) + "");
        UIHelper.SetText(StarMaxCount, totalcount + "");
        // Multiplying by 1f makes this a float division. For example, 3 of 9 stars sets the slider
        // to about 0.33.
        StarSlider.value = getCount * 1f / totalcount;

        List<baseStarReward> starRewards = ManagerData.GameData.GetStarReward(chapterindex);
        if (starRewards.Count > 0)
        {
            // Rewards the star count has reached. The loop skips those whose ID is in the player's
            // claimed list and stops at the first unclaimed one.
            List<baseStarReward> listData = starRewards.FindAll(x => x.StarCount <= getCount);
            if (listData.Count > 0)
            {
                for (int i = 0; i < listData.Count; i++)
                {
                    string starRewardId = ManagerSave.Player.StarReward.Find(x => x == listData[i].ID.ToString());
                    if (!string.IsNullOrEmpty(starRewardId))
                    {
                        //判断该奖励是否已经领取 就不显示领取按钮
                        continue;
                    }
                    UIHelper.SetActive(StarImage, true);
                    _starRewardData = listData[i];
                    baseCharacter characterData;
                    baseEquip equipData;
                    baseItem itemData;
                    baseMaterial materialData;
                    baseShopItem shopData;
                    // Only the first gift of the reward picks the icon. Each owner kind loads from
                    // its own bundle, and a gift ID of 0 hides the icon. Character fragments also
                    // show the fragment frame and mask.
                    switch (_starRewardData.Gifts[0].GiftKind)
                    {
                        case E_OwnerKind.CharacterFragment:
                            if (_starRewardData.Gifts[0].GiftID == 0)
                            {
                                UIHelper.SetActive(StarImage, false);
                            }
                            UIHelper.SetActive(StarFragmentFrame, true);
                            UIHelper.SetEnable(StarFragmentMask, true);
                            characterData = ManagerData.GameData.GetCharacter(_starRewardData.Gifts[0].GiftID);
                            ManagerBundle.GameBundle.GetSpriteAsync(characterData.IconID, E_BundleKind.Icon_Characters, StarImage.MyImage, true);
                            break;
                        case E_OwnerKind.Equip:
                            if (_starRewardData.Gifts[0].GiftID == 0)
                            {
                                UIHelper.SetActive(StarImage, false);
                            }

                            equipData = ManagerData.GameData.GetEquip(_starRewardData.Gifts[0].GiftID);
                            ManagerBundle.GameBundle.GetSpriteAsync(equipData.IconID, E_BundleKind.Icon_Equips, StarImage.MyImage, true);
                            break;
                        case E_OwnerKind.Item:
                            if (_starRewardData.Gifts[0].GiftID == 0)
                            {
                                UIHelper.SetActive(StarImage, false);
                            }

                            itemData = ManagerData.GameData.GetItem(_starRewardData.Gifts[0].GiftID);
                            ManagerBundle.GameBundle.GetSpriteAsync(itemData.IconID, E_BundleKind.Icon_Items, StarImage.MyImage, true);
                            break;
                        case E_OwnerKind.Material:
                            if (_starRewardData.Gifts[0].GiftID == 0)
                            {
                                UIHelper.SetActive(StarImage, false);
                            }
                            materialData = ManagerData.GameData.GetMaterial(_starRewardData.Gifts[0].GiftID);
                            ManagerBundle.GameBundle.GetSpriteAsync(materialData.IconID, E_BundleKind.Icon_Materials, StarImage.MyImage, true);
                            break;
                        case E_OwnerKind.ShopItem:
                            if (_starRewardData.Gifts[0].GiftID == 0)
                            {
                                UIHelper.SetActive(StarImage, false);
                            }
                            shopData = ManagerData.GameData.GetShopItem(_starRewardData.Gifts[0].GiftID);
                            ManagerBundle.GameBundle.GetSpriteAsync(shopData.IconID, E_BundleKind.Icon_ShopItem, StarImage.MyImage, true);
                            break;
                        default:
                            // Other kinds have no per-item icon, so the EnumIcon is set to a state
                            // keyed by the gift kind's value.
                            UIHelper.SetEnum(StarImage, (int)_starRewardData.Gifts[0].GiftKind);
                            break;
                    }
                    // The star count text and the reward icon share one spot. The count shows only
                    // when the icon is hidden, and the claim button is enabled only when the icon
                    // is visible.
                    UIHelper.SetActive(StarCount, !StarImage.isActiveAndEnabled);
                    SetStarRewardButton(StarImage.isActiveAndEnabled);

                    return;
                }

            }
        }
        // Reached when no reward is both reached and unclaimed. There is nothing to claim, so the
        // count text comes back and the button is turned off.
        _starRewardData = null;
        UIHelper.SetActive(StarCount, true);
        UIHelper.SetActive(StarImage, false);
        SetStarRewardButton(false);
    }

    private void SetStarRewardButton(bool isEnable)
    {
        UIHelper.SetEnable(ButtonGetStarReward, isEnable);
        UIHelper.SetActive(StarParticle, isEnable);
        if (StarButtonTweener != null)
        {
            StarButtonTweener.Pause().Kill();
            // Any running bob is stopped and the icon is put back at its rest height of 58 before
            // a new bob may start.
            StarIconBg.transform.localPosition = new Vector2(0, 58);
        }
        if (isEnable)
        {
            if (StarIconBg == null)
            {
                return;
            }
            // Bobs between 58 and 68 on local Y, 0.3 s each way, looping until killed. Resorted
            // then lifts the particle and the icon above the panel.
            StarButtonTweener = StarIconBg.transform.DOLocalMoveY(68, 0.3f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
            Resorted();
        }
    }

    private void Resorted()
    {
        if (StarImage.isActiveAndEnabled)
        {
            // The particle gets the panel's order + 1 and the star icon gets + 2. For example, a
            // panel at 10 puts them at 11 and 12, so the icon draws over the particle.
            int BeginOrder = Page.Panel.GetSortOrder();
            CanvasControl.ParticleRendererResort(StarParticle.gameObject, CanvasControl.Instance.gameObject.layer, CanvasControl.Instance.Canvas.sortingLayerName, ++BeginOrder);
            StarImage.GetComponent<Canvas>().sortingOrder = ++BeginOrder;
        }
    }
    /// <summary>
    /// 有根据触发优化，不回走大循环
    /// </summary>
    public void OnButtonMainBattleStageUIClicked(StageEntryHandler inStageEntryHandler)
    {
        UIAudioHelper.Play(UGui.eAudioType.Select);
        // Clicking the entry that already has focus does nothing.
        if (FocusStage != inStageEntryHandler)
        {
            FocusStage = inStageEntryHandler;
            FocusStage.Refresh(inStageEntryHandler.EventData);
            RefreshFocusStageInfo();
        }
    }

    public void OnButtonMainBattleStageLaunchClicked()
    {
        UIAudioHelper.Play(UGui.eAudioType.Enter);
        // A stage cleared on Easy starts its battle at once. Anything else, including having no
        // focus, opens the story map.
        if (FocusStage != null && ManagerSave.Flags.HasBattleFlag(FocusStage.EventData.BattleID, eBattleDifficulty.Easy))
        {
            FocusStage.LaunchMainBattleEvent();
        }
        else
        {
            Util.EventHelper.GotoMainStoryMap(true);
        }
    }
    /// <summary>
    /// 直接进入下一关
    /// </summary>
    public void OnButtonNextBattleStageLaunchClicked()
    {
        if (FocusStage != null)
        {
            // The stage index itself is used as the list position of the next stage. This holds
            // when stage indices count 1, 2, 3 in the sorted order, so stage 2 at position 1 leads
            // to position 2.
            int newFocusIndex = FocusStage.EventData.nStageIndex;
            if (newFocusIndex < StageEntryList.Count)
            {
                // The next stage may be entered if it was cleared on Easy or its event
                // preconditions are met. It gets focus first so the launch goes through the new
                // FocusStage.
                if (ManagerSave.Flags.HasBattleFlag(StageEntryList[newFocusIndex].EventData.BattleID, eBattleDifficulty.Easy) ||
                    Util.EventHelper.CheckEventPreCondition(StageEntryList[newFocusIndex].EventData))
                {
                    OnButtonMainBattleStageUIClicked(StageEntryList[newFocusIndex]);
                    FocusStage.LaunchMainBattleEvent();
                }
            }
        }
    }

    private void CloseAllStagePosDisplay()
    {
        for (int i = 0; i < StagePositionList.Count; i++)
        {
            StagePositionList[i].gameObject.SetActive(false);
        }
        Panel.AndyRenderer.gameObject.SetActive(false);
    }

    public void OnButtionBiscuitClicked()
    {
        UIAudioHelper.Play(eAudioType.Enter);
        // RefreshFocusStageInfo is passed to the shop as its callback, so the cost color and
        // button state are redone after a purchase.
        SystemSwitchHelper.ShowShopPanel(ShopPanel.EShopPage.CrystalPackage, RefreshFocusStageInfo);
    }

    /// <summary>
    /// 设置当前关卡
    /// </summary>
    public void SetFocusStage(baseEvent focusevent)
    {
        // Matches by event ID. If no entry matches, the focus stays as it was.
        foreach (var stageentryhanler in StageEntryList)
        {
            if (stageentryhanler.EventData.ID == focusevent.ID)
            {
                FocusStage = stageentryhanler;
                FocusStage.Refresh(focusevent);
                RefreshFocusStageInfo();
                break;
            }
        }
    }

    private void AutoFocusStage(baseEvent ChapterFirstStage)
    {
        int Chapter = 1;
        int.TryParse(ChapterFirstStage.CharterIndex, out Chapter);
        baseEvent eventdata = ManagerData.GameData.GetMainBattleMaxStageIndexEvent(Chapter);
        // When the chapter's last stage is a finished stage with no battle, focus goes to stage 3
        // in chapter 1 and to stage 1 in other chapters.
        if (IsLockStagePass(eventdata))
        {
            foreach (var stageentryhanler in StageEntryList)
            {
                baseEvent tempEvent;
                if (Chapter == 1)
                {
                    tempEvent = ManagerData.GameData.GetMainBattleEventsByChapterAndStage(Chapter, 3);
                }
                else
                {
                    tempEvent = ManagerData.GameData.GetMainBattleEventsByChapterAndStage(Chapter, 1);
                }

                if (stageentryhanler.EventData.ID == tempEvent.ID)
                {
                    FocusStage = stageentryhanler;
                    FocusStage.Refresh(tempEvent);
                    RefreshFocusStageInfo();
                    break;
                }
            }
        }
        else
        {
            // When the last stage is cleared on Easy, focus goes to stage 1. If neither case
            // holds, the focus is left unchanged.
            if (ManagerSave.Flags.HasBattleFlag(eventdata.BattleID, eBattleDifficulty.Easy))
            {
                foreach (var stageentryhanler in StageEntryList)
                {
                    baseEvent tempEvent = ManagerData.GameData.GetMainBattleEventsByChapterAndStage(Chapter, 1);
                    if (stageentryhanler.EventData.ID == tempEvent.ID)
                    {
                        FocusStage = stageentryhanler;
                        FocusStage.Refresh(tempEvent);
                        RefreshFocusStageInfo();
                        break;
                    }
                }
            }
        }
    }

    public void OnButtonGetStarRewardClicked()
    {
        if (_starRewardData == null)
        {
            return;
        }
        // The request carries only the reward ID.
        JSONObject jsonObject = new JSONObject();
        jsonObject.AddField("id", _starRewardData.ID);
        ManagerConnect.Battle.BattleGetStarReward(jsonObject, _callback =>
        {
            string message = LocalizeManager.Instance.GetMessage("EventObj_Error");
            // On a failed or rejected response the local claimed list is left as it was, so the
            // button stays available.
            if (!ManagerInfo.ServerCallbackCheck(message, _callback, null))
            {
                return;
            }
            // Recording the claim locally makes the SetTotalBattleStar call below skip this
            // reward. It then moves on to the next unclaimed reward or hides the button.
            ManagerSave.Player.StarReward.Add(_starRewardData.ID.ToString());
            ManagerSave.Player.UpdateNewStarReward(_starRewardData.ID, 0);
            RewardData reward = ManagerSave.Player.UpdateReward(_callback["reward"], new LogParam() { Event = string.Empty, Action = "BattleGetStarReward", Label = string.Empty, Value = 0 });
            if (reward != null)
            {
                RewardPanel rPanel = CanvasControl.Instance.ShowPanel<RewardPanel>("UGuiPrefabs/RewardPanel", null);
                rPanel.Refresh(reward, null);
            }
            int chapterindex = 1;//默认是第一章
            int.TryParse(event_ChapterFirstStage.CharterIndex, out chapterindex);
            SetTotalBattleStar(chapterindex);
        });
    }

    public void CheckButtons(baseEvent inCurrentEvent)
    {
        baseEvent ignore;
        // Each paging button is enabled only when GetChapter finds an open chapter in that
        // direction.
        UIHelper.SetInteractable(ButtonPrev, GetChapter(inCurrentEvent, -1, out ignore));
        UIHelper.SetInteractable(ButtonNext, GetChapter(inCurrentEvent, +1, out ignore));
    }


    /// <summary>
    /// 获得相邻章节的第一个节点
    /// </summary>
    public bool GetChapter(baseEvent inCurrentEvent, int inIndexAdd, out baseEvent outNewEvent)
    {
        outNewEvent = new baseEvent();
        // FindIndex gives -1 for an event that is not in the list. A step of +1 then lands on
        // index 0, while -1 gives -2, which fails the range test.
        int IndexOfEvent = Page.CharpterEventList.FindIndex(x => x.ID == inCurrentEvent.ID);
        IndexOfEvent += inIndexAdd;
        if (IndexOfEvent < 0 || IndexOfEvent >= Page.CharpterEventList.Count)
        {
            return false;
        }
        else
        {
            // A neighbouring chapter exists here, but it counts only if its chapter index parses
            // and the chapter is open. outNewEvent is set either way.
            outNewEvent = Page.CharpterEventList[IndexOfEvent];

            int index;
            return Int32.TryParse(outNewEvent.CharterIndex, out index) && Util.EventHelper.IsChapterOpen(index);
        }
    }

    public void OnButtonPrevClicked()
    {
        baseEvent prev;
        if (GetChapter(CurrentChapter, -1, out prev))
        {
            // Clearing the focus before Refresh means the new chapter shows the no-focus state
            // unless AutoFocusStage picks a stage.
            FocusStage = null;
            Refresh(prev);
        }
    }

    public void OnButtonNextClicked()
    {
        baseEvent next;
        if (GetChapter(CurrentChapter, 1, out next))
        {
            FocusStage = null;
            Refresh(next);
        }
    }

}
