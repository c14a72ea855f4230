/*
 * Fills the album's character detail view from a character ID: Refresh clears the widgets, writes
 * title, description, sex icon and a tinted picture, and, when the character is unlocked, loads
 * its skeleton and starts the idle loop. Clicking the skeleton while it idles plays the next
 * action animation from a shared cycle, and OnComplete returns it to idle. The pet or enemy mode
 * stored by Refresh decides how unlock is judged and which list length the cycle wraps by.
 */
using UnityEngine;
using UnityEngine.UI;
using ManagerData;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤CharDetail。
	/// </summary>
	public class AlbumCharDetail : MonoBehaviour
	{
		/// <summary>
		/// Static and shared by every instance, so the animation cycle continues from wherever any
		/// detail view left it.
		/// </summary>
		public static int loopIdx = 0;
		public static readonly string sStrTitleFormat = "{0} - {1}";
		public static readonly E_Anim[] sPetAnimList = { E_Anim.Atk, E_Anim.Atk2, E_Anim.Win, E_Anim.Buff };
		public static readonly E_Anim[] sEnemyAnimList = { E_Anim.Atk, E_Anim.Atk2 };

		#region UI物件
		public int ID;
		public Text TitleText;
		public Text DescText;
		public EnumIcon SexEnum;
		public Image PictureImage;
		public SkeletonAnimation SkeleAnim;
		public Button InteractiveButton;
		private bool mIsPet = true;
		#endregion

		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inID">角色ID。</param>
		/// <param name="bPet">是否為夥伴圖鑑。</param>
		public void Refresh(int inID, bool bPet = true)
		{
			// ID 0 clears the view; if the view already held ID 0, the next check then returns.
			if (inID == 0)
				Reset();
			
			if (ID == inID)
				return;
			
			ID = inID;
			Reset();
			baseCharacter tData = ManagerData.GameData.GetCharacter(inID);
			// A disabled character leaves the view cleared, with the button not interactable and
			// the skeleton hidden.
			if (!tData.Enable)
			{
				return;
			}
			
			//UI
			UIHelper.SetText(TitleText, string.IsNullOrEmpty(tData.Breed) ? tData.Name : string.Format(sStrTitleFormat, tData.Breed, tData.Name));
			UIHelper.SetText(DescText, tData.Description);
			UIHelper.SetEnum(SexEnum, (int)tData.SexType);
			UIHelper.SetEnable(PictureImage, true);
			ManagerBundle.GameBundle.GetSpriteAsync(tData.PictureID, E_BundleKind.Characters, PictureImage, true);
			//Skeleton
			bool tUnlock = bPet ? ManagerSave.Player.CheckCharacter(ID) : ZalviMex.AlbumHelper.IsEnemyUnlock(tData.UnlockEventFlag);
			// Both tints use 0.25 alpha: unlocked characters get a faint white wash, locked ones a
			// dark silhouette.
			UIHelper.SetColor(PictureImage, tUnlock ? new Color(1, 1, 1, 0.25f) : new Color(0, 0, 0, 0.25f));
			if (SkeleAnim != null && tUnlock)
			{
				Transform tTran = SkeleAnim.transform;
				tTran.localScale = Vector3.one * tData.AlbumScaleSize;
				// Skeleton data names containing "R" keep the default facing; all others are
				// turned 180 degrees around Y.
				tTran.localEulerAngles = tData.BattleMold.sData.Contains("R") ? Vector3.zero : new Vector3(0, 180, 0);
				if (SkeleAnim.skeletonDataAsset != null)
				{
					SkeleAnim.Clear();
				}
				var tSDataAsset = Resources.Load<SkeletonDataAsset>(ManagerInfo.SDataPath + tData.BattleMold.sData);
				if (tSDataAsset != null)
				{
					UIHelper.SetInteractable(InteractiveButton, true);
					UIHelper.SetActive(SkeleAnim, true);
					SkeleAnim.Init(tSDataAsset, tData.BattleMold.sName, ManagerInfo.Animation(E_Anim.Idle), true);
				}
			}
			mIsPet = bPet;
		}
		/// <summary>
		/// 清空資料。
		/// </summary>
		private void Reset()
		{
			UIHelper.SetText(TitleText, string.Empty);
			UIHelper.SetText(DescText, string.Empty);
			UIHelper.SetEnum(SexEnum, 0);
			UIHelper.SetEnable(PictureImage, false);
			UIHelper.SetInteractable(InteractiveButton, false);
			UIHelper.SetActive(SkeleAnim, false);
		}
		/// <summary>
		/// 角色骨架動畫的點擊事件。
		/// </summary>
		public void OnCharClick()
		{
			if (SkeleAnim == null)
				return;
			
			// A click while any animation other than idle is playing does nothing, so a running
			// action is not cut off.
			if (!SkeleAnim.AnimationName.Equals(ManagerInfo.Animation(E_Anim.Idle)))
				return;
			
			GetNextAnim();
			SkeleAnim.PlayAnim(ManagerInfo.Animation(sPetAnimList[loopIdx]), 1.0f, OnComplete, false);
		}
		private void GetNextAnim()
		{
			// Tries at most one lap of the list, stopping at the first index whose sPetAnimList
			// entry exists on the skeleton; e.g. with the four pet entries and loopIdx 3, the
			// first step wraps to 0 (Atk).
			for (var tIdx = 0; tIdx < (mIsPet ? sPetAnimList.Length : sEnemyAnimList.Length); tIdx++)
			{
				loopIdx = (++loopIdx) % (mIsPet ? sPetAnimList.Length : sEnemyAnimList.Length);
				if (SkeleAnim.IsAnimationExist(ManagerInfo.Animation(sPetAnimList[loopIdx])))
					break;
			}
		}
		private void OnComplete()
		{
			if (SkeleAnim != null)
			{
				SkeleAnim.PlayAnim(ManagerInfo.Animation(E_Anim.Idle), 1.0f, true);
			}
		}
	}
}
