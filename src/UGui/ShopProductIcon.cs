using Iap;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;
using ZalviMex.NetworkData;

namespace UGui
{
	/// <summary>
	/// One product of the shop's list: its art, name and price; its button calls ShopPanel.OnProductIconClicked.
	/// </summary>
	public class ShopProductIcon : MonoBehaviour
	{
		public Image ImageIcon;
		public Text TextName;
		public CostUi CostUi;

		public ShopProduct Data { get; protected set; }

		public void Refresh(ShopProduct inProduct)
		{
			Data = inProduct;
			UIHelper.SetText(TextName, Data.Name);
			ManagerBundle.GameBundle.GetSpriteAsync(Data.IconId, E_BundleKind.ShopItems, ImageIcon);
			CostUi.Refresh(Data);
		}
	}

	/// <summary>
	/// The shop page's products of one type: the crystals from the server's IAP menu (which the store is opened
	/// with), the others from the product table.
	/// </summary>
	public class ShopProductIconList : MonoBehaviour
	{
		public ShopProductIcon IconPrefab;
		public GameObject Container;

		public List<ShopProductIcon> Icons { get; protected set; }

		public void Refresh(EShopType inType)
		{
			if (inType != EShopType.Crystal)
			{
				Show(ManagerData.GameData.GetShopProducts(inType));
				return;
			}
			IapManager iap = FrameworkManager.GetFramework<IapManager>();
			ManagerConnect.Iap.RequestIapMenu(iap.Platform, (inResult, inResponse) =>
			{
				if (inResult)
					iap.InitializePurchasing(inResponse.menu);
				Show(inResult ? inResponse.menu : new List<ShopProduct>());
			});
		}

		private void Show(List<ShopProduct> inProducts)
		{
			Icons = Container.GetComponentsInChildren<ShopProductIcon>(IconPrefab, inProducts.Count);
			for (int i = 0; i < inProducts.Count; i++)
			{
				Icons[i].Refresh(inProducts[i]);
				Icons[i].name = IconPrefab.name + "_" + i;
			}
		}
	}

	/// <summary>
	/// A product's price, in a currency, a ticket or the store's money, and whether the player has enough to pay it.
	/// </summary>
	public class CostUi : MonoBehaviour
	{
		public EnumIcon IconKind;
		public TicketUI TicketUi;
		public Text TextCost;

		public bool UseTicket { get; protected set; }
		public PlayerHaveUI.OwnerKindParam Param { get; protected set; }
		public int CostCount { get; protected set; }
		public int PlayerHaveCount { get; protected set; }
		public bool IsEnough { get { return PlayerHaveCount >= CostCount; } }

		public void Refresh(ShopProduct inProduct)
		{
			UseTicket = inProduct.TicketId > 0;
			Param = new PlayerHaveUI.OwnerKindParam(inProduct.CostKind);
			CostCount = inProduct.Price;
			PlayerHaveCount = UseTicket ? TicketUI.ClientTicketCount(inProduct.TicketId) : PlayerHaveUI.GetCount(Param.Kind);
			bool store = inProduct.ShopType == EShopType.Crystal;
			UIHelper.SetActive(IconKind, !UseTicket && !store);
			UIHelper.SetActive(TicketUi, UseTicket);
			if (UseTicket)
				TicketUi.Refresh(inProduct.TicketId);
			else
				UIHelper.SetEnum(IconKind, (int)inProduct.CostKind);
			UIHelper.SetText(TextCost, store ? FrameworkManager.GetFramework<IapManager>().Agent.StoreController.products.WithID(inProduct.IapProductId).metadata.localizedPriceString : string.Format("{0:N0}", CostCount));
		}
	}
}
