namespace ManagerTempInfo
{
    /// <summary>
    /// What the screens hand on to each other: the battle being played and the chosen event.
    /// </summary>
    public static class Temp
    {
        public static BattleCache NewBattleCache = new BattleCache();
        public static EventCache EventCache = new EventCache();
    }

    /// <summary>
    /// The battle being played.
    /// </summary>
    public class BattleCache
    {
        public int BattleID;
        public int EventID;
        public eBattleDifficulty Difficulty;
        /// <summary>
        /// The stars the player had before the battle.
        /// </summary>
        public bool[] BattleStarArray = new bool[3];
    }

    /// <summary>
    /// The chosen event (stage).
    /// </summary>
    public class EventCache
    {
        public int EventID;

        /// <summary>
        /// Clears the choice.
        /// </summary>
        public void Init()
        {
            EventID = 0;
        }
    }
}
