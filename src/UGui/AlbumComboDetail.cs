/*
 * Shows one combo team in detail: its member icons, its prize icons, title and description, and a
 * prize button that is visible only while the album helper reports the team complete with a prize
 * still obtainable. Icons and text are rebuilt only when the team ID changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ManagerData;
using ManagerSave;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumComboDetail。
	/// </summary>
	public class AlbumComboDetail : MonoBehaviour
	{
		#region 屬性
		/// <summary>
		/// 物件陣列。
		/// </summary>
		public List<GeneralIcon> Icons { get; protected set; }
		#endregion
		public baseAlbumTeam IconData;
		// UI物件
		public GameObject Container;
		public AlbumComboIcon IconTemplate;
		public Text TitleText;
		public Text DescText;
		public GameObject ButtonObject;
		public GameObject PrizeContainer;
		public GeneralIcon IconPrefab;
		public ScrollRectRefreshEffect ScrollEffect;

		private List<AlbumComboIcon> IconList;
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inData">BandageData。</param>
		public void Refresh(baseAlbumTeam inData)
		{
			// Checked before the ID comparison, so the button state updates even when the same
			// team is refreshed again.
			bool tMayGetPrize = ZalviMex.AlbumHelper.IsCompleteAndMayGetPrize( inData );
			UIHelper.SetActive(ButtonObject, tMayGetPrize);

			if (IconData.ID == inData.ID)
			    return;

			IconData = inData;
			//TeamList
			IconList = Container.GetComponentsInChildren(IconTemplate, IconData.TeamList.Count);
			for (int i = 0; i < IconList.Count; i++)
			{
				IconList[i].Refresh(IconData.TeamList[i]);
			}
			//PrizeList
			Icons = PrizeContainer.GetComponentsInChildren<GeneralIcon>(IconPrefab, inData.PrizeList.Count);
			for (var idx = 0; idx < Icons.Count; idx++)
			{
				var tPrizeData = inData.PrizeList[idx];
				var tIcon = Icons[idx];
				// Each prize row becomes an OwnerKindData with kind, ID and count copied across
				// and no character experience.
				var tOData = new OwnerKindData();
				tOData.Kind = tPrizeData.eKind;
				tOData.Id = tPrizeData.ID;
				tOData.Count= tPrizeData.Count;
				tOData.CharacterExp = null;
				tIcon.Refresh(tOData);
			}
			//文字
			UIHelper.SetText(TitleText, inData.Title);
			UIHelper.SetText(DescText, inData.Description);
			//ScrollEffect
			if (ScrollEffect != null)
			{
				ScrollEffect.Refresh();
			}
		}
	}
}
