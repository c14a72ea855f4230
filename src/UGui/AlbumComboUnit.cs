/*
 * Shows one combo team as a row: Refresh counts owned members, decides whether the team is
 * complete and whether its album flag is set, and switches the progress, finish and exclamation
 * markers. It rebuilds member icons, title and progress only when needed. Its return value tells
 * the list whether the row shows the exclamation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ManagerData;
using ManagerSave;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumComboUnit。
	/// </summary>
	public class AlbumComboUnit : MonoBehaviour
	{
		#region UI物件
		public baseAlbumTeam IconData;
		public GameObject Container;
		public AlbumComboIcon IconTemplate;
		public Text TitleText;
		public Text ProgressText;
		public Image ProgressImage;
		public Image ExclamationImage;
		public GameObject ProgressObject;
		public GameObject FinishObject;
		public GameObject RectFocus;
		#endregion
		public static string strProgressFormat = "{0}/{1}";
		private List<AlbumComboIcon> IconList;
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inData">BandageData。</param>
		public bool Refresh(baseAlbumTeam inData)
		{
			
			// 團的怪獸人數
			int count = 0;
			for (int i = 0; i < inData.TeamList.Count; i++)
			{ if (ManagerSave.Player.CheckCharacter(inData.TeamList[i])) count++; }
			// 團的怪獸數
			var MonsCount = inData.TeamList.Count > 0 ? inData.TeamList.Count : 1;
            // The divisor is at least 1, so an empty team shows 0/1 with a fill of 0; such a team
            // is never complete, because count must also exceed zero.
            var isComplete = ( count == MonsCount && count > 0 );
            var albumFlag = ManagerSave.Flags.HasAlbumFlag(eAlbumType.Combo, inData.ID);
			// The exclamation marks a complete team whose album flag is not yet set; once the flag
			// is set, the finish object replaces the progress object.
			var blExclamation = isComplete && !albumFlag;

			UIHelper.SetActive(ProgressObject, !albumFlag ) ; 
			UIHelper.SetActive(FinishObject, albumFlag);
			UIHelper.SetActive(ExclamationImage , blExclamation);

			// For the same team with no member obtained since, the icons, title, progress text and
			// fill are not rebuilt.
			if (IconData.ID == inData.ID && IconList.TrueForAll(x => x.IsExist == ManagerSave.Player.CheckCharacter(x.CharID)))
			    return blExclamation ;

			IconData = inData;
			//TeamList
			IconList = Container.GetComponentsInChildren(IconTemplate, IconData.TeamList.Count);
			for (int i = 0; i < IconList.Count; i++)
			{
				IconList[i].Refresh(IconData.TeamList[i]);
			}
			//文字
			UIHelper.SetText(TitleText, inData.Title);
			// 進度
			UIHelper.SetText(ProgressText, string.Format(strProgressFormat, count, MonsCount));
			// E.g. 2 of 3 members owned shows "2/3" and fills to about 0.67.
			UIHelper.SetFillAmount(ProgressImage, (float)count / MonsCount);
			return blExclamation;
		}
		/// <summary>
		/// 刷新焦點狀態。
		/// </summary>
		/// <param name="bActive">是否開啟。</param>
		public void Focus(bool bActive)
		{
			UIHelper.SetActive(RectFocus, bActive);
		}
	}
}
