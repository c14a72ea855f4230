using System;
using UnityEngine;

namespace ZalviMex
{
    /// <summary>
    /// 支援道具
    /// </summary>
    [Serializable]
    public class SupportItem
    {
        /// <summary>
        /// 使用
        /// </summary>
        public bool IsUsed;
        /// <summary>
        /// 持有者id
        /// </summary>
        public string player_id;
        /// <summary>
        /// 持有者の名前
        /// </summary>
        public string player_name;
        /// <summary>
        /// 武將的ID
        /// </summary>
        public int character_id;
        /// <summary>
        /// 道具的ID
        /// </summary>
        public int item_id;
        /// <summary>
        /// 幾個?
        /// </summary>
        public int count = 1;

        /// <summary>
        /// Fresh items start unused; count keeps its field default of 1 unless the serializer or
        /// caller overwrites it.
        /// </summary>
        public SupportItem()
        {
            IsUsed = false;
        }

        /// <summary>
        /// 復制道具
        /// </summary>
        /// <param name="inOther"></param>
        public SupportItem(SupportItem inOther)
        {
            // Copies every field including IsUsed, so a copy of a spent item is also spent.
            // Passing null throws here.
            this.player_id = inOther.player_id;
            this.player_name = inOther.player_name;
            this.character_id = inOther.character_id;
            this.item_id = inOther.item_id;
            this.count = inOther.count;
            this.IsUsed = inOther.IsUsed;
        }
    }
}
