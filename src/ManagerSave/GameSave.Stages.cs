/*
 * Reads the stage-related keys of the login JSON (SetLoginData calls it last) and overwrites the
 * matching static Player and Flags fields, so lists are replaced rather than merged.
 */
using UnityEngine;
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class GameSave
    {
        /// <summary>
        /// The login answer's name, biscuits, battle flags, star rewards claimed and activity rankings.
        /// </summary>
        public static void SetStagesData(JSONObject inJson)
        {
            Player.PlayerName = inJson.GetStrValue("player_name");
            Player.PlayerBiscuit = inJson.GetIntValue("biscuit");
            Player.CharacterFragmentUseable = inJson["character_fragment_useable"].b;
            // Each entry is turned back into text and parsed by JsonUtility, so BattleFlag's
            // serialized field names must match the JSON keys, or those fields keep their
            // defaults.
            Flags.BattleFlags = inJson["flags_battle"].list.ConvertAll(x => JsonUtility.FromJson<BattleFlag>(x.ToString()));
            Player.StarReward = inJson["star_reward"].list.ConvertAll(x => x.str);
            Player.ActivityRankdataList.Clear();
            // The player's own ranking entries replace the old list as a whole.
            Player.MyActivityBattleRankingInfos = inJson["my_activity_rank"].list.ConvertAll(x => JsonUtility.FromJson<ActivityBattleRankingInfo>(x.ToString()));
        }
    }
}
