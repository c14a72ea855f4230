using System.Collections.Generic;
using Host;
using UGui;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ScratchPanel : BaseZalviMexPanel
    {
        public static List<string> Log = new List<string>();
        public override void BeforeOpen() { Log.Add("before"); }
        public override void AfterOpen() { Log.Add("after"); }
        public override void AfterClose() { Log.Add("closed"); }
        public override void AfterOtherPanelShow() { Log.Add("other"); }
        protected override void OnPageShow(int i) { Log.Add("page" + i); }
    }
    public class ScratchPanel2 : BaseUiPanel { }

    [Collection("Game")]
    public class ScratchCore
    {
        [Fact]
        public void Stack()
        {
            EngineLoop.Reset(); Screens.StartGame();
            Resources.RegisterPrefab("UGuiPrefabs/Scratch", () => { var g = Prefabs.Build<ScratchPanel>("Scratch"); Screens.Board(g.GetComponent<ScratchPanel>(), "A", "B"); return g; });
            Resources.RegisterPrefab("UGuiPrefabs/Scratch2", () => Prefabs.Build<ScratchPanel2>("Scratch2"));
            ScratchPanel.Log.Clear();
            var p = CanvasControl.Instance.ShowPanel<ScratchPanel>("UGuiPrefabs/Scratch");
            p.SetDefaultPage(0);
            System.Console.WriteLine(Program.Show());
            System.Console.WriteLine(Program.Run("click UGui/Scratch/MainBoardUi/B/ButtonPage"));
            var q = CanvasControl.Instance.ShowPanel<ScratchPanel2>("UGuiPrefabs/Scratch2");
            System.Console.WriteLine(p.PanelCanvas.sortingOrder + " " + q.PanelCanvas.sortingOrder + " " + CanvasControl.Instance.LastSortOrder);
            CanvasControl.Instance.HidePanel<ScratchPanel>();
            System.Console.WriteLine(CanvasControl.Instance.IsPanelShow<ScratchPanel>() + " " + (CanvasControl.Instance.FindPanel<ScratchPanel>() == p));
            Assert.Same(p, CanvasControl.Instance.ShowPanel<ScratchPanel>("UGuiPrefabs/Scratch"));
            System.Console.WriteLine(p.PanelCanvas.sortingOrder + " " + q.PanelCanvas.sortingOrder);
            System.Console.WriteLine(Program.Run("click UGui/Scratch/MainBoardUi/ButtonClose"));
            System.Console.WriteLine(string.Join(",", ScratchPanel.Log) + " " + (CanvasControl.Instance.FindPanel<ScratchPanel>() == null));
            System.Console.WriteLine(Program.Show());
        }
    }
}
