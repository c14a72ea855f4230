using System;

/// <summary>
/// An owned item: its table id and how many the player holds.
/// </summary>
public class unitItem
{
    public int DataID;
    public int OwnerCount;
}

/// <summary>
/// An item table row.
/// </summary>
[Serializable]
public struct baseItem
{
    public int ID;
    public string IconID;
    public string Name;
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
