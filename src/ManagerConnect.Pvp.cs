using System;
using UnityEngine;
using ZalviMex.NetworkData;

public static partial class ManagerConnect
{
    public static ConnectPvp PvpConnect = new ConnectPvp();
}

/// <summary>
/// PvP requests.
/// </summary>
public class ConnectPvp
{
    /// <summary>
    /// Saves the PvP team; on success the save holds it. With inShowError an error is shown before the callback
    /// gets false.
    /// </summary>
    public void RequestSavePvpTeam(TeamsData inTeams, Action<bool, ResponseSaveTeamup> inCallback, bool inShowError)
    {
        JSONObject json = new JSONObject(JsonUtility.ToJson(inTeams.CurrentTeam));
        ManagerConnect.JsonConnect("/pvp/save_team", json, _value =>
        {
            if (_value.HasField("error"))
            {
                if (inShowError)
                    ManagerInfo.ServerCallbackCheck(LocalizeManager.Instance.GetMessage("MessageBox_Title_Notice"), _value, () => inCallback(false, null));
                else
                    inCallback(false, null);
                return;
            }
            ResponseSaveTeamup response = JsonUtility.FromJson<ResponseSaveTeamup>(_value.ToString());
            ManagerSave.Player.PvpTeams.CurrentTeam = response.pvp_team;
            inCallback(true, response);
        });
    }
}
