using System.Collections.Generic;
using ZalviMex.NetworkData;

namespace ManagerSave
{
    public static partial class Player
    {
        public static string PlayerName { get; set; }

        /// <summary>
        /// The stamina the stages cost.
        /// </summary>
        public static int PlayerBiscuit { get; set; }

        /// <summary>
        /// The star rewards claimed, by id.
        /// </summary>
        public static List<string> StarReward = new List<string>();

        /// <summary>
        /// The star rewards' "new" marks by id (0 seen).
        /// </summary>
        public static Dictionary<int, int> NewStarReward = new Dictionary<int, int>();

        /// <summary>
        /// Whether a character fragment can be used now (the fragment page's hint).
        /// </summary>
        public static bool CharacterFragmentUseable { get; set; }

        /// <summary>
        /// The activities' ranking rows loaded so far.
        /// </summary>
        public static List<ActivityRankData> ActivityRankdataList = new List<ActivityRankData>();

        public static List<ActivityBattleRankingInfo> MyActivityBattleRankingInfos = new List<ActivityBattleRankingInfo>();

        public static void UpdateNewStarReward(int inId, int inState)
        {
            NewStarReward[inId] = inState;
        }
    }
}
