// The host's stages: the battle menu (chapter list and a chapter's stage map) with the scene's EventManager, the
// activity chapters and leaderboard, and the PvP team panel over the PvP preparation.
using System;
using System.Collections.Generic;
using System.Linq;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using ZalviMex;

namespace Host
{
    public static partial class Screens
    {
        public static void RegisterStagesPrefabs()
        {
            Resources.RegisterPrefab(BattleMenuPanel.Name, BattleMenuPanelPrefab);
            Resources.RegisterPrefab(PvpTeamPanel.Name, PvpTeamPanelPrefab);
            // The PvP preparation panel is built with no extra setup.
            Resources.RegisterPrefab(PvpPreparePanel.Name, () => Prefabs.Build<PvpPreparePanel>("PvpPreparePanel"));
        }

        /// <summary>The battle menu as the base's quest button opens it, over a scene holding the EventManager.</summary>
        private static void BattleMenuScreen(string[] args)
        {
            // The EventManager object with its EventObj is built and made live before the battle
            // menu opens.
            EngineLoop.Live(EngineLoop.Prefab(() => { var g = new GameObject("EventManager"); g.AddComponent<EventObj>(); return g; }));
            CanvasControl.Instance.ShowPanel<BattleMenuPanel>(BattleMenuPanel.Name).Refresh();
        }

        /// <summary>The activity chapters: the events named by the arguments (ids), else 9001 and 9002.</summary>
        private static void ActivityChapterScreen(string[] args)
        {
            // The chapter bar template is hidden during setup, before the UI goes live.
            var ui = Live<ActivityBattleChapterUI>("ActivityBattleChapterUI", c => c.ChapterBarPrefab.gameObject.SetActive(false));
            // Each argument is parsed as an event id; with none, 9001 and 9002 are used.
            var ids = args.Length > 0 ? args.Select(int.Parse) : new[] { 9001, 9002 };
            // Events are looked up in argument order and handed to the chapter UI as a list.
            ui.Refresh(ids.Select(ManagerData.GameData.GetEvent).ToList());
        }

        /// <summary>An activity's leaderboard (the argument's event id, else 9001), its first page loaded as it opens.</summary>
        private static void ActivityRankScreen(string[] args)
        {
            var ui = Live<ActivityBattleRankUI>("ActivityBattleRankUI", c =>
            {
                // Setup hides the rank row template, gives each EnumIcon three sprites and wires
                // the scroll and close handlers.
                c.RankInfoPrefab.gameObject.SetActive(false);
                foreach (var e in c.GetComponentsInChildren<EnumIcon>(true))
                    e.Icons = Enumerable.Range(0, 3).Select(i => Sprite.Named(e.name + "_" + i)).ToList();
                c.Scroll.onValueChanged.AddListener(c.OnScrollValueChanged);
                Prefabs.Wire(c.gameObject, "ActivityBattleCloseButton", c.OnButtonCloseClicked);
            });
            int id = args.Length > 0 ? int.Parse(args[0]) : 9001;
            // Asks for page 1 with RequestSize rows; the leaderboard refreshes only in the
            // callback, and it does so whatever ok and max hold.
            ManagerConnect.ActivityRankingInfo.GetActivityRankingTop(id, 1, ActivityBattleRankUI.RequestSize, (ok, max) => ui.Refresh(id));
        }

        /// <summary>The PvP team panel at its first page, over the PvP preparation showing the saved leader.</summary>
        private static void PvpTeamScreen(string[] args)
        {
            // The preparation panel opens and refreshes its team first; the team panel opens over
            // it on page 0.
            CanvasControl.Instance.ShowPanel<PvpPreparePanel>(PvpPreparePanel.Name).RefreshTeamUI();
            CanvasControl.Instance.ShowPanel<PvpTeamPanel>(PvpTeamPanel.Name).SetDefaultPage(0);
        }

        /// <summary>A component built with its fields under the canvas, set up, then made live.</summary>
        private static T Live<T>(string name, Action<T> setup) where T : Component
        {
            // Setup runs inside the builder on the just-built component, before Live is called;
            // the T returned comes from the object Live gives back.
            var go = EngineLoop.Prefab(() =>
            {
                var root = Prefabs.Build<T>(name, CanvasControl.Instance.transform);
                setup(root.GetComponent<T>());
                return root;
            });
            return EngineLoop.Live(go).GetComponent<T>();
        }

