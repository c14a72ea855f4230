/*
 * Rebuilds the static save from the login JSON. Items, materials and mission flags are cleared and
 * refilled here. SetPlayerData, SetAlbumData, SetBaseData and SetStagesData then read their own
 * parts of the same object. Clearing before each fill means a second login replaces entries
 * instead of doubling them.
 */
using UnityEngine;

namespace ManagerSave
{
    /// <summary>
    /// Fills the save from the server's answers.
    /// </summary>
    public static partial class GameSave
    {
        /// <summary>
        /// The login answer holds the whole save.
        /// </summary>
        public static void SetLoginData(JSONObject inJson)
        {
            Player.Items.Clear();
            // Entries are not merged by id, so an id that appears twice in the answer gives two
            // separate items.
            foreach (JSONObject json in inJson["items"].list)
                Player.Items.Add(new unitItem { DataID = json.GetIntValue("item_id"), OwnerCount = json.GetIntValue("item_count") });

            Player.Materials.Clear();
            foreach (JSONObject json in inJson["materials"].list)
            {
                unitMaterial material = new unitMaterial();
                // The entry is parsed by JsonUtility into MaterialData, and the unitMaterial takes
                // its values from that through SetData.
                material.SetData(JsonUtility.FromJson<ZalviMex.NetworkData.MaterialData>(json.ToString()));
                Player.Materials.Add(material);
            }

            Flags.MissionFlags.Clear();
            foreach (JSONObject json in inJson["flags_mission"].list)
            {
                unitMission mission = new unitMission();
                mission.SetInfo(json);
                Flags.MissionFlags.Add(mission);
            }

            SetPlayerData(inJson);
            SetAlbumData(inJson);
            SetBaseData(inJson);
            SetStagesData(inJson);
        }
    }
}
