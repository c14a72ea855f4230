namespace UGui
{
    using System.Collections.Generic;
    using Stores;
    using UnityEngine;

    // The screens the system menu opens, with the members it calls.

    public class OptionPanel : BaseUiPanel
    {
        public void Refresh() { }
    }

    public class DailyLoginRewardPanel : BaseUiPanel
    {
        public void Refresh() { }
    }

    /// <summary>
    /// The licence terms (page 0) and the customer service (page 1).
    /// </summary>
    public class TermsOfServicePanel : BaseUiPanel
    {
        public List<GameObject> Pages;

        public void OnRefresh(int inPage)
        {
            for (int i = 0; i < Pages.Count; i++)
                UIHelper.SetActive(Pages[i], i == inPage);
        }
    }

    /// <summary>
    /// The announcements' banners; a tap on one opens the screen it names.
    /// </summary>
    public class AnnouncePanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/AnnouncePanel";

        public GameObject BoardList;
        public AnnounceBoardInfo BoardTemplate;

        /// <summary>
        /// Null shows every announcement, an announcement only that one.
        /// </summary>
        public void Refresh(AnnounceTableData inData)
        {
            List<AnnounceTableData> rows = inData == null ? ManagerData.GameData.Announces : new List<AnnounceTableData> { inData };
            List<AnnounceBoardInfo> boards = BoardList.GetComponentsInChildren(BoardTemplate, rows.Count);
            for (int i = 0; i < rows.Count; i++)
                boards[i].Refresh(rows[i]);
        }
    }
}
