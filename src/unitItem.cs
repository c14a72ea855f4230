using System;

/// <summary>
/// An owned item: its table id and how many the player holds.
/// </summary>
public partial class unitItem
{
    public int DataID;
    public int OwnerCount;
}

/// <summary>
/// An item table row.
/// </summary>
[Serializable]
public partial struct baseItem
{
    public int ID;
}

/// <summary>
/// A skill table row.
/// </summary>
[Serializable]
public partial class baseSkill
{
    public int ID;
}

/// <summary>
/// One requirement or reward: a kind, a table id and a count.
/// </summary>
[Serializable]
public struct baseElement
{
    public E_OwnerKind Kind;
    public int DataID;
    public int CheckValue;
}

/// <summary>
/// A skill owned by a character.
/// </summary>
public partial class unitSkill
{
}
