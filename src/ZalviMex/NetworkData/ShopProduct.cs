using System;
using System.Collections.Generic;

namespace ZalviMex.NetworkData
{
    /// <summary>
    /// A shop product (Resources/Tables/ShopProduct; the server's IAP menu for the crystals): its goods and price,
    /// paid in a currency, a ticket (TicketId &gt; 0) or, for the crystals, real money (IapProductId).
    /// </summary>
    [Serializable]
    public class ShopProduct
    {
        public int ID;
        public EShopType ShopType;
        public baseLocalMessage LocalizeName = new baseLocalMessage();
        public string IconId;
        public E_CostKind CostKind;
        public int Price;
        public int TicketId;
        public string IapProductId;
        public List<ShopGood> Goods = new List<ShopGood>();

        public string Name { get { return LocalizeName.GetMessage(); } }
    }

    /// <summary>
    /// One good of a product: Amount of a kind's id.
    /// </summary>
    [Serializable]
    public class ShopGood
    {
        public E_OwnerKind Kind;
        public int Id;
        public int Amount;
        public EShopOnSaleType OnSale;
        public string OnSaleInfo;
    }

    /// <summary>
    /// The answer to a shop purchase: the goods as a reward, the currencies and the ticket's count after paying.
    /// </summary>
    [Serializable]
    public class ResponseShopBuy
    {
        public RewardData reward;
        public int coin;
        public int crystal;
        public int friend_coin;
        public int ticket_count;
    }
}
