/*
 * Shows one character product from the shop and lets the player preview it before buying. Refresh
 * copies the cost display from the clicked product icon and builds a unitCharacter from the
 * product's first good. The player can then preview stats at any level through the scrollbar or
 * the +/- buttons, and pick which skill description to read with the toggles. Buying sends a
 * request and closes the panel whatever the result. The close callback receives whether a reward
 * came back, and AfterClose opens a PetIsComing panel after a successful buy. Every handler
 * returns early while Character is null, so Refresh must run first.
 */
using GameFramework;
using GridTable;
using ZalviMex;
using ZalviMex.NetworkData;
using Obrivel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGui
{
	public class ShopCharacterPanel : BaseUiPanel
	{
		public const string Name = "UGuiPrefabs/ShopCharacterPanel";

		#region Fields

		public Image ImageCharacter;
		public Image ImageName;
		public CharacterInfoUI CharacterInfo;
		public Scrollbar ScrollbarLevel;
		public Text TextPlayerHave;
		public EnumIcon IconPlayerHave;
		public Text TextPrice;
		public TextColor TextColorPrice;
		public EnumIcon IconPrice;
		public Text TextLevel;
		public List<Toggle> SkillToggles;
		public Text TextSkillStartUp;
		public EnumText EnumTextSkillStartUp;
		public Text TextSkillName;
		public Text TextSkillDesc;
		public Text TextBreed;
		public List<SkillIcon> SkillIcons;
		public LeaderSkillInfoUI LeaderSkill;
		public Button ButtonBuy;

		/// <summary>
		/// The level being previewed, kept between 1 and Character.MaxLevel and written into
		/// Character.Level by RefreshInfo.
		/// </summary>
		private int _currentLevel = 1;
		/// <summary>
		/// Raised around code-driven scrollbar writes so OnScrollBarCountChanged ignores the change
		/// event they may fire.
		/// </summary>
		private bool _scrollbarSkipChange = false;
		/// <summary>
		/// Kept false while Refresh sets the default toggle, so OnToggleValueChanged does nothing
		/// during setup.
		/// </summary>
		private bool _allowToggleRefresh = false;
		/// <summary>
		/// Set from the buy result and read in AfterClose to decide whether PetIsComing opens.
		/// </summary>
		private bool _showPetIsComing = false;
		private Action<bool> _closeCallback = null;

		#endregion Fields

		#region Properties

		public ShopProduct Data { get; protected set; }
		public unitCharacter Character { get; protected set; }
		public RewardData Reward { get; protected set; }

		#endregion Properties

		#region Unity Lifecycle

		#endregion Unity Lifecycle

		public void Refresh(ShopProductIcon inProductIcon, Action<bool> inCloseCallback)
		{
			GoogleAnalyticsSingleton.Instance.LogEvent(eTrackerEvent.Shop.ToString(), eShopAction.ShopCharacterView.ToString(), inProductIcon.Data.Name);
			Data = inProductIcon.Data;
			Reward = null;
			_closeCallback = inCloseCallback;
			_showPetIsComing = false;

			// With no goods the method returns before the cost, the character and the skills are
			// shown.
			if (Data == null || Data.Goods.Count == 0)
			{
				return;
			}

			var cost = inProductIcon.CostUi;
			UIHelper.SetInteractable(ButtonBuy, cost.IsEnough);

			UIHelper.SetText(TextPlayerHave, string.Format("{0:N0}", cost.PlayerHaveCount));
			UIHelper.SetText(TextPrice, string.Format("{0:N0}", cost.CostCount));
			UIHelper.SetForceColor(TextColorPrice, !inProductIcon.CostUi.IsEnough);
			// Ticket costs load the ticket's sprite into both icons; other costs show the original
			// cost kind as an enum index.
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

			// Only the first good is shown, even if the product holds more.
			Character = new unitCharacter();
			Character.SetData(Data.Goods[0].Id);

			ManagerBundle.GameBundle.GetSpriteAsync(Character.Picture, E_BundleKind.Characters, ImageCharacter, true);
			ManagerBundle.GameBundle.GetSpriteAsync(Character.ArtName, E_BundleKind.ArtNickName, ImageName, true);
			// Setting the scrollbar fires its change event when the value changes; the flag makes
			// that one event be ignored so the level is set only by the line below, and is cleared
			// after in case no event fired.
			_scrollbarSkipChange = true;
			ScrollbarLevel.value = 0f;
			_scrollbarSkipChange = false;
			_currentLevel = 1;
			RefreshInfo();

			LeaderSkill.Refresh(Character);
			var skills = Character.TalentsAllInfo;
			// The loop runs over SkillIcons, so TalentsAllInfo needs at least as many entries as
			// there are icons.
			for (int i = 0; i < SkillIcons.Count; i++)
			{
				SkillIcons[i].Refresh(skills[i], true);
			}

			// Toggle 3 is the leader skill slot. The description is filled directly here because
			// the toggle handler is switched off during setup.
			_allowToggleRefresh = false;
			SkillToggles[3].isOn = true;
			RefreshSkillDesc(3);
			_allowToggleRefresh = true;
		}

		public void RefreshInfo()
		{
			if (Character == null)
			{
				return;
			}

			// TextLevel shows the level over the maximum; for example level 5 of 30 reads "5/30".
			Character.Level = _currentLevel;
			CharacterInfo.Refresh(Character, false);
			UIHelper.SetText(TextLevel, string.Format("{0}/{1}", Character.Level, Character.MaxLevel));
		}

		public void RefreshSkillDesc(int inIndex)
		{
			if (Character == null)
			{
				return;
			}

			// Index 3 and above shows the leader skill, and lower indexes read TalentsAllInfo. The
			// leader text comes from LeaderSkillData when the id is positive and from a lookup
			// otherwise. Its placeholders {0}–{2} are filled from LeaderPara, which needs three
			// entries.
			if (inIndex >= 3)
			{
				var desc = Character.LeaderSKillId > 0 ? Character.LeaderSkillData.Description : ManagerData.GameData.GetLeaderSkillDescription(Character.LeaderSkill);
				var para = Character.LeaderPara;
				desc = string.Format(desc, para[0], para[1], para[2]);

				UIHelper.SetText(TextSkillStartUp, LocalizeManager.Instance.GetMessage("SkillStartup_Leader"));
				UIHelper.SetText(TextSkillDesc, desc);
				UIHelper.SetText(TextSkillName, Character.LeaderTitle);
			}
			else
			{
				var skill = Character.TalentsAllInfo[inIndex];
				
				UIHelper.SetEnum(EnumTextSkillStartUp, (int)skill.SkillStartup);
				UIHelper.SetText(TextSkillDesc, skill.LevelDesc);
				UIHelper.SetText(TextSkillName, skill.Name);
			}
		}

		public void OnToggleValueChanged(bool iValue)
		{
			if (!_allowToggleRefresh)
			{
				return;
			}

			// The handler runs for toggles turning off as well as on, so it reads the first toggle
			// that is currently on rather than relying on iValue.
			for (int i = 0; i < SkillToggles.Count; i++)
			{
				if (SkillToggles[i].isOn)
				{
					RefreshSkillDesc(i);
					break;
				}
			}
		}

		public void OnButtonIncreaseClicked()
		{
			UIAudioHelper.Play(eAudioType.Drag);
			if (Character == null)
			{
				return;
			}

			// The range maps level 1 to scrollbar 0 and MaxLevel to 1. With MaxLevel 11 the range
			// is 10, so level 4 gives 0.3.
			float range = Character.MaxLevel - 1;
			// The level is incremented first and then clamped, so pressing at MaxLevel leaves it
			// at MaxLevel.
			_currentLevel = Mathf.Clamp(++_currentLevel, 1, Character.MaxLevel);
			_scrollbarSkipChange = true;
			ScrollbarLevel.value = (_currentLevel - 1) / range;
			_scrollbarSkipChange = false;
			RefreshInfo();
		}

		public void OnButtonDecreaseClicked()
		{
			UIAudioHelper.Play(eAudioType.Drag);
			if (Character == null)
			{
				return;
			}

			float range = Character.MaxLevel - 1;
			_currentLevel = Mathf.Clamp(--_currentLevel, 1, Character.MaxLevel);
			_scrollbarSkipChange = true;
			ScrollbarLevel.value = (_currentLevel - 1) / range;
			_scrollbarSkipChange = false;
			RefreshInfo();
		}

		public void OnScrollBarCountChanged(float inValue)
		{
			if (Character == null)
			{
				return;
			}

			// The flag is cleared here as well, so only one event is ignored per code-driven
			// write.
			if (_scrollbarSkipChange)
			{
				_scrollbarSkipChange = false;
				return;
			}

			float range = Character.MaxLevel - 1;
			// With MaxLevel 11 and value 0.35, floor(3.5) + 1 gives level 4, and a value of 1
			// gives level 11.
			_currentLevel = Mathf.Clamp(Mathf.FloorToInt(inValue * range) + 1, 1, Character.MaxLevel);
			RefreshInfo();
		}

		public void OnButtonBuyClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			// On success the reward is kept and PetIsComing is armed. The panel closes on failure
			// too, with Reward left null.
			ManagerConnect.Shop.RequestShopBuy(Data, (inResult, inResponse) =>
			{
				_showPetIsComing = inResult;
				if(inResult)
				{
					Reward = inResponse.reward;
				}
				DoClosePanel();
			});
		}

		public void OnButtonCancelClicked()
		{
			UIAudioHelper.Play(eAudioType.Enter);
			DoClosePanel();
		}

		public void DoClosePanel()
		{
			// The callback runs after ClosePanel and gets true only when a reward was received.
			// Clearing it afterwards keeps it from running more than once.
			ClosePanel();
			if (_closeCallback != null)
			{
				_closeCallback(Reward != null);
			}
			_closeCallback = null;
		}

		public override void AfterClose()
		{
			if (Character != null && _showPetIsComing)
			{
				var panel = CanvasControl.Instance.ShowPanel<PetIsComing>("UGuiPrefabs/PetIsComing");
				panel.Refresh(Character);
			}
		}
	}
}
