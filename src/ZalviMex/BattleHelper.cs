using System.Collections.Generic;

namespace ZalviMex
{
    public static class BattleHelper
    {
        /// <summary>
        /// The damage rate of a critical hit.
        /// </summary>
        public static float CriticalRate = 1.5f;

        /// <summary>
        /// The player's own fighters, in order.
        /// </summary>
        public static List<FighterCommander> PickPlayerFighter(List<FighterCommander> inFighter)
        {
            return inFighter.FindAll(x => !x.IsFriend);
        }

        /// <summary>
        /// The fighters friends lent, in order.
        /// </summary>
        public static List<FighterCommander> PickFriendFighter(List<FighterCommander> inFighter)
        {
            return inFighter.FindAll(x => x.IsFriend);
        }
    }
}
