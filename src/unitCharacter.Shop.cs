using System.Collections.Generic;

public partial class unitCharacter
{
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
}
