/*
 * The main shop, with four pages, each mapped to a shop type. Showing a page logs the view,
 * refreshes the product list and updates the coin and crystal counts. Clicking a product routes by
 * type: characters open ShopCharacterPanel, crystals start an in-app purchase, and everything else
 * opens ShopGoodsPanel. The child panels' close callbacks refresh the list after a purchase. While
 * a purchase is in progress the background music is muted and the check image is shown, until
 * OnIapCheckDone undoes both.
 */
using GameFramework;
using GridTable;
using Iap;
using ZalviMex.NetworkData;
using System;
using UnityEngine;
using UnityEngine.UI;
using Obrivel;
using Util;

namespace UGui
{
	public class ShopPanel : BaseZalviMexPanel
	{
		public const string Name = "UGuiPrefabs/ShopPanel";

		/// <summary>
		/// The enum order matters because values are cast to int to index MainBoardUi.PageButtons
		/// and to call SetDefaultPage.
		/// </summary>
		public enum EShopPage { Character, CoinPackage, CrystalPackage, Crystal }

		#region Fields

		public CountNumberUI CoinNumber;
		public CountNumberUI CrystalNumber;
		public ShopProductIconList IconList;
		public Image ImageIapCheck;

		private Action _closeCallback = null;

		#endregion Fields

		#region Properties

		public EShopPage CurrentPage { get; protected set; }
		public EShopType CurrentShop { get {return PageToType(CurrentPage); } }

		#endregion Properties

		#region Unity Lifecycle

		#endregion Unity Lifecycle

		/// <summary>
		/// Any value without a case maps to EShopType.None.
		/// </summary>
		public EShopType PageToType( EShopPage inPage)
		{
			switch( inPage)
			{
				case EShopPage.Character:
					return EShopType.Character;

				case EShopPage.CoinPackage:
					return EShopType.CoinPackage;

				case EShopPage.CrystalPackage:
					return EShopType.CrystalPackage;

				case EShopPage.Crystal:
					return EShopType.Crystal;
					
			}
			return EShopType.None;
		}

		public override void BeforeOpen()
		{
		}

		public override void AfterOpen()
		{
			// Each of the four pages is checked separately; a locked page is toggled off and its
			// button made non-interactive.
			if (SystemSwitchHelper.IsLock(eSystemSwitchType.ShopCharacter))
			{
				MainBoardUi.PageButtons[(int)EShopPage.Character].Toggle(false);
				MainBoardUi.PageButtons[(int)EShopPage.Character].ButtonPage.interactable = false;
			}
			if (SystemSwitchHelper.IsLock(eSystemSwitchType.ShopCoinPackage))
			{
				MainBoardUi.PageButtons[(int)EShopPage.CoinPackage].Toggle(false);
				MainBoardUi.PageButtons[(int)EShopPage.CoinPackage].ButtonPage.interactable = false;
			}
			if (SystemSwitchHelper.IsLock(eSystemSwitchType.ShopCrystalPackage))
			{
				MainBoardUi.PageButtons[(int)EShopPage.CrystalPackage].Toggle(false);
				MainBoardUi.PageButtons[(int)EShopPage.CrystalPackage].ButtonPage.interactable = false;
			}
			if (SystemSwitchHelper.IsLock(eSystemSwitchType.ShopCrystal))
			{
				MainBoardUi.PageButtons[(int)EShopPage.Crystal].Toggle(false);
				MainBoardUi.PageButtons[(int)EShopPage.Crystal].ButtonPage.interactable = false;
			}
		}

		public void Refresh(EShopPage inPage, Action inCloseCallback = null)
		{
			_closeCallback = inCloseCallback;
			// The page goes to SetDefaultPage as an int index, the same form OnPageShow casts back
			// to EShopPage.
			SetDefaultPage((int)inPage);
		}
		protected override void OnPageShow(int inPageIndex)
		{
			CurrentPage = (EShopPage)inPageIndex;
			GoogleAnalyticsSingleton.Instance.LogEvent(eTrackerEvent.Shop.ToString(), eShopAction.ShopPageView.ToString(), CurrentPage.ToString());
			// Switching pages hides any leftover purchase check image.
			UIHelper.SetActive(ImageIapCheck, false);
			RefreshIcons();
		}

		public void RefreshIcons()
		{
			IconList.Refresh(CurrentShop);
			UpdateNumber();
		}

