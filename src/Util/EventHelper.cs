namespace Util
{
    using ManagerSave;

    /// <summary>
    /// The main story's events: their chapter texts ("Chapter_&lt;chapter&gt;_..." in the shared strings), stars,
    /// opening conditions, and the way to the story map.
    /// </summary>
    public static class EventHelper
    {
        public static int GetChapterIndex(baseEvent inEvent)
        {
            return int.Parse(inEvent.CharterIndex);
        }

        private static string GetChapterText(baseEvent inEvent, string inName)
        {
            return LocalizeManager.Instance.GetMessage("Chapter_" + inEvent.CharterIndex + "_" + inName);
        }

        public static string GetSceneryName(baseEvent inEvent)
        {
            return GetChapterText(inEvent, "Scenery");
        }

        /// <summary>
        /// "Chapter 1".
        /// </summary>
        public static string GetChapterTitle(baseEvent inEvent)
        {
            return string.Format(LocalizeManager.Instance.GetMessage("EventHelper_ChapterTitle"), inEvent.CharterIndex);
        }

        public static string GetChapterName(baseEvent inEvent)
        {
            return GetChapterText(inEvent, "Name");
        }

        public static string GetStageSlogan1(baseEvent inEvent)
        {
            return GetChapterText(inEvent, "Slogan1");
        }

        public static string GetStageSlogan2(baseEvent inEvent)
        {
            return GetChapterText(inEvent, "Slogan2");
        }

        /// <summary>
        /// The stars won in the chapter's battles at the difficulty, out of three a battle.
        /// </summary>
        public static void GetStarCount(int inChapter, out int outGetCount, out int outTotalCount, eBattleDifficulty inDifficulty)
        {
            outGetCount = outTotalCount = 0;
            foreach (baseEvent data in ManagerData.GameData.GetMainBattleEventsByChapterIndex(inChapter))
            {
                if (data.BattleID == 0)
                    continue;
                BattleFlag flag = Flags.GetBattleFlag(data.BattleID, inDifficulty);
                for (int i = 0; i < 3; i++)
                {
                    outTotalCount++;
                    if (flag != null && flag.BattleStarArray[i])
                        outGetCount++;
                }
            }
        }

        /// <summary>
        /// Whether the event it waits for is done.
        /// </summary>
        public static bool CheckEventPreCondition(baseEvent inEvent)
        {
            return inEvent.PreEventID == 0 || Flags.ChcekEvent(inEvent.PreEventID);
        }

        /// <summary>
        /// A chapter is open once its first stage is.
        /// </summary>
        public static bool IsChapterOpen(int inChapter)
        {
            baseEvent first = ManagerData.GameData.GetMainBattleEventsByChapterAndStage(inChapter, 1);
            return first.ID != 0 && CheckEventPreCondition(first);
        }

        /// <summary>
        /// Leaves the battle menu for the story map.
        /// </summary>
        public static void GotoMainStoryMap(bool inFromBattleMenu)
        {
            ManagerMain.GameMain.ChangeScene(E_Scene.MainStoryMap, string.Empty);
        }
    }
}
