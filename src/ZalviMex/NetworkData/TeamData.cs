using System;
using System.Collections.Generic;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// A battle team: the leader and the member ids.
    /// </summary>
    [Serializable]
    public class BattleTeamData
    {
        public int LeaderId;
        public List<int> members = new List<int>();
    }

    /// <summary>
    /// The player's teams: the one in use.
    /// </summary>
    public class TeamsData
    {
        public BattleTeamData CurrentTeam = new BattleTeamData();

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
}
