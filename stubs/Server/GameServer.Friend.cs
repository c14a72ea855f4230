// Stand-in for the game's server: the friends' paths: who visits today, the visitor's gift, and the bonus of a
// friend's room, each claimed once.
namespace Server
{
	public static partial class GameServer
	{
		public const int ErrorClaimed = 2001;
		/// <summary>The gifts: friend coins (E_OwnerKind.FriendCoin = 9) for a visit, coins (E_OwnerKind.Coin = 8) for a room's bonus.</summary>
		public const int KindCoin = 8, KindFriendCoin = 9, VisitGift = 5, ShinyGift = 100;

		private static readonly bool _whoComing = On("/friend/who_coming", WhoComing);
		private static readonly bool _whoComingReward = On("/friend/who_coming_reward", WhoComingReward);
		private static readonly bool _shiny = On("/friend/shiny", FriendShiny);

		/// <summary>{} → {visit:{id, flag, leader, name}}, the visitor from the state's "visit" and its friend record;
		/// visit is empty when nobody comes.</summary>
		private static JSONObject WhoComing(JSONObject request)
		{
			JSONObject visit = new JSONObject(JSONObject.Type.OBJECT);
			JSONObject coming = State["visit"];
			if (coming != null)
			{
				JSONObject friend = FindFriend(coming.GetStrValue("id"));
				visit.AddField("id", friend.GetStrValue("id"));
				visit.AddField("flag", coming.GetIntValue("flag"));
				visit.AddField("leader", friend.GetIntValue("leader"));
				visit.AddField("name", friend.GetStrValue("name"));
			}
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("visit", visit);
			return answer;
		}

		/// <summary>{} → {reward}: the visitor's gift while its flag is 0; the flag becomes 1.</summary>
		private static JSONObject WhoComingReward(JSONObject request)
		{
			JSONObject coming = State["visit"];
			if (coming == null || coming.GetIntValue("flag") != 0) return Error(ErrorClaimed);
			coming.SetField("flag", 1);
			return Gift("friend_coin", KindFriendCoin, VisitGift);
		}

		/// <summary>{friend_id} → {reward}: the bonus of the friend's room while its IsShiny is 0; it becomes 1.</summary>
		private static JSONObject FriendShiny(JSONObject request)
		{
			JSONObject friend = FindFriend(request.GetStrValue("friend_id"));
			if (friend == null || friend.GetIntValue("IsShiny") != 0) return Error(ErrorClaimed);
			friend.SetField("IsShiny", 1);
			return Gift("coin", KindCoin, ShinyGift);
		}

		private static JSONObject FindFriend(string id)
		{
			foreach (JSONObject friend in State["friends"].list)
				if (friend.GetStrValue("id") == id) return friend;
			return null;
		}

		/// <summary>Adds count to the state's currency and answers {reward:{gifts:[{kind, id:0, count}]}}.</summary>
		private static JSONObject Gift(string currency, int kind, int count)
		{
			State.SetField(currency, State.GetIntValue(currency) + count);
			JSONObject gift = new JSONObject(JSONObject.Type.OBJECT);
			gift.AddField("kind", kind);
			gift.AddField("id", 0);
			gift.AddField("count", count);
			JSONObject gifts = new JSONObject(JSONObject.Type.ARRAY);
			gifts.Add(gift);
			JSONObject reward = new JSONObject(JSONObject.Type.OBJECT);
			reward.AddField("gifts", gifts);
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("reward", reward);
			return answer;
		}
	}
}
