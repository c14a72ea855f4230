/*
 * Sends the in-app purchase requests to the game server through a baseConnect component: fetching
 * the product menu for a platform, verifying a store receipt and obtaining an order id. Init takes
 * that component from the same GameObject and keeps it in a static field, so Init must run before
 * any request. Each request serializes a request object to JSON, posts it, deserializes the reply
 * and hands the caller a success flag with the response. A null response or a network error counts
 * as failure. Verification also shows its outcome to the player and updates the saved crystal
 * balance.
 */
using System;
using SimpleJson;
using Util;
using Obrivel;
using Iap;
using ZalviMex.NetworkData;
using ZalviMex;

//IAP網路交換類別
public class ConnectIap : UnityEngine.MonoBehaviour 
{
    /// <summary>
    /// Static, so every ConnectIap instance shares the connection set by the most recent Init call.
    /// </summary>
    private static baseConnect _serverConnect;
    public void Init()
    {
        _serverConnect=gameObject.GetComponent<baseConnect>();
    }
    public void RequestIapMenu(EIapPlatform inPlatform, Action<bool,ResponseIapMenu> inCallback)
    {
        RequestIapMenu tmp = new RequestIapMenu();
        tmp.platform = (int)inPlatform;
        JsonObject jsonSendObj = JsonSerializer.s_JsonSerializer.SerializeToJson(tmp);

        _serverConnect.JsonConnectNew("/iapb/menu", E_ConnectType.Post, jsonSendObj, new Action<NetworkError, JsonObject>(
        (NetworkError inError, JsonObject inResultJson) =>
        {
            ResponseIapMenu response = JsonSerializer.s_JsonSerializer.Deserialize<ResponseIapMenu>(inResultJson);
            // Either a missing reply or an error flag fails the request; the callback then gets
            // false plus whatever was deserialized, which may be null.
            if (response == null || inError.IsError)
            {
                ManagerInfo.ShowServerErrorMessage(inError);
                if (inCallback != null)
                {
                    inCallback(false,response);
                }

                return;
            }


            if (inCallback != null)
            {
                inCallback(true,response);
            }
        }), true);
    }
    public void RequestIapVerify(EIapPlatform inPlatform,ReceiptData inReceipt, Action<bool,ResponseIapVerify> inCallback)
    {
        RequestIapVerify tmp = new RequestIapVerify();
        tmp.platform = (int)inPlatform;
        tmp.receipt_data = inReceipt;
        JsonObject jsonSendObj = JsonSerializer.s_JsonSerializer.SerializeToJson(tmp);
        _serverConnect.JsonConnectNew("/iapb/verify", E_ConnectType.Post, jsonSendObj, new Action<NetworkError, JsonObject>(
        (NetworkError inError, JsonObject inResultJson) =>
        {
            ResponseIapVerify response = JsonSerializer.s_JsonSerializer.Deserialize<ResponseIapVerify>(inResultJson);
            // The network error is copied onto the response so that BaseIapAgent.DoIapVerify can
            // read its code, for example 2022, when deciding whether to retry.
            if (response != null)
            {
                response.Error = inError;
            }
            if (response == null || inError.IsError)
            {
                // The text is looked up under "Server_" plus the code, for example Server_2022. If
                // no text exists, code 2022 falls back to the timeout text and every other code to
                // the invalid-receipt text.
                string message=LocalizeManager.Instance.GetMessage("Server_"+inError.Code);
                if (String.IsNullOrEmpty(message))
                {
                    message = inError.Code == 2022 ? "Receipt check timeout" : "Invalid receipt";
                }
                // The callback runs only after the player closes the box, so a caller's retry
                // waits for that.
                UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Warning, message, () =>
                {
                    if (inCallback != null)
                    {
                        inCallback(false, response);
                    }
                });

                return;
            }
            // On success the server's crystal total replaces the local one. The success box is
            // skipped when response.old is true, and an open InspectPanel is refreshed.
            ManagerSave.Player.PlayerCrystal = response.player_crystal;
            if (!response.old)
                UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Infomation, LocalizeManager.Instance.GetMessage("IAP_PURCHASE_SUCCESS"));
            UGui.InspectPanel inspectPanel = UGui.CanvasControl.Instance.FindPanel<UGui.InspectPanel>();
            if (inspectPanel != null)
            {
                inspectPanel.Refresh(false);
            }
            if (inCallback != null)
            {
                inCallback(true, response);
            }
        }), true);
    }
    public void RequestIapOrderId(Action<bool,ResponseIapOrderId> inCallback)
    {
        RequestIapOrderId tmp = new RequestIapOrderId();
        JsonObject jsonSendObj = JsonSerializer.s_JsonSerializer.SerializeToJson(tmp);
        _serverConnect.JsonConnectNew("/iapb/orderid", E_ConnectType.Post, jsonSendObj, new Action<NetworkError, JsonObject>(
        (NetworkError inError, JsonObject inResultJson) =>
        {
            ResponseIapOrderId response = JsonSerializer.s_JsonSerializer.Deserialize<ResponseIapOrderId>(inResultJson);
            if (response == null || inError.IsError)
            {
                ManagerInfo.ShowServerErrorMessage(inError);
                if (inCallback != null)
                {
                    inCallback(false,response);
                }
                return;
            }


            if (inCallback != null)
            {
                inCallback(true,response);
            }
        }), true);
    }
}
