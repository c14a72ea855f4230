/*
 * Lists the gachas open at server time as cards and runs draws on the focused one.
 * GachaPanel.Refresh builds one GachKindInfo per active gacha and makes the first card FocusGacha
 * when none is set. Each card reads Panel.FocusGacha to decide whether to render its cost, balance
 * and dates or only its icon and description. The draw buttons call CheckDoOneShot or
 * CheckDoMutiShot, which test affordability and build the confirmation text. A confirmed draw goes
 * to DoGacha, which calls the server, deducts the reported cost, refreshes, applies the rewards,
 * runs RefreshDoGacha and opens the result panel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace UGui
{
	/// <summary>
	/// One gacha card; Panel must point at the owning GachaPanel, or the card never renders as
	/// focused.
	/// </summary>
	public class GachKindInfo : MonoBehaviour
	{
		public EnumIcon GachaKindIcon;

		public EnumIcon GachaOneShotCostKindIcon;

		public EnumIcon GachaMutiShotCostKindIcon;

		public EnumIcon GachaMyCostKindIcon;

		public GameObject GachKindIconSelected;

		public bool bSelected;

		public int GachaID;

		public GachaPanel Panel;

		public UnityEngine.UI.Text GachaOneShotCostText;

		public EnumColor GachaOneShotCostTextColor;

		public UnityEngine.UI.Text GachaMutiShotCostText;

		public EnumColor GachaMutiShotCostTextColor;

		public UnityEngine.UI.Text GachaMutiShotCountText;

		public UnityEngine.UI.Text GachaMyCountText;

		public UnityEngine.UI.Text StartDateText;

		public UnityEngine.UI.Text EndDateText;

		public baseLottery Data;

		public Button OneShotButton;

		public Button MutiShotButton;

		public EnumColor GachaKindImageColor;

		public EnumIcon GachaKindBgImage;

		public UnityEngine.UI.Text GachaDescText;

		public UnityEngine.UI.Text GachaSlogan1Text;

		public UnityEngine.UI.Text GachaSlogan2Text;

		public void RefreshGachaData(baseLottery _data)
		{
			this.Data = _data;
			this.GachaID = _data.ID;
			UIHelper.SetEnum(this.GachaKindIcon, (int)_data.MainLotteryGiftKind, true);
			UIHelper.SetEnum(this.GachaKindImageColor, (int)_data.CostType, true);
			UIHelper.SetText(this.GachaDescText, _data.Description);
			if (this.Panel != null && this.Panel.FocusGacha == this)
			{
				UIHelper.SetEnum(this.GachaOneShotCostKindIcon, (int)_data.CostType, true);
				UIHelper.SetEnum(this.GachaMutiShotCostKindIcon, (int)_data.CostType, true);
				UIHelper.SetEnum(this.GachaMyCostKindIcon, (int)_data.CostType, true);
				// A FriendCoin cost decides the background before the gift kind is looked at.
				// Among Equip gachas only a Coin cost picks index 0. A gift kind that no branch
				// matches leaves the background as it was.
				if (_data.CostType == E_CostKind.FriendCoin)
				{
					UIHelper.SetEnum(this.GachaKindBgImage, 4, true);
				}
				else if (_data.MainLotteryGiftKind == E_LotteryGiftKind.Equip)
				{
					if (_data.CostType == E_CostKind.Coin)
					{
						UIHelper.SetEnum(this.GachaKindBgImage, 0, true);
					}
					else
					{
						UIHelper.SetEnum(this.GachaKindBgImage, 1, true);
					}
				}
				else if (_data.MainLotteryGiftKind == E_LotteryGiftKind.Item)
				{
					UIHelper.SetEnum(this.GachaKindBgImage, 2, true);
				}
				else if (_data.MainLotteryGiftKind == E_LotteryGiftKind.Character)
				{
					UIHelper.SetEnum(this.GachaKindBgImage, 3, true);
				}
				else if (_data.MainLotteryGiftKind == E_LotteryGiftKind.Material)
				{
					UIHelper.SetEnum(this.GachaKindBgImage, 5, true);
				}
				else if (_data.MainLotteryGiftKind == E_LotteryGiftKind.Mix)
				{
					UIHelper.SetEnum(this.GachaKindBgImage, 0, true);
				}
				UIHelper.SetText(this.GachaSlogan1Text, _data.GachaSlogan1);
				UIHelper.SetText(this.GachaSlogan2Text, _data.GachaSlogan2);
				this.GachaMutiShotCountText.text = _data.MutiShotCount + LocalizeManager.Instance.GetMessage("GachaPanel_MutiShotButtonText");
				// The text built by the two checks is never shown; only their results are used, to
				// enable the buttons and to pick cost text color 1 when a draw is unaffordable.
				string info = string.Empty;
				bool canOneShot = this.CheckDoOneShot(ref info);
				bool canMutiShot = this.CheckDoMutiShot(ref info);
				UIHelper.SetInteractable(this.OneShotButton, canOneShot);
				UIHelper.SetInteractable(this.MutiShotButton, canMutiShot);
				UIHelper.SetEnum(this.GachaOneShotCostTextColor, (!canOneShot) ? 1 : 0, true);
				UIHelper.SetEnum(this.GachaMutiShotCostTextColor, (!canMutiShot) ? 1 : 0, true);
				if (_data.CostType == E_CostKind.Coin)
				{
					// "{0:0,0}" groups thousands and pads to at least two digits, so 1500 shows as
					// 1,500 and 5 as 05. Balances of 0 or less use "{0}" so that 0 shows as 0, not
					// 00, while cost texts always use the padded form.
					UIHelper.SetText(this.GachaMyCountText, string.Format((ManagerSave.Player.PlayerCoin <= 0) ? "{0}" : "{0:0,0}", ManagerSave.Player.PlayerCoin));
					this.GachaOneShotCostText.text = string.Format("{0:0,0}", _data.OnShotCostValue);
					this.GachaMutiShotCostText.text = string.Format("{0:0,0}", _data.MutiShotCostVale);
				}
				else if (_data.CostType == E_CostKind.Crystal)
				{
					UIHelper.SetText(this.GachaMyCountText, string.Format((ManagerSave.Player.PlayerCrystal <= 0) ? "{0}" : "{0:0,0}", ManagerSave.Player.PlayerCrystal));
					this.GachaOneShotCostText.text = string.Format("{0:0,0}", _data.OnShotCostValue);
					this.GachaMutiShotCostText.text = string.Format("{0:0,0}", _data.MutiShotCostVale);
				}
				else if (_data.CostType == E_CostKind.FriendCoin)
				{
					UIHelper.SetText(this.GachaMyCountText, string.Format((ManagerSave.Player.FriendCoin <= 0) ? "{0}" : "{0:0,0}", ManagerSave.Player.FriendCoin));
					this.GachaOneShotCostText.text = string.Format("{0:0,0}", _data.OnShotCostValue);
					this.GachaMutiShotCostText.text = string.Format("{0:0,0}", _data.MutiShotCostVale);
				}
				this.GachKindIconSelected.gameObject.SetActive(true);
				// Dates are stored as 12-digit yyyyMMddHHmm strings; ParseExact throws a
				// FormatException on any other shape, and the texts are reformatted with slashes
				// and a colon.
				IFormatProvider provider = new CultureInfo("zh-TW", true);
				DateTime startDate = DateTime.ParseExact(_data.DateStart, "yyyyMMddHHmm", provider);
				this.StartDateText.text = startDate.ToString("yyyy/MM/dd HH:mm");
				DateTime endDate = DateTime.ParseExact(_data.DateEnd, "yyyyMMddHHmm", provider);
				this.EndDateText.text = endDate.ToString("yyyy/MM/dd HH:mm");
			}
			else
			{
				this.GachKindIconSelected.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Appends a red cost line and a question to info and returns whether one draw is allowed;
		/// Data.ID 0, or a cost type other than Coin, Crystal or FriendCoin, returns false with
		/// info untouched.
		/// </summary>
		public bool CheckDoOneShot(ref string info)
		{
			if (this.Data.ID != 0)
			{
				if (this.Data.CostType == E_CostKind.Coin)
				{
					// Before the gacha tutorial is finished, a Coin or Crystal single draw is
					// allowed whatever the balance, and the text shows the first-shot message
					// instead of a price; FriendCoin gachas get no such exception.
					bool isTutorialFinished = FrameworkManager.GetFramework<TutorialManager>().IsTutorialFinished(E_TutorialFlag.Gacha);
					info += ((!isTutorialFinished) ? ("<color=#FF0000>" + LocalizeManager.Instance.GetMessage("GachaPanel_FirstShot") + "</color>") : ("<color=#FF0000>" + this.Data.OnShotCostValue + LocalizeManager.Instance.GetMessage("OwnerKind_5") + "</color>"));
					info += LocalizeManager.Instance.GetMessage("GachaPanel_AskDoGachaOneShot");
					return ManagerSave.Player.PlayerCoin >= this.Data.OnShotCostValue || !isTutorialFinished;
				}
				if (this.Data.CostType == E_CostKind.Crystal)
				{
					bool isTutorialFinished = FrameworkManager.GetFramework<TutorialManager>().IsTutorialFinished(E_TutorialFlag.Gacha);
					info += ((!isTutorialFinished) ? ("<color=#FF0000>" + LocalizeManager.Instance.GetMessage("GachaPanel_FirstShot") + "</color>") : ("<color=#FF0000>" + this.Data.OnShotCostValue + LocalizeManager.Instance.GetMessage("OwnerKind_6") + "</color>"));
					info += LocalizeManager.Instance.GetMessage("GachaPanel_AskDoGachaOneShot");
					return ManagerSave.Player.PlayerCrystal >= this.Data.OnShotCostValue || !isTutorialFinished;
				}
				if (this.Data.CostType == E_CostKind.FriendCoin)
				{
					info = info + "<color=#FF0000>" + this.Data.OnShotCostValue + LocalizeManager.Instance.GetMessage("OwnerKind_15") + "</color>";
					info += LocalizeManager.Instance.GetMessage("GachaPanel_AskDoGachaOneShot");
					return ManagerSave.Player.FriendCoin >= this.Data.OnShotCostValue;
				}
			}
			return false;
		}

		/// <summary>
		/// Works like CheckDoOneShot but with the multi-draw price and no tutorial exception; the
		/// question is formatted with MutiShotCount.
		/// </summary>
		public bool CheckDoMutiShot(ref string info)
		{
			if (this.Data.ID != 0)
			{
				if (this.Data.CostType == E_CostKind.Coin)
				{
					info = info + "<color=#FF0000>" + this.Data.MutiShotCostVale + LocalizeManager.Instance.GetMessage("OwnerKind_5") + "</color>";
					info += string.Format(LocalizeManager.Instance.GetMessage("GachaPanel_DoShot"), this.Data.MutiShotCount);
					return ManagerSave.Player.PlayerCoin >= this.Data.MutiShotCostVale;
				}
				if (this.Data.CostType == E_CostKind.Crystal)
				{
					info = info + "<color=#FF0000>" + this.Data.MutiShotCostVale + LocalizeManager.Instance.GetMessage("OwnerKind_6") + "</color>";
					info += string.Format(LocalizeManager.Instance.GetMessage("GachaPanel_DoShot"), this.Data.MutiShotCount);
					return ManagerSave.Player.PlayerCrystal >= this.Data.MutiShotCostVale;
				}
				if (this.Data.CostType == E_CostKind.FriendCoin)
				{
					info = info + "<color=#FF0000>" + this.Data.MutiShotCostVale + LocalizeManager.Instance.GetMessage("OwnerKind_15") + "</color>";
					info += string.Format(LocalizeManager.Instance.GetMessage("GachaPanel_DoShot"), this.Data.MutiShotCount);
					return ManagerSave.Player.FriendCoin >= this.Data.MutiShotCostVale;
				}
			}
			return false;
		}
	}

	public class GachaPanel : BaseUiPanel
	{
		public const string Name = "UGuiPrefabs/GachaPanel";

		public GridLayoutGroup GachaKindContainer;

		public GachKindInfo GachaKindPrefab;

		public List<GachKindInfo> GachaKindInfos;

		public GachKindInfo FocusGacha;

		/// <summary>
		/// The gacha tutorial is started on every open.
		/// </summary>
		public override void AfterOpen()
		{
			FrameworkManager.GetFramework<TutorialManager>().StartTutorial(E_TutorialFlag.Gacha);
		}

		/// <summary>
		/// With _isRePos true the list's y resets to 0; false keeps the current y, so selecting a
		/// card or finishing a draw doesn't make the list jump.
		/// </summary>
		public void Refresh(bool _isRePos = true)
		{
			float y = (!_isRePos) ? this.GachaKindContainer.transform.localPosition.y : 0f;
			List<baseLottery> activeGachaData = this.GetActiveGachaData();
			this.GachaKindInfos = this.GachaKindContainer.gameObject.GetComponentsInChildren<GachKindInfo>(this.GachaKindPrefab, activeGachaData.Count);
			for (int i = 0; i < this.GachaKindInfos.Count; i++)
			{
				// Focus is set before the first card refreshes, so that card renders its details
				// in this same pass; an existing FocusGacha is kept.
				if (this.FocusGacha == null && i == 0)
				{
					this.FocusGacha = this.GachaKindInfos[i];
				}
				this.GachaKindInfos[i].RefreshGachaData(activeGachaData[i]);
			}
			this.GachaKindContainer.transform.localPosition = new Vector2(this.GachaKindContainer.transform.localPosition.x, y);
		}

		public void OnButtonCloseClicked()
		{
			UIAudioHelper.Play(eAudioType.Cancel);
			this.OnClosePanel();
		}

		private void OnClosePanel()
		{
			base.ClosePanel(null);
		}

		/// <summary>
		/// Keeps each gacha whose window holds the server time, start included and end excluded, so
		/// a gacha ending exactly now is dropped.
		/// </summary>
		private List<baseLottery> GetActiveGachaData()
		{
			List<baseLottery> activeGacha = new List<baseLottery>();
			IFormatProvider provider = new CultureInfo("zh-TW", true);
			List<baseLottery> realGacha = ManagerData.GameData.GetRealGacha();
			for (int i = 0; i < realGacha.Count; i++)
			{
				DateTime startDate = DateTime.ParseExact(realGacha[i].DateStart, "yyyyMMddHHmm", provider);
				DateTime endDate = DateTime.ParseExact(realGacha[i].DateEnd, "yyyyMMddHHmm", provider);
				double secondsSinceStart = (ManagerMain.GameMain.ServerTime - startDate).TotalSeconds;
				if (secondsSinceStart >= 0.0 && (ManagerMain.GameMain.ServerTime - endDate).TotalSeconds < 0.0)
				{
					activeGacha.Add(realGacha[i]);
				}
			}
			return activeGacha;
		}

		public void OnSelectGachaButtonClicked(GachKindInfo selected)
		{
			UIAudioHelper.Play(eAudioType.Enter);
			// Reselecting the focused card only plays the sound.
			if (this.FocusGacha != selected)
			{
				this.FocusGacha = selected;
				this.Refresh(false);
			}
		}

		public void OnOneShotGachaButtonClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			if (this.FocusGacha != null)
			{
				string askText = LocalizeManager.Instance.GetMessage("GachaPanel_AskDoGachaStart");
				// askText starts with the localized prefix and the check appends the price and
				// question; an unaffordable draw does nothing.
				if (this.FocusGacha.CheckDoOneShot(ref askText))
				{
					// Until the gacha tutorial is finished, the single draw skips the confirmation
					// box.
					if (FrameworkManager.GetFramework<TutorialManager>().IsTutorialFinished(E_TutorialFlag.Gacha))
					{
						MessageBox.ShowConfirmMessage(LocalizeManager.Instance.GetMessage("GachaPanel_Title"), askText, delegate(bool result)
						{
							if (result)
							{
								this.DoGacha(0, new Action(this.RefreshDoGacha));
							}
						}, new PlayerHaveUI.OwnerKindParam
						{
							Kind = ManagerInfo.CostKindToOwnerKind(this.FocusGacha.Data.CostType)
						});
					}
					else
					{
						this.DoGacha(0, new Action(this.RefreshDoGacha));
					}
				}
			}
		}

		public void OnMutiShotGachaButtonClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			if (this.FocusGacha != null)
			{
				string askText = LocalizeManager.Instance.GetMessage("GachaPanel_AskDoGachaStart");
				// The multi-draw always asks for confirmation.
				if (this.FocusGacha.CheckDoMutiShot(ref askText))
				{
					MessageBox.ShowConfirmMessage(LocalizeManager.Instance.GetMessage("GachaPanel_Title"), askText, delegate(bool result)
					{
						if (result)
						{
							this.DoGacha(1, new Action(this.RefreshDoGacha));
						}
					}, new PlayerHaveUI.OwnerKindParam
					{
						Kind = ManagerInfo.CostKindToOwnerKind(this.FocusGacha.Data.CostType)
					});
				}
			}
		}

		/// <summary>
		/// Runs after the rewards are applied: it refreshes an open InspectPanel, then re-renders
		/// the focused card from fresh data for its ID so the balances include the rewards.
		/// </summary>
		public void RefreshDoGacha()
		{
			InspectPanel inspectPanel = CanvasControl.Instance.FindPanel<InspectPanel>();
			if (inspectPanel != null)
			{
				inspectPanel.Refresh(true);
			}
			this.FocusGacha.RefreshGachaData(ManagerData.GameData.GetGacha(this.FocusGacha.GachaID));
		}

		/// <summary>
		/// action 0 is a single draw and 1 is a multi-draw. _next is called once the rewards are applied.
		/// </summary>
		public void DoGacha(int action = 0, Action _next = null)
		{
			// The lottery sound plays before the reply is checked, so it plays on failure too; a
			// failed check stops everything after it.
			ManagerConnect.Gacha.DoGacha(this.FocusGacha.GachaID, action, delegate(JSONObject _callback)
			{
				UIAudioHelper.Play(eAudioType.Lottery);
				if (!ManagerInfo.ServerCallbackCheck(LocalizeManager.Instance.GetMessage("GachaPanel_Title"), _callback, null))
				{
					return;
				}
				if (action == 0)
				{
					// Any successful single draw marks the tutorial done, so later single draws
					// need the full balance and a confirmation.
					FrameworkManager.GetFramework<TutorialManager>().FinishTutorial(E_TutorialFlag.Gacha);
				}
				// The cost comes from the reply's cost_type and cost_coin, not from the local
				// gacha data, and only Coin, Crystal and FriendCoin balances are lowered.
				E_CostKind costKind = (E_CostKind)_callback["cost_type"].IntNum;
				int costValue = _callback.GetIntValue("cost_coin");
				if (costKind == E_CostKind.Coin)
				{
					ManagerSave.Player.PlayerCoin -= costValue;
				}
				else if (costKind == E_CostKind.Crystal)
				{
					ManagerSave.Player.PlayerCrystal -= costValue;
				}
				else if (costKind == E_CostKind.FriendCoin)
				{
					ManagerSave.Player.FriendCoin -= costValue;
				}
				// The event label joins the cost kind name and the action, giving Crystal1 for a
				// Crystal multi-draw.
				Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent(eTrackerEvent.Gacha.ToString(), this.FocusGacha.GachaID.ToString(), string.Format("{0}{1}", costKind.ToString(), action.ToString()), costValue);
				// The panel refreshes before the rewards are applied; _next shows any balance
				// change from the rewards.
				this.Refresh(false);
				ManagerSave.Player.UpdateReward(_callback["reward"], new LogParam
				{
					Event = string.Empty,
					Action = "DoGacha",
					Label = string.Empty,
					Value = 0
				});
				_next?.Invoke();
				// The result panel opens after _next and shows the same reward node that
				// UpdateReward applied.
				GachaResultPanel gachaResultPanel = CanvasControl.Instance.ShowPanel<GachaResultPanel>("UGuiPrefabs/GachaResultPanel", null);
				gachaResultPanel.Refresh(_callback["reward"]);
			});
		}

		public void OnFocusGachaDetailButtonClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			// With no focused card, no detail panel opens.
			if (this.FocusGacha == null)
			{
				return;
			}
			GachaDetailPanel gachaDetailPanel = CanvasControl.Instance.ShowPanel<GachaDetailPanel>("UGuiPrefabs/GachaDetailPanel", null);
			if (gachaDetailPanel != null)
			{
				gachaDetailPanel.Refresh(this.FocusGacha.Data);
			}
		}
	}
}
