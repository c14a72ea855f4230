/*
 * Reads the item and equipment tables into two dictionaries keyed by ID and looks rows up by id.
 * Nothing is cleared before loading, and for a repeated ID the last row read wins.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        private static Dictionary<int, baseItem> Items = new Dictionary<int, baseItem>();
        private static Dictionary<int, baseEquip> Equips = new Dictionary<int, baseEquip>();

        private static void LoadItems()
        {
            foreach (baseItem item in ReadRows<baseItem>("Tables/Item"))
            {
                Items[item.ID] = item;
            }
            foreach (baseEquip equip in ReadRows<baseEquip>("Tables/Equip"))
            {
                Equips[equip.ID] = equip;
            }
        }

        /// <summary>
        /// An unknown id gives an empty row.
        /// </summary>
        public static baseItem GetItem(int inId)
        {
            baseItem item;
            // For an unknown id, TryGetValue leaves item at its default, which is returned as is.
            Items.TryGetValue(inId, out item);
            return item;
        }

        /// <summary>
        /// An unknown id gives an empty row.
        /// </summary>
        public static baseEquip GetEquip(int inId)
        {
            baseEquip equip;
            // Same lookup as GetItem, but over the equipment dictionary.
            Equips.TryGetValue(inId, out equip);
            return equip;
        }
    }
}
