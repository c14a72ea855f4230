/*
 * Applies the base section of the login answer to Player and Flags. Each list is cleared and
 * refilled from its JSON array, so the answer replaces the old state, and the team and interaction
 * data are replaced whole. The team, toys and buffs are parsed with JsonUtility from each node's
 * text; the rest are read field by field.
 */
using System;
using UGui;
using UnityEngine;
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class GameSave
    {
        /// <summary>
        /// The base's part of the login answer: the team, the characters' moods, the placed toys and their buffs,
        /// the pet interactions and the friends; the tutorials finished and the features open.
        /// </summary>
        public static void SetBaseData(JSONObject inJson)
        {
            Player.PlayerTeams.CurrentTeam = JsonUtility.FromJson<BattleTeamData>(inJson["team"].ToString());

            // Characters are neither cleared nor added here. Each entry only sets the mood of the
            // character FindCharacter returns for its id.
            foreach (JSONObject json in inJson["characters"].list)
                Player.FindCharacter(json.GetIntValue("character_id")).Mood = (ECharMood)json.GetIntValue("mood");

            Player.Toys.Clear();
            foreach (JSONObject json in inJson["toys"].list)
                Player.Toys.Add(JsonUtility.FromJson<ToyPlaceData>(json.ToString()));

            Player.Buffs.List.Clear();
            foreach (JSONObject json in inJson["buffs"].list)
                Player.Buffs.List.Add(JsonUtility.FromJson<BuffData>(json.ToString()));
            // Finish counts are recomputed only after the whole buff list is in place.
            Player.Buffs.RefreshBuffsFinishCount();

            JSONObject interactive = inJson["interactive"];
            Player.InteractiveData = new unitInteractiveData
            {
                Feedable = interactive["feedable"].b,
                AwardCount = interactive.GetIntValue("award_count"),
                FeedCount = interactive.GetIntValue("feed_count"),
            };

            Player.Friends.Clear();
            foreach (JSONObject json in inJson["friends"].list)
                Player.Friends.Add(new GeneralFriendInfo.FriendInfoData { ID = json.GetStrValue("id"), IsShiny = json.GetIntValue("IsShiny") });

            Flags.TutorialFlags.Clear();
            foreach (JSONObject json in inJson["tutorials"].list)
                Flags.TutorialFlags.Add((E_TutorialFlag)Enum.Parse(typeof(E_TutorialFlag), json.str));

            Flags.SystemSwitches.Clear();
            foreach (JSONObject json in inJson["system_switch"].list)
                Flags.SystemSwitches.Add((eSystemSwitchType)Enum.Parse(typeof(eSystemSwitchType), json.str));
        }
    }
}
