/*
 * Holds the announcement rows read from Tables/Announce. Loading clears the public list first, so
 * a reload replaces the rows instead of appending.
 */
using System.Collections.Generic;
using Stores;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        public static List<AnnounceTableData> Announces = new List<AnnounceTableData>();

        private static void LoadAnnounces()
        {
            Announces.Clear();
            Announces.AddRange(ReadRows<AnnounceTableData>("Tables/Announce"));
        }
    }
}
