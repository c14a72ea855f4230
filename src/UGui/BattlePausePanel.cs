/*
 * Pause panel for a running battle. Refresh finds the active GameBattleMode and loads the cached
 * battle's info. It then fills in the conditions, drops, stars and background, and sets the time
 * scale to 0. AfterClose undoes the pause by setting the time scale back to 1 and telling the
 * battle's view system, so it relies on Refresh having stored the battle mode. The callback passed
 * to Refresh runs at most once, from OnRefreatClick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using ZalviMex;

namespace UGui
{
    public class BattlePausePanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/BattlePausePanel";

        public BattleGiftGrid GiftUI;
        public BattleConditionText ConditionUI;
        public Image[] StarList;

        public Image BackgroundImage;
        public Sprite DefaultBgSprite;

        private GameBattleMode MyBattleMode;
        private System.Action Callback;

        private void OnDestroy()
        {
            // Drops the references to the battle mode and the callback when the panel is
            // destroyed.
            MyBattleMode = null;
            Callback = null;
        }

        public void OnPanelClose()
        {
            ClosePanel(null);
        }

        public override void ClosePanel(System.Action inCallback = null)
        {
            base.ClosePanel(inCallback);
        }

        public override void AfterClose()
        {
            MyBattleMode.SetTimeScale(1, false, false);
            MyBattleMode.GetViewSysmte.OnSettingPauseClick();
            base.AfterClose();
        }

        public override void OnBackButtonClicked()
        {
            // The back button does nothing here, so leaving the pause goes through the panel's own
            // buttons.
            return;
        }

        public void Refresh(System.Action inCallback)
        {
            UIAudioHelper.Play(eAudioType.Enter);

            MyBattleMode = GameObject.FindObjectOfType<GameBattleMode>();
            Callback = inCallback;
            // Battle ID and difficulty come from the temporary cache of the battle in progress.
            int battleId = ManagerTempInfo.Temp.NewBattleCache.BattleID;
            eBattleDifficulty difficulty = ManagerTempInfo.Temp.NewBattleCache.Difficulty;

            var battle = ManagerData.GameData.GetNewBattleInfo(battleId, difficulty);
            // A disabled battle info stops the refresh before the time scale is set, so the game
            // is not paused.
            if (!battle.Enable)
            {
                Debug.LogError("BattlePausePanel refresh failed by given ID: " + battleId + difficulty);
                return;
            }

            UpdateBattleCondition(battle.Stars);
            UpdateGift(battle.Drops);
            UpdateStar();

            // Reloading is skipped when the current sprite already has the battle's background
            // name.
            if (!IsSameBackground(battle.Background))
            {
                SetBackground(battle.Background);
            }

            MyBattleMode.SetTimeScale(0, false, false);
        }

        public void OnRefreatClick()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (Callback != null)
            {
                Callback();
                // Cleared after one call, so repeated clicks run it only once.
                Callback = null;
            }
        }

        public void OnFightClick()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            this.ClosePanel();
        }

        private bool IsSameBackground(string inBg)
        {
            if (BackgroundImage == null)
            {
                // With no image there is nothing to set, so it counts as the same and
                // SetBackground is skipped.
                return true;
            }
            if (BackgroundImage.sprite == null)
            {
                return false;
            }
            return BackgroundImage.sprite.name.Equals(inBg);
        }

        private void SetBackground(string inBg)
        {
            // An empty background name falls back to the default sprite instead of loading from a
            // bundle.
            if (!string.IsNullOrEmpty(inBg))
            {
                ManagerBundle.GameBundle.GetSpriteAsync(inBg, E_BundleKind.Chapters, BackgroundImage, false);
            }
            else
            {
                BackgroundImage.sprite = DefaultBgSprite;
            }
        }

        private void UpdateBattleCondition(List<StarCondition> inStar)
        {
            // Conditions, and drops below, are shown only for main-story battles. Other battle
            // types hide the widget.
            if (ConditionUI != null && MyBattleMode.BattleType == eBattleType.Main)
            {
                ConditionUI.Refresh(inStar);
            }
            else
            {
                UIHelper.SetActive(ConditionUI, false);
            }
        }

        private void UpdateGift(List<baseGift> giftList)
        {
            if (GiftUI != null && MyBattleMode.BattleType == eBattleType.Main)
            {
                GiftUI.Refresh(giftList, false);
            }
            else
            {
                UIHelper.SetActive(GiftUI, false);
            }
        }

        /// <summary>
        /// 根据当前battle的战斗数据显示，强行显示
        /// </summary>
        private void UpdateStar()
        {
            var starStatus = MyBattleMode.GetScoreKeeper.GetBattleStar(); //获得三星信息
            // StarList is indexed by the score keeper's array, so it needs at least that many
            // images.
            for (int i = 0; i < starStatus.Length; i++)
            {
                UIHelper.SetActive(StarList[i], starStatus[i]);
            }

            //强行亮星
            if (ConditionUI != null)
            {
                // Stars already saved in the battle flag are forced on in the condition UI, so
                // earlier results show even if the current run has not met them.
                var copyList = ManagerSave.Flags.GetBattleFlag(ManagerTempInfo.Temp.NewBattleCache.BattleID, ManagerTempInfo.Temp.NewBattleCache.Difficulty).BattleStarList;
                ConditionUI.UpdateStarForce(copyList);
            }
        }
    }
}
