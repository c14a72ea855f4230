/*
 * Builds the pet album grid like the enemy page but in pet mode: IDs cached on the first Refresh,
 * one icon per ID, the detail view set to the pet chosen by the album helper, and clicks moving
 * the detail and focus frame to the clicked icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ManagerData;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤CharPetPage。
	/// </summary>
	public class AlbumCharPetPage : MonoBehaviour
	{
		#region UI物件
		public GameObject Container;
		public AlbumComboIcon IconTemplate;
		public AlbumCharDetail CharDetail;
		public Text ProgressText;
		#endregion
		private List<int> mIdList;
		private List<AlbumComboIcon> IconList;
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
				mIdList = AlbumPetTableData.GetIdList();
			
			IconList = Container.GetComponentsInChildren(IconTemplate, mIdList.Count);
			for (int i = 0; i < IconList.Count; i++)
			{
				IconList[i].Refresh(mIdList[i]);
			}
			SetDetail(ZalviMex.AlbumHelper.GetPetCharacter());
			// 收集進度
			int tCount = ManagerSave.Player.Characters.Count;
			int tMaxCount = IconList.Count;
			UIHelper.SetText(ProgressText, tCount < tMaxCount ? string.Format(LocalizeManager.Instance.GetMessage("AlbumPanel_CollectProgress"), tCount, tMaxCount) : string.Format(LocalizeManager.Instance.GetMessage("AlbumPanel_CollectComplete"), tCount));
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
				CharDetail.Refresh(inID);
			}
			for (int i = 0; i < IconList.Count; i++)
			{
				// Only the icon whose CharID matches gets the focus frame; an ID that no icon has
				// clears every frame.
				IconList[i].Focus(IconList[i].CharID == inID);
			}
		}
	}
}
