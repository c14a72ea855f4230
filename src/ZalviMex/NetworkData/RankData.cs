using System;
using System.Collections.Generic;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// One row of an activity's ranking: the player, the leader shown and the score.
    /// </summary>
    [Serializable]
    public class RankData
    {
        public string name;
        public int leader_id;
        public int level;
        public int equip_id;
        public int score;
    }

    /// <summary>
    /// The loaded rows of an activity's ranking, from rank 1 on.
    /// </summary>
    [Serializable]
    public class ActivityRankData
    {
        public int rank_id;
        public List<RankData> rankdata_list = new List<RankData>();
    }

    /// <summary>
    /// The player's own score and rank (0 unranked) in an activity.
    /// </summary>
    [Serializable]
    public class ActivityBattleRankingInfo
    {
        public int ActivityBattleRankID;
        public int ActivityBattleScore;
        public int ActivityBattleRank;
    }
}