        private static GameObject BattleMenuPanelPrefab()
        {
            var root = new GameObject("BattleMenuPanel");
            var panel = root.AddComponent<BattleMenuPanel>();
            // The renderer child and the main battle page are made first, and the page keeps a
            // link back to the panel.
            panel.AndyRenderer = Prefabs.Child(root.transform, "AndyRenderer").AddComponent<MeshRenderer>();
            var page = panel.MainBattlePage = Prefabs.Child(root.transform, "MainBattlePage").AddComponent<MainBattlePage>();
            page.Panel = panel;
            Prefabs.Wire(Prefabs.Child(page.transform, "ButtonClose"), "", page.OnButtonMainBattleCharterUIClose);

            var chapters = page.MBChapterUi = Prefabs.Child(page.transform, "MBChapterUi").AddComponent<MainBattleChapterUI>();
            // The chapter bar is built, wired, hidden and set as the template before Fill, so Fill
            // keeps it.
            var bar = (GeneralChapterBar)Prefabs.Build(typeof(GeneralChapterBar), "ChapterBar", chapters.transform);
            Prefabs.Wire(bar.gameObject, "ButtonChapter", bar.OnButtonChapterClicked);
            bar.gameObject.SetActive(false);
            chapters.ChapterBarPrefab = bar;
            Prefabs.Fill(chapters);

            var stage = page.MBStageUi = Prefabs.Child(page.transform, "MBStageUi").AddComponent<MainBattleStageUI>();
            stage.Panel = panel;
            stage.Page = page;
            // Four anchor points, StagePos_0 to StagePos_3, for placing the stage nodes.
            stage.StagePositionList = Enumerable.Range(0, 4).Select(i => Prefabs.Child(stage.transform, "StagePos_" + i).transform).ToList();
            var entry = stage.StageEntryPrefab = Prefabs.Child(stage.transform, "StageEntry").AddComponent<StageEntryHandler>();
            entry.BMP = panel;
            // The normal and boss looks are both children of one handler, which knows the panel
            // through BMP.
            entry.NormalStageEntry = StageEntryPrefab("NormalStageEntry", entry, stage);
            entry.BossStageEntry = StageEntryPrefab("BossStageEntry", entry, stage);
            // The stage type icon sits under the boss look, with three sprites: boss, mission and
            // mission done.
            entry.ImageType = (EnumIcon)Prefabs.Build(typeof(EnumIcon), "ImageType", entry.BossStageEntry.transform);
            entry.ImageType.Icons = new List<Sprite> { Sprite.Named("Stage_Boss"), Sprite.Named("Stage_Mission"), Sprite.Named("Stage_MissionDone") };
            entry.gameObject.SetActive(false);
            stage.FocusStage = entry; // kept from the builder, which fills unset fields
            Prefabs.Fill(stage);
            // Cleared after Fill, so no stage is focused when the menu opens.
            stage.FocusStage = null;
            // The star image's object gets a Canvas of its own.
            stage.StarImage.gameObject.AddComponent<Canvas>();
            // One star sprite per E_OwnerKind name, "Icon_" plus the name.
            stage.StarImage.Icons = Enum.GetNames(typeof(E_OwnerKind)).Select(n => Sprite.Named("Icon_" + n)).ToList();
            // The cost colour is applied to the BisuitCost graphic.
            stage.BisuitCostColor.MyGraphic = stage.BisuitCost;
            stage.GiftUI.GiftIconPrefab.gameObject.SetActive(false);
            stage.GiftUI.GiftIconPrefab.FocusObject.SetActive(false);
            // The launch text moves under the launch button before the path-based wiring that
            // follows.
            stage.LanuchMainBattleText.transform.SetParent(stage.LanuchMainBattleButton.transform, false);
            Prefabs.Wire(stage.gameObject, "LanuchMainBattleButton", stage.OnButtonMainBattleStageLaunchClicked);
            Prefabs.Wire(Prefabs.Child(stage.transform, "ButtonNextStage"), "", stage.OnButtonNextBattleStageLaunchClicked);
            Prefabs.Wire(stage.gameObject, "ButtonPrev", stage.OnButtonPrevClicked);
            Prefabs.Wire(stage.gameObject, "ButtonNext", stage.OnButtonNextClicked);
            Prefabs.Wire(stage.gameObject, "CostBisuit", stage.OnButtionBiscuitClicked);
            Prefabs.Wire(stage.gameObject, "ButtonGetStarReward", stage.OnButtonGetStarRewardClicked);
            return root;
        }

        /// <summary>A stage node's look (normal or boss); its button focuses the clicked copy's stage.</summary>
        private static StageEntry StageEntryPrefab(string name, StageEntryHandler handler, MainBattleStageUI stage)
        {
            // Each look links to the panel, page, stage UI and handler before Fill, so Fill leaves
            // those links as set.
            var e = Prefabs.Child(handler.transform, name).AddComponent<StageEntry>();
            e.Panel = handler.BMP;
            e.MBP = stage.Page;
            e.MainBattleStage = stage;
            e.ParentsHandlder = handler;
            Prefabs.Fill(e);
            // Ten reward sprites, Reward_0 to Reward_9, for the reward type icon.
            e.RewardType.Icons = Enumerable.Range(0, 10).Select(i => Sprite.Named("Reward_" + i)).ToList();
            // The clicked button looks up both the stage UI and its own handler, so the one
            // delegate works on every stage copy.
            WireItem(e.StageButton.gameObject, go => go.GetComponentInParent<MainBattleStageUI>().OnButtonMainBattleStageUIClicked(go.GetComponentInParent<StageEntryHandler>()));
            return e;
        }

        private static GameObject PvpTeamPanelPrefab()
        {
            var root = Prefabs.Build<PvpTeamPanel>("PvpTeamPanel");
            var panel = root.GetComponent<PvpTeamPanel>();
            // Board is given the panel and its three page names.
            Board(panel, "Character", "TeamUp", "Fragment");
            panel.CharacterPage.CharacterIconPrefab.gameObject.SetActive(false);
            panel.CharacterPage.CharacterIconPrefab.FocusObject.SetActive(false);
            // Each icon copy calls OnIconClick with itself, and IndexName names the copies Icon0,
            // Icon1 and so on.
            ArgButton.Wire(panel.CharacterPage.CharacterIconPrefab.gameObject, panel.CharacterPage, "OnIconClick", panel.CharacterPage.CharacterIconPrefab);
            panel.CharacterPage.CharacterIconPrefab.gameObject.AddComponent<IndexName>().Prefix = "Icon";
            // Three slots, Slot_0 to Slot_2, are built under the battle team page.
            panel.BattleTeamPage.Slots = Enumerable.Range(0, 3).Select(i => (GeneralIcon)Prefabs.Build(typeof(GeneralIcon), "Slot_" + i, panel.BattleTeamPage.transform)).ToList();
            for (int i = 0; i < 3; i++)
                ArgButton.Wire(panel.BattleTeamPage.Slots[i].gameObject, panel, "SetTeamFocus", null, i.ToString());
            return root;
        }
    }
}
