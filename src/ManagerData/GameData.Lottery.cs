using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    public static partial class GameData
    {
        private static List<baseLottery> Lotteries = new List<baseLottery>();

        private static void LoadLotteries()
        {
            Lotteries.Clear();
            Lotteries.AddRange(ReadRows<baseLottery>("Tables/Lottery"));
        }

        /// <summary>
        /// The lotteries, in table order.
        /// </summary>
        public static List<baseLottery> GetRealGacha()
        {
            return Lotteries;
        }

        /// <summary>
        /// An unknown id gives an empty row (ID 0).
        /// </summary>
        public static baseLottery GetGacha(int inId)
        {
            return Lotteries.Find(x => x.ID == inId);
        }
    }
}
