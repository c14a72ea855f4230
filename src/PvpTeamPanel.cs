/*
 * Hosts the character, team and fragment tab pages for PvP team setup. AfterOpen stores
 * ManagerSave.Player.PvpTeams.Clone() as TempTeam, which is the team the team page is refreshed
 * with. Closing the panel sends TempTeam to the server and closes at once. The reply, whatever its
 * result, refreshes the PvP prepare panel if one is open.
 */
using ZalviMex;
using ZalviMex.NetworkData;
using UGui;
using UnityEngine;

public class PvpTeamPanel : BaseZalviMexPanel
{
	public const string Name = "UGuiPrefabs/PvpTeamPanel";

	public CharacterPage CharacterPage;

	public BattleTeamPage BattleTeamPage;

	public CharacterFragmentPage FragmentPage;

	public ECharacterInfoPage Currentpage
	{
		get;
		protected set;
	}

	public TeamsData TempTeam
	{
		get;
		protected set;
	}

	/// <summary>
	/// Shows only the page matching inPageIndex and refreshes it; an index outside the three pages
	/// hides all of them and still becomes Currentpage.
	/// </summary>
	protected override void OnPageShow(int inPageIndex)
	{
		ECharacterInfoPage page = (ECharacterInfoPage)inPageIndex;
		UIHelper.SetActive(this.CharacterPage, page == ECharacterInfoPage.Character);
		UIHelper.SetActive(this.BattleTeamPage, page == ECharacterInfoPage.TeamUp);
		UIHelper.SetActive(this.FragmentPage, page == ECharacterInfoPage.Fragment);
		switch (page)
		{
		case ECharacterInfoPage.Character:
			this.CharacterPage.Refresh(base.PanelCanvas);
			break;
		case ECharacterInfoPage.TeamUp:
			this.BattleTeamPage.Refresh(this.TempTeam, base.PanelCanvas);
			break;
		case ECharacterInfoPage.Fragment:
			this.FragmentPage.Refresh();
			break;
		}
		this.Currentpage = page;
	}

	public override void AfterOpen()
	{
		this.TempTeam = ManagerSave.Player.PvpTeams.Clone();
		// With the fragment system locked, the fragment tab is switched off and made unclickable.
		if (SystemSwitchHelper.IsLock(eSystemSwitchType.FragmentSystem))
		{
			this.MainBoardUi.PageButtons[(int)ECharacterInfoPage.Fragment].Toggle(false);
			this.MainBoardUi.PageButtons[(int)ECharacterInfoPage.Fragment].ButtonPage.interactable = false;
		}
	}

	protected override void OnPanelClose()
	{
		ManagerConnect.PvpConnect.RequestSavePvpTeam(this.TempTeam, delegate(bool inResult, ResponseSaveTeamup inResponse)
		{
			PvpPreparePanel pvpPreparePanel = CanvasControl.Instance.FindPanel<PvpPreparePanel>();
			if (pvpPreparePanel != null)
			{
				pvpPreparePanel.RefreshTeamUI();
			}
		}, true);
		base.ClosePanel(null);
	}

	public void OnRenewCharacterFragment()
	{
		this.MainBoardUi.PageButtons[(int)ECharacterInfoPage.Fragment].SetPageButtonHintActive(ManagerSave.Player.CharacterFragmentUseable);
	}

	public void SetTeamFocus(int inIdx)
	{
		if (this.BattleTeamPage != null)
		{
			this.BattleTeamPage.SetFocusSlot(inIdx);
		}
	}
}
