/*
 * Shows one owned entry. Refresh takes an OwnerKindData or another GeneralIcon, keeps that data,
 * sets the count and name texts, and looks up the picture in the game tables by kind. The sprite
 * is requested asynchronously into ImageIcon, so the picture can arrive after Refresh returns.
 * Focus toggles a separate mark object and is independent of the data.
 */
using UGui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An icon of anything the player can own: its picture, count and name, with a focus mark.
/// </summary>
public class GeneralIcon : MonoBehaviour
{
    public Image ImageIcon;
    public Image ImageBar;
    public Text TextCount;
    public Text TextName;
    public GameObject FocusObject;

    public OwnerKindData Data { get; protected set; }

    /// <summary>
    /// Reads None while no data is held.
    /// </summary>
    public E_OwnerKind Kind { get { return Data == null ? E_OwnerKind.None : Data.Kind; } }

    public bool Focus
    {
        // Reads the mark's own active flag, not whether its parents are active.
        get { return FocusObject.activeSelf; }
        set { UIHelper.SetActive(FocusObject, value); }
    }

    /// <summary>
    /// Shows an OwnerKindData, or what another icon shows; null clears it.
    /// </summary>
    public void Refresh(object inData)
    {
        GeneralIcon other = inData as GeneralIcon;
        // From another icon, this takes that icon's Data reference. Any other object that is not
        // an OwnerKindData leaves Data null.
        Data = other != null ? other.Data : inData as OwnerKindData;
        UIHelper.SetEnable(ImageIcon, Data != null);
        // A count of 0 shows no text and 3 shows "x3". The name is cleared first and only the
        // character, material and item kinds set it again.
        UIHelper.SetText(TextCount, Data == null || Data.Count == 0 ? string.Empty : "x" + Data.Count);
        UIHelper.SetText(TextName, string.Empty);
        if (Data == null)
            return;
        switch (Data.Kind)
        {
            case E_OwnerKind.Character:
            case E_OwnerKind.CharacterFragment:
                baseCharacter character = ManagerData.GameData.GetCharacter(Data.Id);
                UIHelper.SetText(TextName, character.Name);
                ManagerBundle.GameBundle.GetSpriteAsync(character.IconID, E_BundleKind.Icon_Characters, ImageIcon);
                break;
            case E_OwnerKind.Material:
                baseMaterial material = ManagerData.GameData.GetMaterial(Data.Id);
                UIHelper.SetText(TextName, material.Name);
                ManagerBundle.GameBundle.GetSpriteAsync(material.IconID, E_BundleKind.Icon_Materials, ImageIcon);
                break;
            case E_OwnerKind.Item:
                baseItem item = ManagerData.GameData.GetItem(Data.Id);
                UIHelper.SetText(TextName, item.Name);
                ManagerBundle.GameBundle.GetSpriteAsync(item.IconID, E_BundleKind.Icon_Items, ImageIcon);
                break;
            case E_OwnerKind.Equip:
                ManagerBundle.GameBundle.GetSpriteAsync(ManagerData.GameData.GetEquip(Data.Id).IconID, E_BundleKind.Icon_Equips, ImageIcon);
                break;
            case E_OwnerKind.ShopItem:
                ManagerBundle.GameBundle.GetSpriteAsync(ManagerData.GameData.GetShopItem(Data.Id).IconID, E_BundleKind.Icon_ShopItem, ImageIcon);
                break;
            default:
                // Other kinds use their enum name, so Coin loads "Icon_Coin" from the others
                // bundle.
                ManagerBundle.GameBundle.GetSpriteAsync("Icon_" + Data.Kind, E_BundleKind.Icon_Others, ImageIcon);
                break;
        }
    }
}
