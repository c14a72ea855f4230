using System;

/// <summary>
/// A ticket table row (Resources/Tables/Ticket): whether it can be bought, in what, and its prices: the first
/// purchase costs FirstBuyPrice, each later one Price, up to BuyLimit purchases (0: no limit).
/// </summary>
[Serializable]
public class baseTicket
{
    public int ID;
    public string KeyName;
    public string IconId;
    public bool CanBuy;
    public E_CostKind PriceType;
    public int FirstBuyPrice;
    public int Price;
    public int BuyLimit;

    public string Name
    {
        get { return LocalizeManager.Instance.GetMessage(KeyName); }
    }

    /// <summary>
    /// The name of the currency it is bought with.
    /// </summary>
    public string PriceName
    {
        get { return LocalizeManager.Instance.GetMessage("CostKind_" + PriceType); }
    }
}

/// <summary>
/// A ticket the player holds: how many, and how many times it was bought.
/// </summary>
public class unitTicket
{
    public baseTicket Data;
    public int Count;
    public int BuyCount;

    public string Name
    {
        get { return Data.Name; }
    }

    public string PriceName
    {
        get { return Data.PriceName; }
    }

    public int NowPrice
    {
        get { return BuyCount == 0 ? Data.FirstBuyPrice : Data.Price; }
    }

    public bool IsOverBuyLimit
    {
        get { return Data.BuyLimit > 0 && BuyCount >= Data.BuyLimit; }
    }
}
