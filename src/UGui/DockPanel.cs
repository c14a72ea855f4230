namespace UGui
{
    using UnityEngine;

    /// <summary>
    /// The base's dock: the buttons of the room shown. It hides while the rooms move.
    /// </summary>
    public class DockPanel : BaseUiPanel
    {
        public GameObject LeftDock;
        public GameObject RightDock;

        public void ShowDock(MainGameBasePanel.EBaseRoom inRoom)
        {
            UIHelper.SetActive(LeftDock, inRoom == MainGameBasePanel.EBaseRoom.Left);
            UIHelper.SetActive(RightDock, inRoom == MainGameBasePanel.EBaseRoom.Right);
        }

        public void HideDock()
        {
            UIHelper.SetActive(LeftDock, false);
            UIHelper.SetActive(RightDock, false);
        }
    }
}
