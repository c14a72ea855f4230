/// <summary>
/// The analytics event categories.
/// </summary>
public enum eTrackerEvent
{
    Iap,
    Shop,
    ShopCrystal,
    Gacha,
    PVP,
    Friend,
}

/// <summary>
/// The analytics actions of the shop.
/// </summary>
public enum eShopAction
{
    ShopPageView,
    ShopGoodsView,
    ShopCharacterView,
    ItemSupplyReload,
}

/// <summary>
/// The analytics actions of PvP.
/// </summary>
public enum ePvpAction
{
    PvpLeader,
    PvpMemeber,
    PvpEquip,
}

/// <summary>
/// The analytics actions of the in-app purchase.
/// </summary>
public enum eIapAction
{
    IapBuy,
    IapBuyStoreSuccess,
    IapBuyStoreException,
    IapBuyStoreFailed,
    IapBuyVerifySuccess,
    IapBuyVerifyFailed,
}
