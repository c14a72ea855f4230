namespace UGui
{
    using UnityEngine.UI;

    /// <summary>
    /// The bar of the player's coins and crystals.
    /// </summary>
    public class InspectPanel : BaseUiPanel
    {
        public Text TextCoin;
        public Text TextCrystal;

        /// <summary>
        /// Shows the save's amounts again.
        /// </summary>
        public void Refresh(bool inAnimation)
        {
            UIHelper.SetText(TextCoin, ManagerSave.Player.PlayerCoin.ToString());
            UIHelper.SetText(TextCrystal, ManagerSave.Player.PlayerCrystal.ToString());
        }
    }
}
