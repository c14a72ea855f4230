// The host's battle: the pause, victory and mini-game panel prefabs, and a battle scene stand-in (the battle mode with
// its pause button, fighters and a clock line) for the screens that open them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using ZalviMex;

namespace Host
{
    public static partial class Screens
    {
        /// <summary>The battle scene's clock as a line: its time scale, and whether the player left.</summary>
        public class BattleClock : MonoBehaviour
        {
            /// <summary>
            /// Must be set before the first Update, or the line throws; BattlePauseScreen sets it
            /// right after adding the component.
            /// </summary>
            public GameBattleMode Mode;
            /// <summary>
            /// Rewritten on every Update: a paused battle the player left reads like "timeScale 0
            /// retreat".
            /// </summary>
            void Update() { GetComponent<Text>().text = "timeScale " + Time.timeScale + (Mode.IsRetreat ? " retreat" : ""); }
        }

        public static void RegisterBattlePrefabs()
        {
            Resources.RegisterPrefab(BattlePausePanel.Name, PausePanelPrefab);
            Resources.RegisterPrefab(BattleVictoryPanel.Name, VictoryPanelPrefab);
            Resources.RegisterPrefab(LittleGamePanel.Name, LittleGamePanelPrefab);
        }

        /// <summary>
        /// Falls back when the argument is absent; a present but non-numeric argument makes
        /// int.Parse throw, and nothing here catches it.
        /// </summary>
        private static int Arg(string[] args, int i, int fallback) { return args.Length > i ? int.Parse(args[i]) : fallback; }

        /// <summary>
        /// One flag per character: "100" gives [true, false, false]; any character but '1' counts
        /// as false, and without the argument "111" gives three true flags.
        /// </summary>
        private static bool[] Stars(string[] args, int i) { return (args.Length > i ? args[i] : "111").Select(c => c == '1').ToArray(); }

        /// <summary>The battle being played (battle id, difficulty), as the stage's launch leaves it.</summary>
        private static void SetBattle(int battleId, int difficulty)
        {
            // Writes the battle id and difficulty into the shared battle cache that the panels
            // read.
            var cache = ManagerTempInfo.Temp.NewBattleCache;
            cache.BattleID = battleId;
            cache.Difficulty = (eBattleDifficulty)difficulty;
            // Clone gives the cache its own array, so later changes to the cache's stars don't
            // change the saved battle flag.
            cache.BattleStarArray = (bool[])ManagerSave.Flags.GetBattleFlag(battleId, cache.Difficulty).BattleStarArray.Clone();
        }

        /// <summary>BattlePause [battle id] [difficulty] [stars met now, e.g. 100] [Main|Activity]: a battle, paused by its pause button.</summary>
        private static void BattlePauseScreen(string[] args)
        {
            // Without arguments this is battle 101 at difficulty 0.
            SetBattle(Arg(args, 0, 101), Arg(args, 1, 0));
            var mode = new GameObject("Battle").AddComponent<GameBattleMode>();
            // Enum.Parse needs an exact name from eBattleType and throws on any other.
            mode.BattleType = args.Length > 3 ? (eBattleType)Enum.Parse(typeof(eBattleType), args[3]) : eBattleType.Main;
            mode.GetScoreKeeper.BattleStar = Stars(args, 2);
            // The view system and the mode point at each other, which the pause handler relies on.
            mode.ViewSystem = Prefabs.Child(mode.transform, "ViewSystem").AddComponent<BattleViewSystem>();
            mode.ViewSystem.Mode = mode;
            // The pause button is wired so it can be clicked later; the direct call at the end
            // opens the pause panel as a tap would.
            Prefabs.Wire(Prefabs.Child(mode.ViewSystem.transform, "ButtonPause"), "", mode.ViewSystem.OnSettingPauseClick);
            // The clock gets its Text after BattleClock is added; Update runs only from the next
            // frame, by which time the Text and Mode are both set.
            var clock = Prefabs.Child(mode.transform, "Clock").AddComponent<BattleClock>();
            clock.gameObject.AddComponent<Text>();
            clock.Mode = mode;
            mode.ViewSystem.OnSettingPauseClick();
        }

