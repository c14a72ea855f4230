using System.Collections.Generic;
using UnityEngine;

namespace UGui
{
    /// <summary>
    /// A battle's drops, one icon each.
    /// </summary>
    public class BattleGiftGrid : MonoBehaviour
    {
        public GameObject Grid;
        public GeneralIcon IconTemplate;

        /// <summary>
        /// With inShowCount the icons show how many drop.
        /// </summary>
        public void Refresh(List<baseGift> inGifts, bool inShowCount)
        {
            List<GeneralIcon> icons = Grid.GetComponentsInChildren(IconTemplate, inGifts.Count);
            for (int i = 0; i < icons.Count; i++)
                icons[i].Refresh(new OwnerKindData { Kind = inGifts[i].GiftKind, Id = inGifts[i].GiftID, Count = inShowCount ? inGifts[i].GiftCount : 0 });
        }
    }
}
