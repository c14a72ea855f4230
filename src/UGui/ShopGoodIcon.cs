/*
 * Displays one shop good: a general icon built from its kind, amount and id, an on-sale badge and
 * text, and a description looked up from the kind and id.
 */
using Config;
using Util;
using ZalviMex.NetworkData;
using UnityEngine;
using UnityEngine.UI;

namespace UGui
{
	public class ShopGoodIcon : MonoBehaviour
	{
		#region Fields

		public GeneralIcon Icon;
		public Text TextName;
		public Text TextAmount;
		public EnumIcon IconOnSale;
		public Text TextOnSale;
		public StarUI StarUi;
		public Text TextDesc;

		#endregion Fields

		#region Properties

		public ShopGood Data { get; protected set; }

		#endregion Properties

		#region Unity Lifecycle

		#endregion Unity Lifecycle

		public void Refresh(ShopGood inGood)
		{
			Data = inGood;
			if (Data != null)
			{
				Icon.Refresh( new OwnerKindData { 
					Kind = Data.Kind,
					Count = Data.Amount,
					Id = Data.Id,
					CharacterExp = null});
			}

			UIHelper.SetEnum(IconOnSale, (int)Data.OnSale);
			UIHelper.SetText(TextOnSale, Data.OnSaleInfo);
			// The badge and its text are filled in every case, but they are only visible when the
			// sale type is not None.
			UIHelper.SetActive(IconOnSale, Data.OnSale != EShopOnSaleType.None);
			UIHelper.SetActive(TextOnSale, Data.OnSale != EShopOnSaleType.None);
			UIHelper.SetText(TextDesc, OwnerKindHelper.GetKindDesc(Data.Kind, Data.Id));
		}
	}
}
