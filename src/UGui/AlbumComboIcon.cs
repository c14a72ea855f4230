/*
 * Draws one character tile for the album grids and combo teams: Refresh looks up the character,
 * decides whether it counts as obtained, and sets the join-type icons, mask or back cover, new
 * marker and name. It loads the icon sprite only when the character is obtained and returns that
 * state for callers to count. Focus toggles the highlight frame.
 */
using UnityEngine;
using UnityEngine.UI;
using ManagerData;
using ManagerSave;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤AlbumComboIcon。
	/// </summary>
	public class AlbumComboIcon : MonoBehaviour
	{
		#region 屬性
		/// <summary>
		/// 是否已取得角色。
		/// </summary>
		public bool IsExist { get { return bExist; } }
		#endregion
		#region UI物件
		public int CharID;
		public Image CharacterImage;
		public EnumIcon EnumJoin;
		public EnumIcon EnumBar;
		public EnumIcon EnumCard;
		public GameObject MaskObject;
		public GameObject BackObject;
		public Text NameText;
		public GameObject FocusObject;
		public Button IconButton;
		public Button TestButton;
		public GameObject NewObject;
		#endregion
		
		public bool bExist = false;
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inID">PetID。</param>
		public bool Refresh(int inID, bool bPet = true)
		{
			return Refresh(ManagerData.GameData.GetCharacter(inID), bPet);
		}
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inData">PetData。</param>
		public bool Refresh(baseCharacter inData, bool bPet = true)
		{
			//資料
			this.CharID = inData.ID;
			// Pets count as obtained when the player owns them; enemies count when the album
			// helper reports their unlock event flag as unlocked.
			this.bExist = bPet ? ManagerSave.Player.CheckCharacter(inData.ID) : ZalviMex.AlbumHelper.IsEnemyUnlock(inData.UnlockEventFlag);
			//圖示
			int tTypeID = (int)inData.JoinType;
			UIHelper.SetEnum(EnumJoin, tTypeID);
			UIHelper.SetEnum(EnumBar, tTypeID);
			UIHelper.SetEnum(EnumCard, tTypeID);
			UIHelper.SetActive(EnumJoin, true);
			// The join icon is always shown; the card frame and mask only for obtained characters,
			// and the back cover only for the others.
			UIHelper.SetActive(EnumCard, bExist);
			//圖片
			UIHelper.SetActive(MaskObject, bExist);
			UIHelper.SetActive(BackObject, !bExist);
			// 是否為新角色
			if( bPet)
				UIHelper.SetActive(NewObject, ManagerSave.Player.IsNewCharacter(CharID));
			else
				UIHelper.SetActive(NewObject, false );
			//文字
			UIHelper.SetText(NameText, inData.Name);
			// Locked tiles leave CharacterImage unchanged.
			if (bExist)
			{
				ManagerBundle.GameBundle.GetSpriteAsync(inData.IconID, E_BundleKind.Icon_Characters, CharacterImage);
			}
			return bExist;
		}
		/// <summary>
		/// 刷新焦點狀態。
		/// </summary>
		/// <param name="bActive">是否開啟。</param>
		public void Focus(bool bActive)
		{
			UIHelper.SetActive(FocusObject, bActive);
		}
	}
}
