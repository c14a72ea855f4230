/*
 * Tests the home base panel and the friend room through Program commands (click, drag, type,
 * tick), direct calls on panel instances, and checks of Player values and the server's stored
 * state. The constructor deletes the visitor-cache pref, so every test starts with no remembered
 * visitor; each test then opens the screen it needs. Time-driven behaviour such as the room slide,
 * pet wandering, toy timers and the chat reminder only advances through "tick" commands, so each
 * assertion after a tick checks the state reached after that simulated time. Several tests first
 * change Player or server state and then open, refresh or tick, because the screens read that
 * state only at those points.
 */
using System.Linq;
using Host;
using ManagerSave;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The home base (rooms, buttons, free-gacha marker, visitor and its gift, chat, pets, toys) and a friend's room,
    /// through the host's screens and the server stand-in.
    /// </summary>
    [Collection("Game")]
    public class BaseTests
    {
        /// <summary>
        /// Root of both rooms; the pet and toy paths below build on it.
        /// </summary>
        private const string Room = "UGui/MainGameBasePanel/Scorll/Rooms/";
        private const string Pets = Room + "RightRoom/TeamMembers/";
        private const string Toys = Room + "LeftRoom/ToyPlaceManager/";

        /// <summary>
        /// The pref holds cached visitor ids with an expiry; deleting it makes opening the base
        /// record today's visitor afresh.
        /// </summary>
        public BaseTests() { PlayerPrefs.DeleteKey(MainGameBasePanel.strWhoComingPref); }

        private static string Text(string path) { return Program.Find(path).GetComponent<Text>().text; }
        private static string Sprite(string path) { return Program.Find(path).GetComponent<Image>().sprite.name; }
        private static bool Shown(string path) { return GameObject.Find(path) != null; }
        /// <summary>
        /// Returns the PetInBase component of a team member, which the wander and animation calls
        /// act on.
        /// </summary>
        private static PetInBase Pet(string name) { return Program.Find(Pets + name).GetComponent<PetInBase>(); }

        [Fact]
        public void BaseOpens_TeamToysAlbumBadgeAndTodaysVisitor()
        {
            Screens.Open("MainGameBasePanel");
            Assert.Equal("Mood_Great", Sprite(Pets + "Pet_1/MoodIcon/MyImage"));
            Assert.Equal("Mood_Ordinary", Sprite(Pets + "Pet_2/MoodIcon/MyImage"));
            Assert.Equal("Kuro", Text(Pets + "FriendPet_2/FriendNameText"));
            Assert.True(Shown(Pets + "FriendPet_2/VisitReward"));
            // Opening the base records visitor 10002 in the cache under the visitor pref.
            Assert.True(MainGameBasePanel.Instance.IsPlayerIdCahce(MainGameBasePanel.strWhoComingPref, "10002"));
            // Places 0 to 2 show working, collect and idle status icons in that order, and a
            // fourth place does not exist.
            Assert.Equal(new[] { "Status_Working", "Status_Collect", "Status_Idle" }, new[] { 0, 1, 2 }.Select(i => Sprite(Toys + "Place" + i + "/ImageIcon")));
            Assert.Equal("Toy_Bed", Sprite(Toys + "Place0/Toy/Toy_Bed"));
            Assert.False(Shown(Toys + "Place3"));
            Assert.Equal("1", Text("UGui/MainGameBasePanel/AlbumButton/NewNotifyImage/NewNotifyText"));
        }

        [Fact]
        public void Rooms_SwitchByDragOrButton_DockHiddenWhileMoving()
        {
            Screens.Open("MainGameBasePanel");
            // A drag of -60 on the scroll starts a switch; both docks stay hidden until the slide
            // ends.
            Program.Run("drag UGui/MainGameBasePanel/Scorll -60 0");
            Assert.False(Shown("UGui/DockPanel/LeftDock") || Shown("UGui/DockPanel/RightDock"));
            Assert.True(MainGameBasePanel.Instance.RoomSwitching);
            // After one second the slide has finished on the right room, its dock is shown and the
            // interactive tutorial is running.
            Program.Run("tick 1");
            Assert.True(Shown("UGui/DockPanel/RightDock/ButtonToLeftRoom"));
            Assert.Equal(MainGameBasePanel.EBaseRoom.Right, MainGameBasePanel.Instance.Room);
            Assert.Equal(E_TutorialFlag.Interactive, FrameworkManager.GetFramework<TutorialManager>().Running);

            Program.Run("click UGui/DockPanel/RightDock/ButtonToLeftRoom");
            Program.Run("tick 1");
            Assert.True(Shown("UGui/DockPanel/LeftDock/ButtonToRightRoom"));
            Assert.Equal(MainGameBasePanel.EBaseRoom.Left, MainGameBasePanel.Instance.Room);

            // A short drag goes back to the room it started from.
            Program.Run("drag UGui/MainGameBasePanel/Scorll -5 0");
            // After the slide settles the room is still the left one.
            Program.Run("tick 1");
            Assert.Equal(MainGameBasePanel.EBaseRoom.Left, MainGameBasePanel.Instance.Room);
        }

        [Fact]
        public void BaseButtons_OpenTheirScreens_LockedOnesSaySo()
        {
            Screens.Open("MainGameBasePanel");
            Program.Run("click UGui/MainGameBasePanel/ButtonCapsuleToy");
            Assert.True(Shown("UGui/GachaPanel"));
            Program.Run("click UGui/MainGameBasePanel/ButtonAdventure");
            // The locked adventure button only shows a message and opens no map.
            Assert.Equal("This feature isn't open yet. Keep playing to unlock it.", Text("UGui/MessageBox/TextMessage"));
            Assert.False(Shown("UGui/MapPanel"));
            // The message box is dismissed so the next click reaches the base.
            Program.Run("click UGui/MessageBox/ButtonOk");
            // Adding the map's system switch unlocks the same button.
            Flags.SystemSwitches.Add(eSystemSwitchType.TunTownMap);
            Program.Run("click UGui/MainGameBasePanel/ButtonAdventure");
            Assert.True(Shown("UGui/MapPanel"));
            Program.Run("click UGui/MainGameBasePanel/AlbumButton");
            Assert.True(Shown("UGui/AlbumPanel"));
        }

        [Fact]
        public void FreeGachaMarker_WhileAFreeTicketIsHeld_AndOnlyAfterTheTutorial()
        {
            Screens.Open("MainGameBasePanel");
            // The marker is shown at first because a free ticket is held and the tutorial is done.
            Assert.True(Shown("UGui/MainGameBasePanel/ButtonCapsuleToy/FreeGachaNotify"));
            Player.FindTicket(2).Count = 0;   // the disabled lottery's ticket 3 is still held
            // The marker is checked again on each tick, so it hides after a short tick without
            // reopening.
            Program.Run("tick 0.1");
            Assert.False(Shown("UGui/MainGameBasePanel/ButtonCapsuleToy/FreeGachaNotify"));
            Player.FindTicket(2).Count = 1;
            // With the ticket back but no tutorial flags, the marker stays hidden.
            Flags.TutorialFlags.Clear();
            Program.Run("tick 0.1");
            Assert.False(Shown("UGui/MainGameBasePanel/ButtonCapsuleToy/FreeGachaNotify"));
        }

        [Fact]
        public void VisitorGift_TapClaimsItOnceAndShowsTheReward()
        {
            Screens.Open("MainGameBasePanel");
            Program.Run("click " + Pets + "FriendPet_2/ButtonPet");
            Assert.Equal("Kuro came to visit and brought 5 friend coins!", Text("UGui/MessageBox/TextMessage"));
            // Claiming adds 5 to the friend coins, from 20 to 25, and hides the gift icon at once.
            Assert.Equal(25, Player.FriendCoin);
            Assert.False(Shown(Pets + "FriendPet_2/VisitReward"));
            Program.Run("click UGui/MessageBox/ButtonOk");
            // The reward panel only follows after the message box is closed.
            Assert.Equal("5 friend coins", Text("UGui/RewardPanel/TextReward"));
            Program.Run("click UGui/RewardPanel/ButtonClose");
            Program.Run("click " + Pets + "FriendPet_2/ButtonPet");
            // A second tap on the visitor shows nothing because the gift is gone.
            Assert.False(Shown("UGui/MessageBox"));
            // The claim is stored on the server as visit flag 1.
            Assert.Equal(1, Server.GameServer.State["visit"].GetIntValue("flag"));
        }

        [Fact]
        public void VisitorGiftRefused_ShowsTheErrorAndKeepsTheGift()
        {
            Screens.Open("MainGameBasePanel");
            // Setting the flag before the tap makes the server refuse the claim; the gift icon
            // stays and the coins stay at 20.
            Server.GameServer.State["visit"].SetField("flag", 1);
            Program.Run("click " + Pets + "FriendPet_2/ButtonPet");
            Assert.Equal("This gift has already been claimed.", Text("UGui/MessageBox/TextMessage"));
            Assert.True(Shown(Pets + "FriendPet_2/VisitReward"));
            Assert.Equal(20, Player.FriendCoin);
        }

        [Fact]
        public void VisitorCache_KeepsItsExpiryAndDropsItOnceExpired()
        {
            Screens.Open("MainGameBasePanel");
            var panel = MainGameBasePanel.Instance;
            // The cache record's "time" field is its expiry, read before any change.
            string expiry = panel.GetPlayerIdCahceList("WhoComing")["time"].str;
            panel.SetPlayerIdCahce("WhoComing", "10003");
            // Adding the same id twice stores it once and leaves the expiry unchanged.
            panel.SetPlayerIdCahce("WhoComing", "10003");
            var record = panel.GetPlayerIdCahceList("WhoComing");
            Assert.Equal(expiry, record["time"].str);
            Assert.Equal(new[] { "10002", "10003" }, record["list"].list.Select(x => x.str));

            // A record whose expiry is long past makes IsPlayerIdCahce answer false and delete the
            // whole key.
            PlayerPrefs.SetString("WhoComing", "{\"time\":\"2000/01/01 00:00:00\",\"list\":[\"10002\"]}");
            Assert.False(panel.IsPlayerIdCahce("WhoComing", "10002"));
            Assert.False(PlayerPrefs.HasKey("WhoComing"));
        }

        [Fact]
        public void Chat_SendsAndTheBroadcastShowsInTheReminder()
        {
            Screens.Open("MainGameBasePanel");
            Program.Run("click UGui/MainGameBasePanel/ButtonChat");
            Assert.False(Shown("UGui/MessageBox"));   // not connected yet
            // The socket button connects, after which the chat button opens its input box.
            Program.Run("click UGui/MainGameBasePanel/ButtonSocket");
            Program.Run("click UGui/MainGameBasePanel/ButtonChat");
            Program.Run("type UGui/MessageBox/InputText hello base");
            Program.Run("click UGui/MessageBox/ButtonOk");
            // The sent text comes back as a broadcast and shows in the reminder.
            Assert.Equal("hello base", Text("UGui/MainGameBasePanel/Chocoremind/TextRemind"));
            // The reminder hides itself after a timed delay, so 3.5 seconds is enough for it to
            // close.
            Program.Run("tick 3.5");
            Assert.False(Shown("UGui/MainGameBasePanel/Chocoremind"));
        }

        [Fact]
        public void Pets_WanderDragWithinTheRoomPlayTimedAnimations_TapOpensTheirPanel()
        {
            Screens.Open("MainGameBasePanel");
            var pet = Pet("Pet_1");
            Vector3 start = pet.transform.localPosition;
            // Six seconds of wandering moves the pet away from its start.
            Program.Run("tick 6");
            Assert.NotEqual(start, pet.transform.localPosition);

            for (int i = 0; i < 8; i++)   // the drop's jitter stays within the room
            {
                Program.Run("drag " + Pets + "Pet_1 50 50");
                // Every drag of +50 on both axes is clamped to a y between -2.5 and -1.5.
                Assert.InRange(pet.transform.localPosition.y, -1.5f - 1, -1.5f);
            }
            Vector3 dropped = pet.transform.localPosition;
            // The repeated drags pin x to the room's edge at 4.5.
            Assert.Equal(4.5f, dropped.x);
            pet.Wander.IsNeedRandomY = pet.Wander.RanmdomPlayAnim = false;   // walks then keep the pet's height
            // Idle times of 0.1 make the pet walk several times within 20 seconds, so x changes
            // while y must match to three decimals.
            pet.Wander.idletimeMin = pet.Wander.idletimeMax = 0.1f;
            Program.Run("tick 20");
            Assert.NotEqual(dropped.x, pet.transform.localPosition.x);
            Assert.Equal(dropped.y, pet.transform.localPosition.y, 3);

            // Wandering is stopped so it cannot replace the timed animation.
            pet.Wander.SetStopWander(true);
            bool done = false;
            // Plays Sit for one second with a callback; at 0.5 seconds it is still Sit, and at 1.1
            // seconds the callback has run and Idle is back.
            pet.Play("Sit", 1f, () => done = true);
            Program.Run("tick 0.5");
            Assert.Equal("Sit", pet.Animation.AnimationName);
            Program.Run("tick 0.6");
            Assert.True(done);
            Assert.Equal("Idle", pet.Animation.AnimationName);

            // Tapping a pet opens its interactive panel with its name and mood.
            Program.Run("click " + Pets + "Pet_1/ButtonPet");
            Assert.Equal("Mochi", Text("UGui/PetInteractivePanel/TextName"));
            Assert.Equal("Mood_Great", Sprite("UGui/PetInteractivePanel/MoodIcon/MyImage"));
        }

        [Fact]
        public void Toys_EffectsByBuff_DescriptionOnTap_BadgeCountsDownToCollect()
        {
            // The base is opened with "2", and the first toy's timer reads two seconds left.
            Screens.Open("MainGameBasePanel", "2");
            Assert.Equal("00:00:02", Text(Toys + "Place0/TimerUi/TextTime"));
            Assert.True(Shown(Toys + "Place0/Toy/Fx_ToyWorking(Clone)"));
            Assert.True(Shown(Toys + "Place1/Toy/Fx_ToyCollect(Clone)"));
            Assert.Equal("Idle", Text(Toys + "Place2/TextIdle"));
            Program.Run("click " + Toys + "Place0/Toy/ButtonToy");
            // Tapping a toy shows its description in a message box.
            Assert.Equal("A soft bed. Pets resting on it bring back coins.", Text("UGui/MessageBox/TextMessage"));

            // After 2.1 seconds the working toy becomes collectable: collect icon and effect, no
            // timer, and two finished buffs.
            Program.Run("tick 2.1");
            Assert.Equal("Status_Collect", Sprite(Toys + "Place0/ImageIcon"));
            Assert.True(Shown(Toys + "Place0/Toy/Fx_ToyCollect(Clone)"));
            Assert.False(Shown(Toys + "Place0/TimerUi"));
            Assert.Equal(2, Player.Buffs.FinishCount);
        }

        [Fact]
        public void ToyRunOut_ExpRateToyKeepsItsWorkingLookAndNoCollectEffect()
        {
            Screens.Open("MainGameBasePanel");
            // A buff for shop item 3 is added before RefrershAll so every place is rebuilt from
            // the new list.
            Player.Buffs.List.Add(new ZalviMex.NetworkData.BuffData { shop_item_id = 3, buff_effect = new ZalviMex.NetworkData.BuffEffect { end_time = 1 } });
            Program.Find(Room + "LeftRoom/ToyPlaceManager").GetComponent<ToyPlaceManager>().RefrershAll();
            // That place takes the working icon, with neither a collect effect nor idle text.
            Assert.Equal("Status_Working", Sprite(Toys + "Place2/ImageIcon"));
            Assert.False(Shown(Toys + "Place2/Toy/Fx_ToyCollect(Clone)"));
            Assert.False(Shown(Toys + "Place2/TextIdle"));
        }

        [Fact]
        public void FriendRoom_ShowsItsRoom_BonusClaimedOnce_Leaves()
        {
            Screens.Open("FriendPetRoomPanel");
            const string P = "UGui/FriendPetRoomPanel/";
            Assert.Equal("Kuro's room", Text(P + "FriendName"));
            // The award count reads 3 and the feed count 1.
            Assert.Equal(new[] { "3", "1" }, new[] { Text(P + "CountAwardUi/TextNumber"), Text(P + "CountFeedUi/TextNumber") });
            Assert.True(Shown(P + "FeedTimerUi"));
            // Only decorations 102 and 201 are applied; the other two stay hidden.
            Assert.Equal(new[] { false, true, true, false }, new[] { "Wall/101", "Wall/102", "Floor/201", "Floor/202" }.Select(x => Shown(P + "DecorationManager/" + x)));
            // Toy sprites are read in hierarchy order under the toy root.
            Assert.Equal(new[] { "Toy_Ball", "Toy_Bed" }, Program.Find(P + "ToyPlaceRoot").GetComponentsInChildren<Image>().Select(i => i.sprite.name));
            Assert.True(Shown(P + "TeamMembers/Pet_2") && Shown(P + "TeamMembers/Pet_1"));
            Assert.Equal("Mood_Worse", Sprite(P + "TeamMembers/Pet_1/MoodIcon/MyImage"));   // the table's, not my Pet_1's

            // The bonus button only appears after the first tick.
            Assert.False(Shown(P + "ButtonEventListRoot/PrefabButtonEvent(Clone)"));
            Program.Run("tick 1");
            Program.Run("click " + P + "ButtonEventListRoot/PrefabButtonEvent(Clone)");
            Assert.Equal("100 coins", Text("UGui/RewardPanel/TextReward"));
            // Claiming the bonus adds 100 coins, from 3000 to 3100, and marks the friend as shiny.
            Assert.Equal(3100, Player.PlayerCoin);
            Assert.Equal(1, Player.GetFriend("10002").IsShiny);
            Program.Run("click UGui/RewardPanel/ButtonClose");

            Program.Run("click " + P + "TeamMembers/Pet_2/ButtonPet");
            Assert.Equal("Rex", Text("UGui/PetInteractivePanel/TextName"));
            // A friend's pet panel hides the mood icon.
            Assert.False(Shown("UGui/PetInteractivePanel/MoodIcon"));
            Program.Run("click UGui/PetInteractivePanel/ButtonClose");

            Program.Run("click " + P + "ButtonClose");
            Assert.False(Shown("UGui/FriendPetRoomPanel"));
        }

        [Fact]
        public void FriendRoomClaimed_HasNoBonusButton_AndTheServerRefusesASecondClaim()
        {
            Screens.Open("MainGameBasePanel");
            // The friend is marked as already claimed locally before the room is shown straight
            // from the server's room record.
            Player.GetFriend("10002").IsShiny = 1;
            var friend = Server.GameServer.State["friends"][0];
            friend["room"].RemoveField("applydecorations");   // a room with no decorations still opens
            CanvasControl.Instance.ShowPanel<FriendPetRoomPanel>(FriendPetRoomPanel.Name).ShowPanel(friend["room"], "10002", "Kuro", 1);
            Program.Run("tick 1");
            Assert.Equal("Kuro's room", Program.Find("UGui/FriendPetRoomPanel/FriendName").GetComponent<Text>().text);
            // Because the bonus was already claimed, no bonus button appears after the tick.
            Assert.False(Shown("UGui/FriendPetRoomPanel/ButtonEventListRoot/PrefabButtonEvent(Clone)"));

            JSONObject answer = null;
            // Both replies arrive before FriendShiny returns, so answer holds the second one: the
            // first claim succeeds and the second is refused with ErrorClaimed.
            ManagerConnect.Friend.FriendShiny("10002", r => answer = r);
            ManagerConnect.Friend.FriendShiny("10002", r => answer = r);
            Assert.Equal(Server.GameServer.ErrorClaimed, answer.GetIntValue("error"));
        }
    }
}
