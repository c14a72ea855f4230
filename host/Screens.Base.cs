// The host's base screens: the home base (two rooms with their toys and pets, the dock, the base's buttons) and a
// friend's room, with the prefabs of the panels they open and of the toys' effects.
using System;
using System.Linq;
using DG.Tweening;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace Host
{
    public static partial class Screens
    {
        /// <summary>The base's panels (the reward panel and the mix panel are the shop's and the system's), and the toys' effects.</summary>
        public static void RegisterBasePrefabs()
        {
            Resources.RegisterPrefab("UGuiPrefabs/DockPanel", DockPrefab);
            Resources.RegisterPrefab("UGuiPrefabs/PetInteractivePanel", () => Panel<PetInteractivePanel>("PetInteractivePanel", p => p.MoodIcon.Icons = MoodIcons()));
            Resources.RegisterPrefab(LoadingPanel.Name, () => Panel<LoadingPanel>("LoadingPanel", p => p.Curtain.gameObject.SetActive(false), false));
            Resources.RegisterPrefab(FriendPetRoomPanel.Name, FriendRoomPrefab);
            foreach (var type in new[] { typeof(RecipesPanel), typeof(BaseEventPanel), typeof(MapPanel) })
                Resources.RegisterPrefab("UGuiPrefabs/" + type.Name, () => Panel<BaseUiPanel>(type.Name, null, true, type));
            foreach (var fx in new[] { "Fx_ToyWorking", "Fx_ToyCollect", "Fx_IconWorking", "Fx_IconCollect" })
                Resources.RegisterPrefab(ManagerInfo.NewUiFxPath + fx, () => { var g = new GameObject(fx); g.AddComponent<ParticleSystem>(); return g; });
        }

        /// <summary>A panel with its canvas and a close button (ButtonClose).</summary>
        private static GameObject Panel<T>(string name, Action<T> setup = null, bool close = true, Type type = null) where T : BaseUiPanel
        {
            var panel = (T)Prefabs.Build(type ?? typeof(T), name, null);
            var root = panel.gameObject;
            root.AddComponent<Canvas>();
            if (close) Prefabs.Wire(Prefabs.Child(root.transform, "ButtonClose"), "", panel.OnBackButtonClicked);
            setup?.Invoke(panel);
            return root;
        }

        private static System.Collections.Generic.List<Sprite> MoodIcons()
        {
            return Enum.GetNames(typeof(ECharMood)).Select(n => Sprite.Named("Mood_" + n)).ToList();
        }

        /// <summary>The dock: the arrow to the other room, by room.</summary>
        private static GameObject DockPrefab()
        {
            return Panel<DockPanel>("DockPanel", dock =>
            {
                Prefabs.Wire(Prefabs.Child(dock.LeftDock.transform, "ButtonToRightRoom"), "", () => MainGameBasePanel.Instance.OnButtonToRightRoomClicked());
                Prefabs.Wire(Prefabs.Child(dock.RightDock.transform, "ButtonToLeftRoom"), "", () => MainGameBasePanel.Instance.OnButtonToLeftRoomClicked());
            }, false);
        }

        /// <summary>A pet: Spine skeleton and mesh, the wander script, its labels, and its button wired to the handler.</summary>
        private static PetInBase PetPrefab(bool inFriendRoom)
        {
            var go = EngineLoop.Prefab(() =>
            {
                var root = Prefabs.Build<PetInBase>("Pet");
                root.AddComponent<SkeletonAnimation>();
                root.AddComponent<MeshRenderer>();
                var wander = root.AddComponent<PetWanderScript>();
                wander.RanmdomPlayAnim = wander.IsNeedRandomY = true;
                var pet = root.GetComponent<PetInBase>();
                pet.MoodIcon.Icons = MoodIcons();
                pet.VisitReward.sprite = Sprite.Named("Icon_Gift");
                Prefabs.Wire(root, "ButtonPet", inFriendRoom ? pet.OnFriendMemberClicked : pet.OnClicked);
                return root;
            });
            return go.GetComponent<PetInBase>();
        }

        /// <summary>Replaces the team's generated pet field by the pet prefab.</summary>
        private static void SetPetPrefab(TeamMembers team, bool inFriendRoom)
        {
            UnityEngine.Object.Destroy(team.PrefabPet.gameObject);
            team.PrefabPet = PetPrefab(inFriendRoom);
        }

        /// <summary>The home base: left room with four toy places, right room with the team; the base's buttons.</summary>
        private static GameObject BasePrefab()
        {
            var root = Prefabs.Build<MainGameBasePanel>("MainGameBasePanel");
            var b = root.GetComponent<MainGameBasePanel>();
            var content = Prefabs.Child(b.Scorll.transform, "Rooms").GetComponent<RectTransform>();
            var scroll = b.Scorll.gameObject.AddComponent<ScrollRect>();
            UnityEngine.Object.Destroy(b.ScrollRect.gameObject);
            b.ScrollRect = scroll;
            scroll.content = content;
            scroll.vertical = false;
            content.sizeDelta = new Vector2(200, 100);
            b.LeftRoom.transform.SetParent(content, false);
            b.RightRoom.transform.SetParent(content, false);
            b.RightRoom.transform.localPosition = new Vector3(100, 0, 0);
            b.Scorll.onDragStart.AddListener(b.OnDrageStart);
            b.Scorll.onRelease.AddListener(b.OnRelease);
            b.Scorll.onLerpComplete.AddListener(b.OnLearpComplete);

            b.ToyPlaceManager.transform.SetParent(b.LeftRoom.transform, false);
            for (int i = 0; i < 4; i++)
            {
                var place = (ToyStatusUI)Prefabs.Build(typeof(ToyStatusUI), "Place" + i, b.ToyPlaceManager.transform);
                place.AniCollect.animationType = DOTweenAnimationType.LocalMove;
                place.AniCollect.endValueV3 = new Vector3(0, 10, 0);
                place.AniCollect.loops = -1;
                place.AniCollect.loopType = LoopType.Yoyo;
                place.AniCollect.autoPlay = false;
                place.TimerProgress.ImageFill.type = Image.Type.Filled;
                place.TextIdle.text = "Idle";
                Prefabs.Wire(place.Toy.gameObject, "ButtonToy", place.Toy.OnButtonClicked);
                b.ToyPlaceManager.Places.Add(place);
            }
            b.TeamMembers.transform.SetParent(b.RightRoom.transform, false);
            SetPetPrefab(b.TeamMembers, false);

            b.Chocoremind.gameObject.SetActive(false);
            b.FreeGachaNotify.transform.SetParent(Prefabs.Wire(Prefabs.Child(root.transform, "ButtonCapsuleToy"), "", b.OnButtonCapsuleToyClicked).transform, false);
            Prefabs.Wire(b.AlbumButton.gameObject, "", b.OnButtonAlbumClicked);
            b.NewNotifyImage.transform.SetParent(b.AlbumButton.transform, false);
            b.NewNotifyText.transform.SetParent(b.NewNotifyImage.transform, false);
            foreach (var (name, handler) in new (string, UnityEngine.Events.UnityAction)[]
            {
                ("ButtonEquipReform", b.OnButtonEquipReformClicked), ("ButtonRecipe", b.OnButtonRecipeClicked), ("ButtonMix", b.OnButtonMixClicked),
                ("ButtonBoard", b.OnButtonBoardClicked), ("ButtonBaseEvent", b.OnButtonBaseEventClicked), ("ButtonQuest", b.OnButtonQuestClicked),
                ("ButtonStore", b.OnButtonStoreClicked), ("ButtonAdventure", b.OnButtonAdentureClicked),
                ("ButtonSocket", b.OnSocketButtonClicked), ("ButtonChat", b.SendChatMessage),
            })
                Prefabs.Wire(Prefabs.Child(root.transform, name), "", handler);
            return root;
        }

        /// <summary>
        /// The home base, with the dock on its left room and the canvas's camera. An argument sets the first toy's buff to
        /// end in that many seconds.
        /// </summary>
        private static void MainGameBase(string[] args)
        {
            if (args.Length > 0)
                ManagerSave.Player.Buffs.List[0].buff_effect.end_time = new DateTimeOffset(DateTimeHelper.DateTimeNow).ToUnixTimeSeconds() + int.Parse(args[0]);
            CanvasControl.Instance.Canvas.worldCamera = new GameObject("UICamera").AddComponent<Camera>();
            var go = EngineLoop.Prefab(BasePrefab);
            go.transform.SetParent(CanvasControl.Instance.transform, false);
            EngineLoop.Live(go);
            CanvasControl.Instance.ShowPanel<DockPanel>("UGuiPrefabs/DockPanel").ShowDock(MainGameBasePanel.EBaseRoom.Left);
        }

        /// <summary>
        /// A friend's room: four toy places, the decorations (walls 101-102, floors 201-202), the friend's team, the
        /// counters, and the bonus button template with its effect.
        /// </summary>
        private static GameObject FriendRoomPrefab()
        {
            var root = Prefabs.Build<FriendPetRoomPanel>("FriendPetRoomPanel");
            root.AddComponent<Canvas>();
            var room = root.GetComponent<FriendPetRoomPanel>();
            room.PrefabPlaceHolder.gameObject.SetActive(false);
            SetPetPrefab(room.TeamMembers, true);
            foreach (var (kind, parts) in new[] { ("Wall", new[] { 101, 102 }), ("Floor", new[] { 201, 202 }) })
            {
                var group = Prefabs.Child(room.DecorationManager.transform, kind);
                foreach (var part in parts)
                    Prefabs.Child(group.transform, part.ToString()).SetActive(part % 100 == 1);
            }
            var button = room.PrefabButtonEvent;
            button.gameObject.SetActive(false);
            var fx = Prefabs.Child(button.transform, "Fx");
            fx.AddComponent<ParticleSystem>();
            fx.AddComponent<ParticleSystemRenderer>();
            var self = button.gameObject.AddComponent<ButtonPassesItself>();
            self.Room = room;
            button.onClick.AddListener(self.Click);
            room.RandomPosX = 300;
            room.RandomPosY = 200;
            Prefabs.Wire(Prefabs.Child(root.transform, "ButtonClose"), "", room.OnButtonCloseClicked);
            return root;
        }

        /// <summary>The home base, then the room of the friend (an id, else the first), as the friend list would open it.</summary>
        private static void FriendRoom(string[] args)
        {
            MainGameBase(new string[0]);
            var friend = Server.GameServer.State["friends"].list.Find(f => args.Length == 0 || f.GetStrValue("id") == args[0]);
            CanvasControl.Instance.ShowPanel<FriendPetRoomPanel>(FriendPetRoomPanel.Name)
                .ShowPanel(friend["room"], friend.GetStrValue("id"), friend.GetStrValue("name"), ManagerSave.Player.GetFriend(friend.GetStrValue("id")).IsShiny);
        }
    }

    /// <summary>The bonus button's inspector wiring: it passes itself to the room's handler.</summary>
    public class ButtonPassesItself : MonoBehaviour
    {
        public FriendPetRoomPanel Room;

        public void Click() { Room.OnButtonEventClicked(GetComponent<Button>()); }
    }
}
