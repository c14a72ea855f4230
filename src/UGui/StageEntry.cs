/*
 * Draws one stage node on the battle map from a baseEvent. Refresh resets the node, then shows the
 * finished mark and stars if an Easy battle flag exists. It sets the battle name, reward icon and
 * line alpha, and finally decides whether the node is playable. SetButtonStatu either shows the
 * button at full alpha and may move Panel.AndyRenderer onto this node, or dims the node to 0.3
 * alpha. A boss node calls SetBossStage before Refresh so ResetStageEntryStatus keeps its finished
 * image visible.
 */
namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    public class StageEntry : MonoBehaviour
    {
        public Image CircleImage;
        public Image FinishedImage;
        public Image FinishedStar1;
        public Image FinishedStar2;
        public Image FinishedStar3;
        public Text StageBattleName;
        public Button StageButton;
        public baseEvent StageEvent;
        public MainBattlePage MBP = null;

        /// <summary>
        /// Set only by SetBossStage and never cleared; while true, ResetStageEntryStatus leaves
        /// FinishedImage as it was.
        /// </summary>
        private bool bBoss = false;
        public BattleMenuPanel Panel = null;
        public MainBattleStageUI MainBattleStage = null;
        /// <summary>
        /// The handler owning this node; SetButtonStatu compares it with MainBattleStage.FocusStage
        /// to decide whether this node takes AndyRenderer.
        /// </summary>
        public StageEntryHandler ParentsHandlder = null;
        public Image StageLine;

        public GameObject RewardIcon;
        public EnumIcon RewardType;
        public Image FragmentFrame;
        public Image FragmentMask;

        /// <summary>
        /// Order matters: ResetStageEntryStatus hides the stars and button first, so a reused entry
        /// keeps nothing from its previous event before flags are reapplied.
        /// </summary>
        public void Refresh(baseEvent inEvent)
        {
            StageEvent = inEvent;
            ResetStageEntryStatus();
            // A returned battle with Id 0 counts as having no battle, and the name text is cleared
            // in that case.
            unitBattle RewardBattle = ManagerData.GameData.GetNewBattleData(inEvent.BattleID);
            if (ManagerSave.Flags.HasBattleFlag(inEvent.BattleID, eBattleDifficulty.Easy))
            {
                BattleFlag flag = ManagerSave.Flags.GetBattleFlag(inEvent.BattleID, eBattleDifficulty.Easy);
                FinishedImage.gameObject.SetActive(true);
                SetBattleStar(flag);
            }
            if(RewardBattle.Id !=0)
            {
                UIHelper.SetText(StageBattleName, RewardBattle.Name);
            }
            else
            {
                UIHelper.SetText(StageBattleName, string.Empty);
            }
            // Every chapter other than "1" forces the stage line to full opacity; chapter "1" or a
            // missing line keeps the existing alpha.
            if (StageLine && !StageEvent.CharterIndex.Equals("1"))
            {
                StageLine.color = new Color(StageLine.color.r, StageLine.color.g, StageLine.color.b,1f);
            }

            chickRewardImage(inEvent);

            // Playable when the Easy battle was already cleared or the event's preconditions pass;
            // otherwise a battle-less event (BattleID 0) is playable once any mission flag with
            // its MarkFinishedMissionID exists.
            if (ManagerSave.Flags.HasBattleFlag(inEvent.BattleID, eBattleDifficulty.Easy) || Util.EventHelper.CheckEventPreCondition(inEvent))
            {
                SetButtonStatu(true);
            }
            else
            {
                if (inEvent.BattleID == 0)
                {
                    unitMission mission = ManagerSave.Flags.MissionFlags.Find(x => x.ID == inEvent.MarkFinishedMissionID);
                    if (mission != null)
                        SetButtonStatu(true);
                    else
                        SetButtonStatu(false);
                }
                else if (ManagerSave.Flags.HasBattleFlag(inEvent.BattleID, eBattleDifficulty.Easy) || Util.EventHelper.CheckEventPreCondition(inEvent))
                {
                    SetButtonStatu(true);
                }
                else
                {
                    SetButtonStatu(false);
                }
            }
        }

        /// <summary>
        /// Alpha 1 for playable, 0.3 for locked, keeping only the current RGB. The button is only
        /// turned on here, never off, because ResetStageEntryStatus already hid it.
        /// </summary>
        void SetButtonStatu(bool inShow)
        {
            if (inShow)
            {
                StageButton.gameObject.SetActive(true);
                CircleImage.color = new Color(CircleImage.color.r, CircleImage.color.g, CircleImage.color.b,1f);
                StageBattleName.color = new Color(StageBattleName.color.r, StageBattleName.color.g, StageBattleName.color.b,1f);
                FinishedImage.color = new Color(FinishedImage.color.r, FinishedImage.color.g, FinishedImage.color.b, 1f);

                // The first playable node refreshed while FocusStage is empty claims focus, and
                // AndyRenderer is reparented under it without keeping world position. Later nodes
                // take it only if their handler already holds focus, so the marker stays on one
                // stage.
                if (MainBattleStage != null)
                {
                    if (MainBattleStage.FocusStage == null)
                    {
                        MainBattleStage.FocusStage = this.ParentsHandlder;
                        Panel.AndyRenderer.transform.gameObject.SetActive(true);
                        Panel.AndyRenderer.transform.SetParent(this.transform, false);
                    }

                    else if (MainBattleStage.FocusStage == this.ParentsHandlder)
                    {
                        Panel.AndyRenderer.transform.gameObject.SetActive(true);
                        Panel.AndyRenderer.transform.SetParent(this.transform, false);
                    }
                }
            }
            else
            {
                CircleImage.color = new Color(CircleImage.color.r, CircleImage.color.g, CircleImage.color.b,.3f);
                StageBattleName.color = new Color(StageBattleName.color.r, StageBattleName.color.g, StageBattleName.color.b,.3f);
                FinishedImage.color = new Color(FinishedImage.color.r, FinishedImage.color.g, FinishedImage.color.b, .3f);
            }
        }
        /// <summary>
        /// Hides the reward icon when the event has no reward or its Easy battle is cleared.
        /// Character rewards show only the enum icon. Other rewards start from the enum icon; when
        /// FinalEvent is set, the final event's gift icon is loaded asynchronously into
        /// RewardType.MyImage from the bundle matching its kind.
        /// </summary>
        void chickRewardImage(baseEvent inEvent)
        {
            if (inEvent.ActivityReward == ActivityRewardImage.None
                || ManagerSave.Flags.HasBattleFlag(inEvent.BattleID, eBattleDifficulty.Easy))
            {
                UIHelper.SetActive(RewardIcon, false);
            }
            else if (inEvent.ActivityReward == ActivityRewardImage.Character)
            {
                UIHelper.SetActive(RewardIcon, true);
                UIHelper.SetEnum(RewardType, (int)inEvent.ActivityReward);
                UIHelper.SetActive(FragmentFrame, false);
                UIHelper.SetEnable(FragmentMask, false);
            }
            else
            {
                UIHelper.SetActive(RewardIcon, true);
                UIHelper.SetEnum(RewardType, (int)inEvent.ActivityReward);
                UIHelper.SetActive(FragmentFrame, false);
                UIHelper.SetEnable(FragmentMask, false);

                if (inEvent.FinalEvent > 0)
                {
                    baseEvent FinalEvent = ManagerData.GameData.GetEvent(inEvent.FinalEvent);

                    switch (FinalEvent.GiftKind)
                    {
                        case E_OwnerKind.Character:
                        case E_OwnerKind.CharacterFragment:
                            {
                                if(FinalEvent.GiftID == 0)
                                {
                                    UIHelper.SetActive(RewardIcon, false);
                                }

                                baseCharacter Character = ManagerData.GameData.GetCharacter(FinalEvent.GiftID);
                                ManagerBundle.GameBundle.GetSpriteAsync(Character.IconID,
                                                                        E_BundleKind.Icon_Characters,
                                                                        RewardType.MyImage,true);
                                // Frame and mask show only for CharacterFragment gifts; plain
                                // Character gifts keep them off as set above.
                                bool showFragmentFrame = FinalEvent.GiftKind == E_OwnerKind.CharacterFragment;

                                UIHelper.SetActive(FragmentFrame, showFragmentFrame);
                                UIHelper.SetEnable(FragmentMask, showFragmentFrame);
                                break;
                            }
                        case E_OwnerKind.Equip:
                            {
                                if (FinalEvent.GiftID == 0)
                                {
                                    UIHelper.SetActive(RewardIcon, false);
                                }
                                baseEquip equip = ManagerData.GameData.GetEquip(FinalEvent.GiftID);
                                ManagerBundle.GameBundle.GetSpriteAsync(equip.IconID,
                                                                        E_BundleKind.Icon_Equips,
                                                                        RewardType.MyImage,true);
                                break;
                            }
                        case E_OwnerKind.Item:
                            {
                                if (FinalEvent.GiftID == 0)
                                {
                                    UIHelper.SetActive(RewardIcon, false);
                                }
                                baseItem item = ManagerData.GameData.GetItem(FinalEvent.GiftID);
                                ManagerBundle.GameBundle.GetSpriteAsync(item.IconID,
                                                                        E_BundleKind.Icon_Items,
                                                                        RewardType.MyImage,true);
                                break;
                            }
                        case E_OwnerKind.Material:
                            {
                                if (FinalEvent.GiftID == 0)
                                {
                                    UIHelper.SetActive(RewardIcon, false);
                                }
                                baseMaterial material = ManagerData.GameData.GetMaterial(FinalEvent.GiftID);
                                ManagerBundle.GameBundle.GetSpriteAsync(material.IconID,
                                                                        E_BundleKind.Icon_Materials,
                                                                        RewardType.MyImage,true);
                                break;
                            }
                        case E_OwnerKind.ShopItem:
                            {
                                baseShopItem Item = ManagerData.GameData.GetShopItem(FinalEvent.GiftID);
                                ManagerBundle.GameBundle.GetSpriteAsync(Item.IconID,
                                                                        E_BundleKind.Icon_ShopItem,
                                                                        RewardType.MyImage, true);
                                break;
                            }
                        // Kinds with no bundle lookup fall back to the enum icon chosen by the
                        // gift kind's integer value.
                        default:
                            {
                                UIHelper.SetEnum(RewardType, (int)FinalEvent.GiftKind);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Hides all three stars and the button; the finished image is hidden too unless this entry
        /// was marked as a boss.
        /// </summary>
        void ResetStageEntryStatus()
        {
            if(!bBoss) FinishedImage.gameObject.SetActive(false);
            FinishedStar1.gameObject.SetActive(false);
            FinishedStar2.gameObject.SetActive(false);
            FinishedStar3.gameObject.SetActive(false);
            StageButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Indexes 0, 1 and 2 of BattleStarArray map to the three star images; e.g. {true, false,
        /// true} shows stars 1 and 3. Entries past index 2 are ignored.
        /// </summary>
        void SetBattleStar(BattleFlag flag)
        {
            bool[] Stars = flag.BattleStarArray;
            for (int i = 0; i < Stars.Length; i++)
            {
                if (Stars[i])
                {
                    switch (i)
                    {
                        case 0:
                            FinishedStar1.gameObject.SetActive(true);
                            break;
                        case 1:
                            FinishedStar2.gameObject.SetActive(true);
                            break;
                        case 2:
                            FinishedStar3.gameObject.SetActive(true);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Must be called before Refresh on the boss entry, since ResetStageEntryStatus reads
        /// bBoss.
        /// </summary>
        public void SetBossStage()
        {
            bBoss = true;
        }
    }
}
