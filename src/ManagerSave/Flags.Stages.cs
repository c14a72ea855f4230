using System.Collections.Generic;

namespace ManagerSave
{
    public static partial class Flags
    {
        /// <summary>
        /// The battles cleared, one a difficulty.
        /// </summary>
        public static List<BattleFlag> BattleFlags = new List<BattleFlag>();

        public static bool HasBattleFlag(int inBattleId, eBattleDifficulty inDifficulty)
        {
            return BattleFlags.Exists(x => x.BattleID == inBattleId && x.Difficulty == inDifficulty);
        }

        /// <summary>
        /// A flag with no stars while the battle is not cleared at the difficulty (the pause panel reads it then).
        /// </summary>
        public static BattleFlag GetBattleFlag(int inBattleId, eBattleDifficulty inDifficulty)
        {
            return BattleFlags.Find(x => x.BattleID == inBattleId && x.Difficulty == inDifficulty) ?? new BattleFlag { BattleID = inBattleId, Difficulty = inDifficulty };
        }

        /// <summary>
        /// The furthest main-story chapter the player has reached: the last one that is open.
        /// </summary>
        public static int GetMainBattleEventMaxChapterIndex()
        {
            int chapter = 1;
            while (chapter < ManagerData.GameData.GetMainBattleEventMaxChapterIndex() && Util.EventHelper.IsChapterOpen(chapter + 1))
                chapter++;
            return chapter;
        }

        /// <summary>
        /// Whether the last stage of the furthest chapter is done.
        /// </summary>
        public static bool IsPassMainBattleEventLastStage()
        {
            return ChcekEvent(ManagerData.GameData.GetMainBattleMaxStageIndexEvent(GetMainBattleEventMaxChapterIndex()).ID);
        }
    }
}