		public void OnProductIconClicked(ShopProductIcon inIcon)
		{
			UIAudioHelper.Play(eAudioType.Enter);

			// The MOL route is checked before the null check and takes only crystal products.
			// Every other product, including crystals when MOL is not configured, falls through to
			// the switch below.
			if ((Application.platform == RuntimePlatform.Android || 
				Application.platform == RuntimePlatform.WindowsEditor) && IapSetting.Instance.AndoridIapType == EAndroidIapType.Mol)
			{
				if (inIcon != null && inIcon.Data != null && inIcon.Data.ShopType == EShopType.Crystal)
				{
					DoMolBuy(inIcon.Data);
					return;
				}
				
			}

			if (inIcon == null || inIcon.Data == null)
			{
				return;
			}

			switch (inIcon.Data.ShopType)
			{
				case EShopType.Character:
					var characterPanel = CanvasControl.Instance.ShowPanel<ShopCharacterPanel>(ShopCharacterPanel.Name);
					if (characterPanel != null)
					{
						characterPanel.Refresh(inIcon, inUpdate =>
						{
							// A true result means a purchase went through, so the list and the
							// currency counts are refreshed.
							if (inUpdate)
							{
								RefreshIcons();
							}
						});
					}
					break;

				case EShopType.Crystal:

					DoIapBuy(inIcon.Data);

					break;

				default:
					
					var goodsPanel = CanvasControl.Instance.ShowPanel<ShopGoodsPanel>(ShopGoodsPanel.Name);
					if (goodsPanel != null)
					{
						goodsPanel.Refresh(inIcon, inUpdate =>
						{
							if (inUpdate)
							{
								RefreshIcons();
							}
						});
					}
					break;
			}
		}

		public void OnCoinBuyClicked()
		{
			// The coin buy button jumps to the crystal package page and does nothing if that page
			// is already showing.
			if (CurrentPage != EShopPage.CrystalPackage)
			{
				SetDefaultPage( (int)EShopPage.CrystalPackage);
			}
		}

		public void OnCrystalBuyClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
		}

		public void DoMolBuy(ShopProduct inProduct)
		{
			AudioSingleton.Instance.SetBgmMuted(true);
			UIHelper.SetActive(ImageIapCheck, true);
			var iapManager = FrameworkManager.GetFramework<IapManager>();
			iapManager.BuyProduct(inProduct, OnMolBuyFinished);
		}

		protected void OnMolBuyFinished(bool inResult)
		{
			if(inResult)
			{
				// On success OnIapCheckDone waits until the message box is dismissed, so the music
				// stays muted and the check image stays up until then. On failure it runs at once.
				MessageBox.ShowMessage(MessageBox.E_MessageBoxTitle.Infomation, LocalizeManager.Instance.GetMessage("IAP_MOL_PURCHASE_SUCCESS"), () =>
				{
					OnIapCheckDone(inResult);
				});
			}
			else
			{
				OnIapCheckDone(inResult);
			}
		}

		/// <summary>
		/// 進行IAP儲值流程
		/// </summary>
		public void DoIapBuy(ShopProduct inProduct)
		{
			AudioSingleton.Instance.SetBgmMuted(true);
			UIHelper.SetActive(ImageIapCheck, true);
			var iapManager = FrameworkManager.GetFramework<IapManager>();
			iapManager.BuyProduct(inProduct, OnIapCheckDone);
		}

		public void UpdateNumber()
		{
			CoinNumber.UpdateNumber(ManagerSave.Player.PlayerCoin);
			CrystalNumber.UpdateNumber(ManagerSave.Player.PlayerCrystal);
		}

		public override void BeforeClose()
		{
			// Refreshes the inspect count before the shop closes.
			SystemSwitchHelper.RefreshInspectCount();
		}

		public override void AfterClose()
		{
			if (_closeCallback != null)
			{
				// The optional callback from Refresh runs once after closing and is then cleared.
				_closeCallback();
			}
			_closeCallback = null;
		}

		protected void OnIapCheckDone(bool inResult)
		{
			// Runs for success and failure alike: it restores the music, hides the check image and
			// re-reads the player's coin and crystal totals.
			AudioSingleton.Instance.SetBgmMuted(false);
			UIHelper.SetActive(ImageIapCheck, false);
			UpdateNumber();
		}
	}
}
