using UnityEngine;

namespace UGui
{
	/// <summary>
	/// The character page's sub-pages.
	/// </summary>
	public enum eAlbumCharacterPage { Combo, Pet, Enemy, }
	/// <summary>
	/// 圖鑑籤CharComboPage: the team list and the detail of the focused team.
	/// </summary>
	public class AlbumCharComboPage : MonoBehaviour
	{
		#region UI物件
		public AlbumComboList ComboList;
		public AlbumComboDetail ComboDetail;
		#endregion
		/// <summary>
		/// 刷新: the list, then the first team on screen focused and shown.
		/// </summary>
		public void Refresh()
		{
			ComboList.Refresh();
			ComboList.SetFocus(ComboList.GetFistUnit());
			ComboDetail.Refresh(ComboList.GetFirstTeam());
		}
		/// <summary>
		/// 隊伍的點擊事件。
		/// </summary>
		public void OnUnitClick(AlbumComboUnit inUnit)
		{
			UIAudioHelper.Play(eAudioType.Select);
			ComboList.SetFocus(inUnit);
			ComboDetail.Refresh(inUnit.IconData);
		}
	}
}
