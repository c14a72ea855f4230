using System;

/// <summary>
/// An equipment table row: its icon, picture and element.
/// </summary>
[Serializable]
public struct baseEquip
{
    public int ID;
    public string IconID;
    public string Picture;
    public E_Property Property;
}

/// <summary>
/// An equipment piece by table id and level.
/// </summary>
public class unitEquip
{
    public int DataID;
    public int Level = 1;

    public void Equip_SetInfo(int inDataID)
    {
        DataID = inDataID;
    }

    public E_Property Property => ManagerData.GameData.GetEquip(DataID).Property;
    public string Picture => ManagerData.GameData.GetEquip(DataID).Picture;
}
