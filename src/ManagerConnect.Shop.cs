using System;
using UnityEngine;
using ZalviMex.NetworkData;

public static partial class ManagerConnect
{
    public static ConnectShop Shop = new ConnectShop();
    public static ConnectGacha Gacha = new ConnectGacha();

    private static ConnectIap _iap;

    /// <summary>
    /// The IAP requests: a ConnectIap on an object of its own with the baseConnect it sends through.
    /// </summary>
    public static ConnectIap Iap
    {
        get
        {
            if (_iap == null)
            {
                GameObject go = new GameObject("ConnectIap");
                go.AddComponent<baseConnect>();
                _iap = go.AddComponent<ConnectIap>();
                _iap.Init();
            }
            return _iap;
        }
    }
}

/// <summary>
/// Shop requests.
/// </summary>
public class ConnectShop
{
    /// <summary>
    /// Buys a product at its table price; the server checks it. On success the save holds the goods (the answer's
    /// reward, given back applied), the currencies and the ticket after paying; on an error the box shows it and
    /// the callback gets false when it closes.
    /// </summary>
    public void RequestShopBuy(ShopProduct inProduct, Action<bool, ResponseShopBuy> inCallback)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("product_id", inProduct.ID);
        ManagerConnect.JsonConnect("/shop/buy", json, _value =>
        {
            if (!ManagerInfo.ServerCallbackCheck(LocalizeManager.Instance.GetMessage("MessageBox_Title_Notice"), _value, () => inCallback(false, null)))
                return;
            ResponseShopBuy response = JsonUtility.FromJson<ResponseShopBuy>(_value.ToString());
            response.reward = ManagerSave.Player.UpdateReward(_value["reward"], new LogParam { Event = eTrackerEvent.Shop.ToString(), Action = "ShopBuy", Label = inProduct.Name });
            ManagerSave.Player.PlayerCoin = response.coin;
            ManagerSave.Player.PlayerCrystal = response.crystal;
            ManagerSave.Player.FriendCoin = response.friend_coin;
            if (inProduct.TicketId > 0)
                ManagerSave.Player.FindTicket(inProduct.TicketId).Count = response.ticket_count;
            inCallback(true, response);
        });
    }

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

/// <summary>
/// Gacha requests.
/// </summary>
public class ConnectGacha
{
    /// <summary>
    /// Draws once (action 0) or the lottery's multi-draw (1): {cost_type, cost_coin, reward}; the client takes the
    /// cost off the currency and applies the reward.
    /// </summary>
    public void DoGacha(int inGachaId, int inAction, Action<JSONObject> inCallback)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("id", inGachaId);
        json.AddField("action", inAction);
        ManagerConnect.JsonConnect("/gacha/do", json, inCallback);
    }
}
