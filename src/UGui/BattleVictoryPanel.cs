using System;
using System.Collections.Generic;
using UnityEngine;

namespace UGui
{
    /// <summary>
    /// The panel after a won battle: it holds the victory page, and goes on to the caller's next step once the page
    /// is done.
    /// </summary>
    public class BattleVictoryPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/BattleVictoryPanel";

        public VictoryPage Page;
        public GameObject BackGround;

        private Action Next;

        /// <summary>
        /// Shows the page for the server's battle-end answer; inNext runs when the player goes on.
        /// </summary>
        public void Refresh(List<ZalviMex.FighterCommander> inFighter, JSONObject inResult, bool[] inStar, Action inNext)
        {
            Next = inNext;
            ShowBackGround(false);
            Page.Show(inFighter, inResult, inStar);
        }

        public void ShowBackGround(bool inShow)
        {
            UIHelper.SetActive(BackGround, inShow);
        }

        /// <summary>
        /// Closes the panel, then runs the next step.
        /// </summary>
        public void ShowNext()
        {
            ClosePanel(Next);
        }
    }
}
