/*
 * Shows one chapter bar per event. Refresh gets a list of bars from the container, built from the
 * bar prefab and sized by the event count, then hands each event to its bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UGui;
using System;
using System.Collections.Generic;

/// <summary>
/// 全体章节活动中，章节界面
/// </summary>
public class ActivityBattleChapterUI : MonoBehaviour
{
    public GridLayoutGroup ChapterBarContainer;
    public GeneralActivityChapterBar ChapterBarPrefab;
    public List<GeneralActivityChapterBar> ChapterBars;
    public ScrollRect ChapterBarScrollRect;

    public void Refresh(List<baseEvent> CharpterEventList)
    {
        ChapterBars = ChapterBarContainer.gameObject.GetComponentsInChildren<GeneralActivityChapterBar>(
            ChapterBarPrefab, CharpterEventList.Count);

        // Events and bars pair by index, so the returned list must hold at least one bar per
        // event.
        for (int i = 0; i < CharpterEventList.Count; ++i)
        {
            var bar = ChapterBars[i];
            bar.RefreshChapterBar(CharpterEventList[i]);
        }
    }
}
