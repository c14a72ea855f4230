/// <summary>
/// An event of the event table: a story or stage node.
/// </summary>
[System.Serializable]
public struct baseEvent
{
    public int ID;
    public int BattleID;
    /// <summary>
    /// The opening [0] and ending [1] conversations; 0 for none.
    /// </summary>
    public int[] ConversationID;
    /// <summary>
    /// The main-story chapter as text ("1"); empty for an event outside the main story.
    /// </summary>
    public string CharterIndex;
    /// <summary>
    /// The stage's place in its chapter, from 1.
    /// </summary>
    public int nStageIndex;
    /// <summary>
    /// The event that must be done (Flags.ChcekEvent) before this one opens; 0 for none.
    /// </summary>
    public int PreEventID;
    /// <summary>
    /// The mission a stage without battle stands for.
    /// </summary>
    public int MarkFinishedMissionID;
    /// <summary>
    /// The chapter's boss face and background art.
    /// </summary>
    public string Facial;
    public string ChapterBackGround;
    /// <summary>
    /// The badge of a stage that gives something special, and the event whose gift it shows.
    /// </summary>
    public ActivityRewardImage ActivityReward;
    public int FinalEvent;
    public E_OwnerKind GiftKind;
    public int GiftID;
    public E_EventKind Kind;
}

/// <summary>
/// What an event is.
/// </summary>
public enum E_EventKind
{
    None,
    Battle,
}

/// <summary>
/// An event as the player has it.
/// </summary>
public class unitEvent
{
}
