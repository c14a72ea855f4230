/*
 * Static helpers for shop purchases, message boxes, PvP analytics and StringBuilder.
 * BuyItemSupplyReload sends a supply reload purchase, applies the server's crystal balance and
 * item list to the save data, and confirms to the player. The MessageBoxHelper methods build
 * localized messages and show them; the purchase prompts pass the player's answer to a callback
 * and buy a ticket on confirmation. GALogPvP reports the current PvP team to analytics.
 */
using System;
using System.Collections.Generic;
using UGui;
using ZalviMex.NetworkData;
using System.Linq.Expressions;
using System.Text;

namespace ZalviMex
{
 public static class CostCrystalHelper
    {
        public static void BuyItemSupplyReload(List<int> inList,Action inCallback = null)
        {
            ManagerConnect.Item.SupplyReload(inList, (value) =>
            {
                // Returns quietly when ServerCallbackCheck rejects the reply, so inCallback runs
                // only on success.
                if (!ManagerInfo.ServerCallbackCheck("DoBuyBiscuit", value))
                {
                    return;
                }
                // The price field is logged as an absolute value, so -30 logs 30; a missing field
                // logs 0.
                int price = value.HasField("price") ? UnityEngine.Mathf.Abs(value["price"].IntNum) : 0;
                Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                    (
                        eTrackerEvent.ShopCrystal.ToString(), 
                        eShopAction.ItemSupplyReload.ToString(), 
                        string.Empty, 
                        price
                    );
                ManagerSave.GameSave.SetItemSupplyInfo(value);
                if (value.HasField("crystal"))
                {
                    // The server's total replaces the local crystal count instead of the price
                    // being subtracted locally.
                    ManagerSave.Player.PlayerCrystal = value["crystal"].IntNum;
                    UnityEngine.Debug.Log("Cost: " + value["price"].IntNum + "\tNow: " + ManagerSave.Player.PlayerCrystal.ToString());
                }
                if (value.HasField("list"))
                {
                    ManagerSave.GameSave.SupplyReloadItem(value["list"]);
                }
                // The success text is formatted with the supply count after the reload has been
                // applied.
                string messageContent = string.Format(LocalizeManager.Instance.GetMessage("PrepareItemPanel_BuySupplySuccess"), ManagerSave.Player.GetSupplyCount);
                MessageBox.Instance.Show(LocalizeManager.Instance.GetMessage("MessageBox_Title_Infomation"), messageContent);
                if (inCallback != null)
                {
                    inCallback();
                }
            });
        }
    }
}

namespace UGui
{
    //UGui 的 Message Box
    public static class MessageBoxHelper
    {
        #region Message Box
        /// <summary>
        /// 顯示一般公用Loading訊息框
        /// </summary>
        public static void ShowWorking(Action inCallback = null)
        {
            MessageBox.Instance.Show
                (
                    LocalizeManager.Instance.GetMessage("MessageBox_Title_Infomation"), 
                    LocalizeManager.Instance.GetMessage("MessageBox_Working"), 
                    inCallback
                );
        }
        /// <summary>
        /// 顯示水晶不足
        /// </summary>
        public static void CrystalNotEnougth(Action inCallback = null)
        {
            MessageBox.Instance.Show
                (
                      LocalizeManager.Instance.GetMessage("MessageBox_Title_Notice"),
                      LocalizeManager.Instance.GetMessage("Connect_NoCrystal"),
                      inCallback
                );            
        }


        /// <summary>
        /// 顯示伺服器狀態
        /// </summary>
        /// <param name="inJson"></param>
        /// <param name="inCallback"></param>
        public static void ShowMaintains(JSONObject inJson, Action inCallback = null)
        {
            //顯示訊息 : 伺服器維護中
            string messageContent = LocalizeManager.Instance.GetMessage("System_ServerMaintenance");
            // A description sent by the server replaces the default maintenance text.
            if (inJson.HasField("description"))
            {
                messageContent = inJson.GetStrValue("description");
            }
            MessageBox.Instance.Show(LocalizeManager.Instance.GetMessage("System_ServerNotification"), messageContent, inCallback);
        }
        #endregion
        #region Show Buy Messge Box
        //購買
        //strEnougth 水晶足夠用
        //strNotEnougth 水晶不足
        public static void ShowCrystalConfirm(string strEnougth, string strNotEnougth, int inCrystal, Action<bool> callback)
        {
            // With too few crystals, only an information box is shown and the callback gets false
            // when it closes; for example, 50 crystals against a price of 80 gives false.
            // Otherwise a confirmation formatted with the price passes the player's answer to the
            // callback.
            if (ManagerSave.Player.PlayerCrystal < inCrystal)
            {
                MessageBox.Instance.Show
                    (
                        LocalizeManager.Instance.GetMessage("MessageBox_Title_Infomation"),
                        LocalizeManager.Instance.GetMessage(strNotEnougth),
                        () => callback(false)
                    );
            }
            else
            {

                string messageContent = string.Format(LocalizeManager.Instance.GetMessage(strEnougth), inCrystal);
                MessageBox.Instance.ShowConfirm
                                    (
                                        LocalizeManager.Instance.GetMessage("MessageBox_Title_Question"),
                                        messageContent,
                                        callback,
                                        new PlayerHaveUI.OwnerKindParam() { Kind = E_OwnerKind.Crystal }
                                    );
            }
        }

