using UnityEngine;

namespace ManagerSave
{
    public static partial class GameSave
    {
        /// <summary>
        /// The login answer's album and event flags and the characters not seen yet.
        /// </summary>
        public static void SetAlbumData(JSONObject inJson)
        {
            Flags.AlbumFlags = inJson["flags_album"].list.ConvertAll(x => JsonUtility.FromJson<AlbumFlag>(x.ToString()));
            Flags.EventFlags = inJson["flags_event"].list.ConvertAll(x => x.IntNum);
            Player.NewCharacters = inJson["new_characters"].list.ConvertAll(x => x.IntNum);
        }
    }
}
