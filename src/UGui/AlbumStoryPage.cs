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
		protected List<AlbumChapterUnit> DataList;
		/// <summary>
		/// 刷新。
		/// </summary>
		public void Refresh()
		{
			List<AlbumStoryTableData> dataList = AlbumStoryTableData.DataSource.Datas;
			DataList = Container.GetComponentsInChildren(ChapterUnit, dataList.Count);
			for (int i = 0; i < DataList.Count; i++)
			{
				DataList[i].Refresh(dataList[i]);
			}

			// 焦點設在最後一個劇情
			AlbumStoryUnit[] items= Container.GetComponentsInChildren<AlbumStoryUnit>();
			if( items != null && items.Length > 0 )
			{
				items[ items.Length-1 ].SetFocus( true );
			}
		}
	}
}
