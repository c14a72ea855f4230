/// <summary>
/// The player's interactions with pets: whether feeding is open now, and the counts of awards and feeds.
/// </summary>
public class unitInteractiveData
{
    public bool Feedable;
    public int AwardCount;
    public int FeedCount;
}
