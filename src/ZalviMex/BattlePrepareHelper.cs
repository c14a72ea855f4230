namespace ZalviMex
{
    using UGui;

    /// <summary>
    /// Checks before a battle starts.
    /// </summary>
    public static class BattlePrepareHelper
    {
        /// <summary>
        /// False, after telling the player, when the biscuits don't pay the battle's cost.
        /// </summary>
        public static bool IsReadyForBattle(int inBattleId, eBattleDifficulty inDifficulty)
        {
            if (ManagerData.GameData.GetNewBattleInfo(inBattleId, inDifficulty).Biscuit <= ManagerSave.Player.PlayerBiscuit)
                return true;
            MessageBox.ShowMessage(MessageBox.E_MessageBoxTitle.Notice, LocalizeManager.Instance.GetMessage("Connect_BetteryNotEnough"));
            return false;
        }
    }
}
