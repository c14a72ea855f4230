// The host's shop: the shop, goods, character preview, gacha, odds and result panel prefabs, and the shop and gacha
// screens (both under the top bar of the player's coins and crystals).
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
        /// <summary>Names a pooled copy by its place in the list, so that a typed path tells the copies apart.</summary>
        public class IndexName : MonoBehaviour
        {
            /// <summary>
            /// Set on the template, so every copy made from it carries the same prefix.
            /// </summary>
            public string Prefix;
            /// <summary>
            /// Renamed on every Update from its sibling index: with prefix "Gacha", the third child
            /// is named "Gacha2". Hidden siblings count too.
            /// </summary>
            void Update() { name = Prefix + transform.GetSiblingIndex(); }
        }

        public static void RegisterShopPrefabs()
        {
            // The inspect panel needs no wiring beyond the built object.
            Resources.RegisterPrefab("UGuiPrefabs/InspectPanel", () => Prefabs.Build<InspectPanel>("InspectPanel"));
            Resources.RegisterPrefab(ShopPanel.Name, ShopPanelPrefab);
            Resources.RegisterPrefab(ShopGoodsPanel.Name, ShopGoodsPanelPrefab);
            Resources.RegisterPrefab(ShopCharacterPanel.Name, ShopCharacterPanelPrefab);
            Resources.RegisterPrefab(GachaPanel.Name, GachaPanelPrefab);
            Resources.RegisterPrefab(GachaDetailPanel.Name, GachaDetailPanelPrefab);
            // The reward, pet arrival and gacha result panels each get a close button.
            Resources.RegisterPrefab("UGuiPrefabs/RewardPanel", () => Closable(Prefabs.Build<RewardPanel>("RewardPanel")));
            Resources.RegisterPrefab("UGuiPrefabs/PetIsComing", () => Closable(Prefabs.Build<PetIsComing>("PetIsComing")));
            Resources.RegisterPrefab("UGuiPrefabs/GachaResultPanel", () => Closable(Prefabs.Build<GachaResultPanel>("GachaResultPanel")));
        }

        /// <summary>The shop at a page (Character, CoinPackage, CrystalPackage, Crystal); its close callback is printed.</summary>
        private static void ShopScreen(string[] args)
        {
            // The inspect panel is opened and refreshed first, so the shop and gacha panels open
            // over it.
            CanvasControl.Instance.ShowPanel<InspectPanel>("UGuiPrefabs/InspectPanel").Refresh(false);
            // Enum.Parse<T> is case-sensitive and throws on a name that is not an EShopPage.
            var page = args.Length > 0 ? Enum.Parse<ShopPanel.EShopPage>(args[0]) : ShopPanel.EShopPage.Character;
            // The close callback prints "shop closed", so a script's output shows when the shop
            // gave control back.
            SystemSwitchHelper.ShowShopPanel(page, () => Console.WriteLine("shop closed"));
        }

        private static void GachaScreen(string[] args)
        {
            CanvasControl.Instance.ShowPanel<InspectPanel>("UGuiPrefabs/InspectPanel").Refresh(false);
            CanvasControl.Instance.ShowPanel<GachaPanel>(GachaPanel.Name).Refresh();
        }

        /// <summary>A panel closed by its ButtonClose.</summary>
        private static GameObject Closable(GameObject root)
        {
            // Adds a ButtonClose child wired to the panel's back handler; the root must carry a
            // BaseUiPanel, or GetComponent returns null and the call throws.
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonClose"), "", root.GetComponent<BaseUiPanel>().OnBackButtonClicked);
            return root;
        }

        /// <summary>Sprites for the enum icons, colours for the enum colours, as many as the prefab's lists hold.</summary>
        private static void Enums(GameObject root)
        {
            // Six sprites per EnumIcon, named from the object: an icon named "Rank" gets "Rank_0"
            // to "Rank_5".
            foreach (var e in root.GetComponentsInChildren<EnumIcon>(true))
                e.Icons = Enumerable.Range(0, 6).Select(i => Sprite.Named(e.name + "_" + i)).ToList();
            foreach (var e in root.GetComponentsInChildren<EnumColor>(true))
            {
                // Each EnumColor gets its own Image to colour, and three colours: white, red and
                // yellow.
                e.MyGraphic = e.gameObject.AddComponent<Image>();
                e.Colors = new List<Color> { Color.white, Color.red, Color.yellow };
            }
        }

        private static GameObject ShopPanelPrefab()
        {
            var root = Prefabs.Build<ShopPanel>("ShopPanel");
            var panel = root.GetComponent<ShopPanel>();
            Board(panel, "Character", "CoinPackage", "CrystalPackage", "Crystal");
            Prefabs.FillAll(root);
            Enums(root);
            var icon = panel.IconList.IconPrefab;
            // The template's button calls OnProductIconClicked with the icon as its argument; it
            // is wired before being hidden, so the copies carry the wiring.
            ArgButton.Wire(icon.gameObject, panel, "OnProductIconClicked", icon);
            icon.gameObject.SetActive(false);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonCoinBuy"), "", panel.OnCoinBuyClicked);
            return root;
        }

        private static GameObject ShopGoodsPanelPrefab()
        {
            var root = Prefabs.Build<ShopGoodsPanel>("ShopGoodsPanel");
            var panel = root.GetComponent<ShopGoodsPanel>();
            Prefabs.FillAll(root);
            Enums(root);
            panel.IconList.IconPrefab.gameObject.SetActive(false);
            Prefabs.Wire(root, "ButtonBuy", panel.OnButtonBuyClicked);
            Prefabs.Wire(root, "ButtonCancel", panel.OnButtonCloseClicked);
            return root;
        }

        private static GameObject ShopCharacterPanelPrefab()
        {
            var root = Prefabs.Build<ShopCharacterPanel>("ShopCharacterPanel");
            var panel = root.GetComponent<ShopCharacterPanel>();
            // The four skill toggles share one ToggleGroup, and each reports its change to
            // OnToggleValueChanged.
            var group = Prefabs.Child(root.transform, "Skills").AddComponent<ToggleGroup>();
            panel.SkillToggles = new[] { "Skill0", "Skill1", "Skill2", "Leader" }.Select(n =>
            {
                var toggle = Prefabs.Child(group.transform, n).AddComponent<Toggle>();
                toggle.group = group;
                toggle.onValueChanged.AddListener(panel.OnToggleValueChanged);
                return toggle;
            }).ToList();
            // Three skill icons are built under the root with the non-generic Build and cast to
            // SkillIcon.
            panel.SkillIcons = Enumerable.Range(0, 3).Select(i => (SkillIcon)Prefabs.Build(typeof(SkillIcon), "SkillIcon" + i, root.transform)).ToList();
            Prefabs.FillAll(root);
            Enums(root);
            // The enum text writes into the panel's start-up text, choosing one of the two keys.
            panel.EnumTextSkillStartUp.MyText = panel.TextSkillStartUp;
            panel.EnumTextSkillStartUp.Texts = new List<string> { "SkillStartup_Initiative", "SkillStartup_Passive" };
            ((RectTransform)panel.ScrollbarLevel.transform).sizeDelta = new Vector2(100, 10);
            panel.ScrollbarLevel.onValueChanged.AddListener(panel.OnScrollBarCountChanged);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonIncrease"), "", panel.OnButtonIncreaseClicked);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonDecrease"), "", panel.OnButtonDecreaseClicked);
            Prefabs.Wire(root, "ButtonBuy", panel.OnButtonBuyClicked);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonCancel"), "", panel.OnButtonCancelClicked);
            return root;
        }

        private static GameObject GachaPanelPrefab()
        {
            // Built by hand rather than with Prefabs.Build, so the gacha kind template can be set
            // up before FillAll runs.
            var root = new GameObject("GachaPanel");
            var panel = root.AddComponent<GachaPanel>();
            var kind = Prefabs.Child(root.transform, "GachaKindPrefab").AddComponent<GachKindInfo>();
            kind.Panel = panel;
            // FocusGacha briefly points at the template so FillAll leaves it alone; clearing it
            // right after FillAll means no gacha starts focused.
            panel.GachaKindPrefab = panel.FocusGacha = kind;
            Prefabs.FillAll(root);
            panel.FocusGacha = null;
            Enums(root);
            ArgButton.Wire(kind.gameObject, panel, "OnSelectGachaButtonClicked", kind);
            // The two shot buttons are moved under the selected icon first, so the path-based
            // wiring below finds them there.
            kind.OneShotButton.transform.SetParent(kind.GachKindIconSelected.transform, false);
            kind.MutiShotButton.transform.SetParent(kind.GachKindIconSelected.transform, false);
            Prefabs.Wire(kind.gameObject, "GachKindIconSelected/OneShotButton", panel.OnOneShotGachaButtonClicked);
            Prefabs.Wire(kind.gameObject, "GachKindIconSelected/MutiShotButton", panel.OnMutiShotGachaButtonClicked);
            // Copies are named Gacha0, Gacha1 and so on by sibling index.
            kind.gameObject.AddComponent<IndexName>().Prefix = "Gacha";
            kind.gameObject.SetActive(false);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonDetail"), "", panel.OnFocusGachaDetailButtonClicked);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonClose"), "", panel.OnButtonCloseClicked);
            return root;
        }

        private static GameObject GachaDetailPanelPrefab()
        {
            var root = Prefabs.Build<GachaDetailPanel>("GachaDetailPanel");
            var panel = root.GetComponent<GachaDetailPanel>();
            // Three texts, EquipChance0 to EquipChance2, are added and set before FillAll.
            panel.EquipChances = Enumerable.Range(0, 3).Select(i => Prefabs.Child(root.transform, "EquipChance" + i).AddComponent<Text>()).ToArray();
            Prefabs.FillAll(root);
            var icon = panel.GachaDetailPrefab;
            // Each prize copy calls SetFocusIcon with itself, and its name becomes Prize plus its
            // sibling index.
            ArgButton.Wire(icon.gameObject, panel, "SetFocusIcon", icon);
            icon.gameObject.AddComponent<IndexName>().Prefix = "Prize";
            icon.gameObject.SetActive(false);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonClose"), "", panel.OnButtonCloseClicked);
            return root;
        }
    }
}
