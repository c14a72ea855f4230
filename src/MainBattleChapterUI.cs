/*
 * Builds one bar per chapter event and scrolls the list to the chapter in play. Refresh renames
 * each bar to the prefab name plus its index, then sets the vertical scroll position from saved
 * progress against the chapter count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UGui;

public class MainBattleChapterUI : MonoBehaviour
{
	public GridLayoutGroup ChapterBarContainer;

	public GeneralChapterBar ChapterBarPrefab;
	public List<GeneralChapterBar> ChapterBars;
    public ScrollRect ChapterBarScrollRect;
	
	private string _prefabName = string.Empty;

	public void Refresh(List<baseEvent> CharpterEventList)
	{
		if (string.IsNullOrEmpty(_prefabName))
		{
			_prefabName = ChapterBarPrefab.name;
		}

		// The loop below indexes this list up to the event count, so it must hold at least one bar
		// per event.
		ChapterBars = ChapterBarContainer.gameObject.GetComponentsInChildren<GeneralChapterBar>(ChapterBarPrefab, CharpterEventList.Count);

		for (int i = 0; i < CharpterEventList.Count; i++)
		{
			ChapterBars[i].RefreshChapterBar(CharpterEventList[i]);
			ChapterBars[i].name = _prefabName + "_" + i;
		}

		// 滑動ScrollRect使Scrollbar停在當前正在挑戰的章節
		float curChapterNum = ManagerSave.Flags.GetMainBattleEventMaxChapterIndex();
		float maxChapterNum = ManagerData.GameData.GetMainBattleEventMaxChapterIndex();

		if (ManagerSave.Flags.IsPassMainBattleEventLastStage() == true)
		{
			curChapterNum++;
		}
		else
		{
			curChapterNum--;
		}

		// Both counts are floats, so this division keeps its fraction: saved index 3 of 10 with
		// the last stage not passed becomes 2, giving 1 - 2/10 = 0.8, near the top end where 1
		// sits.
		ChapterBarScrollRect.verticalNormalizedPosition = 1f - curChapterNum / maxChapterNum;
	}
}
