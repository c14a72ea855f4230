using System.Collections.Generic;
using UGui;
using UnityEngine;

/// <summary>
/// A battle's drops, one icon a gift, with or without their counts.
/// </summary>
public class BattleGiftGrid : MonoBehaviour
{
    public GeneralIcon GiftIconPrefab;
    public List<GeneralIcon> GiftIcons;

    public void Refresh(List<baseGift> inGifts, bool inShowCount)
    {
        GiftIcons = gameObject.GetComponentsInChildren<GeneralIcon>(GiftIconPrefab, inGifts.Count);
        for (int i = 0; i < inGifts.Count; i++)
            GiftIcons[i].Refresh(new OwnerKindData { Kind = inGifts[i].GiftKind, Id = inGifts[i].GiftID, Count = inShowCount ? inGifts[i].GiftCount : 0 });
    }
}
