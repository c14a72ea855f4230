// The host's screens: each makes what a scene of the game would hold, after the game has started.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Screens
    {
        /// <summary>The screens the host can open by name; each gets the rest of the command line.</summary>
        public static readonly Dictionary<string, Action<string[]>> All = new Dictionary<string, Action<string[]>>
        {
            { "VersionTextUI", VersionText },
            { "CameraAspectRatioController", CameraLetterbox },
            { "MessageBoxHelper", MessageBoxHelperScreen },
            { "SystemPanel", SystemScreen },
            { "StaffListPanel", StaffScreen },
            { "SystemOpenHintPanel", SystemOpenHintScreen },
            { "FullScreenPanel", FullScreenScreen },
            { "AnnouncePanel", AnnounceScreen },
            { "FaceBookShare", ShareScreen },
            { "AlbumPanel", AlbumScreen },
            { "BattlePause", BattlePauseScreen },
            { "BattleVictory", BattleVictoryScreen },
            { "LittleGame", LittleGameScreen },
            { "MainGameBasePanel", MainGameBase },
            { "FriendPetRoomPanel", FriendRoom },
            { "ShopPanel", ShopScreen },
            { "GachaPanel", GachaScreen },
            { "BattleMenu", BattleMenuScreen },
            { "ActivityBattleChapter", ActivityChapterScreen },
            { "ActivityBattleRank", ActivityRankScreen },
            { "PvpTeamPanel", PvpTeamScreen },
        };

        /// <summary>A new scene: every object gone, the game started, then the screen made.</summary>
        public static void Open(string name, params string[] args)
        {
            EngineLoop.Reset();
            StartGame();
            All[name](args);
            EngineLoop.Frame();
        }

        public static void StartGame()
        {
            MakeCanvas();
            RegisterSystemPrefabs();
            RegisterAlbumPrefabs();
            RegisterBattlePrefabs();
            RegisterShopPrefabs();
            RegisterStagesPrefabs();
            RegisterBasePrefabs();
            Server.GameServer.Reset();
            ManagerMain.Begin();
        }

        private static void VersionText(string[] args)
        {
            var go = EngineLoop.Prefab(() => { var g = new GameObject("VersionText"); g.AddComponent<Text>(); g.AddComponent<VersionTextUI>(); return g; });
            EngineLoop.Live(go);
        }

        /// <summary>A camera with the letterbox controller; the arguments are the screen's width and height, then the paddings (top, left, bottom, right).</summary>
        private static void CameraLetterbox(string[] args)
        {
            if (args.Length >= 2) UnityEngine.Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
            var go = EngineLoop.Prefab(() =>
            {
                var g = new GameObject("Main Camera");
                g.AddComponent<Camera>();
                var c = g.AddComponent<CameraAspectRatioController>();
                float P(int i) => args.Length > i ? float.Parse(args[i], CultureInfo.InvariantCulture) : 0f;
                c.PaddingTop = P(2); c.PaddingLeft = P(3); c.PaddingBottom = P(4); c.PaddingRight = P(5);
                return g;
            });
            EngineLoop.Live(go);
        }
    }
}
