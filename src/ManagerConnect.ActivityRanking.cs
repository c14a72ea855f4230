using System;
using UnityEngine;
using ZalviMex.NetworkData;

public static partial class ManagerConnect
{
    public static ConnectActivityRankingInfo ActivityRankingInfo = new ConnectActivityRankingInfo();
}

/// <summary>
/// Activity ranking requests.
/// </summary>
public class ConnectActivityRankingInfo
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
