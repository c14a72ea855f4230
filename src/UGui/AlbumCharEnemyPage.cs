/*
 * Builds the enemy album grid: the enemy ID list is loaded once and kept until destruction, one
 * icon per ID is refreshed in enemy mode, and the detail view shows the enemy the album helper
 * picks from those icons. The collection text counts icons that reported themselves unlocked, and
 * icon clicks move the detail and focus frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ManagerData;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤CharEnemyPage。
	/// </summary>
	public class AlbumCharEnemyPage : MonoBehaviour
	{
		#region UI物件
		public GameObject Container;
		public AlbumComboIcon IconTemplate;
		public AlbumCharDetail CharDetail;
		public Text ProgressText;
		#endregion
		/// <summary>
		/// 敵人ID列表。
		/// </summary>
		private List<int> mIdList;
		private List<AlbumComboIcon> IconList;
		// 已開啟數量
		private int nowCount;
		/// <summary>
		/// 當頁面被消除時。
		/// </summary>
		private void OnDestroy()
		{
			if (mIdList != null)
			{
				mIdList.Clear();
				mIdList = null;
			}
		}
		/// <summary>
		/// 刷新。
		/// </summary>
		public void Refresh()
		{
			if (mIdList == null)
				mIdList = AlbumEnemyTableData.GetIdList();
			
			nowCount = 0;
			// The loop indexes mIdList by icon position, so the icon list must not be longer than
			// the ID list.
			IconList = Container.GetComponentsInChildren(IconTemplate, mIdList.Count);
			for (int i = 0; i < IconList.Count; i++)
			{
				if (IconList[i].Refresh(mIdList[i], false))
					nowCount++;
			}
			SetDetail(ZalviMex.AlbumHelper.GetEnemyCharacter(IconList));
			// 收集進度
			int tMaxCount = IconList.Count;
			// With 3 of 10 unlocked, the progress message gets (3, 10); at 10 of 10 the complete
			// message gets 10.
			UIHelper.SetText(ProgressText, nowCount < tMaxCount ? string.Format(LocalizeManager.Instance.GetMessage("AlbumPanel_CollectProgress"), nowCount, tMaxCount) : string.Format(LocalizeManager.Instance.GetMessage("AlbumPanel_CollectComplete"), nowCount));
		}
		/// <summary>
		/// 角色圖標的點擊事件。
		/// </summary>
		public void OnIconClick(AlbumComboIcon inIcon)
		{
			UIAudioHelper.Play(eAudioType.Select);
			SetDetail(inIcon.CharID);
		}
		private void SetDetail(int inID)
		{
			if (CharDetail != null)
			{
				CharDetail.Refresh(inID, false);
			}
			for (int i = 0; i < IconList.Count; i++)
			{
				IconList[i].Focus(IconList[i].CharID == inID);
			}
		}
	}
}
