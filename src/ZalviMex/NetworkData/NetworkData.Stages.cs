using System;
using System.Collections.Generic;

namespace ZalviMex.NetworkData
{
    public partial class TeamsData
    {
        /// <summary>
        /// A copy with its own team, to edit before saving.
        /// </summary>
        public TeamsData Clone()
        {
            return new TeamsData { CurrentTeam = new BattleTeamData { LeaderId = CurrentTeam.LeaderId, members = new List<int>(CurrentTeam.members) } };
        }
    }

    /// <summary>
    /// The answer to a team save: the team as the server keeps it.
    /// </summary>
    [Serializable]
    public class ResponseSaveTeamup
    {
        public BattleTeamData pvp_team;
    }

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
