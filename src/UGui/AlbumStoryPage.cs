/*
 * Refreshes one chapter unit per story table row, then focuses the last story unit found among the
 * container's active descendants.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ManagerData;
using ManagerSave;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumStoryPage。
	/// </summary>
	public class AlbumStoryPage : MonoBehaviour
	{
		#region UI物件
		public GameObject Container;
		public AlbumChapterUnit ChapterUnit;
		#endregion
		protected List<AlbumChapterUnit> UnitList;
		/// <summary>
		/// 刷新。
		/// </summary>
		public void Refresh()
		{
			List<AlbumStoryTableData> dataList = AlbumStoryTableData.DataSource.Datas;
			UnitList = Container.GetComponentsInChildren(ChapterUnit, dataList.Count);
			for (int i = 0; i < UnitList.Count; i++)
			{
				UnitList[i].Refresh(dataList[i]);
			}

			// 焦點設在最後一個劇情
			AlbumStoryUnit[] items= Container.GetComponentsInChildren<AlbumStoryUnit>();
			if( items != null && items.Length > 0 )
			{
				// Only sets focus on the last unit; focus objects on the other units are not
				// cleared here.
				items[ items.Length-1 ].SetFocus( true );
			}
		}
	}
}