        /// <summary>BattleVictory [battle id] [difficulty] [stars won, e.g. 111]: the player's characters 1 and 2 and a friend's
        /// 51 win; the server's battle-end answer opens the victory panel; going on prints "next".</summary>
        private static void BattleVictoryScreen(string[] args)
        {
            // Without arguments this is battle 104 at difficulty 0.
            SetBattle(Arg(args, 0, 104), Arg(args, 1, 0));
            new GameObject("Main Camera").AddComponent<Camera>();
            var root = new GameObject("Fighters");
            var fighters = new List<FighterCommander>();
            // Characters 1 and 2 are the player's; 51 is marked as a friend.
            foreach (var (id, friend) in new[] { (1, false), (2, false), (51, true) })
            {
                var fighter = Prefabs.Child(root.transform, "Fighter_" + id).AddComponent<FighterCommander>();
                fighter.gameObject.AddComponent<MeshRenderer>();
                fighter.CharacterID = id;
                fighter.IsFriend = friend;
                fighters.Add(fighter);
            }
            var stars = Stars(args, 2);
            var battle = ManagerData.GameData.GetNewBattleInfo(ManagerTempInfo.Temp.NewBattleCache.BattleID, ManagerTempInfo.Temp.NewBattleCache.Difficulty);
            // Only the IDs of the fighters PickPlayerFighter returns are sent, but the panel's
            // Refresh gets the full list; the panel opens only once the battle-end answer arrives.
            ManagerConnect.Battle.BattleEnd(battle, stars, BattleHelper.PickPlayerFighter(fighters).ConvertAll(x => x.CharacterID), answer =>
                CanvasControl.Instance.ShowPanel<BattleVictoryPanel>(BattleVictoryPanel.Name, p => p.Refresh(fighters, answer, stars, () => Console.WriteLine("next"))));
        }

        /// <summary>LittleGame [character id] [seconds]: the tap mini-game; its grade and lottery index are printed when it returns.</summary>
        private static void LittleGameScreen(string[] args)
        {
            // Built by string concatenation from an int: character 7 gives
            // {"CharacterId":7,"Values":[1,2,3,4]}.
            var param = new JSONObject("{\"CharacterId\":" + Arg(args, 0, 1) + ",\"Values\":[1,2,3,4]}");
            // Five seconds unless a second argument is given, parsed with the invariant culture.
            float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 5f;
            // The callback prints the mini-game's result and its lottery value when the panel
            // returns.
            CanvasControl.Instance.ShowPanel<LittleGamePanel>(LittleGamePanel.Name, p => p.Play(seconds, param, (result, value) => Console.WriteLine("result " + result + " lottery " + value)));
        }

        private static GameObject PausePanelPrefab()
        {
            var root = Prefabs.Build<BattlePausePanel>("BattlePausePanel");
            var panel = root.GetComponent<BattlePausePanel>();
            panel.DefaultBgSprite = Sprite.Named("Bg_Default");
            panel.GiftUI.IconTemplate.gameObject.SetActive(false);
            panel.GiftUI.IconTemplate.FocusObject.SetActive(false);
            var goals = panel.ConditionUI;
            // Three goals, each a text (Condition0 to Condition2) and a star image (Star0 to
            // Star2), added to the condition UI's lists.
            for (int i = 0; i < 3; i++)
            {
                goals.ConditionTextList.Add(Prefabs.Child(goals.transform, "Condition" + i).AddComponent<Text>());
                var star = Prefabs.Child(goals.transform, "Star" + i);
                star.AddComponent<Image>().sprite = Sprite.Named("Star");
                goals.StarList.Add(star);
            }
            // The panel's star array holds the same Image components as the goals' stars, so both
            // sides change the same stars.
            panel.StarList = goals.StarList.Select(x => x.GetComponent<Image>()).ToArray();
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonFight"), "", panel.OnFightClick);
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonRetreat"), "", panel.OnRefreatClick);
            return root;
        }

