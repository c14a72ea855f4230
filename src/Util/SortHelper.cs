/*
 * Builds a LINQ ordering with one key per name in inOption.FieldNames. The first name becomes
 * OrderBy and the rest become ThenBy, all in the same direction. Each key is read by reflection,
 * trying a public field first and then a property, so the lookup runs for every key read during
 * the sort.
 */
namespace Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Sorts a list by the named fields or properties of its items (SortOption), keeping equal items in order.
    /// </summary>
    public static class SortHelper
    {
        public static List<T> Sort<T>(List<T> inList, SortOption inOption, ESortDirection inDirection)
        {
            IOrderedEnumerable<T> sorted = null;
            foreach (string name in inOption.FieldNames)
            {
                // Each foreach pass has its own name variable, so every key lambda reads its own
                // member, not the last one.
                Func<T, object> key = x => GetValue(x, name);
                if (sorted == null)
                    sorted = inDirection == ESortDirection.Asc ? inList.OrderBy(key) : inList.OrderByDescending(key);
                else
                    sorted = inDirection == ESortDirection.Asc ? sorted.ThenBy(key) : sorted.ThenByDescending(key);
            }
            // With no field names, the result is an unsorted copy. A new list is returned either
            // way, never inList itself.
            return sorted == null ? new List<T>(inList) : sorted.ToList();
        }

        private static object GetValue(object inItem, string inName)
        {
            var field = inItem.GetType().GetField(inName);
            // A name that matches neither a public field nor a property gives a null from
            // GetProperty, and the call throws. The boxed values are compared with the default
            // comparer, so they must be mutually comparable or the sort throws.
            return field != null ? field.GetValue(inItem) : inItem.GetType().GetProperty(inName).GetValue(inItem);
        }
    }
}
