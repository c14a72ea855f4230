using System.Collections.Generic;

/// <summary>
/// A character: its table row, level, training and equipment.
/// </summary>
public class unitCharacter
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

    public string Icon => Info.IconID;
    public string Picture { get { return Info.PictureID; } }
    public string ArtName { get { return Info.ArtName; } }
    public int MaxLevel { get { return Info.MaxLevel; } }
    public string LeaderTitle { get { return Info.LeaderTitle; } }
    public int LeaderSKillId { get { return Info.LeaderSkillID; } }
    public eLeaderSkill LeaderSkill { get { return Info.LeaderSkill; } }
    public float[] LeaderPara { get { return Info.LeaderSkillPara; } }

    /// <summary>
    /// The leader skill of the skill table (LeaderSKillId &gt; 0).
    /// </summary>
    public baseSkill LeaderSkillData { get { return ManagerData.GameData.GetSkill(LeaderSKillId); } }

    /// <summary>
    /// The talents at their levels, in the table's order.
    /// </summary>
    public List<unitSkill> TalentsAllInfo
    {
        get
        {
            List<unitSkill> talents = new List<unitSkill>();
            for (int i = 0; i < Info.TalentID.Length; i++)
                talents.Add(new unitSkill { Info = ManagerData.GameData.GetSkill(Info.TalentID[i]), Level = Info.TalentLevel[i] });
            return talents;
        }
    }

    public bool IsEquiped
    {
        get { return Equip != null && Equip.DataID > 0; }
    }

    /// <summary>
    /// How the pet feels in the base.
    /// </summary>
    public ECharMood Mood { get; set; }

    public eCreatureType CreatureType
    {
        get { return Info.CreatureType; }
    }

    /// <summary>
    /// Whether a talent unlocks between the two levels: talent i unlocks at the parameter "TalentUnlockLevel_i".
    /// </summary>
    public bool AnyTalentUnlocked(int inOldLevel, int inNewLevel)
    {
        for (int i = 0; i < Info.TalentID.Length; i++)
        {
            int level = ManagerData.GameData.GetParameterInt("TalentUnlockLevel_" + i, 0);
            if (level > inOldLevel && level <= inNewLevel)
                return true;
        }
        return false;
    }
}

/// <summary>
/// A battle AI by its mold (priority set).
/// </summary>
public class unitAI
{
    public int Mold;

    public void AI_SetInfo(int inMold)
    {
        Mold = inMold;
    }
}
