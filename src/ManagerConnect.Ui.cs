using System;
using System.Collections.Generic;
using UnityEngine;
using ZalviMex.NetworkData;

public static partial class ManagerConnect
{
    public static ConnectItem Item = new ConnectItem();
    public static ConnectShop Shop = new ConnectShop();
}

/// <summary>
/// Item requests.
/// </summary>
public partial class ConnectItem
{
    /// <summary>
    /// Refills the listed supply items, paid in crystals. The answer holds the price, the crystals left, the supply
    /// reloads left and the items' counts.
    /// </summary>
    public void SupplyReload(List<int> inList, Action<JSONObject> inCallback)
    {
        JSONObject ids = new JSONObject(JSONObject.Type.ARRAY);
        foreach (int id in inList)
            ids.Add(id);
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("ids", ids);
        ManagerConnect.JsonConnect("/item/supply_reload", json, inCallback);
    }
}

/// <summary>
/// Shop requests.
/// </summary>
public partial class ConnectShop
{
    /// <summary>
    /// Buys one ticket at the price the player was shown; the server checks it. On success the save holds the
    /// ticket and the currencies after paying; on an error the box shows it and the callback gets false when it
    /// closes.
    /// </summary>
    public void RequestBuyTicket(int inTicketId, int inPrice, Action<bool, ResponseBuyTicket> inCallback)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("ticket_id", inTicketId);
        json.AddField("price", inPrice);
        ManagerConnect.JsonConnect("/shop/buy_ticket", json, _value =>
        {
            if (!ManagerInfo.ServerCallbackCheck(LocalizeManager.Instance.GetMessage("MessageBox_Title_Notice"), _value, () => inCallback(false, null)))
                return;
            ResponseBuyTicket response = JsonUtility.FromJson<ResponseBuyTicket>(_value.ToString());
            ManagerSave.GameSave.SetBuyTicket(response);
            inCallback(true, response);
        });
    }
}
