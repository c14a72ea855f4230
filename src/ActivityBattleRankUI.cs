/// <summary>
/// Shows the ranking for one activity battle event: a podium for the top three, a scrolling list of
/// every loaded entry, and the player's own row. Refresh is the entry point. It stores the event id
/// and then rebuilds the podium, the list and the own row from ManagerSave.Player, in that order,
/// because the own row scrolls the list built just before it. Dragging past the bottom of the list
/// asks the server for RequestSize more entries. Only one request runs at a time, none starts
/// sooner than NextMayRequestSec after the last success, and each successful reply calls Refresh
/// again.
/// </summary>
public class ActivityBattleRankUI : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.GridLayoutGroup RankinfoContainer;

	public UGui.GeneralRankInfo RankInfoPrefab;

	public System.Collections.Generic.List<UGui.GeneralRankInfo> RankInfos;

	public UnityEngine.UI.ScrollRect RankInfoScrollRect;

	public UGui.GeneralRankInfo Rank1;

	public UGui.GeneralRankInfo Rank2;

	public UGui.GeneralRankInfo Rank3;

	public UGui.GeneralRankInfo MyRank;

	public UnityEngine.UI.Button ActivityBattleCloseButton;

	public UnityEngine.UI.Text EmptyInfoText;

	public UnityEngine.UI.Text EmptyTopInfoText;

	public UnityEngine.UI.ScrollRect Scroll;

	/// <summary>
	/// Set while a page request is in flight so that overscroll events fired meanwhile don't start
	/// a second one; the reply clears it whatever its result.
	/// </summary>
	private bool IsRequesting;

	private int CurrentEventId;

	private ZalviMex.NetworkData.ActivityRankData CurrentActivityRankData;

	/// <summary>
	/// Page size for each extra ranking request.
	/// </summary>
	public const int RequestSize = 9;

	/// <summary>
	/// Count of loaded entries at which paging stops; it drops from 100 to the loaded count once
	/// the server reports the end of the list.
	/// </summary>
	private int CurrentMaxCount = 100;

	/// <summary>
	/// DateTime.MinValue by default, so the first request is never throttled.
	/// </summary>
	private System.DateTime LastRequestTime = default(System.DateTime);

	private double NextMayRequestSec = 3d;

	private void Start()
	{
		UGui.UIHelper.SetText(this.EmptyInfoText, LocalizeManager.Instance.GetMessage("BattleMenuPanel_EmptyRank"));
		UGui.UIHelper.SetText(this.EmptyTopInfoText, LocalizeManager.Instance.GetMessage("BattleMenuPanel_EmptyTopRank"));
	}

	public void Refresh(int inEventID)
	{
		this.CurrentEventId = inEventID;
		this.RefreshTop3Info(inEventID);
		int rankingCount = this.GetRankingCount(inEventID);
		// -1 means the event has no entry in ActivityRankdataList; RankInfos then stays as an
		// earlier Refresh built it.
		if (rankingCount != -1)
		{
			this.RankInfos = UGui.GameObjectExtensions.GetComponentsInChildren<UGui.GeneralRankInfo>(this.RankinfoContainer.gameObject, this.RankInfoPrefab, rankingCount);
			for (int i = 0; i < this.RankInfos.Count; i++)
			{
				this.RankInfos[i].RefreshGeneralRankInfo(inEventID, i + 1);
			}
		}
		this.RefreshMyRankData(inEventID);
		// Also shown for -1, so a missing event reads as an empty ranking.
		UGui.UIHelper.SetActive(this.EmptyInfoText, rankingCount <= 0);
	}

	/// <summary>
	/// Name, leader level and icons come from the current team's leader; score and rank come from
	/// the first MyActivityBattleRankingInfos entry whose id matches the event.
	/// </summary>
	private void RefreshMyRankData(int eventid)
	{
		ZalviMex.NetworkData.BattleTeamData currentTeam = ManagerSave.Player.PlayerTeams.CurrentTeam;
		unitCharacter leader = ManagerSave.Player.FindCharacter(currentTeam.LeaderId);
		UGui.UIHelper.SetText(this.MyRank.NameText, ManagerSave.Player.PlayerName);
		UGui.UIHelper.SetText(this.MyRank.LvText, string.Format("LV.{0}", leader.Level));
		UGui.UIHelper.SetEnum(this.MyRank.PropertyIcon, (int)leader.Equip.Property, true);
		UGui.UIHelper.SetEnum(this.MyRank.FlagIcons, 2);
		ManagerBundle.GameBundle.GetSpriteAsync(leader.Equip.Picture, E_BundleKind.Equips, this.MyRank.EquipIcon, true);
		ManagerBundle.GameBundle.GetSpriteAsync(leader.Icon, E_BundleKind.Icon_Characters, this.MyRank.CharacterIcon, true);
		UGui.UIHelper.SetActive(this.MyRank.LaurelIcon, false);
		int count = ManagerSave.Player.MyActivityBattleRankingInfos.Count;
		for (int i = 0; i < count; i++)
		{
			if (ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRankID == eventid)
			{
				UGui.UIHelper.SetText(this.MyRank.ScoreText, "Score:" + ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleScore.ToString());
				// A rank of 0 or less means unranked and shows "Rank:-".
				if (ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRank > 0)
				{
					UGui.UIHelper.SetText(this.MyRank.RankText, "Rank:" + ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRank.ToString());
					if (ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRank < 4)
					{
						UGui.UIHelper.SetActive(this.MyRank.LaurelIcon, true);
						// Ranks 1 to 3 map to laurel indexes 0 to 2, so rank 2 picks index 1.
						UGui.UIHelper.SetEnum(this.MyRank.LaurelIcon, ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRank - 1, true);
					}
					// Scroll only when the rank is already loaded: rank 12 with 20 rows snaps to
					// RankInfos[11], while rank 25 leaves the list where it is.
					if (this.RankInfos.Count > ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRank - 1)
					{
						this.SnapToIcon(this.RankInfos[ManagerSave.Player.MyActivityBattleRankingInfos[i].ActivityBattleRank - 1]);
					}
				}
				else
				{
					UGui.UIHelper.SetText(this.MyRank.RankText, "Rank:-");
				}
				return;
			}
		}
		UGui.UIHelper.SetText(this.MyRank.ScoreText, "Score:0");
		UGui.UIHelper.SetText(this.MyRank.RankText, "Rank:-");
	}

	/// <summary>
	/// Returns the number of loaded entries for the event, or -1 when no entry matches; the loop
	/// doesn't stop early, so with repeated ids the last match counts.
	/// </summary>
	private int GetRankingCount(int rank_id)
	{
		int result = -1;
		int count = ManagerSave.Player.ActivityRankdataList.Count;
		for (int i = 0; i < count; i++)
		{
			if (ManagerSave.Player.ActivityRankdataList[i].rank_id == rank_id)
			{
				result = ManagerSave.Player.ActivityRankdataList[i].rankdata_list.Count;
			}
		}
		return result;
	}

	private void RefreshTop3Info(int rank_id)
	{
		// Hide all three first so that the podium of a previously shown event doesn't linger when
		// this one has fewer entries.
		this.Rank1.gameObject.SetActive(false);
		this.Rank2.gameObject.SetActive(false);
		this.Rank3.gameObject.SetActive(false);
		int count = ManagerSave.Player.ActivityRankdataList.Count;
		for (int i = 0; i < count; i++)
		{
			if (ManagerSave.Player.ActivityRankdataList[i].rank_id == rank_id)
			{
				int entryCount = ManagerSave.Player.ActivityRankdataList[i].rankdata_list.Count;
				if (entryCount >= 3)
				{
					this.Rank1.gameObject.SetActive(true);
					this.Rank1.RefreshGeneralRankInfo(rank_id, 1);
					this.Rank2.gameObject.SetActive(true);
					this.Rank2.RefreshGeneralRankInfo(rank_id, 2);
					this.Rank3.gameObject.SetActive(true);
					this.Rank3.RefreshGeneralRankInfo(rank_id, 3);
				}
				else if (entryCount == 2)
				{
					this.Rank1.gameObject.SetActive(true);
					this.Rank1.RefreshGeneralRankInfo(rank_id, 1);
					this.Rank2.gameObject.SetActive(true);
					this.Rank2.RefreshGeneralRankInfo(rank_id, 2);
				}
				else if (entryCount == 1)
				{
					this.Rank1.gameObject.SetActive(true);
					this.Rank1.RefreshGeneralRankInfo(rank_id, 1);
				}
			}
		}
		UGui.UIHelper.SetActive(this.EmptyTopInfoText, this.GetRankingCount(rank_id) <= 0);
	}

	/// <summary>
	/// Scrolls so that inIcon sits three rows below the top, where 1 is the top of a ScrollRect.
	/// With 20 rows, scrollRowCount is 16 and index 10 gives 1 - 7/16 = 0.5625. Indexes 0 to 3, or
	/// lists of four rows or fewer, stay at the top. Icons not in RankInfos are ignored.
	/// </summary>
	public void SnapToIcon(UGui.GeneralRankInfo inIcon)
	{
		int iconIndex = this.RankInfos.FindIndex((UGui.GeneralRankInfo x) => x == inIcon);
		if (iconIndex < 0)
		{
			return;
		}
		int rowsAbove = 3;
		int scrollRowCount = this.RankInfos.Count - rowsAbove - 1;
		if (iconIndex <= rowsAbove || scrollRowCount <= 0)
		{
			this.Scroll.verticalNormalizedPosition = 1f;
		}
		else
		{
			this.Scroll.verticalNormalizedPosition = 1f - (float)(iconIndex - rowsAbove) / scrollRowCount;
		}
	}

	/// <summary>
	/// A y inside 0..1 is normal scrolling. Only y below 0, a drag past the bottom, asks for more
	/// entries, and only while fewer than CurrentMaxCount are loaded.
	/// </summary>
	public void OnScrollValueChanged(UnityEngine.Vector2 inVec)
	{
		float y = inVec.y;
		if (y >= 0f && y <= 1f)
		{
			return;
		}
		int rankingCount = this.GetRankingCount(this.CurrentEventId);
		if (rankingCount >= this.CurrentMaxCount)
		{
			return;
		}
		if (y < 0f)
		{
			// The next page starts right after the last loaded rank: with 20 loaded, it asks for
			// RequestSize entries from 21.
			this.GetActivityRanking(rankingCount + 1);
		}
	}

	private void GetActivityRanking(int inStart)
	{
		if (this.IsRequesting)
		{
			return;
		}
		// The throttle uses the time of the last success. A failed request sets no new time.
		if (this.LastRequestTime.AddSeconds(this.NextMayRequestSec) > Util.DateTimeHelper.DateTimeNow)
		{
			return;
		}
		this.IsRequesting = true;
		ManagerConnect.ActivityRankingInfo.GetActivityRankingTop(this.CurrentEventId, inStart, RequestSize, delegate(bool inResult, bool inIsMaxCount)
		{
			if (inResult)
			{
				this.LastRequestTime = Util.DateTimeHelper.DateTimeNow;
				this.Refresh(this.CurrentEventId);
				if (inIsMaxCount)
				{
					// The server reports no more entries, so the current count becomes the cap and
					// further overscrolls stop requesting.
					this.CurrentMaxCount = this.GetRankingCount(this.CurrentEventId);
				}
			}
			this.IsRequesting = false;
		});
	}

	public void OnButtonCloseClicked()
	{
		// Only hides the panel; CurrentMaxCount and LastRequestTime keep their values for the next
		// Refresh.
		UGui.UIHelper.SetActive(base.gameObject, false);
	}
}
