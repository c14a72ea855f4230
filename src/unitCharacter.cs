/// <summary>
/// A character: its table row, level, training and equipment.
/// </summary>
public partial class unitCharacter
{
    public baseCharacter Info;
    public int Level { get; set; } = 1;
    public TrainingData Training = new TrainingData();
    public unitEquip Equip = new unitEquip();

    public int DataID => Info.ID;

    public void Character_SetInfo(int inDataID)
    {
        Info = ManagerData.GameData.GetCharacter(inDataID);
    }

    public void SetData(int inDataID)
    {
        Character_SetInfo(inDataID);
    }
}

/// <summary>
/// An equipment piece by table id and level.
/// </summary>
public partial class unitEquip
{
    public int DataID;
    public int Level = 1;

    public void Equip_SetInfo(int inDataID)
    {
        DataID = inDataID;
    }
}

/// <summary>
/// A battle AI by its mold (priority set).
/// </summary>
public partial class unitAI
{
    public int Mold;

    public void AI_SetInfo(int inMold)
    {
        Mold = inMold;
    }
}
