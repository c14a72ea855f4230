/*
 * Drives the message-box helpers end to end. Each test opens a box, clicks its buttons through
 * Program.Run, then reads back the shown text, the player's counts and the logged analytics hits.
 * Every test starts from the state the constructor builds, where the player holds 50 crystals and
 * 20 friend coins. Some tests first lower the server's crystal field so that a purchase is
 * refused. Results arrive through a nullable bool, so a test can tell a callback that has not run
 * yet (null) from a refusal (false).
 */
using System.Linq;
using Host;
using ManagerSave;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalviMex;

namespace Tests
{
    /// <summary>
    /// The message-box helpers: their boxes, the crystal check, the ticket purchase and the supply reload through
    /// the server stand-in, and the PvP log.
    /// </summary>
    [Collection("Game")]
    public class SystemTests
    {
        /// <summary>
        /// Resetting the loop before starting the game gives every test the same starting balances.
        /// The Collection attribute keeps these tests from running at the same time as others in
        /// that collection.
        /// </summary>
        public SystemTests()
        {
            EngineLoop.Reset();
            Screens.StartGame();
        }

        /// <summary>
        /// Text reads go through Program.Find. Shown uses GameObject.Find, which finds only active
        /// objects, so a hidden button counts as not shown.
        /// </summary>
        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }

        private static bool Shown(string path) { return GameObject.Find(path) != null; }

