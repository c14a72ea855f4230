using System;
using System.Collections.Generic;

public static partial class ManagerConnect
{
    public static ConnectItem Item = new ConnectItem();
}

/// <summary>
/// Item requests.
/// </summary>
public class ConnectItem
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
