/*
 * Shows one story event in the album and replays it. Refresh sets the title and enables replay
 * only when the event flag is set. A replay click moves focus here, plays the event's opening and
 * closing talks in turn, and reopens the album panel at the end. The chain runs OnReplayClick,
 * PlayEndConversation and RecoveryReplay, with EventId carrying the event across the steps.
 */
using UnityEngine;
using UnityEngine.UI;
using ManagerData;
using ManagerSave;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumStoryUnit。
	/// </summary>
	public class AlbumStoryUnit : MonoBehaviour
	{
		/// <summary>
		/// Title for events whose flag is unset or whose battle has no name.
		/// </summary>
		public static string sLockString = "？？？";

		#region UI物件
		public Text StoryTitle;
		public Button ReplayButton;
		public Image ImageNext;
		public GameObject FocusObject;
		#endregion
		private int EventId;
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inId">EventID。</param>
		public void Refresh(int inId)
		{ 
			// 故事標題
			EventId = inId;
			baseEvent tData = ManagerData.GameData.GetEvent(EventId);
			bool tUnlock = ManagerSave.Flags.ChcekEvent(EventId);
			if (tUnlock)
			{
				unitBattle tBattleData = ManagerData.GameData.GetNewBattleData(tData.BattleID);
				UIHelper.SetText(StoryTitle, string.IsNullOrEmpty(tBattleData.Name) ? sLockString : tBattleData.Name);
			}
			else
			{
				UIHelper.SetText(StoryTitle, sLockString);
			}
			// 重新遊玩
			UIHelper.SetInteractable(ReplayButton, tUnlock);
		}
		/// <summary>
		/// 是否顯示下個劇情的開啟提示。
		/// </summary>
		/// <param name="bShow">是否顯示。</param>
		public void ShowNext(bool bShow)
		{
			UIHelper.SetActive(ImageNext, bShow);
		}
		/// <summary>
		/// 刷新焦點狀態。
		/// </summary>
		/// <param name="bActive">是否開啟。</param>
		public void SetFocus(bool bActive)
		{
			UIHelper.SetActive(FocusObject, bActive);
		}
		/// <summary>
		/// 重新遊玩的點擊事件。
		/// </summary>
		public void OnReplayClick()
		{
			UIAudioHelper.Play(eAudioType.Select);
			// Clears focus on every AlbumStoryUnit in the scene, so only the replayed one stays
			// highlighted.
			AlbumStoryUnit[] items = FindObjectsOfType<AlbumStoryUnit>();
			for (int i = 0; i < items.Length; i++)
			{
				items[i].SetFocus(false);
			}
			SetFocus(true);
			//Event
			var tEvent = ManagerData.GameData.GetEvent(EventId);
			// An event with neither an opening nor a closing conversation does nothing more, and
			// the album stays open.
			if (tEvent.ConversationID[0] == 0 && tEvent.ConversationID[1] == 0)
			    return;

            var tConversationData = ManagerData.GameData.GetConversation(tEvent.ConversationID[0]);
            if (tEvent.ConversationID[0] > 0 && tConversationData.TType == eTalkType.Talk)
            {
                var tPanel = CanvasControl.Instance.ShowPanel<TalkPanel>("UGuiPrefabs/TalkPanel", null);
                // After the opening talk ends, the closing step runs 0.2 seconds later through
                // Unity's Invoke by method name.
                tPanel.Play(tEvent.ConversationID[0], ()=> { Invoke("PlayEndConversation", 0.2f); });
            }
            else
            {
                PlayEndConversation();
            }
			CanvasControl.Instance.HidePanel<AlbumPanel>();
		}
		/// <summary>
		/// 播放遊玩結束對話。
		/// </summary>
		private void PlayEndConversation()
		{
			var tData = ManagerData.GameData.GetEvent(EventId);
			var tConversationData = ManagerData.GameData.GetConversation(tData.ConversationID[1]);
			// A closing ID of 0, or a conversation that is not a Talk, skips straight to reopening
			// the album.
			if (tData.ConversationID[1] > 0 && tConversationData.TType == eTalkType.Talk)
			{
				var tPanel = CanvasControl.Instance.ShowPanel<TalkPanel>("UGuiPrefabs/TalkPanel", null);
				tPanel.Play(tData.ConversationID[1], ()=> { RecoveryReplay(); });
			}
			else
			{
				RecoveryReplay();
			}
		}
		private void RecoveryReplay()
		{
			CanvasControl.Instance.ShowPanel<AlbumPanel>("UGuiPrefabs/AlbumPanel");
		}
	}
}
