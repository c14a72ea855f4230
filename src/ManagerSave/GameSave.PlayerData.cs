/*
 * Copies the player part of server answers into Player. The login answer sets currencies, the
 * supply count, tickets, characters and the PvP team; smaller answers update supply reloads, item
 * counts or one bought ticket. Tickets and items are found by id and created when missing, so a
 * repeated id updates one entry. Characters are rebuilt from scratch on each login answer.
 */
using UnityEngine;
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class GameSave
    {
        /// <summary>
        /// The login answer's currencies, tickets, characters, PvP team and supply reloads.
        /// </summary>
        public static void SetPlayerData(JSONObject inJson)
        {
            Player.PlayerCoin = inJson.GetIntValue("coin");
            Player.PlayerCrystal = inJson.GetIntValue("crystal");
            Player.FriendCoin = inJson.GetIntValue("friend_coin");
            // The supply count is read from the same login object through the setter the smaller
            // answers also use.
            SetItemSupplyInfo(inJson);

            // Because the list is cleared first, SetTicket creates a ticket for each id. A
            // repeated id in the list updates the ticket made earlier.
            Player.Tickets.Clear();
            foreach (JSONObject json in inJson["tickets"].list)
                SetTicket(json.GetIntValue("ticket_id"), json.GetIntValue("ticket_count"), json.GetIntValue("buy_count"));

            Player.Characters.Clear();
            foreach (JSONObject json in inJson["characters"].list)
            {
                unitCharacter character = new unitCharacter();
                // Each character is built fresh from its table id, then given its level and
                // equipment.
                character.SetData(json.GetIntValue("character_id"));
                character.Level = json.GetIntValue("level");
                character.Equip.Equip_SetInfo(json.GetIntValue("equip_id"));
                Player.Characters.Add(character);
            }

            Player.PvpTeams.CurrentTeam = JsonUtility.FromJson<BattleTeamData>(inJson["pvp_team"].ToString());
        }

        /// <summary>
        /// The supply reloads left, from a server answer.
        /// </summary>
        public static void SetItemSupplyInfo(JSONObject inJson)
        {
            Player.GetSupplyCount = inJson.GetIntValue("supply_count");
        }

        /// <summary>
        /// The reloaded items' counts: [{item_id, item_count}].
        /// </summary>
        public static void SupplyReloadItem(JSONObject inList)
        {
            foreach (JSONObject json in inList.list)
            {
                unitItem item = Player.FindItem(json.GetIntValue("item_id"));
                // An unknown item is added with only its data id set, then gets its count like a
                // known one. An item_count of 5 sets OwnerCount to 5, replacing the old count
                // rather than adding to it.
                if (item == null)
                {
                    item = new unitItem { DataID = json.GetIntValue("item_id") };
                    Player.Items.Add(item);
                }
                item.OwnerCount = json.GetIntValue("item_count");
            }
        }

        /// <summary>
        /// A bought ticket and the currencies after paying.
        /// </summary>
        public static void SetBuyTicket(ResponseBuyTicket inResponse)
        {
            SetTicket(inResponse.ticket_id, inResponse.ticket_count, inResponse.buy_count);
            // The currencies are overwritten with the server's totals after paying, not reduced
            // locally.
            Player.PlayerCoin = inResponse.coin;
            Player.PlayerCrystal = inResponse.crystal;
            Player.FriendCoin = inResponse.friend_coin;
        }

        private static void SetTicket(int inDataID, int inCount, int inBuyCount)
        {
            unitTicket ticket = Player.FindTicket(inDataID);
            if (ticket == null)
            {
                // A new ticket takes its row from GameData.GetTicket, which returns the default
                // for an unknown id.
                ticket = new unitTicket { Data = ManagerData.GameData.GetTicket(inDataID) };
                Player.Tickets.Add(ticket);
            }
            // Count and buy count are replaced, not added to.
            ticket.Count = inCount;
            ticket.BuyCount = inBuyCount;
        }
    }
}
