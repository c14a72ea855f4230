// Stand-in for the game's server: the shop's paths: a product bought at its table price, the gacha's draws, and
// the in-app purchase's menu, order id and receipt check (a receipt that the device's store, FakeStore, did not
// issue is refused; one already credited is answered as old).
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.Purchasing;

namespace Server
{
	public static partial class GameServer
	{
		public const int ErrorReceipt = 2021, ErrorReceiptTimeout = 2022;
		public const int KindItem = 1, KindCrystal = 4, KindCharacter = 5;
		private static readonly string[] Currencies = { "coin", "crystal", "friend_coin" };
		private static readonly Random Draws = new Random();

		private static readonly bool _shopBuy = On("/shop/buy", ShopBuy);
		private static readonly bool _gacha = On("/gacha/do", DoGacha);
		private static readonly bool _iapMenu = On("/iapb/menu", IapMenu);
		private static readonly bool _iapOrderId = On("/iapb/orderid", IapOrderId);
		private static readonly bool _iapVerify = On("/iapb/verify", IapVerify);

		/// <summary>{product_id} → {reward, coin, crystal, friend_coin, ticket_count}: the product's price is paid in
		/// its currency or its ticket, and its goods given; the crystals (real money) are not sold here.</summary>
		private static JSONObject ShopBuy(JSONObject request)
		{
			JSONObject row = Find(Table("ShopProduct"), "ID", request.GetIntValue("product_id"));
			if (row == null || row.GetIntValue("ShopType") == 1) return Error(ErrorCantBuy);
			JSONObject payer = State;
			string field = Currencies[row.GetIntValue("CostKind")];
			if (row.GetIntValue("TicketId") > 0)
			{
				payer = Find(State["tickets"], "ticket_id", row.GetIntValue("TicketId"));
				field = "ticket_count";
			}
			int price = row.GetIntValue("Price");
			if (payer == null || payer.GetIntValue(field) < price) return Error(ErrorNotEnough);
			payer.SetField(field, payer.GetIntValue(field) - price);
			JSONObject gifts = new JSONObject(JSONObject.Type.ARRAY);
			foreach (JSONObject good in row["Goods"].list)
				Give(gifts, good.GetIntValue("Kind"), good.GetIntValue("Id"), good.GetIntValue("Amount"));
			JSONObject answer = Reward(gifts);
			foreach (string currency in Currencies)
				answer.AddField(currency, State.GetIntValue(currency));
			answer.AddField("ticket_count", payer.GetIntValue("ticket_count"));
			return answer;
		}

		/// <summary>{id, action} → {cost_type, cost_coin, reward}: one draw (action 0) or the multi-draw, each a gift of
		/// a random prize table by its chances, paid in the lottery's currency. Until the Gacha tutorial is done a
		/// single draw is free, and then it is done.</summary>
		private static JSONObject DoGacha(JSONObject request)
		{
			JSONObject row = Find(Table("Lottery"), "ID", request.GetIntValue("id"));
			if (row == null) return Error(ErrorCantBuy);
			bool multi = request.GetIntValue("action") == 1;
			int cost = row.GetIntValue(multi ? "MutiShotCostVale" : "OnShotCostValue");
			if (!multi && !State["tutorials"].list.Exists(t => t.str == "Gacha"))
			{
				cost = 0;
				State["tutorials"].Add("Gacha");
			}
			string currency = Currencies[row.GetIntValue("CostType")];
			if (State.GetIntValue(currency) < cost) return Error(ErrorNotEnough);
			State.SetField(currency, State.GetIntValue(currency) - cost);
			JSONObject gifts = new JSONObject(JSONObject.Type.ARRAY);
			for (int n = multi ? row.GetIntValue("MutiShotCount") : 1; n > 0; n--)
			{
				JSONObject table = row["Tables"][Draws.Next(row["Tables"].Count)]["Gifts"];
				int roll = Draws.Next(table.list.Sum(g => g.GetIntValue("Chances")));
				JSONObject gift = table.list.First(g => (roll -= g.GetIntValue("Chances")) < 0);
				Give(gifts, gift.GetIntValue("GiftKind"), gift.GetIntValue("GiftID"), gift.GetIntValue("GiftCount"));
			}
			JSONObject answer = Reward(gifts);
			answer.AddField("cost_type", row.GetIntValue("CostType"));
			answer.AddField("cost_coin", cost);
			return answer;
		}

