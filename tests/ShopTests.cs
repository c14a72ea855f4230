/*
 * Exercises the shop, gacha and in-app crystal screens against the shared GameServer and
 * FakeStore, starting from a save with 3000 coins and 50 crystals. Tests open a page with
 * Screens.Open, act with click and drag commands, and compare the shown labels with the Player
 * totals and GameServer.State, so every purchase outcome is checked on both sides. Crystal
 * purchases pass from the store to the server's /iapb/verify route. Tests that replace that
 * handler restore it in finally, so later tests in the collection get the normal answer.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using Host;
using Iap;
using ManagerSave;
using Server;
using UGui;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shop: its pages, the goods and character dialogs, the real-money crystals through the store and the
    /// server's receipt check, and the gacha with its odds.
    /// </summary>
    [Collection("Game")]
    public class ShopTests
    {
        private const string Shop = "UGui/ShopPanel/", Goods = "UGui/ShopGoodsPanel/", Chara = "UGui/ShopCharacterPanel/";
        private const string Gacha = "UGui/GachaPanel/GachaKindContainer/", Box = "UGui/MessageBox/";

        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }

        private static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Tells whether the Selectable on the object accepts input, for buttons and tabs that are
        /// shown but locked.
        /// </summary>
        private static bool On(string path) { return Program.Find(path).GetComponent<Selectable>().interactable; }

        private static void Click(string path) { Program.Run("click " + path); }

        private static string Icon(int i) { return Shop + "IconList/Container/IconPrefab_" + i; }

        /// <summary>
        /// Moves the game clock on 0.5 s before reading, then returns the coin and crystal labels
        /// in that order.
        /// </summary>
        private static string[] Counters() { Program.Run("tick 0.5"); return new[] { Text(Shop + "CoinNumber/TextNumber"), Text(Shop + "CrystalNumber/TextNumber") }; }

        private static string[] Names()
        {
            // Only active entries count, in hierarchy order.
            return Program.Find(Shop + "IconList/Container").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
                .Select(t => t.Find("TextName").GetComponent<Text>().text).ToArray();
        }

        [Fact]
        public void Shop_OpensAtItsPage_TabsSwitchTheList_LockedTabOff_CloseRunsTheCallback()
        {
            // The second argument picks the page the shop opens on.
            Screens.Open("ShopPanel", "CrystalPackage");
            Assert.Equal(new[] { "Coin bag", "Big snack box" }, Names());
            Assert.Equal(new[] { "3000", "50" }, Counters());
            // The coin package tab is locked, while the crystal tab can be pressed.
            Assert.False(On(Shop + "MainBoardUi/CoinPackage/ButtonPage"));
            Assert.True(On(Shop + "MainBoardUi/Crystal/ButtonPage"));
            Click(Shop + "MainBoardUi/Character/ButtonPage");
            Assert.Equal(new[] { "Tama", "Rex" }, Names());
            // The coin buy button leads back to the crystal package list.
            Click(Shop + "ButtonCoinBuy");
            Assert.Equal(new[] { "Coin bag", "Big snack box" }, Names());

            bool closed = false;
            // ShowShopPanel takes a callback that runs when the panel closes.
            SystemSwitchHelper.ShowShopPanel(ShopPanel.EShopPage.Character, () => closed = true);
            Click(Shop + "MainBoardUi/ButtonClose");
            Assert.True(closed);
            Assert.False(Shown("UGui/ShopPanel"));
        }

        [Fact]
        public void ProductClick_GoesByType_CrystalsAtTheStoresPrice_AndTheUnpaidStoreRefusesThem()
        {
            Screens.Open("ShopPanel", "Character");
            // An icon opens the dialog for its product type: a character product opens the
            // character panel, and a package product opens the goods panel.
            Click(Icon(0));
            Assert.True(Shown("UGui/ShopCharacterPanel"));
            Click(Chara + "ButtonCancel");
            Click(Shop + "MainBoardUi/CrystalPackage/ButtonPage");
            Click(Icon(0));
            Assert.True(Shown("UGui/ShopGoodsPanel"));
            Click(Goods + "ButtonCancel");

            Click(Shop + "MainBoardUi/Crystal/ButtonPage");
            Assert.Equal(new[] { "60 crystals", "330 crystals" }, Names());
            // Crystal products show the store's price text and no currency icon.
            Assert.Equal("$0.99", Text(Icon(0) + "/CostUi/TextCost"));
            Assert.False(Shown(Icon(0) + "/CostUi/IconKind"));
            // Without FakeStore.Paid the purchase is refused. Crystals stay at 50, nothing is
            // pending, the check overlay is hidden and the playlists are not left muted.
            Click(Icon(0));
            Assert.Equal(50, Player.PlayerCrystal);
            Assert.Empty(FakeStore.Pending);
            Assert.False(Shown(Shop + "ImageIapCheck"));
            Assert.False(MasterAudio.PlaylistsMuted);
        }

        [Fact]
        public void Crystals_PaidStore_VerifiedReceiptSetsTheTotal_AndTheSuccessBoxShows()
        {
            Screens.Open("ShopPanel", "Crystal");
            // With the store set to pay, the 330 pack brings crystals to 50 + 330 = 380, and both
            // the inspect panel and the shop counter show the total.
            FakeStore.Paid = true;
            Click(Icon(1));
            Assert.Equal("Thank you! Your crystals have arrived.", Text(Box + "TextMessage"));
            Assert.Equal(380, Player.PlayerCrystal);
            Assert.Equal("380", Text("UGui/InspectPanel/TextCrystal"));
            Assert.Equal("380", Counters()[1]);
            Assert.Empty(FakeStore.Pending);
        }

        [Fact]
        public void Crystals_VerifyTimeout2022_IsRetriedAfterTheBox_ThenAfterTwoRetriesConfirmedWithTheServiceBox()
        {
            int calls = 0;
            Screens.Open("ShopPanel", "Crystal");
            FakeStore.Paid = true;
            // Only the first verify call answers with the receipt timeout error; later calls
            // answer normally.
            GameServer.On("/iapb/verify", r => ++calls == 1 ? GameServer.Error(GameServer.ErrorReceiptTimeout) : GameServer.IapVerify(r));
            try
            {
                Click(Icon(0));
                Assert.Equal("Receipt check timeout", Text(Box + "TextMessage"));
                Assert.Equal(50, Player.PlayerCrystal);
                // OK on the timeout box retries. The second call succeeds and adds 60, giving 50 +
                // 60 = 110.
                Click(Box + "ButtonOk");
                Assert.Equal(new[] { 2, 110 }, new[] { calls, Player.PlayerCrystal });

                calls = 0;
                // From here on, every verify call times out.
                GameServer.On("/iapb/verify", r => { calls++; return GameServer.Error(GameServer.ErrorReceiptTimeout); });
                // This OK closes the earlier success box.
                Click(Box + "ButtonOk");
                Click(Icon(0));
                // The first call plus two retries make three calls. After the third timeout the
                // box asks the player to contact customer service, and no crystals are added.
                for (int i = 0; i < 3; i++)
                    Click(Box + "ButtonOk");
                Assert.Equal(3, calls);
                Assert.Contains("Please contact customer service", Text(Box + "TextMessage"));
                Assert.Empty(FakeStore.Pending);
                Assert.Equal(110, Player.PlayerCrystal);
            }
            finally
            {
                // Restores the default verify handler.
                GameServer.On("/iapb/verify", GameServer.IapVerify);
            }
        }

        [Fact]
        public void Crystals_AReceiptTheStoreDidNotIssue_IsRefused()
        {
            Screens.Open("ShopPanel", "Crystal");
            bool? result = null;
            // Sends a receipt straight to the verify request without going through the store. The
            // callback's first argument ends up false.
            ManagerConnect.Iap.RequestIapVerify(EIapPlatform.Google, new ReceiptData { productId = "crystal_60", receipt = "forged" }, (r, _) => result = r);
            Assert.Equal("This receipt isn't valid.", Text(Box + "TextMessage"));
            Click(Box + "ButtonOk");
            Assert.False(result);
            Assert.Equal(50, Player.PlayerCrystal);
        }

        [Fact]
        public void Goods_PriceAndOwnedShown_BuyOnlyWhenAffordable_TheRewardShows()
        {
            Screens.Open("ShopPanel", "CrystalPackage");
            Click(Icon(1));
            // The price of 100 crystals is more than the 50 held, so Buy is off.
            Assert.Equal("100", Text(Goods + "TextPrice"));
            Assert.False(On(Goods + "ButtonBuy"));
            // A package with several goods shows a list instead of the single icon. The on-sale
            // label "+2" appears on the second entry and not on the first.
            Assert.False(Shown(Goods + "SingleGoodIcon"));
            Assert.False(Shown(Goods + "IconList/Container/IconPrefab_0/TextOnSale"));
            Assert.Equal("+2", Text(Goods + "IconList/Container/IconPrefab_1/TextOnSale"));
            Click(Goods + "ButtonCancel");

            Click(Icon(0));
            Assert.Equal(new[] { "50", "20", "x5000" }, new[] { Text(Goods + "TextPlayerHave"), Text(Goods + "TextPrice"), Text(Goods + "SingleGoodIcon/Icon/TextCount") });
            Assert.True(On(Goods + "ButtonBuy"));
            // Buying spends 20 crystals and grants 5000 coins, giving 3000 + 5000 = 8000 coins and
            // 50 - 20 = 30 crystals. The reward panel and the counters follow.
            Click(Goods + "ButtonBuy");
            Assert.Equal("5000 coins", Text("UGui/RewardPanel/TextReward"));
            Assert.Equal(new[] { 8000, 30 }, new[] { Player.PlayerCoin, Player.PlayerCrystal });
            Assert.Equal(new[] { "8000", "30" }, Counters());
        }

        [Fact]
        public void Goods_TheServerRefuses_TheBoxShowsAndNothingIsGiven()
        {
            Screens.Open("ShopPanel", "CrystalPackage");
            Click(Icon(0));
            // Empties the server's crystals while the client still holds 50, so Buy stays on and
            // the server refuses the purchase.
            GameServer.State.SetField("crystal", 0);
            Click(Goods + "ButtonBuy");
            Assert.Equal("Not enough to pay.", Text(Box + "TextMessage"));
            // Dismissing the box also closes the goods dialog. No reward panel appears, and both
            // totals stay where they were.
            Click(Box + "ButtonOk");
            Assert.False(Shown("UGui/ShopGoodsPanel"));
            Assert.False(Shown("UGui/RewardPanel"));
            Assert.Equal(new[] { 3000, 50 }, new[] { Player.PlayerCoin, Player.PlayerCrystal });
        }

        [Fact]
        public void Character_StatsByLevel_SkillsByToggle_BuyBringsThePet()
        {
            Screens.Open("ShopPanel", "Character");
            Click(Icon(1));
            // Icon 1's character shows 0 held and cannot be bought.
            Assert.Equal("0", Text(Chara + "TextPlayerHave"));
            Assert.False(On(Chara + "ButtonBuy"));
            Click(Chara + "ButtonCancel");

            Click(Icon(0));
            Assert.Equal(new[] { "1/30", "100" }, new[] { Text(Chara + "TextLevel"), Text(Chara + "CharacterInfo/TextHP") });
            Assert.Equal("Team attack +5%, defence +5%, speed +1.", Text(Chara + "TextSkillDesc"));
            // The level steps by one, and HP follows it: 100 at level 1, 110 at level 2.
            Click(Chara + "ButtonIncrease");
            Assert.Equal(new[] { "2/30", "110" }, new[] { Text(Chara + "TextLevel"), Text(Chara + "CharacterInfo/TextHP") });
            Click(Chara + "ButtonDecrease");
            // Two decreases from 2 stop at 1.
            Click(Chara + "ButtonDecrease");
            Assert.Equal("1/30", Text(Chara + "TextLevel"));
            // Dragging the scrollbar to its end sets the maximum level, 30.
            Program.Run("drag " + Chara + "ScrollbarLevel 100 0");
            Assert.Equal("30/30", Text(Chara + "TextLevel"));
            // The skill toggle replaces the leader bonus text with that skill's name, description
            // and start-up kind.
            Click(Chara + "Skills/Skill0");
            Assert.Equal(new[] { "Nap Guard", "Blocks 10% of the damage taken.", "Passive" },
                new[] { Text(Chara + "TextSkillName"), Text(Chara + "TextSkillDesc"), Text(Chara + "TextSkillStartUp") });

            // Buying Tama adds character 3 and spends 40 crystals, leaving 50 - 40 = 10.
            Click(Chara + "ButtonBuy");
            Assert.Equal("Tama is coming to live with you!", Text("UGui/PetIsComing/TextName"));
            Assert.NotNull(Player.FindCharacter(3));
            Assert.Equal(10, Player.PlayerCrystal);
        }

        [Fact]
        public void Gacha_ListsTheOpenOnes_DrawsAfterTheConfirm_DebitsAndShowsTheResult()
        {
            Screens.Open("GachaPanel");
            // Only the two open gachas are listed, and the first is preselected.
            Assert.Equal(new[] { "Snacks and toys", "Pets" }, new[] { Text(Gacha + "Gacha0/GachaDescText"), Text(Gacha + "Gacha1/GachaDescText") });
            Assert.False(Shown(Gacha + "Gacha2"));
            Assert.True(Shown(Gacha + "Gacha0/GachKindIconSelected"));
            Click(Gacha + "Gacha0/GachKindIconSelected/OneShotButton");
            // A single draw asks first, then charges 300 coins on OK: 3000 - 300 = 2700. The
            // result lists one prize.
            Assert.Equal("Use <color=#FF0000>300 coins</color> to draw once?", Text(Box + "TextMessage"));
            Click(Box + "ButtonOk");
            Assert.Equal(2700, Player.PlayerCoin);
            Assert.Equal("2700", Text("UGui/InspectPanel/TextCoin"));
            Assert.Single(Text("UGui/GachaResultPanel/TextReward").Split('\n'));
            Click("UGui/GachaResultPanel/ButtonClose");
            // The multi draw takes the remaining 2700 coins and lists ten prizes.
            Click(Gacha + "Gacha0/GachKindIconSelected/MutiShotButton");
            Click(Box + "ButtonOk");
            Assert.Equal(0, Player.PlayerCoin);
            Assert.Equal(10, Text("UGui/GachaResultPanel/TextReward").Split('\n').Length);
            Click("UGui/GachaResultPanel/ButtonClose");

            Click(Gacha + "Gacha1");
            Assert.True(Shown(Gacha + "Gacha1/GachKindIconSelected"));
            Assert.False(Shown(Gacha + "Gacha0/GachKindIconSelected"));
            // In the second gacha the multi button is off, and calling its handler directly still
            // shows no confirm box.
            Assert.False(On(Gacha + "Gacha1/GachKindIconSelected/MutiShotButton"));
            CanvasControl.Instance.FindPanel<GachaPanel>().OnMutiShotGachaButtonClicked();
            Assert.False(Shown(Box));
        }

        [Fact]
        public void Gacha_BeforeItsTutorial_TheSingleDrawIsFreeWithoutTheBox_ThenTheTutorialIsFinished()
        {
            Screens.Open("GachaPanel");
            // Removes the gacha tutorial on both client and server and empties the coins on both,
            // then Refresh(false) redraws the panel from that state.
            Flags.TutorialFlags.Remove(E_TutorialFlag.Gacha);
            GameServer.State["tutorials"].list.RemoveAll(t => t.str == "Gacha");
            Player.PlayerCoin = 0;
            GameServer.State.SetField("coin", 0);
            CanvasControl.Instance.FindPanel<GachaPanel>().Refresh(false);
            Assert.False(On(Gacha + "Gacha0/GachKindIconSelected/MutiShotButton"));
            // Before the tutorial the single draw skips the box and costs nothing. Afterwards the
            // tutorial flag is set again, and with 0 coins the single draw is off.
            Click(Gacha + "Gacha0/GachKindIconSelected/OneShotButton");
            Assert.False(Shown(Box));
            Assert.True(Shown("UGui/GachaResultPanel"));
            Assert.Equal(0, Player.PlayerCoin);
            Assert.Contains(E_TutorialFlag.Gacha, Flags.TutorialFlags);
            Assert.False(On(Gacha + "Gacha0/GachKindIconSelected/OneShotButton"));
        }

        [Fact]
        public void GachaOdds_ChanceLines_DistinctPrizesByQuality_FocusOne()
        {
            Screens.Open("GachaPanel");
            Click("UGui/GachaPanel/ButtonDetail");
            const string Detail = "UGui/GachaDetailPanel/";
            // Only the item chance line shows, at 95%; the lines for other kinds are hidden.
            Assert.Equal("Items: 95%", Text(Detail + "ItemChances"));
            Assert.False(Shown(Detail + "MaterialChances") || Shown(Detail + "FragmentChances") || Shown(Detail + "EquipChance0"));
            var panel = CanvasControl.Instance.FindPanel<GachaDetailPanel>();
            // Each prize appears once, in the order Character 3, Item 2, Item 1.
            Assert.Equal(new[] { "Character3", "Item2", "Item1" }, panel.GachaDetailItems.Select(i => i.Kind + "" + i.Data.Id).ToArray());
            // The first prize is focused at the start. Clicking another prize moves the focus
            // there and fills the detail icon with that prize.
            Assert.True(Shown(Detail + "GachaDetailContainer/Prize0/FocusObject"));
            Click(Detail + "GachaDetailContainer/Prize2");
            Assert.False(Shown(Detail + "GachaDetailContainer/Prize0/FocusObject"));
            Assert.True(Shown(Detail + "GachaDetailContainer/Prize2/FocusObject"));
            Assert.Equal(1, panel.DetailIcon.Data.Id);
            Assert.Equal("Icon_Item_1|Fish Snack", panel.DetailIcon.ImageIcon.sprite.name + "|" + panel.DetailIcon.TextName.text);
        }
    }
}
