using UnityEngine;
using ManagerData;
using ManagerSave;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumWikiPage。
	/// </summary>
	public class AlbumWikiPage : MonoBehaviour
	{
		/// <summary>
		/// 當頁面被消除時。
		/// </summary>
		private void OnDestroy()
		{
		}
		/// <summary>
		/// 刷新。
		/// </summary>
		public void Refresh()
		{
		}
	}
}