		/// <summary>{platform} → {menu}: the crystal products.</summary>
		private static JSONObject IapMenu(JSONObject request)
		{
			JSONObject menu = new JSONObject(JSONObject.Type.ARRAY);
			foreach (JSONObject row in Table("ShopProduct").list)
				if (row.GetIntValue("ShopType") == 1) menu.Add(row);
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("menu", menu);
			return answer;
		}

		/// <summary>{} → {id}: a new order id.</summary>
		private static JSONObject IapOrderId(JSONObject request)
		{
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("id", Guid.NewGuid().ToString("N"));
			return answer;
		}

		/// <summary>{platform, receipt_data:{productId, receipt}} → {crystal, player_crystal, old}: a receipt the store
		/// issued credits its product's crystals once (the state's "iap_receipts"); again, it is old. An Apple receipt
		/// (the store's base64 payload) names its product inside.</summary>
		public static JSONObject IapVerify(JSONObject request)
		{
			string receipt = request["receipt_data"].GetStrValue("receipt"), productId = request["receipt_data"].GetStrValue("productId");
			if (!FakeStore.Issued(receipt)) return Error(ErrorReceipt);
			if (string.IsNullOrEmpty(productId))
				productId = new JSONObject(Encoding.UTF8.GetString(Convert.FromBase64String(receipt))).GetStrValue("productId");
			bool old = State["iap_receipts"].list.Exists(r => r.str == receipt);
			int crystal = old ? 0 : Table("ShopProduct").list.Find(r => r.GetStrValue("IapProductId") == productId)["Goods"][0].GetIntValue("Amount");
			if (!old) State["iap_receipts"].Add(receipt);
			State.SetField("crystal", State.GetIntValue("crystal") + crystal);
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("crystal", crystal);
			answer.AddField("player_crystal", State.GetIntValue("crystal"));
			answer.AddField("old", old);
			return answer;
		}

		/// <summary>Gives count of a kind's id (a currency, an item or a character) and adds it to the reward's gifts.</summary>
		private static void Give(JSONObject gifts, int kind, int id, int count)
		{
			int currency = Array.IndexOf(new[] { KindCoin, KindCrystal, KindFriendCoin }, kind);
			if (currency >= 0)
				State.SetField(Currencies[currency], State.GetIntValue(Currencies[currency]) + count);
			else if (kind == KindItem)
			{
				JSONObject item = Find(State["items"], "item_id", id);
				if (item == null)
					State["items"].Add(item = new JSONObject(JSONObject.Type.OBJECT));
				item.SetField("item_id", id);
				item.SetField("item_count", item.GetIntValue("item_count") + count);
			}
			else if (kind == KindCharacter && Find(State["characters"], "character_id", id) == null)
			{
				JSONObject character = new JSONObject(JSONObject.Type.OBJECT);
				character.AddField("character_id", id);
				character.AddField("level", 1);
				State["characters"].Add(character);
			}
			JSONObject gift = new JSONObject(JSONObject.Type.OBJECT);
			gift.AddField("kind", kind);
			gift.AddField("id", id);
			gift.AddField("count", count);
			gifts.Add(gift);
		}

		private static JSONObject Reward(JSONObject gifts)
		{
			JSONObject reward = new JSONObject(JSONObject.Type.OBJECT);
			reward.AddField("gifts", gifts);
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("reward", reward);
			return answer;
		}

		private static JSONObject Table(string name)
		{
			return new JSONObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Tables", name + ".json")));
		}
	}
}
