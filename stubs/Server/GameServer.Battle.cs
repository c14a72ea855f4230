// Stand-in for the game's server: the end of a won battle. It keeps the battle's stars, pays its coins and
// crystals for the new stars, and gives the fighters its experience.
namespace Server
{
	public static partial class GameServer
	{
		/// <summary>Crystals for each star won for the first time; the experience a level needs is its level × LevelExp.</summary>
		public const int StarCrystal = 5, LevelExp = 20;

		private static readonly bool _battleEnd = On("/battle/end", BattleEnd);

		/// <summary>{battle_id, difficulty, stars, exp, coin, creative_point, characters:[id]} → {player_creative_point,
		/// coin, starreward, characters:[{character_id, character_level, character_exp, character_allexp}]}.</summary>
		public static JSONObject BattleEnd(JSONObject request)
		{
			JSONObject flag = null;
			foreach (JSONObject one in State["flags_battle"].list)
				if (one.GetIntValue("BattleID") == request.GetIntValue("battle_id") && one.GetIntValue("Difficulty") == request.GetIntValue("difficulty")) flag = one;
			if (flag == null)
			{
				flag = new JSONObject(JSONObject.Type.OBJECT);
				flag.AddField("BattleID", request.GetIntValue("battle_id"));
				flag.AddField("Difficulty", request.GetIntValue("difficulty"));
				flag.AddField("BattleStarArray", new JSONObject("[false,false,false]"));
				State["flags_battle"].Add(flag);
			}
			int newStars = 0;
			for (int i = 0; i < request["stars"].Count; i++)
			{
				if (!request["stars"][i].b || flag["BattleStarArray"][i].b) continue;
				flag["BattleStarArray"].list[i] = new JSONObject(true);
				newStars++;
			}
			int coin = request.GetIntValue("coin");
			State.SetField("coin", State.GetIntValue("coin") + coin);
			State.SetField("crystal", State.GetIntValue("crystal") + newStars * StarCrystal);

			JSONObject characters = new JSONObject(JSONObject.Type.ARRAY);
			foreach (JSONObject id in request["characters"].list)
			{
				foreach (JSONObject character in State["characters"].list)
				{
					if (character.GetIntValue("character_id") != id.IntNum) continue;
					int level = character.GetIntValue("level"), exp = character.GetIntValue("exp") + request.GetIntValue("exp");
					for (; exp >= level * LevelExp; level++) exp -= level * LevelExp;
					character.SetField("level", level);
					character.SetField("exp", exp);
					JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
					data.AddField("character_id", id.IntNum);
					data.AddField("character_level", level);
					data.AddField("character_exp", exp);
					data.AddField("character_allexp", level * LevelExp);
					characters.Add(data);
				}
			}
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("player_creative_point", request.GetIntValue("creative_point"));
			answer.AddField("coin", coin);
			answer.AddField("starreward", newStars * StarCrystal);
			answer.AddField("characters", characters);
			return answer;
		}
	}
}
