/// <summary>
/// Texts of the things the player can own.
/// </summary>
public static class OwnerKindHelper
{
    /// <summary>
    /// A character's own description, else its kind's ("OwnerKindDesc_&lt;kind&gt;").
    /// </summary>
    public static string GetKindDesc(E_OwnerKind inKind, int inId)
    {
        if (inKind == E_OwnerKind.Character || inKind == E_OwnerKind.CharacterFragment)
            return ManagerData.GameData.GetCharacter(inId).Description;
        return LocalizeManager.Instance.GetMessage("OwnerKindDesc_" + inKind);
    }
}
