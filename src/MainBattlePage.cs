/*
 * Switches the main battle menu between its chapter list and a chapter's stage list. The chapter
 * list gets a cached list of each chapter's first event, and picking a bar or jumping to an event
 * hides the chapter view and refreshes the stage view.
 */
using System.Collections.Generic;
using UnityEngine;
using UGui;

public class MainBattlePage : MonoBehaviour
{
	public enum eMainBattlePage
	{
		MainBattleCharterPage = 0,
		MainBattleStagePage = 1,
	}

	public eMainBattlePage CurrentPage {
		get;
 	 	protected set; 
	}

	public MainBattleChapterUI MBChapterUi;
	public MainBattleStageUI MBStageUi;

	public BattleMenuPanel Panel;

	private List<baseEvent> _charpterEventList = null;
	/// <summary>
	/// Built once on first read and then cached: chapters count from 1 and each entry is stage 1 of
	/// its chapter, so index 0 holds chapter 1.
	/// </summary>
	public List<baseEvent> CharpterEventList
	{
		get
		{
			if (_charpterEventList != null)
			{
				return _charpterEventList;
			}

			_charpterEventList = new List<baseEvent>();

			int chapterCount = ManagerData.GameData.GetMainBattleEventMaxChapterIndex();
			for (int i = 0; i < chapterCount; i++)
			{
				baseEvent firstEvent = ManagerData.GameData.GetMainBattleEventsByChapterAndStage(i + 1, 1);
				// Adding through the property works because the field is already assigned, so the
				// getter returns the list being filled.
				CharpterEventList.Add(firstEvent);
			}
			return _charpterEventList;
		}
	}

	public void ResetMainBattleUI()
	{
		MBChapterUi.gameObject.SetActive(true);
		MBStageUi.gameObject.SetActive(false);
	}

	public void Refresh()
	{
		MBChapterUi.Refresh(CharpterEventList);
	}

	public void OnButtonMainBattleCharterUIClicked(GeneralChapterBar inBar)
	{
		UIAudioHelper.Play(eAudioType.Select);

		if (inBar != null)
		{
			MBChapterUi.gameObject.SetActive(false);
			MBStageUi.gameObject.SetActive(true);
			// Cleared before Refresh so no focus carries over; a null bar only plays the sound.
			MBStageUi.FocusStage = null;
			MBStageUi.Refresh(inBar.ChapterFirstStage);
		}
	}

    public void OnButtonMainBattleCharterUIClose()
    {
        Panel.OnClosePanel();       
    }

	public void GoMainBattleStagePage(baseEvent inEvent)
	{
		// int.Parse throws if CharterIndex is not a plain integer. The view is built from the
		// chapter's stage 1, then focused on the given event.
		int chapterIndex = int.Parse(inEvent.CharterIndex);
		baseEvent firstEvent = ManagerData.GameData.GetMainBattleEventsByChapterAndStage(chapterIndex, 1);
		MBChapterUi.gameObject.SetActive(false);
		MBStageUi.gameObject.SetActive(true);
		MBStageUi.Refresh(firstEvent);
		MBStageUi.SetFocusStage(inEvent);
	}
}
