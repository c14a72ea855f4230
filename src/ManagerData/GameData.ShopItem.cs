/*
 * Shop item rows from Tables/ShopItem, stored by ID with the last duplicate winning. GeneralIcon
 * reads a shop item's icon from here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        private static Dictionary<int, baseShopItem> ShopItems = new Dictionary<int, baseShopItem>();

        private static void LoadShopItems()
        {
            foreach (baseShopItem item in ReadRows<baseShopItem>("Tables/ShopItem"))
            {
                ShopItems[item.ID] = item;
            }
        }

        /// <summary>
        /// An unknown id gives null.
        /// </summary>
        public static baseShopItem GetShopItem(int inId)
        {
            baseShopItem item;
            // For an unknown id, TryGetValue leaves item at its default, and that is returned.
            ShopItems.TryGetValue(inId, out item);
            return item;
        }
    }
}
