using System;
using System.Collections.Generic;
using Util;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// A placed toy's state: Working while its buff runs, Collect once it has run out, Idle without one.
    /// </summary>
    public enum E_ToyStatus
    {
        Idle,
        Working,
        Collect,
    }

    /// <summary>
    /// A placed toy in a server answer: its place in the room and its shop item.
    /// </summary>
    [Serializable]
    public class ToyPlaceData
    {
        public int index;
        public int id;
    }

    /// <summary>
    /// A buff's run: it ends at end_time (Unix seconds).
    /// </summary>
    [Serializable]
    public class BuffEffect
    {
        public long end_time;

        public DateTime EndTime
        {
            get { return DateTimeOffset.FromUnixTimeSeconds(end_time).UtcDateTime; }
        }
    }

    /// <summary>
    /// The buff a shop item gives while it works.
    /// </summary>
    [Serializable]
    public class BuffData
    {
        public int shop_item_id;
        public BuffEffect buff_effect;

        public bool IsTimeOut
        {
            get { return buff_effect != null && DateTimeHelper.DateTimeNow >= buff_effect.EndTime; }
        }

        public E_ToyStatus ToyStatus
        {
            get
            {
                if (buff_effect == null)
                    return E_ToyStatus.Idle;
                return IsTimeOut ? E_ToyStatus.Collect : E_ToyStatus.Working;
            }
        }
    }

    /// <summary>
    /// The player's buffs, and how many have run out (toys waiting to be collected).
    /// </summary>
    public class BuffsData
    {
        public List<BuffData> List = new List<BuffData>();

        public int FinishCount { get; private set; }

        /// <summary>
        /// null when the shop item has no buff.
        /// </summary>
        public BuffData Find(int inShopItemId)
        {
            return List.Find(x => x.shop_item_id == inShopItemId);
        }

        public void RefreshBuffsFinishCount()
        {
            FinishCount = List.FindAll(x => x.IsTimeOut).Count;
        }
    }
}
