/*
 * Keeps the event rows by ID. Loading does not clear the dictionary, and a later row with the same
 * ID overwrites the earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        private static Dictionary<int, baseEvent> Events = new Dictionary<int, baseEvent>();

        private static void LoadEvents()
        {
            foreach (baseEvent data in ReadRows<baseEvent>("Tables/Event"))
            {
                Events[data.ID] = data;
            }
        }

        /// <summary>
        /// An unknown id gives an empty event.
        /// </summary>
        public static baseEvent GetEvent(int inId)
        {
            baseEvent data;
            // For an unknown id, TryGetValue leaves data at its default, and that default is
            // returned unchanged.
            Events.TryGetValue(inId, out data);
            return data;
        }
    }
}
