/*
 * Shows a shop product other than characters and crystals. Refresh copies the cost display from
 * the clicked icon and shows the goods, using a list for several goods or a single icon for one.
 * Buying sends a request, keeps the reward on success and closes the panel whatever the result.
 * AfterClose first opens a RewardPanel if a reward arrived, then tells the caller whether one did.
 */
using Config;
using GameFramework;
using Obrivel;
using ZalviMex.NetworkData;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UGui
{
	public class ShopGoodsPanel : BaseUiPanel
	{
		public const string Name = "UGuiPrefabs/ShopGoodsPanel";

		#region Fields

		public Text TextPlayerHave;
		public Text TextPrice;
		public TextColor TextColorPrice;
		public EnumIcon IconPlayerHave;
		public EnumIcon IconPrice;
		public ShopGoodIconList IconList;

		public Button ButtonBuy;
		public Button ButtonCancel;

		public Text TitleText;
		public ShopGoodIcon SingleGoodIcon;

		/// <summary>
		/// Set by Refresh and called once in AfterClose, then cleared.
		/// </summary>
		private Action<bool> _closeCallback = null;

		#endregion Fields

		#region Properties

		public ShopProduct Data { get; protected set; }
		public RewardData Reward { get; protected set; }
		

		#endregion Properties

		#region Unity Lifecycle

		#endregion Unity Lifecycle

		public void Refresh(ShopProductIcon inProductIcon, Action<bool> inCloseCallback)
		{
			GoogleAnalyticsSingleton.Instance.LogEvent(eTrackerEvent.Shop.ToString(), eShopAction.ShopGoodsView.ToString(), inProductIcon.Data.Name);
			Data = inProductIcon.Data;
			_closeCallback = inCloseCallback;
			// Reset so a reward from an earlier purchase is not shown again.
			Reward = null;

			var cost = inProductIcon.CostUi;
			UIHelper.SetInteractable(ButtonBuy, cost.IsEnough);

			UIHelper.SetText(TextPlayerHave, string.Format("{0:N0}", cost.PlayerHaveCount));
			UIHelper.SetText(TextPrice, string.Format("{0:N0}", cost.CostCount));
			// When the player cannot afford the price, the buy button is disabled and the price is
			// forced to its alternate colour.
			UIHelper.SetForceColor(TextColorPrice, !inProductIcon.CostUi.IsEnough);
			if (cost.UseTicket)
			{
				ManagerBundle.GameBundle.GetSpriteAsync(cost.TicketUi.Data.IconId, E_BundleKind.Icon_Tickets, IconPlayerHave.MyImage, true);
				ManagerBundle.GameBundle.GetSpriteAsync(cost.TicketUi.Data.IconId, E_BundleKind.Icon_Tickets, IconPrice.MyImage, true);
			}
			else
			{
				UIHelper.SetEnum(IconPlayerHave, (int)cost.Param.OriginCostKind);
				UIHelper.SetEnum(IconPrice, (int)cost.Param.OriginCostKind);
			}

			UIHelper.SetText(TitleText,Data.Name);
			// With several goods only the list shows, and with one good only the single icon
			// shows. With no goods both are hidden.
			UIHelper.SetActive(IconList, Data.Goods.Count > 1);
			UIHelper.SetActive(SingleGoodIcon, Data.Goods.Count == 1);
			if (Data.Goods.Count > 1)
			{
				IconList.Refresh(Data);
			}
			else if (Data.Goods.Count == 1)
			{
				SingleGoodIcon.Refresh(Data.Goods[0]);
			}
		}

		public void OnButtonBuyClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			// The panel closes on failure too, leaving Reward null so AfterClose skips the reward
			// panel.
			ManagerConnect.Shop.RequestShopBuy(Data, (inResult, inResponse) =>
			{
				if (inResult)
				{
					Reward = inResponse.reward;
				}
				DoClosePanel();
			});
		}

		public void OnButtonCloseClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			DoClosePanel();
		}

		public void DoClosePanel()
		{
			ClosePanel();
		}

		public override void AfterClose()
		{
			if (Reward != null)
			{
				var rewardPanel = CanvasControl.Instance.ShowPanel<RewardPanel>("UGuiPrefabs/RewardPanel");
				rewardPanel.Refresh(Reward);
			}
			// Unlike ShopCharacterPanel, the callback here runs in AfterClose, after the reward
			// panel has opened.
			if (_closeCallback != null)
			{
				_closeCallback(Reward != null);
			}
			_closeCallback = null;
		}
	}
}