        private static GameObject VictoryPanelPrefab()
        {
            var root = Prefabs.Build<BattleVictoryPanel>("BattleVictoryPanel");
            var page = root.GetComponent<BattleVictoryPanel>().Page;
            Prefabs.Wire(page.NextStepButton.gameObject, "", page.OnNextStep);
            page.ContinueObject.AddComponent<Text>().text = "Tap to continue";
            // Every pop scales to one and neither plays nor dies on its own, so the panel's code
            // decides when to play it and can play it again.
            DOTweenAnimation Pop(DOTweenAnimation tween, float seconds)
            {
                tween.animationType = DOTweenAnimationType.Scale;
                tween.endValueV3 = Vector3.one;
                tween.duration = seconds;
                tween.autoPlay = tween.autoKill = false;
                return tween;
            }
            // The victory pop lasts half a second and is moved under VictoryTran.
            Pop(page.VictoryTween, 0.5f).transform.SetParent(page.VictoryTran, false);
            page.VictoryTween.gameObject.AddComponent<Text>().text = "Victory";
            page.StarTrans = new RectTransform[3];
            page.StarTween = new DOTweenAnimation[3];
            page.StarVfxSpark = new ParticleSystem[3];
            for (int i = 0; i < 3; i++)
            {
                var star = Prefabs.Child(page.VictoryTran, "Star" + i);
                star.AddComponent<Image>().sprite = Sprite.Named("Star");
                page.StarTrans[i] = (RectTransform)star.transform;
                // Each star's pop lasts the page's StarTime, read here as the prefab is built.
                page.StarTween[i] = Pop(star.AddComponent<DOTweenAnimation>(), page.StarTime);
                // Each star gets a Spark child with its particle system.
                page.StarVfxSpark[i] = Prefabs.Child(star.transform, "Spark").AddComponent<ParticleSystem>();
            }
            // Each reward count gets a Text to write its number into.
            foreach (var icon in new[] { page.CreativeIcon, page.CoinIcon, page.CrystalIcon })
                icon.Count.TextNumber = icon.Count.gameObject.AddComponent<Text>();
            // The fighter icon is a prefab of its own; the slider and the flying star show only when the code shows them.
            page.IconObject.transform.SetParent(null, false);
            page.IconObject.ImageExp.type = Image.Type.Filled;
            page.IconObject.LevelUpObject.AddComponent<Text>().text = "Level up!";
            page.StarSlider.gameObject.SetActive(false);
            page.CtartCount.gameObject.SetActive(false);
            page.EffectUI.gameObject.SetActive(false);
            return root;
        }

        private static GameObject LittleGamePanelPrefab()
        {
            var root = Prefabs.Build<LittleGamePanel>("LittleGamePanel");
            var panel = root.GetComponent<LittleGamePanel>();
            // One tap sprite per eLittleGameResult name, "Tap_" plus the name, in the enum's value
            // order.
            panel.TapIcon.Icons = Enum.GetNames(typeof(eLittleGameResult)).Select(n => Sprite.Named("Tap_" + n)).ToList();
            // The time image moves under the time bar and is made Filled, so Show prints its fill
            // amount.
            panel.ImageTime.transform.SetParent(panel.TimeBar.transform, false);
            panel.ImageTime.type = Image.Type.Filled;
            Prefabs.Wire(panel.ButtonReturn.gameObject, "", panel.OnReturnClick);
            var game = Prefabs.Child(root.transform, "Game").AddComponent<LittleGameGiftAttack>();
            panel.Game = game;
            // The two effect objects are created with a ParticleSystem each.
            game.HitVfx = new GameObject("HitVfx", typeof(ParticleSystem));
            game.DestroyVfx = new GameObject("DestroyVfx", typeof(ParticleSystem));
            game.Audio = new GameObject("GiftHit");
            game.CharacterLoader = Prefabs.Child(root.transform, "Character").AddComponent<SourceLoader>();
            game.CharacterSkeletion = game.CharacterLoader.gameObject.AddComponent<SkeletonAnimation>();
            game.CharacterRenderer = game.CharacterLoader.gameObject.AddComponent<MeshRenderer>();
            // Runs after the fields above are set, so Fill only fills the ones still unset.
            Prefabs.Fill(game);
            // Four grades listed by rising hit count: 2 hits for Bad, up to 10 for Perfect.
            game.Gift.Params = new List<GiftAttackParam>
            {
                new GiftAttackParam { HitCount = 2, Result = eLittleGameResult.Bad },
                new GiftAttackParam { HitCount = 5, Result = eLittleGameResult.Good },
                new GiftAttackParam { HitCount = 8, Result = eLittleGameResult.Great },
                new GiftAttackParam { HitCount = 10, Result = eLittleGameResult.Perfect },
            };
            game.VfxRandomOffset = new Vector2(0.5f, 0.5f);
            Prefabs.Wire(game.ButtonTap.gameObject, "", game.OnButtonTapClicked);
            return root;
        }
    }
}
