/// <summary>
/// One thing the player can own, of any kind, with a count (a prize, a good).
/// </summary>
public class OwnerKindData
{
    public E_OwnerKind Kind;
    public int Id;
    public int Count;
    /// <summary>
    /// The experience a character comes with; null for none.
    /// </summary>
    public object CharacterExp;
}
