using System;
using System.Collections.Generic;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// One gift of a reward: count of the kind's id (0 for the currencies).
    /// </summary>
    [Serializable]
    public class RewardGift
    {
        public E_OwnerKind kind;
        public int id;
        public int count;
    }

    /// <summary>
    /// A reward in a server answer: {"gifts":[{kind, id, count}]}.
    /// </summary>
    [Serializable]
    public class RewardData
    {
        public List<RewardGift> gifts = new List<RewardGift>();

        /// <summary>
        /// One line a gift, from the "RewardKind_&lt;kind&gt;" text ({0} count, {1} id).
        /// </summary>
        public IList<string> ToRewardStrings()
        {
            List<string> lines = new List<string>();
            foreach (RewardGift gift in gifts)
                lines.Add(string.Format(LocalizeManager.Instance.GetMessage("RewardKind_" + gift.kind), gift.count, gift.id));
            return lines;
        }
    }
}
