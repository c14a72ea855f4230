using System;

/// <summary>
/// An equipment table row: its icon, picture and element.
/// </summary>
[Serializable]
public partial struct baseEquip
{
    public int ID;
    public string IconID;
    public string Picture;
    public E_Property Property;
}

public partial struct baseItem
{
    public string IconID;
    public string Name;
}

public partial class unitEquip
{
    public E_Property Property => ManagerData.GameData.GetEquip(DataID).Property;
    public string Picture => ManagerData.GameData.GetEquip(DataID).Picture;
}

public partial class unitCharacter
{
    public string Icon => Info.IconID;
}
