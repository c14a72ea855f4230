// Stand-in for Master Audio (DarkTonic.MasterAudio): its static play calls record what was asked
// (in Played, cleared with each new scene) and play nothing.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static readonly List<string> Played = new List<string>();

        static MasterAudio() { EngineLoop.OnReset += Played.Clear; }

        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f)
        {
            Played.Add("sound:" + sType);
            return true;
        }

        public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true)
        {
            Played.Add("playlist:" + playlistName);
        }

        /// <summary>Whether the playlists (the music) are muted.</summary>
        public static bool PlaylistsMuted { get; set; }
    }
}
