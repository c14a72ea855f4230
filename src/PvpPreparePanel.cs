using UGui;
using UnityEngine.UI;

/// <summary>
/// The PvP preparation: the saved PvP team.
/// </summary>
public class PvpPreparePanel : BaseUiPanel
{
    public const string Name = "UGuiPrefabs/PvpPreparePanel";

    public Text TextLeader;

    public void RefreshTeamUI()
    {
        UIHelper.SetText(TextLeader, ManagerData.GameData.GetCharacter(ManagerSave.Player.PvpTeams.CurrentTeam.LeaderId).Name);
    }
}
