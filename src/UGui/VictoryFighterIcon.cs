using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UGui
{
    /// <summary>
    /// A fighter's place on the result page: the fighter moves to it, then its level and experience bar fill to the
    /// server's figures, with a level-up mark when the level rose.
    /// </summary>
    public class VictoryFighterIcon : MonoBehaviour
    {
        public Image ImageIcon;
        public Text TextLevel;
        public Text TextExp;
        public Image ImageExp;
        public GameObject LevelUpObject;
        public ParticleSystem LvVfx;
        public float ExpTime = 1f;

        private ZalviMex.FighterCommander Fighter;
        private int OldLevel;
        private Tween ExpTween;
        private Action OnComplete;

        /// <summary>
        /// Shows the fighter's character at its level before the battle and moves the fighter here in inTime.
        /// </summary>
        public void Setup(ZalviMex.FighterCommander inFighter, float inTime)
        {
            Fighter = inFighter;
            unitCharacter character = ManagerSave.Player.FindCharacter(inFighter.CharacterID);
            OldLevel = character == null ? 1 : character.Level;
            ManagerBundle.GameBundle.GetSpriteAsync(ManagerData.GameData.GetCharacter(inFighter.CharacterID).IconID, E_BundleKind.Icon_Characters, ImageIcon);
            UIHelper.SetText(TextLevel, "Lv." + OldLevel);
            UIHelper.SetText(TextExp, string.Empty);
            UIHelper.SetFillAmount(ImageExp, 0);
            UIHelper.SetActive(LevelUpObject, false);
            UIHelper.SetActive(LvVfx, false);
            inFighter.transform.DOMove(transform.position, inTime);
        }

        public int GetFighterID()
        {
            return Fighter.CharacterID;
        }

        /// <summary>
        /// Fills the bar to the experience within the new level; inCallback runs once it is shown.
        /// </summary>
        public void ShowExp(BattleEndCharacterData inData, Action inCallback)
        {
            OnComplete = inCallback;
            UIHelper.SetText(TextLevel, "Lv." + inData.character_level);
            UIHelper.SetText(TextExp, inData.character_exp + "/" + inData.character_allexp);
            if (inData.character_level > OldLevel)
            {
                UIHelper.SetActive(LevelUpObject, true);
                UIHelper.SetActive(LvVfx, true);
                LvVfx.Play();
            }
            float fill = inData.character_allexp > 0 ? (float)inData.character_exp / inData.character_allexp : 0f;
            ExpTween = DOTween.To(() => ImageExp.fillAmount, x => ImageExp.fillAmount = x, fill, ExpTime).OnComplete(FinishShowExp);
        }

        /// <summary>
        /// Jumps to the end of the experience display.
        /// </summary>
        public void OnFinishShowExp()
        {
            ExpTween.Complete();
        }

        public void StopLvVfx()
        {
            UIHelper.SetActive(LvVfx, false);
        }

        private void FinishShowExp()
        {
            Action callback = OnComplete;
            OnComplete = null;
            if (callback != null)
                callback();
        }
    }
}
