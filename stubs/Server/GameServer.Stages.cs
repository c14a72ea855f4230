// Stand-in for the game's server: the stages' paths: a chapter's star reward (claimed once), an activity's
// ranking page by page, and the PvP team's save.
using System;
using System.IO;

namespace Server
{
	public static partial class GameServer
	{
		private static readonly bool _starReward = On("/battle/star_reward", StarReward);
		private static readonly bool _rankingTop = On("/activity/ranking_top", RankingTop);
		private static readonly bool _savePvpTeam = On("/pvp/save_team", SavePvpTeam);

		/// <summary>{id} → {reward}: the star reward's gift (one a row, a currency) from the star-reward table, while
		/// the id is not in the state's "star_reward"; then it is.</summary>
		private static JSONObject StarReward(JSONObject request)
		{
			int id = request.GetIntValue("id");
			foreach (JSONObject claimed in State["star_reward"].list)
				if (claimed.str == id.ToString()) return Error(ErrorClaimed);
			JSONObject row = Find(new JSONObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Tables", "StarReward.json"))), "ID", id);
			if (row == null) return Error(404);
			State["star_reward"].Add(id.ToString());
			JSONObject gift = row["Gifts"][0];
			int kind = gift.GetIntValue("GiftKind");
			return Gift(kind == KindCoin ? "coin" : kind == KindFriendCoin ? "friend_coin" : "crystal", kind, gift.GetIntValue("GiftCount"));
		}

		/// <summary>{event_id, start, count} → {list, is_max}: the rows of the state's "activity_ranking" from rank
		/// start on; is_max once the last row is sent.</summary>
		public static JSONObject RankingTop(JSONObject request)
		{
			JSONObject board = Find(State["activity_ranking"], "rank_id", request.GetIntValue("event_id"));
			int total = board == null ? 0 : board["list"].Count;
			int from = Math.Max(request.GetIntValue("start"), 1) - 1;
			int to = Math.Min(from + request.GetIntValue("count"), total);
			JSONObject list = new JSONObject(JSONObject.Type.ARRAY);
			for (int i = from; i < to; i++) list.Add(board["list"][i]);
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("list", list);
			answer.AddField("is_max", to >= total);
			return answer;
		}

		/// <summary>{LeaderId, members} → {pvp_team}: the team kept as the state's "pvp_team".</summary>
		private static JSONObject SavePvpTeam(JSONObject request)
		{
			State.SetField("pvp_team", request);
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("pvp_team", request);
			return answer;
		}
	}
}
