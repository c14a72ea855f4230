// Stand-in for the game's server: the supply reload and the ticket purchase (paid in the player's currencies).
using System;
using System.IO;

namespace Server
{
	public static partial class GameServer
	{
		public const int ErrorNotEnough = 1001, ErrorPrice = 1002, ErrorCantBuy = 1003, ErrorBuyLimit = 1004, ErrorNoSupply = 1005;
		/// <summary>Crystals a supply item costs, and the count it is refilled to.</summary>
		public const int SupplyPrice = 5, SupplyFill = 3;

		private static readonly bool _supply = On("/item/supply_reload", SupplyReload);
		private static readonly bool _ticket = On("/shop/buy_ticket", BuyTicket);

		/// <summary>{ids} → {price, crystal, supply_count, list:[{item_id, item_count}]}</summary>
		private static JSONObject SupplyReload(JSONObject request)
		{
			int price = SupplyPrice * request["ids"].Count;
			if (State.GetIntValue("supply_count") <= 0) return Error(ErrorNoSupply);
			if (State.GetIntValue("crystal") < price) return Error(ErrorNotEnough);
			State.SetField("crystal", State.GetIntValue("crystal") - price);
			State.SetField("supply_count", State.GetIntValue("supply_count") - 1);
			JSONObject list = new JSONObject(JSONObject.Type.ARRAY);
			foreach (JSONObject id in request["ids"].list)
			{
				JSONObject item = Find(State["items"], "item_id", id.IntNum);
				if (item == null)
				{
					item = new JSONObject(JSONObject.Type.OBJECT);
					item.AddField("item_id", id.IntNum);
					State["items"].Add(item);
				}
				item.SetField("item_count", SupplyFill);
				list.Add(new JSONObject(item.ToString()));
			}
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("price", price);
			answer.AddField("crystal", State.GetIntValue("crystal"));
			answer.AddField("supply_count", State.GetIntValue("supply_count"));
			answer.AddField("list", list);
			return answer;
		}

		/// <summary>{ticket_id, price} → {ticket_id, ticket_count, buy_count, coin, crystal, friend_coin}; the price
		/// must be the ticket's price now (the first purchase's or the later one's) from the ticket table.</summary>
		private static JSONObject BuyTicket(JSONObject request)
		{
			int id = request.GetIntValue("ticket_id");
			JSONObject row = Find(new JSONObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Tables", "Ticket.json"))), "ID", id);
			if (row == null || !row["CanBuy"].b) return Error(ErrorCantBuy);
			JSONObject held = Find(State["tickets"], "ticket_id", id);
			int buyCount = held == null ? 0 : held.GetIntValue("buy_count");
			int limit = row.GetIntValue("BuyLimit");
			if (limit > 0 && buyCount >= limit) return Error(ErrorBuyLimit);
			int price = buyCount == 0 ? row.GetIntValue("FirstBuyPrice") : row.GetIntValue("Price");
			if (request.GetIntValue("price") != price) return Error(ErrorPrice);
			string currency = new[] { "coin", "crystal", "friend_coin" }[row.GetIntValue("PriceType")];
			if (State.GetIntValue(currency) < price) return Error(ErrorNotEnough);
			State.SetField(currency, State.GetIntValue(currency) - price);
			if (held == null)
			{
				held = new JSONObject(JSONObject.Type.OBJECT);
				held.AddField("ticket_id", id);
				State["tickets"].Add(held);
			}
			held.SetField("ticket_count", held.GetIntValue("ticket_count") + 1);
			held.SetField("buy_count", buyCount + 1);
			JSONObject answer = new JSONObject(held.ToString());
			answer.AddField("coin", State.GetIntValue("coin"));
			answer.AddField("crystal", State.GetIntValue("crystal"));
			answer.AddField("friend_coin", State.GetIntValue("friend_coin"));
			return answer;
		}

		/// <summary>The element of a list whose field has the value, or null.</summary>
		private static JSONObject Find(JSONObject list, string field, int value)
		{
			foreach (JSONObject e in list.list)
				if (e.GetIntValue(field) == value) return e;
			return null;
		}
	}
}
