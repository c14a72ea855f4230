using System.Collections.Generic;

namespace ManagerSave
{
    /// <summary>
    /// The player's progress flags.
    /// </summary>
    public static partial class Flags
    {
        public static List<unitMission> MissionFlags = new List<unitMission>();
    }
}
