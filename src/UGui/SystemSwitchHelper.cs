namespace UGui
{
    using System;

    /// <summary>
    /// The game's features that open with the player's progress.
    /// </summary>
    public enum eSystemSwitchType
    {
        Gacha,
        RecipeItem,
        MixItem,
        ActivityQuest,
        MainQuest,
        TunTownMap,
        Album,
        EquipReform,
        ShopCharacter,
        ShopCoinPackage,
        ShopCrystalPackage,
        ShopCrystal,
        FragmentSystem,
    }

    /// <summary>
    /// The features' locks: a feature is open once the save's switches hold it.
    /// </summary>
    public static class SystemSwitchHelper
    {
        public static bool IsLock(eSystemSwitchType inType)
        {
            return !ManagerSave.Flags.SystemSwitches.Contains(inType);
        }

        public static void ShowLockMessage(Action inCallback)
        {
            MessageBox.ShowMessage(LocalizeManager.Instance.GetMessage("MessageBox_Title_Notice"), LocalizeManager.Instance.GetMessage("SystemSwitch_Lock"), inCallback);
        }

        /// <summary>
        /// The equipment reform is not in the game yet.
        /// </summary>
        public static void ShowEquipReformPanel()
        {
            if (IsLock(eSystemSwitchType.EquipReform))
            {
                ShowLockMessage(null);
                return;
            }
            MessageBoxHelper.ShowWorking(null);
        }

        /// <summary>
        /// Opens the shop at a page; inCloseCallback runs when it is closed.
        /// </summary>
        public static void ShowShopPanel(ShopPanel.EShopPage inPage, Action inCloseCallback)
        {
            CanvasControl.Instance.ShowPanel<ShopPanel>(ShopPanel.Name).Refresh(inPage, inCloseCallback);
        }

        /// <summary>
        /// The top bar shows the player's counts again.
        /// </summary>
        public static void RefreshInspectCount()
        {
            InspectPanel panel = CanvasControl.Instance.FindPanel<InspectPanel>();
            if (panel != null)
                panel.Refresh(false);
        }
    }
}