        public static void ShowTicketNotEnougth(int inTicketId,Action<bool> inCallback)
        {
            unitTicket ticket = ManagerSave.Player.FindTicket(inTicketId);
            baseTicket SettleTicket = ManagerData.GameData.GetTicket(inTicketId);
            string message = string.Empty;
            // Checks run in order: the ticket type cannot be bought, then the player's ticket is
            // over its buy limit, and only then does it offer to buy one.
            if (!SettleTicket.CanBuy)
            {
                message = string.Format(LocalizeManager.Instance.GetMessage("Message_TicketCantBuy"), SettleTicket.Name, SettleTicket.PriceName, ticket == null ? SettleTicket.FirstBuyPrice : ticket.NowPrice);
                MessageBox.Instance.Show
                (
                    LocalizeManager.Instance.GetMessage("MessageBox_Title_Infomation"),
                    message,
                    () => inCallback(false)
                );
                return;
            }
            // A player who holds none of this ticket is never over the limit.
            bool isOverBuyLimit = ticket == null ? false : ticket.IsOverBuyLimit;
            if (isOverBuyLimit)
            {
                message = string.Format(LocalizeManager.Instance.GetMessage("Message_TicketBuyLimit"), ticket.Name);
                MessageBox.Instance.Show
                (
                    LocalizeManager.Instance.GetMessage("MessageBox_Title_Infomation"),
                    message,
                    () => inCallback(false)
                );
                return;
            }
            // The player's current ticket price is used, or the first-buy price when the player
            // has none of this ticket.
            int nowPrice = ticket == null ? SettleTicket.FirstBuyPrice : ticket.NowPrice;


            message = string.Format(LocalizeManager.Instance.GetMessage("Message_TicketNotEnougth"), SettleTicket.Name, SettleTicket.PriceName, nowPrice);
            MessageBox.Instance.ShowConfirm
            (
                LocalizeManager.Instance.GetMessage("MessageBox_Title_Question"),
                message,
                (bool ret) =>
                {
                    if (ret)
                    {
                        // On confirmation, the purchase request carries the price that was
                        // displayed, and its success decides the callback; declining reports
                        // false.
                        ManagerConnect.Shop.RequestBuyTicket(inTicketId, nowPrice, (bool bSuccess, ResponseBuyTicket response) =>
                        {
                            inCallback(bSuccess);
                        });
                    }
                    else
                    {
                        inCallback(false);
                    }
                },
                new PlayerHaveUI.OwnerKindParam(SettleTicket.PriceType)
            );
        }

        public static void ShowServerErrorCode(int inCode, Action callback = null)
        {
            // Shows the localized text stored under "Server_" plus the code, for example
            // Server_2022.
            string key = "Server_" + inCode;
            string message = LocalizeManager.Instance.GetMessage(key);

            MessageBox.ShowMessage(
                MessageBox.E_MessageBoxTitle.Infomation,
                message,
                callback);
        }
        
        public static void ShowLocalizeMessage(MessageBox.E_MessageBoxTitle inType, string inLocalize, Action callback = null)
        {
            string message = LocalizeManager.Instance.GetMessage(inLocalize);
            MessageBox.ShowMessage(
                inType,
                message,
                callback);
        }
        #endregion

    }
}

namespace ZalviMex
{
    public static class PvpPrepareHelper
    {
        public static void GALogPvP(ePvpAction inType,string inLable,long inValue=0)
        {
            
                                // Sends a PVP event whose action is the enum name and whose label
                                // is inLable.
                                Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                                (
                                        eTrackerEvent.PVP.ToString(), 
                                        inType.ToString(),
                                        inLable,
                                        inValue
                                );
            
        }
        public static void GALogPvP()
        {
                // Logs the leader, then each member slot holding a positive id, plus that
                // character's equipment when it is equipped with a positive data id; slots at 0 or
                // below are skipped.
                BattleTeamData team= ManagerSave.Player.PvpTeams.CurrentTeam;
                    GALogPvP(ePvpAction.PvpLeader,team.LeaderId.ToString(),0);
                    List<int> members=team.members;
                    for(int i=0;i<members.Count;i++)
                    {
                            if(members[i]>0)
                            {
                                GALogPvP(ePvpAction.PvpMemeber,members[i].ToString(),0);
                                unitCharacter character=ManagerSave.Player.FindCharacter(members[i]);
                                if(character!=null)
                                {
                                    unitEquip equip=character.Equip;
                                    if(character.IsEquiped && equip.DataID>0)
                                        GALogPvP(ePvpAction.PvpEquip,equip.DataID.ToString(),0);
                                }
                            }
                    }
        }
        
    }


}

namespace Obrivel
{
    public static class StringHelper
    {
        public static void Clear(this StringBuilder value)
        {
            // Length is set to 0 first because Capacity cannot be set below Length, and this lets
            // the next line set Capacity to 0.
            value.Length = 0;
            value.Capacity = 0;
        }
    }
}
