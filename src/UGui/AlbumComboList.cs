/*
 * Lists every combo team except ID 0 as units and pushes units without a pending prize to the
 * bottom. It shows the combo collection progress from album flags, and exposes the current first
 * unit and a setter that focuses a single unit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using ManagerData;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumComboList。
	/// </summary>
	public class AlbumComboList : MonoBehaviour
	{
		#region UI物件
		public GameObject Container;
		public AlbumComboUnit ComboUnit;
		public Text ProgressText;
		#endregion
		private List<AlbumComboUnit> UnitList;
		/// <summary>
		/// 刷新。
		/// </summary>
		public void Refresh()
		{
			List<baseAlbumTeam> dataList = ManagerData.GameData.GetAlbumList();
			List<baseAlbumTeam> tDataList = dataList.Where(x => x.ID != 0).ToList();

			//企劃總配表排除第一筆資料(id : 0)by user story #42501
			UnitList = Container.GetComponentsInChildren(ComboUnit, tDataList.Count);
			for (int i = 0; i < UnitList.Count; i++)
			{
				//可領獎的隊伍留在上方，其餘顯示時移至底下
				bool tMayGetPrize = UnitList[i].Refresh(tDataList[i]);
				// Moving each false unit to the end keeps both groups in order: with A false, B
				// true, C false, the order becomes B, C, A and then B, A, C.
				if (tMayGetPrize == false) 
					UnitList[i].transform.SetAsLastSibling();
			}
			// 收集進度
			int tCount = ManagerSave.Flags.GetAlbumFlagCount(eAlbumType.Combo);
			int tMaxCount = tDataList.Count;
			// Progress is the number of combo album flags set, measured against the count of
			// listed teams.
			UIHelper.SetText(ProgressText, tCount < tMaxCount ? string.Format(LocalizeManager.Instance.GetMessage("AlbumPanel_CollectProgress"), tCount, tMaxCount) : string.Format(LocalizeManager.Instance.GetMessage("AlbumPanel_CollectComplete"), tCount));
		}
		public baseAlbumTeam GetFirstTeam()
		{
			if(UnitList == null || UnitList.Count==0 )
				return new baseAlbumTeam();
            
            // Reads the first child after reordering, so a team with a pending prize comes first
            // when there is one.
            return Container.transform.GetChild(0).GetComponent<AlbumComboUnit>().IconData;
		}
		public AlbumComboUnit GetFistUnit(){
            return Container.transform.GetChild(0).GetComponent<AlbumComboUnit>();
        }
		/// <summary>
		/// 設置指定的CharacterUnit為焦點。
		/// </summary>
		/// <param name="inUnit">CharacterUnit。</param>
		public void SetFocus(AlbumComboUnit inUnit)
		{
			if (UnitList == null)
				return;
			for (int i = 0; i < UnitList.Count; i++)
			{
				UnitList[i].Focus(UnitList[i] == inUnit);
			}
		}
	}
}
