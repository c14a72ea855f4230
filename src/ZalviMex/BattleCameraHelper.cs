using DG.Tweening;
using UnityEngine;

namespace ZalviMex
{
    /// <summary>
    /// The battle camera's effects.
    /// </summary>
    public static class BattleCameraHelper
    {
        /// <summary>
        /// Shakes the main camera by up to inStrength, fading out over inTime, then puts it back.
        /// </summary>
        public static void ShakeCamera(Vector2 inStrength, float inTime)
        {
            Camera camera = Camera.main;
            if (camera == null)
                return;
            Transform target = camera.transform;
            Vector3 origin = target.localPosition;
            DOTween.To(() => 1f, x => target.localPosition = origin + new Vector3(Random.Range(-inStrength.x, inStrength.x) * x, Random.Range(-inStrength.y, inStrength.y) * x, 0), 0f, inTime)
                .OnComplete(() => target.localPosition = origin);
        }
    }

    /// <summary>
    /// The battle's music.
    /// </summary>
    public static class InfoSP
    {
        public const string MusicWinBattle = "WinBattle";
        public const string MusicBattleResult = "BattleResult";
    }
}
