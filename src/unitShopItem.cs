using System;

/// <summary>
/// What a shop item does while it works.
/// </summary>
public enum E_ShopItemEffect
{
    None,
    ExpRate,
}

/// <summary>
/// A shop-item table row (Resources/Tables/ShopItem): a toy placed in a room, its pictures and effects, and how
/// long it works (ShopTime, seconds).
/// </summary>
[Serializable]
public class baseShopItem
{
    public int ID;
    public string KeyDescription;
    public string IconID;
    public string PlacePictureId;
    public string ObjectWorkingFx;
    public string ObjectCollectFx;
    public string IconWorkingFx;
    public string IconCollectFx;
    public string IdleIcon;
    public string WorkingIcon;
    public string CollectIcon;
    public bool IsCollectable;
    public E_ShopItemEffect EffectKind;
    public int ShopTime;
}

/// <summary>
/// A shop item by its table row.
/// </summary>
public class unitShopItem
{
    public baseShopItem Info;

    public string Description
    {
        get { return LocalizeManager.Instance.GetMessage(Info.KeyDescription); }
    }

    public void SetInfo(int inDataID)
    {
        Info = ManagerData.GameData.GetShopItem(inDataID);
    }
}
