namespace Stores
{
    using System;
    using UGui;

    /// <summary>
    /// An announcement: its banner, and the screen (an AnnouncePanelName) that a tap on the banner opens.
    /// </summary>
    [Serializable]
    public class AnnounceTableData
    {
        public string BannerImage;
        public string PanelName;

        /// <summary>
        /// Opens the screen the announcement names; a name that isn't an AnnouncePanelName, or whose screen is not
        /// in the game, opens nothing.
        /// </summary>
        public static void OnOpenPanel(AnnounceTableData inData)
        {
            AnnouncePanelName panelName;
            Enum.TryParse(inData.PanelName, out panelName);
            switch (panelName)
            {
                case AnnouncePanelName.Battle:
                    CanvasControl.Instance.ShowPanel<BattleMenuPanel>("UGuiPrefabs/BattleMenuPanel").Refresh();
                    break;
                case AnnouncePanelName.Lottery:
                    CanvasControl.Instance.ShowPanel<GachaPanel>(GachaPanel.Name).Refresh();
                    break;
                case AnnouncePanelName.Store:
                    SystemSwitchHelper.ShowShopPanel(ShopPanel.EShopPage.Character, null);
                    break;
                case AnnouncePanelName.Mix:
                    CanvasControl.Instance.ShowPanel<MixItemPanel>("UGuiPrefabs/MixItemPanel").Refresh();
                    break;
                case AnnouncePanelName.Recipe:
                    CanvasControl.Instance.ShowPanel<RecipesPanel>("UGuiPrefabs/RecipesPanel");
                    break;
                case AnnouncePanelName.EquipReform:
                    SystemSwitchHelper.ShowEquipReformPanel();
                    break;
                case AnnouncePanelName.Announce:
                    CanvasControl.Instance.ShowPanel<AnnouncePanel>(AnnouncePanel.Name).Refresh(null);
                    break;
                case AnnouncePanelName.AnnounceDetail:
                    CanvasControl.Instance.ShowPanel<AnnouncePanel>(AnnouncePanel.Name).Refresh(inData);
                    break;
            }
        }
    }
}
