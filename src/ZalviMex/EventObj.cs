namespace ZalviMex
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Runs an event (a stage) of the event table; it sits on the scene's "EventManager". A battle event goes to
    /// its battle's scene (Easy) with the battle handed on in ManagerTempInfo; then the callback runs.
    /// </summary>
    public class EventObj : MonoBehaviour
    {
        /// <summary>
        /// Started by code (a menu) rather than by the map.
        /// </summary>
        public bool DynamicEvent;
        /// <summary>
        /// Run by the scene's own event system.
        /// </summary>
        public bool EventSceneSystem;

        public int EventID { get; protected set; }

        public void SetEventID(int inEventID)
        {
            EventID = inEventID;
        }

        public void DynamicAction(Action inCallback)
        {
            baseEvent data = ManagerData.GameData.GetEvent(EventID);
            ManagerTempInfo.Temp.EventCache.EventID = EventID;
            if (data.BattleID != 0)
            {
                ManagerTempInfo.BattleCache cache = ManagerTempInfo.Temp.NewBattleCache;
                cache.BattleID = data.BattleID;
                cache.EventID = EventID;
                cache.Difficulty = eBattleDifficulty.Easy;
                BattleFlag flag = ManagerSave.Flags.GetBattleFlag(data.BattleID, eBattleDifficulty.Easy);
                cache.BattleStarArray = flag != null ? (bool[])flag.BattleStarArray.Clone() : new bool[3];
                ManagerMain.GameMain.ChangeEventScene(ManagerData.GameData.GetNewBattleInfo(data.BattleID, eBattleDifficulty.Easy).SceneryID);
            }
            if (inCallback != null)
                inCallback();
        }
    }
}
