/// <summary>
/// Texts of the things the player can own.
/// </summary>
public static class OwnerKindHelper
{
    /// <summary>
    /// A character's or shop item's own description, else its kind's ("OwnerKindDesc_&lt;kind&gt;").
    /// </summary>
    public static string GetKindDesc(E_OwnerKind inKind, int inId)
    {
        if (inKind == E_OwnerKind.Character || inKind == E_OwnerKind.CharacterFragment)
            return ManagerData.GameData.GetCharacter(inId).Description;
        if (inKind == E_OwnerKind.ShopItem)
            return LocalizeManager.Instance.GetMessage(ManagerData.GameData.GetShopItem(inId).KeyDescription);
        return LocalizeManager.Instance.GetMessage("OwnerKindDesc_" + inKind);
    }
}
