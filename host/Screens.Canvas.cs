// The host's UI core: the scene's canvas (CanvasControl), the message box prefab, and the message-box helpers'
// screen. The other screens' builders can use Board for a BaseZalviMexPanel's page buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UGui;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Screens
    {
        /// <summary>The scene's UI canvas, on the "UGui" sorting layer, and the message box prefab.</summary>
        public static void MakeCanvas()
        {
            Resources.RegisterPrefab(MessageBox.PrefabPath, MessageBoxPrefab);
            var canvas = new GameObject("UGui").AddComponent<Canvas>();
            canvas.sortingLayerID = SortingLayer.NameToID("UGui");
            canvas.sortingLayerName = "UGui";
            canvas.gameObject.AddComponent<CanvasControl>();
        }

        private static GameObject MessageBoxPrefab()
        {
            var root = Prefabs.Build<MessageBox>("MessageBox");
            root.AddComponent<Canvas>();
            var box = root.GetComponent<MessageBox>();
            box.TextOk.transform.SetParent(box.ButtonOk.transform, false);
            box.TextCancel.transform.SetParent(box.ButtonCancel.transform, false);
            box.InputText.placeholder = Prefabs.Child(box.InputText.transform, "Placeholder").AddComponent<Text>();
            box.PlayerHave.IconKind.Icons = Enum.GetNames(typeof(E_OwnerKind)).Select(n => Sprite.Named("Icon_" + n)).ToList();
            Prefabs.Wire(root, "ButtonOk", box.OnOkButtonClicked);
            Prefabs.Wire(root, "ButtonCancel", box.OnCancelButtonClicked);
            return root;
        }

        /// <summary>
        /// A panel's board with one page button a name (its ImageSelect and ImageHint marks hidden), each wired to
        /// show its page, and a close button.
        /// </summary>
        public static void Board(BaseZalviMexPanel panel, params string[] pages)
        {
            var board = panel.MainBoardUi ?? (panel.MainBoardUi = Prefabs.Child(panel.transform, "MainBoardUi").AddComponent<ZalviMexBoardUi>());
            foreach (var page in pages)
            {
                var button = Prefabs.Build(typeof(ZalviMexPageButton), page, board.transform) as ZalviMexPageButton;
                button.ImageSelect.SetActive(false);
                button.ImageHint.SetActive(false);
                Prefabs.Wire(button.gameObject, "ButtonPage", button.OnButtonPageClicked);
                board.PageButtons.Add(button);
            }
            Prefabs.Wire(Prefabs.Child(board.transform, "ButtonClose"), "", panel.OnBoardCloseButtonClicked);
        }

        /// <summary>
        /// A message-box helper's box: Working | Crystal &lt;cost&gt; | Ticket &lt;id&gt; | Supply &lt;item ids&gt; |
        /// Error &lt;code&gt;. The callback's result is printed.
        /// </summary>
        private static void MessageBoxHelperScreen(string[] args)
        {
            int[] numbers = args.Skip(1).Select(int.Parse).ToArray();
            switch (args.Length > 0 ? args[0] : "Working")
            {
                case "Crystal":
                    MessageBoxHelper.ShowCrystalConfirm("MessageBox_CostCrystal", "Connect_NoCrystal", numbers[0], r => Console.WriteLine("callback: " + r));
                    break;
                case "Ticket":
                    MessageBoxHelper.ShowTicketNotEnougth(numbers[0], r => Console.WriteLine("callback: " + r));
                    break;
                case "Supply":
                    ZalviMex.CostCrystalHelper.BuyItemSupplyReload(numbers.ToList(), () => Console.WriteLine("callback"));
                    break;
                case "Error":
                    MessageBoxHelper.ShowServerErrorCode(numbers[0], () => Console.WriteLine("callback"));
                    break;
                default:
                    MessageBoxHelper.ShowWorking(() => Console.WriteLine("callback"));
                    break;
            }
        }
    }
}
