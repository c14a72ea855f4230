namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// A character's stats at its level: each base stat grows a tenth of itself a level.
    /// </summary>
    public class CharacterInfoUI : MonoBehaviour
    {
        public Text TextHP;
        public Text TextAtk;
        public Text TextDef;
        public Text TextSpeed;

        public void Refresh(unitCharacter inCharacter, bool inAnimation)
        {
            int grow = inCharacter.Level - 1;
            UIHelper.SetText(TextHP, (inCharacter.Info.BaseHP * (10 + grow) / 10).ToString());
            UIHelper.SetText(TextAtk, (inCharacter.Info.BaseAtk * (10 + grow) / 10).ToString());
            UIHelper.SetText(TextDef, (inCharacter.Info.BaseDef * (10 + grow) / 10).ToString());
            UIHelper.SetText(TextSpeed, (inCharacter.Info.BaseSpeed * (10 + grow) / 10).ToString());
        }
    }

    /// <summary>
    /// A talent's icon, with its level.
    /// </summary>
    public class SkillIcon : MonoBehaviour
    {
        public Image ImageIcon;
        public Text TextLevel;

        public void Refresh(unitSkill inSkill, bool inShowLevel)
        {
            ManagerBundle.GameBundle.GetSpriteAsync("Skill_" + inSkill.Info.ID, E_BundleKind.Icon_Others, ImageIcon);
            UIHelper.SetActive(TextLevel, inShowLevel);
            UIHelper.SetText(TextLevel, "Lv." + inSkill.Level);
        }
    }

    /// <summary>
    /// A character's leader skill title.
    /// </summary>
    public class LeaderSkillInfoUI : MonoBehaviour
    {
        public Text TextTitle;

        public void Refresh(unitCharacter inCharacter)
        {
            UIHelper.SetText(TextTitle, inCharacter.LeaderTitle);
        }
    }
}
