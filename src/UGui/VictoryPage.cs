/*
 * Runs the post-battle victory screen as one timed sequence. Show resets state, reads rewards and
 * per-character results from the JSON, hides friend fighters, builds one icon per player fighter
 * and starts ProcessPerform. That coroutine plays the banner, the stars, the reward counters and
 * then each icon's experience display, and every icon reports back through OnShowExpComplete; once
 * all have reported, the screen may exit. OnNextStep either cuts the running sequence short or,
 * after it ends, hands off to the owning panel and turns the effects off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using FX;

namespace UGui
{
	public class VictoryPage : MonoBehaviour
	{
		[Header("Next Button")]
		public Button NextStepButton;

		[Header("Background")]
		public RectTransform VictoryTran;
		public RectTransform[] StarTrans;
		public DOTweenAnimation[] StarTween;
		public ParticleSystem[] StarVfxSpark;
		public PointsIcon CreativeIcon;
		public PointsIcon CoinIcon;
		public PointsIcon CrystalIcon;
		public Slider StarSlider;
		public Text CtartCount;

		[Header("Fighters")]
		public GameObject HorizontalLayoutObj;
		public VictoryFighterIcon IconObject;
		public GameObject ContinueObject;

		[Header("Victory")]
		public DOTweenAnimation VictoryTween;

		[Header("VFX")]
		public ParticleSystem VfxReward;
		public ParticleSystem VFXFirework;
		public FocusEffectUI EffectUI;

		List<VictoryFighterIcon> FighterIcon;
		List<BattleEndCharacterData> BattleEndCharData;
		List<unitCharacter> CharList;

		/// <summary>
		/// Indexes of stars earned in this battle that the cached star array did not already hold.
		/// </summary>
		List<int> NewStarIndexList;

		public float FighterMovingTime = 1f;
		public float StarTime = 0.3f;
		public float StarEffectTime = 0.5f;
		public float PointsTime = 0.5f;

		/// <summary>
		/// IsWaitPerform marks the running sequence and CanExit the finished one; WaitShowCount
		/// counts icons whose experience display has finished.
		/// </summary>
		int WaitShowCount = 0;
		bool IsWaitPerform;
		bool CanExit;
		Coroutine PerformCoroutine;

		bool[] TempStar;
		int TotalStar;

		int CreativeNum;
		int CoinNum;
		int CrystalNum;

		void OnDestroy()
		{
			FighterIcon = null;
			BattleEndCharData = null;
			CharList = null;
			NewStarIndexList = null;
			PerformCoroutine = null;
		}

		public void Show(List<ZalviMex.FighterCommander> inFighter, JSONObject inJson, bool[] inStar)
		{
			// Reset has to run before Decode, because it recreates the lists Decode adds to and
			// zeroes the point counts.
			Reset();
			Decode(inJson);
			TempStar = inStar;

			List<ZalviMex.FighterCommander> tempPlayerFighter = ZalviMex.BattleHelper.PickPlayerFighter(inFighter);
			List<ZalviMex.FighterCommander> tempFriendFighter = ZalviMex.BattleHelper.PickFriendFighter(inFighter);

			//隱藏好友角色
			for (int i = 0; i < tempFriendFighter.Count; i++)
			{
				tempFriendFighter[i].SetRendererVisable(false);
			}

			// One icon per player fighter; the setup loop below pairs icons and fighters by index.
			FighterIcon = HorizontalLayoutObj.GetComponentsInChildren<VictoryFighterIcon>(IconObject, tempPlayerFighter.Count);

			// Forces a layout pass so the layout group has placed the new icons before each one is
			// set up.
			Canvas.ForceUpdateCanvases();

			for (int i = 0; i < FighterIcon.Count; i++)
			{
				FighterIcon[i].Setup(tempPlayerFighter[i], FighterMovingTime);
			}

			UIHelper.SetActive(VfxReward, false);
			UIHelper.SetActive(VFXFirework, false);

			PerformCoroutine = StartCoroutine(ProcessPerform());
		}

		IEnumerator ProcessPerform()
		{
			IsWaitPerform = true;

			// Waits out the icons' movement time plus a small margin before the banner appears.
			yield return new WaitForSeconds(FighterMovingTime + 0.1f);

			Singleton<Obrivel.AudioSingleton>.Instance.PlayBGM(ZalviMex.InfoSP.MusicWinBattle, false, false, 0.3f);

			UIHelper.SetActive(VfxReward, true);
			BattleVictoryPanel panel = CanvasControl.Instance.FindPanel<BattleVictoryPanel>();
			if (panel != null)
			{
				panel.ShowBackGround(true);
			}

			UIHelper.SetActive(VictoryTran, true);
			VictoryTween.transform.localScale = Vector3.zero;
			VictoryTween.DORestart();
			// The coroutine waits the banner tween's full duration before it counts stars.
			yield return new WaitForSeconds(VictoryTween.duration);

			TotalStar = 0;

			NewStarIndexList = new List<int>();
			bool[] oldStar = ManagerTempInfo.Temp.NewBattleCache.BattleStarArray;
			// Example: inStar {true, true, false} against cached {true, false, false} gives
			// TotalStar 2 and NewStarIndexList {1}, so star 0 shows at once at normal scale and
			// only star 1 is animated. The loop stops at the shorter array.
			for (int i = 0; i < TempStar.Length && i < oldStar.Length; i++)
			{
				if (TempStar[i])
				{
					TotalStar++;
					if (!oldStar[i])
					{
						NewStarIndexList.Add(i);
					}
				}
				if (oldStar[i])
				{
					StarTrans[i].localScale = Vector3.one;
					UIHelper.SetActive(StarTrans[i], true);
				}
			}

			for (int i = 0; i < NewStarIndexList.Count; i++)
			{
				int starIdx = NewStarIndexList[i];
				UIHelper.SetActive(StarTrans[starIdx], true);
				if (StarTween.Length > starIdx && StarTween[starIdx] != null)
				{
					// A new star starts at triple size and its tween is restarted; a star with no
					// tween simply appears.
					StarTrans[starIdx].localScale = Vector3.one * 3f;
					StarTween[starIdx].DORestart();
				}
				// Each new star waits StarTime, then shakes the camera and plays its spark, so the
				// stars land one after another.
				yield return new WaitForSeconds(StarTime);

				ZalviMex.BattleCameraHelper.ShakeCamera(new Vector2(0.5f, 0.25f), StarTime);

				if (StarVfxSpark[starIdx] != null)
				{
					StarVfxSpark[starIdx].Play();
				}
			}

			UIHelper.SetActive(VFXFirework, true);

			ShowRewardPoint();

			// Counters with a positive amount count up one after another, each waited out for
			// PointsTime; zero amounts are skipped and stay hidden.
			if (CreativeNum > 0)
			{
				CreativeIcon.SetPoint(CreativeNum, PointsTime);
				yield return new WaitForSeconds(PointsTime);
			}

			if (CoinNum > 0)
			{
				CoinIcon.SetPoint(CoinNum, PointsTime);
				yield return new WaitForSeconds(PointsTime);
			}

			if (CrystalNum > 0)
			{
				CrystalIcon.SetPoint(CrystalNum, PointsTime);
				yield return new WaitForSeconds(PointsTime);
			}

			for (int i = 0; i < FighterIcon.Count; i++)
			{
				// Each icon is matched to its server entry by fighter id and reports completion
				// through OnShowExpComplete.
				FighterIcon[i].ShowExp(BattleEndCharData.Find(x => x.character_id == FighterIcon[i].GetFighterID()), OnShowExpComplete);
			}

			// The button becomes interactable only after the experience displays have started.
			SetNextStepButton(true);
		}

		public void OnNextStep()
		{
			// While the sequence runs, a press stops the coroutine and tells every icon to finish
			// its experience display; the exit branch waits for CanExit.
			if (IsWaitPerform)
			{
				if (PerformCoroutine != null)
				{
					StopCoroutine(PerformCoroutine);
				}

				for (int i = 0; i < FighterIcon.Count; i++)
				{
					FighterIcon[i].OnFinishShowExp();
				}
			}
			else if (CanExit)
			{
				// Making the button non-interactable first stops further presses through it.
				SetNextStepButton(false);
				BattleVictoryPanel panel = CanvasControl.Instance.FindPanel<BattleVictoryPanel>();
				if (panel != null)
				{
					panel.ShowNext();
				}

				UIAudioHelper.Play(eAudioType.Enter);

				for (int i = 0; i < FighterIcon.Count; i++)
				{
					FighterIcon[i].StopLvVfx();
				}

				//星星特效
				for (int i = 0; i < StarVfxSpark.Length; i++)
				{
					UIHelper.SetActive(StarVfxSpark[i], false);
				}

				UIHelper.SetActive(VfxReward, false);
				UIHelper.SetActive(VFXFirework, false);
				UIHelper.SetActive(StarSlider, false);
			}
		}

		public void OnShowExpComplete()
		{
			// The screen becomes exitable once the count reaches the icon count; with three icons,
			// that is the third call.
			if (++WaitShowCount >= FighterIcon.Count)
			{
				IsWaitPerform = false;
				CanExit = true;
				Singleton<Obrivel.AudioSingleton>.Instance.PlayBGM(ZalviMex.InfoSP.MusicBattleResult, false, true, 0.3f);
				UIHelper.SetActive(ContinueObject, true);
			}
		}

		void Reset()
		{
			CanExit = false;

			IsWaitPerform = false;

			SetNextStepButton(false);

			UIHelper.SetActive(VictoryTran, false);

			for (int i = 0; i < StarTrans.Length; i++)
			{
				UIHelper.SetActive(StarTrans[i], false);
			}

			CreativeIcon.SetActive(false);
			CoinIcon.SetActive(false);
			CrystalIcon.SetActive(false);

			BattleEndCharData = new List<BattleEndCharacterData>();
			CharList = new List<unitCharacter>();
			WaitShowCount = 0;
			CreativeNum = CoinNum = CrystalNum = 0;
			UIHelper.SetActive(ContinueObject, false);
		}

		void SetNextStepButton(bool bActive)
		{
			if (NextStepButton != null)
			{
				NextStepButton.interactable = bActive;
			}

			TutorialManager mgr = Util.FrameworkManager.GetFramework<TutorialManager>();

			// While the MainPart2 tutorial is unfinished, enabling the button also sends the
			// BattleVictoryPanel_Ready message through the framework.
			if (!mgr.IsTutorialFinished(E_TutorialFlag.MainPart2) && bActive == true)
			{               
                Util.FrameworkManager.Instance.SendMessage("BattleVictoryPanel_Ready");
			}
		}

		/// <summary>
		/// A null json leaves the point counts at the zero that Reset set.
		/// </summary>
		void Decode(JSONObject inJson)
		{
			if (inJson == null) 
            {
                return;
            }

			CreativeNum = inJson.GetIntValue("player_creative_point"); //戰鬥結束後玩家可獲得創作點
			CrystalNum = inJson.GetIntValue("starreward");          //戰鬥結束後玩家可獲得鑽石
			CoinNum = inJson.GetIntValue("coin");                          //戰鬥結束後玩家可獲得金幣
			// Every entry goes into BattleEndCharData, but only entries with a positive
			// character_id add a player character to CharList.
			if (inJson.HasField("characters")) 
			{
				JSONObject characters = inJson["characters"];
				for (int i = 0; i < characters.Count; i++) 
				{
					BattleEndCharacterData getData = Util.JsonHelper.JSONObjectToObject<BattleEndCharacterData>(characters[i]);
					BattleEndCharData.Add(getData);
					if (getData.character_id > 0)
					{
						CharList.Add(ManagerSave.Player.FindCharacter(getData.character_id));
					}
				}
			}
		}

		void ShowRewardPoint()
		{
            if (CreativeNum > 0)
            {
                CreativeIcon.SetActive(true);
                CreativeIcon.ResetPoint();
            }

			if (CoinNum > 0)
			{
				CoinIcon.SetActive(true);
				CoinIcon.ResetPoint();
			}

			if (CrystalNum > 0)
			{
				CrystalIcon.SetActive(true);
				CrystalIcon.ResetPoint();
			}
		}

		public List<int> GetTalentUnlockList()
		{
			List<int> unlockList = new List<int>();
			// For each character, passes its current Level and the entry's character_level to
			// AnyTalentUnlocked, and collects the DataID of each one that returns true.
			for (int i = 0; i < CharList.Count; i++)
			{
				// Each character is paired with its own server entry, whatever the order of the icons.
				BattleEndCharacterData tempData = BattleEndCharData.Find(x => x.character_id == CharList[i].DataID);
				bool unlock = CharList[i].AnyTalentUnlocked(CharList[i].Level, tempData.character_level);
                if (unlock)
                {
                    unlockList.Add(CharList[i].DataID);
                }   
			}
			return unlockList;
		}

		void UpdateSocial()
		{
			baseEvent eventData = ManagerData.GameData.GetEvent(ManagerTempInfo.Temp.NewBattleCache.EventID);

			// Only battle events whose star array from this battle holds at least one star show
			// the chapter star bar.
			if (eventData.Kind == E_EventKind.Battle && TotalStar > 0)
			{
				int addCount = 0;
				UIHelper.SetActive(StarSlider, true);

				int chapterIndex = Util.EventHelper.GetChapterIndex(eventData);
				int charterGetCount;
				int charterAllCount;
				Util.EventHelper.GetStarCount(chapterIndex, out charterGetCount, out charterAllCount, eBattleDifficulty.Easy);

				for (int i = 0; i < TempStar.Length && i < ManagerTempInfo.Temp.NewBattleCache.BattleStarArray.Length; i++)
				{
					if (TempStar[i] && !ManagerTempInfo.Temp.NewBattleCache.BattleStarArray[i])
					{
						addCount++;
					}
				}

				// The newly earned stars are taken off the helper's chapter count, so the bar
				// starts from the pre-battle total: 5 of 12 with 2 new starts at 3/12.
				charterGetCount -= addCount;
				// A chapter with no stars counts as one, so the division below never divides by
				// zero.
				if (charterAllCount == 0)
				{
					charterAllCount = 1;
				}

				StarSlider.value = (float)charterGetCount / charterAllCount;
				UIHelper.SetText(CtartCount, charterGetCount.ToString() + "/" + charterAllCount.ToString());

				if (addCount > 0)
				{
					// The fill tweens and the final label run inside the callback passed to
					// EffectUI.Play, starting from the first star's position.
					EffectUI.Play(StarTrans[0].transform.position, () =>
					{
						// Each tween fills one more star after the one before it. For example, with
						// 3 of 10 stars and 2 new, the slider goes to 0.4, then to 0.5.
						for (int i = 0; i < addCount; i++)
						{
							float fillValue = (float)(charterGetCount + i + 1) / charterAllCount;
							DOTween.To(() => StarSlider.value, x => StarSlider.value = x, fillValue, StarEffectTime).SetEase(Ease.Linear).SetDelay(i * StarEffectTime);
						}

						UIHelper.SetText(CtartCount, (charterGetCount + addCount).ToString() + "/" + charterAllCount.ToString());
					});

					BattleFlag flag = ManagerSave.Flags.GetBattleFlag(ManagerTempInfo.Temp.NewBattleCache.BattleID, ManagerTempInfo.Temp.NewBattleCache.Difficulty);
					bool fullStar = flag.IsFullStar;
					// On a full-star result, with MainPart2 done and a Facebook login, fireworks
					// and sparks are hidden during the share and shown again in its callback.
					if (fullStar && Util.FrameworkManager.GetFramework<TutorialManager>().IsTutorialFinished(E_TutorialFlag.MainPart2) && Util.FaceBookHelpe.Instance.IsFaceBookLogin())
					{
						UIHelper.SetActive(VFXFirework, false);
						for (int i = 0; i < StarVfxSpark.Length; i++)
						{
							UIHelper.SetActive(StarVfxSpark[i], false);
						}

						Util.FaceBookHelpe.Instance.FaceBookShare(Util.FaceBookHelpe.ShareType.Battle, this, () =>
						{
							UIHelper.SetActive(VFXFirework, true);
							for (int i = 0; i < StarVfxSpark.Length; i++)
							{
								UIHelper.SetActive(StarVfxSpark[i], true);
							}
						});
					}
				}
			}
		}
	}
}
