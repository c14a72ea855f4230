using UnityEngine;
using System.Collections.Generic;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumChapterUnit: the stories of one chapter.
	/// </summary>
	public class AlbumChapterUnit : MonoBehaviour
	{
		#region UI物件
		public GameObject Container;
		public AlbumStoryUnit StoryUnit;
		#endregion
		private List<AlbumStoryUnit> UnitList;
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inData">章節資料。</param>
		public void Refresh(AlbumStoryTableData inData)
		{
			UnitList = Container.GetComponentsInChildren(StoryUnit, inData.EventList.Count);
			for (int i = 0; i < UnitList.Count; i++)
			{
				UnitList[i].Refresh(inData.EventList[i]);
				// A story hints at the next one once that one is open.
				UnitList[i].ShowNext(i + 1 < UnitList.Count && ManagerSave.Flags.ChcekEvent(inData.EventList[i + 1]));
			}
		}
	}
}
