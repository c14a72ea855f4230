using System;
using System.Collections.Generic;

public static partial class ManagerConnect
{
    public static ConnectBattle Battle = new ConnectBattle();
}

/// <summary>
/// Battle requests.
/// </summary>
public class ConnectBattle
{
    /// <summary>
    /// Ends a won battle: its stars, the rewards of its difficulty and the player's fighters. The answer holds the
    /// creative points and coins won, the crystals for new stars, and each fighter's level and experience after it.
    /// </summary>
    public void BattleEnd(unitBattleInfo inBattle, bool[] inStar, List<int> inCharacters, Action<JSONObject> inCallback)
    {
        JSONObject stars = new JSONObject(JSONObject.Type.ARRAY);
        foreach (bool star in inStar)
            stars.Add(star);
        JSONObject characters = new JSONObject(JSONObject.Type.ARRAY);
        foreach (int id in inCharacters)
            characters.Add(id);
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("battle_id", inBattle.ID);
        json.AddField("difficulty", (int)inBattle.eDifficulty);
        json.AddField("stars", stars);
        json.AddField("exp", inBattle.Exp);
        json.AddField("coin", inBattle.Coin);
        json.AddField("creative_point", inBattle.CreativePoint);
        json.AddField("characters", characters);
        ManagerConnect.JsonConnect("/battle/end", json, inCallback);
    }

    /// <summary>
    /// Claims a chapter's star reward ({id}): the answer holds the reward.
    /// </summary>
    public void BattleGetStarReward(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/battle/star_reward", inJson, inCallback);
    }
}
