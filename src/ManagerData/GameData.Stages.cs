using System.Collections.Generic;
using UnityEngine;

namespace ManagerData
{
    /// <summary>
    /// The stages' tables: the main story's events by chapter and stage, the old battle table (its waves tell a
    /// boss stage), the chapters' star rewards and the missions.
    /// </summary>
    public static partial class GameData
    {
        private static Dictionary<int, baseBattle> Battles = new Dictionary<int, baseBattle>();
        private static List<baseStarReward> StarRewards = new List<baseStarReward>();
        private static Dictionary<int, baseMission> Missions = new Dictionary<int, baseMission>();

        private static void LoadStages()
        {
            foreach (baseBattle battle in ReadRows("Tables/OldBattle", () => { baseBattle first = new baseBattle(); first.Init(); return first; }))
                Battles[battle.ID] = battle;

            StarRewards.Clear();
            StarRewards.AddRange(ReadRows<baseStarReward>("Tables/StarReward"));

            foreach (baseMission mission in ReadRows("Tables/Mission", () => { baseMission first = new baseMission(); first.Init(); return first; }))
                Missions[mission.ID] = mission;
        }

        private static List<baseEvent> MainBattleEvents()
        {
            List<baseEvent> events = new List<baseEvent>();
            foreach (baseEvent data in Events.Values)
            {
                if (!string.IsNullOrEmpty(data.CharterIndex))
                    events.Add(data);
            }
            return events;
        }

        /// <summary>
        /// The main story's chapter count: its highest chapter.
        /// </summary>
        public static int GetMainBattleEventMaxChapterIndex()
        {
            int max = 0;
            foreach (baseEvent data in MainBattleEvents())
                max = Mathf.Max(max, int.Parse(data.CharterIndex));
            return max;
        }

        /// <summary>
        /// An unknown stage gives an empty event.
        /// </summary>
        public static baseEvent GetMainBattleEventsByChapterAndStage(int inChapter, int inStage)
        {
            return GetMainBattleEventsByChapterIndex(inChapter).Find(x => x.nStageIndex == inStage);
        }

        public static List<baseEvent> GetMainBattleEventsByChapterIndex(int inChapter)
        {
            return MainBattleEvents().FindAll(x => x.CharterIndex == inChapter.ToString());
        }

        /// <summary>
        /// The chapter's last stage.
        /// </summary>
        public static baseEvent GetMainBattleMaxStageIndexEvent(int inChapter)
        {
            baseEvent last = new baseEvent();
            foreach (baseEvent data in GetMainBattleEventsByChapterIndex(inChapter))
            {
                if (data.nStageIndex > last.nStageIndex)
                    last = data;
            }
            return last;
        }

        /// <summary>
        /// A difficulty of a battle; an unknown battle gives an empty one (ID 0).
        /// </summary>
        public static unitBattleInfo GetNewBattleInfo(int inBattleId, eBattleDifficulty inDifficulty)
        {
            return GetNewBattleData(inBattleId).GetLevelInfo(inDifficulty);
        }

        /// <summary>
        /// An old-table battle; an unknown id gives an empty one.
        /// </summary>
        public static baseBattle GetBattle(int inId)
        {
            baseBattle battle;
            if (!Battles.TryGetValue(inId, out battle))
                battle.Init();
            return battle;
        }

        /// <summary>
        /// The chapter's star rewards, in table order.
        /// </summary>
        public static List<baseStarReward> GetStarReward(int inChapter)
        {
            return StarRewards.FindAll(x => x.Chapter == inChapter);
        }

        /// <summary>
        /// An unknown id gives an empty mission.
        /// </summary>
        public static baseMission GetMission(int inId)
        {
            baseMission mission;
            if (!Missions.TryGetValue(inId, out mission))
                mission.Init();
            return mission;
        }
    }
}