        [Fact]
        public void TicketPurchase_ConfirmedBuysAtTheFirstPriceThenAtTheLaterOne()
        {
            // The first purchase costs 10 crystals, so the balance falls from 50 to 40. The count
            // box shows the balance before paying.
            Screens.Open("MessageBoxHelper", "Ticket", "1");
            Assert.Equal("Not enough Gacha ticket. Buy one for 10 Crystals?", Text("UGui/MessageBox/TextMessage"));
            Assert.Equal("50", Text("UGui/MessageBox/PlayerHave/TextCount"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.False(Shown("UGui/MessageBox"));
            Assert.Equal(1, Player.FindTicket(1).Count);
            Assert.Equal(40, Player.PlayerCrystal);

            // A second purchase of the same ticket costs 30: 40 minus 30 leaves 10, and both Count
            // and BuyCount reach 2.
            bool? result = null;
            MessageBoxHelper.ShowTicketNotEnougth(1, r => result = r);
            Assert.Equal("Not enough Gacha ticket. Buy one for 30 Crystals?", Text("UGui/MessageBox/TextMessage"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.True(result);
            Assert.Equal(new[] { 2, 2, 10 }, new[] { Player.FindTicket(1).Count, Player.FindTicket(1).BuyCount, Player.PlayerCrystal });
        }

        [Fact]
        public void TicketConfirm_NoGivesFalseAndBuysNothing()
        {
            bool? result = null;
            MessageBoxHelper.ShowTicketNotEnougth(1, r => result = r);
            Program.Run("click UGui/MessageBox/ButtonCancel");
            Assert.False(result);
            // Cancelling creates no ticket entry at all, rather than an entry with a zero count.
            Assert.Null(Player.FindTicket(1));
            Assert.Equal(50, Player.PlayerCrystal);
        }

        [Fact]
        public void TicketNotForSale_OrOverItsLimit_SaysWhyAndGivesFalseWhenClosed()
        {
            // With no ticket 2 held, the helper takes its not-for-sale branch. There is no Cancel
            // button, so Ok is the only way out, and the callback runs only then, with false.
            Player.Tickets.RemoveAll(t => t.Data.ID == 2);
            bool? result = null;
            MessageBoxHelper.ShowTicketNotEnougth(2, r => result = r);
            Assert.Equal("Event ticket can't be bought (500 Coins).", Text("UGui/MessageBox/TextMessage"));
            Assert.False(Shown("UGui/MessageBox/ButtonCancel"));
            Assert.Null(result);
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.False(result);

            result = null;
            // Ticket 3 is over its purchase limit. The friend coins stay at 20, so nothing was
            // paid.
            MessageBoxHelper.ShowTicketNotEnougth(3, r => result = r);
            Assert.Equal("Raid ticket can't be bought any more.", Text("UGui/MessageBox/TextMessage"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.False(result);
            Assert.Equal(20, Player.FriendCoin);
        }

        [Fact]
        public void TicketRefusedByTheServer_ShowsItsErrorAndGivesFalseWhenClosed()
        {
            // Five crystals are fewer than the 10 the first ticket costs, so the server refuses.
            // Its error replaces the box, and the callback waits until that box is closed.
            Server.GameServer.State.SetField("crystal", 5);
            bool? result = null;
            MessageBoxHelper.ShowTicketNotEnougth(1, r => result = r);
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.Equal("Not enough to pay.", Text("UGui/MessageBox/TextMessage"));
            Assert.Null(result);
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.False(result);
            Assert.Null(Player.FindTicket(1));
        }

        [Fact]
        public void CrystalConfirm_ExactBalanceAsks_LowerBalanceRefuses()
        {
            bool? result = null;
            // A cost equal to the balance still asks for confirmation, with Ok and Cancel and the
            // crystal icon beside the balance.
            MessageBoxHelper.ShowCrystalConfirm("MessageBox_CostCrystal", "Connect_NoCrystal", 50, r => result = r);
            Assert.True(Shown("UGui/MessageBox/ButtonCancel"));
            Assert.Equal("[Icon_Crystal] 50", "[" + Program.Find("UGui/MessageBox/PlayerHave/IconKind/MyImage").GetComponent<Image>().sprite.name + "] " + Text("UGui/MessageBox/PlayerHave/TextCount"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.True(result);

            // One crystal more than the player holds gives a one-button refusal that reports
            // false.
            MessageBoxHelper.ShowCrystalConfirm("MessageBox_CostCrystal", "Connect_NoCrystal", 51, r => result = r);
            Assert.Equal("Not enough crystals.", Text("UGui/MessageBox/TextMessage"));
            Assert.False(Shown("UGui/MessageBox/ButtonCancel"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            Assert.False(result);
        }

        [Fact]
        public void SupplyReload_PaysRefillsLogsAndShowsTheRefillsLeft()
        {
            bool done = false;
            // Items 1 and 5 each end at 3, the reload costs 10 crystals (50 to 40) and the refills
            // left fall to 2. The flag is already true on return, so the whole purchase completes
            // within this call.
            CostCrystalHelper.BuyItemSupplyReload(new System.Collections.Generic.List<int> { 1, 5 }, () => done = true);
            Assert.True(done);
            Assert.Equal(new[] { 40, 3, 3, 2 }, new[] { Player.PlayerCrystal, Player.FindItem(1).OwnerCount, Player.FindItem(5).OwnerCount, Player.GetSupplyCount });
            Assert.Equal("Supplies refilled. Refills left: 2", Text("UGui/MessageBox/TextMessage"));
            // The analytics hit records the 10 crystals paid.
            Assert.Contains("event ShopCrystal ItemSupplyReload  10", GoogleAnalyticsV4.Hits);
        }

        [Fact]
        public void SupplyReloadRefused_ShowsTheErrorAndRunsNothingElse()
        {
            // Four crystals are fewer than the reload's cost of 10, so nothing is paid, no item
            // changes and no hit is logged.
            Server.GameServer.State.SetField("crystal", 4);
            bool done = false;
            CostCrystalHelper.BuyItemSupplyReload(new System.Collections.Generic.List<int> { 1 }, () => done = true);
            Assert.False(done);
            Assert.Equal("Not enough to pay.", Text("UGui/MessageBox/TextMessage"));
            Assert.Equal(new[] { 50, 3 }, new[] { Player.PlayerCrystal, Player.FindItem(1).OwnerCount });
            Assert.Empty(GoogleAnalyticsV4.Hits);
        }

        [Fact]
        public void PvpLog_LogsTheLeaderEachMemberAndEachEquip()
        {
            // Hits follow the team order: the leader, then each member followed by that member's
            // equips, so member 1's equip 301 comes before member 2.
            PvpPrepareHelper.GALogPvP();
            Assert.Equal(new[] { "event PVP PvpLeader 1 0", "event PVP PvpMemeber 1 0", "event PVP PvpEquip 301 0", "event PVP PvpMemeber 2 0" }, GoogleAnalyticsV4.Hits);
        }

        [Fact]
        public void Maintenance_ShowsTheServersDescriptionOrTheDefault()
        {
            // An empty JSON object has no description field, so the default maintenance text
            // shows. Ok closes that box before the second one opens.
            JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
            MessageBoxHelper.ShowMaintains(json);
            Assert.Equal("The server is under maintenance.", Text("UGui/MessageBox/TextMessage"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            json.AddField("description", "Back at noon.");
            MessageBoxHelper.ShowMaintains(json);
            Assert.Equal("Back at noon.", Text("UGui/MessageBox/TextMessage"));
        }
    }
}
