public partial class unitCharacter
{
    /// <summary>
    /// How the pet feels in the base.
    /// </summary>
    public ECharMood Mood { get; set; }

    public eCreatureType CreatureType
    {
        get { return Info.CreatureType; }
    }
}
