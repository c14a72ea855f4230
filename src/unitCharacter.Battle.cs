public partial class unitCharacter
{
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
