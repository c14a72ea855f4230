/*
 * Switches the album's character tab between the combo, pet and enemy pages: Refresh activates the
 * chosen page, lights its tab icon, refreshes that page, and starts a decorative rotation loop
 * once. Each tab click handler plays a sound and calls Refresh, which ignores a request for the
 * page already shown.
 */
using UnityEngine;
using DG.Tweening;

namespace UGui
{
	/// <summary>
	/// 圖鑑籤CharacterPage。
	/// </summary>
	public class AlbumCharacterPage : MonoBehaviour
	{
		#region UI物件
		public AlbumCharComboPage ComboPage;
		public AlbumCharPetPage PetPage;
		public AlbumCharEnemyPage EnemyPage;
		public EnumIcon ComboEnum;
		public EnumIcon PetEnum;
		public EnumIcon EnemyEnum;
		public float PuzzleTime;
		public Transform PuzzleTran;
		private Tweener PuzzleTween;
		#endregion
		/// <summary>
		/// Starts as Pet, so a first Refresh(Pet) returns at once without refreshing the pet page.
		/// </summary>
		protected eAlbumCharacterPage CurrentPage = eAlbumCharacterPage.Pet;
		/// <summary>
		/// 當頁面被消除時。
		/// </summary>
		private void OnDestroy()
		{
			PuzzleTween = null;
		}
		/// <summary>
		/// 刷新。
		/// </summary>
		/// <param name="inType">CharacterPage種類。</param>
		public void Refresh(eAlbumCharacterPage inType)
		{
			if (CurrentPage == inType)
				return;
			
			CurrentPage = inType;
			//頁面
			UIHelper.SetActive(this.ComboPage, CurrentPage == eAlbumCharacterPage.Combo);
			UIHelper.SetActive(this.PetPage, CurrentPage == eAlbumCharacterPage.Pet);
			UIHelper.SetActive(this.EnemyPage, CurrentPage == eAlbumCharacterPage.Enemy);
			//分頁按鈕
			UIHelper.SetEnum(ComboEnum, CurrentPage == eAlbumCharacterPage.Combo ? 1 : 0);
			UIHelper.SetEnum(PetEnum, CurrentPage == eAlbumCharacterPage.Pet ? 1 : 0);
			UIHelper.SetEnum(EnemyEnum, CurrentPage == eAlbumCharacterPage.Enemy ? 1 : 0);
			//頁面刷新
			switch (CurrentPage)
			{
			case eAlbumCharacterPage.Combo:
			// Any value other than Pet or Enemy refreshes the combo page.
			default:
				this.ComboPage.Refresh();
				break;
			case eAlbumCharacterPage.Pet:
				this.PetPage.Refresh();
				break;
			case eAlbumCharacterPage.Enemy:
				this.EnemyPage.Refresh();
				break;
			}
			// PlayPuzzle reschedules itself when each tween completes, so it only needs starting
			// while no tween reference is held.
			if (PuzzleTween == null)
				PlayPuzzle();
		}
		/// <summary>
		/// 合體分頁按鈕的點擊事件。
		/// </summary>
		public void OnComboClick()
		{
			UIAudioHelper.Play(eAudioType.Select);
			Refresh(eAlbumCharacterPage.Combo);
		}
		/// <summary>
		/// 夥伴分頁按鈕的點擊事件。
		/// </summary>
		public void OnPetClick()
		{
			UIAudioHelper.Play(eAudioType.Select);
			Refresh(eAlbumCharacterPage.Pet);
		}
		/// <summary>
		/// 敵人分頁按鈕的點擊事件。
		/// </summary>
		public void OnEnemyClick()
		{
			UIAudioHelper.Play(eAudioType.Select);
			Refresh(eAlbumCharacterPage.Enemy);
		}
		private void PlayPuzzle()
		{
			if (PuzzleTran != null)
			{
				// Each step waits 5 seconds, then spins relative to the current angle by 300 to
				// 400 degrees in a random direction over PuzzleTime; e.g. a sign roll of 1 and a
				// magnitude of 350 gives +350 degrees.
				PuzzleTween = PuzzleTran.DOLocalRotate(new Vector3(0, 0, (Random.Range(0, 2) > 0 ? 1.0f : -1.0f) * Random.Range(300.0f, 400.0f)), PuzzleTime, RotateMode.FastBeyond360)
				.SetEase(Ease.InSine)
				.SetDelay(5.0f)
				.SetRelative()
				.OnComplete(PlayPuzzle)
				.SetAutoKill(true);
			}
		}
	}
}
