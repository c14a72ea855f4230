using System;
using UnityEngine;
using ZalviMex.NetworkData;

public static partial class ManagerConnect
{
    public static ConnectBattle Battle = new ConnectBattle();
    public static ConnectActivityRankingInfo ActivityRankingInfo = new ConnectActivityRankingInfo();
    public static ConnectPvp PvpConnect = new ConnectPvp();
}

/// <summary>
/// Battle requests.
/// </summary>
public partial class ConnectBattle
{
    /// <summary>
    /// Claims a chapter's star reward ({id}): the answer holds the reward.
    /// </summary>
    public void BattleGetStarReward(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/battle/star_reward", inJson, inCallback);
    }
}

/// <summary>
/// Activity ranking requests.
/// </summary>
public partial class ConnectActivityRankingInfo
{
    /// <summary>
    /// Loads inCount ranking rows from rank inStart on and adds them to the event's rows in the save; the callback
    /// gets whether it worked and whether the last row came.
    /// </summary>
    public void GetActivityRankingTop(int inEventId, int inStart, int inCount, Action<bool, bool> inCallback)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("event_id", inEventId);
        json.AddField("start", inStart);
        json.AddField("count", inCount);
        ManagerConnect.JsonConnect("/activity/ranking_top", json, _value =>
        {
            if (!ManagerInfo.ServerCallbackCheck(LocalizeManager.Instance.GetMessage("MessageBox_Title_Notice"), _value, () => inCallback(false, false)))
                return;
            ActivityRankData data = ManagerSave.Player.ActivityRankdataList.Find(x => x.rank_id == inEventId);
            if (data == null)
            {
                data = new ActivityRankData { rank_id = inEventId };
                ManagerSave.Player.ActivityRankdataList.Add(data);
            }
            foreach (JSONObject row in _value["list"].list)
                data.rankdata_list.Add(JsonUtility.FromJson<RankData>(row.ToString()));
            inCallback(true, _value["is_max"].b);
        });
    }
}

/// <summary>
/// PvP requests.
/// </summary>
public partial class ConnectPvp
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
