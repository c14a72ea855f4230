namespace ZalviMex
{
    public static partial class BattleHelper
    {
        /// <summary>
        /// The damage rate of a critical hit.
        /// </summary>
        public static float CriticalRate = 1.5f;
    }
}
