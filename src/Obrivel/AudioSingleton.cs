namespace Obrivel
{
    using DarkTonic.MasterAudio;
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// The game's music and sounds, played through Master Audio: one BGM playlist at a time, and pooled sounds by
    /// their audio object's name.
    /// </summary>
    public class AudioSingleton : Singleton<AudioSingleton>
    {
        /// <summary>
        /// The BGM playing.
        /// </summary>
        public string BGM { get; private set; }

        /// <summary>
        /// Changes the BGM to the playlist inClip; the flags (restart, loop) and the fade are the playlist's own.
        /// </summary>
        public void PlayBGM(string inClip, bool inRestart, bool inLoop, float inFade)
        {
            BGM = inClip;
            MasterAudio.ChangePlaylistByName(inClip);
        }

        /// <summary>
        /// Plays the sound the audio object holds, after inDelay seconds.
        /// </summary>
        public void PlayPool(GameObject inAudio, float inDelay)
        {
            if (inAudio == null)
                return;
            string sound = inAudio.name;
            DOTween.To(() => 0f, x => { }, 1f, inDelay).OnComplete(() => MasterAudio.PlaySoundAndForget(sound));
        }

        /// <summary>
        /// Mutes or unmutes the BGM.
        /// </summary>
        public void SetBgmMuted(bool inMuted)
        {
            MasterAudio.PlaylistsMuted = inMuted;
        }
    }
}
