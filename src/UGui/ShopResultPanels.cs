namespace UGui
{
    using UnityEngine.UI;

    /// <summary>
    /// A new character arrives: its art and name.
    /// </summary>
    public class PetIsComing : BaseUiPanel
    {
        public Image ImageCharacter;
        public Text TextName;

        public void Refresh(unitCharacter inCharacter)
        {
            ManagerBundle.GameBundle.GetSpriteAsync(inCharacter.Picture, E_BundleKind.Characters, ImageCharacter, true);
            UIHelper.SetText(TextName, string.Format(LocalizeManager.Instance.GetMessage("PetIsComing_Text"), inCharacter.Info.Name));
        }
    }

    /// <summary>
    /// A gacha's prizes, one line a gift.
    /// </summary>
    public class GachaResultPanel : BaseUiPanel
    {
        public Text TextReward;

        public void Refresh(JSONObject inReward)
        {
            UIHelper.SetText(TextReward, string.Join("\n", Util.JsonHelper.JSONObjectToObject<ZalviMex.NetworkData.RewardData>(inReward).ToRewardStrings()));
        }
    }
}
