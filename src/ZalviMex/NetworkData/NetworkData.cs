using System;
using System.Collections.Generic;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// A material in a server answer. CountDiff is the client's own note of the change.
    /// </summary>
    [Serializable]
    public class MaterialData
    {
        public int material_id;
        public string material_uuid;
        public int material_count;
        [NonSerialized]
        public int CountDiff;
    }

    /// <summary>
    /// A battle team: the leader and the member ids.
    /// </summary>
    [Serializable]
    public class BattleTeamData
    {
        public int LeaderId;
        public List<int> members = new List<int>();
    }
}
