using System;
using UnityEngine;

/// <summary>
/// When a skill is used: by the fighter's choice, or by itself.
/// </summary>
public enum E_Skill_Startup
{
    Initiative,
    Passive,
}

/// <summary>
/// A skill table row.
/// </summary>
[Serializable]
public class baseSkill
{
    public int ID;
    public string Name;
    public E_Skill_Startup SkillStartup;
    /// <summary>
    /// A format: {0} is the level's value (a leader skill's: its three parameters).
    /// </summary>
    public string Description;
    public int[] LevelValues;

    /// <summary>
    /// The description at a level, clamped to the levels the skill has.
    /// </summary>
    public string GetLevelDesc(int inLevel)
    {
        return string.Format(Description, LevelValues[Mathf.Clamp(inLevel, 1, LevelValues.Length) - 1]);
    }
}

/// <summary>
/// A skill owned by a character.
/// </summary>
public class unitSkill
{
    public baseSkill Info;
    public int Level = 1;

    public string Name { get { return Info.Name; } }
    public E_Skill_Startup SkillStartup { get { return Info.SkillStartup; } }
    public string LevelDesc { get { return Info.GetLevelDesc(Level); } }
}
