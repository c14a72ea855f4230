// The host's album: the album and talk panel prefabs, and the album screen as the base's album button opens it.
using System;
using System.Collections.Generic;
using UGui;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Screens
    {
        /// <summary>A pooled item's button as its prefab wires it: the handler gets the clicked copy's object, and finds its page above it.</summary>
        public class ItemButton : MonoBehaviour
        {
            /// <summary>
            /// Set by WireItem; Click passes this copy's own object, so each pooled copy's button
            /// acts on its own item.
            /// </summary>
            public Action<GameObject> Handler;
            /// <summary>
            /// Handler has to be set before the first click, or the call throws; WireItem sets it
            /// as it adds the relay.
            /// </summary>
            public void Click() { Handler(gameObject); }
        }

        /// <summary>
        /// Pairs each panel's resource path with the function that builds it.
        /// </summary>
        public static void RegisterAlbumPrefabs()
        {
            Resources.RegisterPrefab(AlbumPanel.Name, AlbumPanelPrefab);
            Resources.RegisterPrefab("UGuiPrefabs/TalkPanel", TalkPanelPrefab);
        }

        private static void AlbumScreen(string[] args)
        {
            // Opens the album panel and selects the Character page by casting the enum to its int.
            CanvasControl.Instance.ShowPanel<AlbumPanel>(AlbumPanel.Name).SetDefaultPage((int)AlbumPanel.eAlbumPage.Character);
        }

        private static GameObject TalkPanelPrefab()
        {
            var root = Prefabs.Build<TalkPanel>("TalkPanel");
            // The panel's OnTalkClicked is wired to its TextTalk child.
            Prefabs.Wire(root, "TextTalk", root.GetComponent<TalkPanel>().OnTalkClicked);
            return root;
        }

        private static GameObject AlbumPanelPrefab()
        {
            var root = Prefabs.Build<AlbumPanel>("AlbumPanel");
            var panel = root.GetComponent<AlbumPanel>();
            Board(panel, "Wiki", "Story", "Item", "Character");
            // Fills the panel's unset fields, so the code after it can reach CharacterPage,
            // ComboPage and the templates.
            Prefabs.FillAll(root);
            foreach (var e in root.GetComponentsInChildren<EnumIcon>(true))
                e.Icons = new List<Sprite> { Sprite.Named(e.name + "_0"), Sprite.Named(e.name + "_1") };

            var chars = panel.CharacterPage;
            chars.PuzzleTime = 2f;
            Prefabs.Wire(chars.ComboEnum.gameObject, "", chars.OnComboClick);
            Prefabs.Wire(chars.PetEnum.gameObject, "", chars.OnPetClick);
            Prefabs.Wire(chars.EnemyEnum.gameObject, "", chars.OnEnemyClick);
            var combo = chars.ComboPage;
            var unit = combo.ComboList.ComboUnit;
            unit.IconData = new baseAlbumTeam();
            combo.ComboDetail.IconData = new baseAlbumTeam();
            unit.ProgressImage.type = Image.Type.Filled;
            // The handler looks up from the clicked copy to its page, so the one delegate on the
            // template serves every copy.
            WireItem(unit.gameObject, go => go.GetComponentInParent<AlbumCharComboPage>().OnUnitClick(go.GetComponent<AlbumComboUnit>()));
            var pets = chars.PetPage;
            // Looks up AlbumComboIcon from the button, because the button sits below the icon it
            // belongs to.
            WireItem(pets.IconTemplate.IconButton.gameObject, go => go.GetComponentInParent<AlbumCharPetPage>().OnIconClick(go.GetComponentInParent<AlbumComboIcon>()));
            Prefabs.Wire(pets.CharDetail.gameObject, "InteractiveButton", pets.CharDetail.OnCharClick);
            var enemies = chars.EnemyPage;
            WireItem(enemies.IconTemplate.IconButton.gameObject, go => go.GetComponentInParent<AlbumCharEnemyPage>().OnIconClick(go.GetComponentInParent<AlbumComboIcon>()));
            Prefabs.Wire(enemies.CharDetail.gameObject, "InteractiveButton", enemies.CharDetail.OnCharClick);
            var chapter = panel.StoryPage.ChapterUnit;
            Prefabs.Wire(chapter.StoryUnit.gameObject, "ReplayButton", chapter.StoryUnit.OnReplayClick);
            // Gives each pooled copy a name such as Team0 or Pet2, so typed paths can pick out one
            // copy.
            foreach (var (copy, prefix) in new (Component, string)[] { (unit, "Team"), (pets.IconTemplate, "Pet"), (enemies.IconTemplate, "Enemy"), (chapter, "Chapter"), (chapter.StoryUnit, "Story") })
                copy.gameObject.AddComponent<IndexName>().Prefix = prefix;

            // The marks a prefab keeps hidden until the code shows them.
            foreach (var icon in new[] { unit.IconTemplate, combo.ComboDetail.IconTemplate, pets.IconTemplate, enemies.IconTemplate })
            {
                // Focus marks and test buttons start hidden on every icon template.
                icon.FocusObject.SetActive(false);
                icon.TestButton.gameObject.SetActive(false);
            }
            combo.ComboDetail.IconPrefab.FocusObject.SetActive(false);
            chapter.StoryUnit.FocusObject.SetActive(false);
            // The templates are hidden last, after all wiring, so Show and GameObject.Find skip
            // them and only the copies can be clicked.
            foreach (Component template in new Component[] { unit, unit.IconTemplate, combo.ComboDetail.IconTemplate, combo.ComboDetail.IconPrefab,
                pets.IconTemplate, enemies.IconTemplate, chapter, chapter.StoryUnit })
                template.gameObject.SetActive(false);
            return root;
        }

        private static void WireItem(GameObject go, Action<GameObject> handler)
        {
            // The relay carries the handler, and the button calls the relay's Click with no
            // arguments.
            var relay = go.AddComponent<ItemButton>();
            relay.Handler = handler;
            Prefabs.Wire(go, "", relay.Click);
        }
    }
}
