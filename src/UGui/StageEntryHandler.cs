/*
 * Chooses which of two StageEntry views represents an event and launches it. Refresh marks the
 * stage as boss when any wave of its battle has a BossIdx other than -1, or as locked when the
 * event has no battle. Both cases show BossStageEntry, with ImageType 0 for boss and 1 or 2 for
 * locked, while ordinary stages show NormalStageEntry. LaunchMainBattleEvent hands the event to
 * the shared EventObj found in Awake, and locked stages get a callback offering travel to the
 * mission's scenery.
 */
namespace UGui {
    using System.Collections.Generic;

    using UnityEngine;
	using UnityEngine.UI;
	using ZalviMex;
    using Util;

    public class StageEntryHandler : MonoBehaviour {

		public StageEntry NormalStageEntry;
		public StageEntry BossStageEntry;
		public bool IsBoss;
		EventObj ShareEventObj;
        public BattleMenuPanel BMP;
        public int StageIndex { get; set; }
        public bool IsLock = false;
        public EnumIcon ImageType;
        public baseEvent EventData;
        public int EventID;

        private void Awake()
		{
			// Needs a scene object named EventManager carrying an EventObj; LaunchMainBattleEvent
			// relies on this reference.
			ShareEventObj = GameObject.Find("EventManager").GetComponent<EventObj> ();
		}
		public void Refresh(baseEvent inEvent)
		{
            EventData = inEvent;
            EventID = EventData.ID;
            IsLock = false;
			this.IsBoss = false;

            if (EventData.BattleID != 0)
			{
				baseBattle _battle = ManagerData.GameData.GetBattle (EventData.BattleID);
				for (int i = 0; i < _battle.Waves.Count; i++) {
					if (_battle.Waves [i].BossIdx != -1) {
						this.IsBoss = true;
					}
				}
			}
            else
            {
                IsLock = true;
            }
                
            if (IsBoss) {
				UIHelper.SetActive(NormalStageEntry, false);
				UIHelper.SetActive(BossStageEntry, true);
                UIHelper.SetEnum(ImageType, 0);
                BossStageEntry.SetBossStage ();
				BossStageEntry.Refresh (EventData);
			}
            else if (IsLock)
            {
                UIHelper.SetActive(NormalStageEntry, false);
                UIHelper.SetActive(BossStageEntry, true);
                List<unitMission> missionflags = ManagerSave.Flags.MissionFlags;
                bool IsPreMissionDone = false;
                // ImageType becomes 2 when the mission matching MarkFinishedMissionID is at Step
                // 1, otherwise 1.
                foreach (unitMission mission in missionflags)
                {
                    if (mission.ID == EventData.MarkFinishedMissionID &&
                        mission.Step == 1)
                    {
                        UIHelper.SetEnum(ImageType,2);
                        IsPreMissionDone = true;
                    }                                                           
                }
                if(IsPreMissionDone == false)
                {
                    UIHelper.SetEnum(ImageType, 1);
                }
                BossStageEntry.SetBossStage();
                BossStageEntry.Refresh(EventData);
            }
            else
            {
                UIHelper.SetActive(NormalStageEntry, true);
                UIHelper.SetActive(BossStageEntry, false);
                NormalStageEntry.Refresh(EventData);
            }
		}



		public void LaunchMainBattleEvent()
		{
            baseEvent eData;
            // Reads the event back from whichever entry Refresh showed, so Refresh must have run
            // first.
            if (this.IsBoss || this.IsLock)
            {
                eData = BossStageEntry.StageEvent;
            }
            else
            {
                eData = NormalStageEntry.StageEvent;
            }

            if (!BattlePrepareHelper.IsReadyForBattle(eData.BattleID, eBattleDifficulty.Easy))
            {
                return;
            }

            ShareEventObj.DynamicEvent = true;
			ShareEventObj.EventSceneSystem = false;
			ShareEventObj.SetEventID(eData.ID);
			if(IsLock)
			{
				ShareEventObj.DynamicAction (LockMainBattleCallBack);
			}
            else
            {
                ShareEventObj.DynamicAction(null);
            }

            // IsExecEvent is set only for battle stages; locked stages leave BattleMenuPanel to
            // the callback.
            if (!IsLock)
                BMP.IsExecEvent = true;
        }
		/// <summary>
		/// Reopens the battle menu, then picks a destination. An unfinished mission (Step not 1)
		/// goes to ProcessingSceneryID while MissionCount is below MissionRequestCount, else to
		/// SceneryID; no flag or ID 0 goes to SceneryID; a Step 1 mission returns with no prompt.
		/// Example: count 2 of 5 picks ProcessingSceneryID.
		/// </summary>
		void LockMainBattleCallBack()
		{
            string gototagermapid;
            BattleMenuPanel panel = CanvasControl.Instance.ShowPanel<BattleMenuPanel> ("UGuiPrefabs/BattleMenuPanel");
			panel.Refresh ();
			baseMission Mission = ManagerData.GameData.GetMission (BossStageEntry.StageEvent.MarkFinishedMissionID);
			unitMission unit = ManagerSave.Flags.MissionFlags.Find (x => x.ID == BossStageEntry.StageEvent.MarkFinishedMissionID);
			if (unit != null && unit.ID != 0 && unit.Step != 1) {
				if (unit.MissionCount < Mission.MissionRequestCount) {
					gototagermapid = Mission.ProcessingSceneryID;
				}
				else {
					gototagermapid = Mission.SceneryID;
				}
			}
			else if (unit == null || unit.ID == 0){
				gototagermapid = Mission.SceneryID;
			} else {
				return;
			}

			MessageBox.ShowConfirmMessage (LocalizeManager.Instance.GetMessage ("BattleMenuPanel_MainBattle"), 
				LocalizeManager.Instance.GetMessage ("BattleMenuPanel_RequestDoQuest"), 
			(result) => {
				if (result) {
					ManagerMain.GameMain.ChangeEventScene (gototagermapid);
				}
			}, null);
		}
	}
}
