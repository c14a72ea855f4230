using System;
using System.Collections.Generic;

/// <summary>
/// A chapter's star reward: its gifts, claimable once the chapter's Easy stars reach StarCount.
/// </summary>
[Serializable]
public class baseStarReward
{
    public int ID;
    public int Chapter;
    public int StarCount;
    public List<baseGift> Gifts = new List<baseGift>();
}
