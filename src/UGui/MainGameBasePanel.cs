/*
 * Controls the main base screen, a two-room view that a snap scroller moves between, plus its
 * buttons, badges and an optional Socket.IO chat link. Awake registers the static Instance, makes
 * sure a Canvas and GraphicRaycaster exist and builds a socket manager that stays closed until
 * asked. Start then sets sorting, fills toys and team members, counts album prizes and asks the
 * server for a visiting friend. Scroll callbacks run in order: drag start hides the dock, release
 * records the target page, and lerp completion commits the room. Update re-checks the free gacha
 * badge, and visitor ids are remembered in PlayerPrefs for about a day.
 */
using Common;
using ZalviMex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using Util;

namespace UGui
{
    public class MainGameBasePanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null before the panel wakes and after it
        /// is destroyed.
        /// </summary>
        public static MainGameBasePanel Instance;

        public Canvas Canvas { get; protected set; }
        public GraphicRaycaster RayCaster { get; protected set; }

        public ToyPlaceManager ToyPlaceManager;
        public TeamMembers TeamMembers;

        public ScrollSnap Scorll;
        public ScrollRect ScrollRect;
        public GameObject LeftRoom;
        public GameObject RightRoom;

        public Button AlbumButton;

        public enum EBaseRoom
        {
            Left,
            Right,
        }

        /// <summary>
        /// Target room chosen by the last scroll release; Room only takes this value once the snap
        /// animation completes.
        /// </summary>
        public EBaseRoom ToRoom { get; protected set; }
        public EBaseRoom Room { get; protected set; }
        /// <summary>
        /// True from drag start until OnLearpComplete, so other code can tell that the view is
        /// between rooms.
        /// </summary>
        public bool RoomSwitching { get; protected set; }

        public RaidEventEntryUI RaidEventEntryUi;
        public EventLockerUI MixItemLocker;
        public EventLockerUI EquipReformLocker;
        public int AlbumNewCount { get; protected set; }

        public DecorationManager DecorationManager;
        public GameObject FreeGachaNotify;

        /// <summary>
        /// Built in Awake with auto-connect and reconnection off, so no socket traffic happens
        /// until SocketOpen calls Open.
        /// </summary>
        private BestHTTP.SocketIO.SocketManager manager;
        /// <summary>
        /// Set as soon as Open is called, not when the Connect event arrives, so it means "opened",
        /// not "confirmed connected".
        /// </summary>
        private bool bSocketConnected;


        public MainGameRemind Chocoremind;
        private BestHTTP.WebSocket.WebSocket websocket;

        /// <summary>
        /// While false, Update waits SyncTimeGap seconds before refreshing the gacha badge; while
        /// true the refresh runs at once.
        /// </summary>
        public bool bCanSyncServer = true;
        public float SyncTimeGap = 60f;
        /// <summary>
        /// Seconds gathered from Time.deltaTime since the last badge refresh.
        /// </summary>
        private float ftimestamp;

        /// <summary>
        /// PlayerPrefs key under which the visiting-friend id cache is stored as JSON.
        /// </summary>
        public static string strWhoComingPref = "WhoComing";

        void OnDestroy()
        {
            // Closing the socket manager here stops handlers from firing into a destroyed panel.
            manager.Close();
            Instance = null;
        }

        void Awake()
        {
            Instance = this;

            // Both room values start on Left, matching scroll page 0.
            ToRoom = EBaseRoom.Left;
            Room = EBaseRoom.Left;

            // The properties are only filled if missing, reusing a component on this object before
            // adding a new one.
            if (Canvas == null)
            {
                Canvas = GetComponent<Canvas>();
                if (Canvas == null)
                {
                    Canvas = gameObject.AddComponent<Canvas>();
                }
            }
            if (RayCaster == null)
            {
                RayCaster = GetComponent<GraphicRaycaster>();
                if (RayCaster == null)
                {
                    RayCaster = gameObject.AddComponent<GraphicRaycaster>();
                }
            }

            gameObject.SetActive(true);

            // Reconnection is off, so the reconnect handlers registered in SocketOpen only log if
            // the server or library raises those events.
            SocketOptions options = new SocketOptions();
            options.AutoConnect = false;
            options.Reconnection = false;
            StringBuilder uri = new StringBuilder();
            // The URI is the configured server address with "/socket.io/" appended, the path the
            // Socket.IO manager connects to.
            uri.Append(ManagerMain.GameMain.GetSocketServerIP);
            uri.Append("/socket.io/");
            manager = new SocketManager(new Uri(uri.ToString()), options);
        }

        public Image LockImage;
        void Start()
        {
            // Override sorting lets this canvas take the main canvas's sorting layer while keeping
            // its own order of 0.
            Canvas.overrideSorting = true;
            Canvas.sortingLayerID = CanvasControl.Instance.Canvas.sortingLayerID;
            Canvas.sortingOrder = 0;

            ToyPlaceManager.RefrershAll();
            ToyPlaceManager.Resort(Canvas);

            // Shows the members of the player's current team from saved data.
            SetTeamMembers(ManagerSave.Player.PlayerTeams.CurrentTeam.members);

            RoomSwitching = false;

            UIHelper.SetActive(LeftRoom, true);
            UIHelper.SetActive(RightRoom, true);

            RefreshAlbumNew();

            //問候玩家自己的好朋友
            GetWhoComing();
        }

        public void SetTeamMembers(List<int> inTeam)
        {
            TeamMembers.SetTeamMembers(inTeam, false);
        }

        /// <summary>
        /// Called when the snap scroll settles: the dock is shown for ToRoom first, then Room is
        /// committed and RoomSwitching cleared, so listeners see a finished switch.
        /// </summary>
        public void OnLearpComplete()
        {
            var dock = CanvasControl.Instance.FindPanel<DockPanel>();
            if (dock != null)
            {
                dock.ShowDock(ToRoom);
            }
            Room = ToRoom;
            RoomSwitching = false;

            // Tutorial steps listen for a message naming whichever room is now shown.
            var msg = Room == EBaseRoom.Right ? "TutorialRightRoomShow" : "TutorialLeftRoomShow";
            FrameworkManager.Instance.SendMessage(msg);

            var tut = FrameworkManager.GetFramework<TutorialManager>();

            // The Interactive tutorial starts only after MainPart2 is finished and only on the
            // right room.
            if (tut.IsTutorialFinished(E_TutorialFlag.MainPart2))
            {
                if (Room == EBaseRoom.Right)
                {
                    tut.StartTutorial(E_TutorialFlag.Interactive);
                }
            }
        }

        /// <summary>
        /// Scroll page index becomes the room: 0 is Left and 1 is Right, matching SnapToIndex in
        /// the room buttons.
        /// </summary>
        public void OnRelease(int inPage)
        {
            ToRoom = (EBaseRoom)inPage;
        }


        /// <summary>
        /// Hides the dock while dragging so it does not show for a room that is about to change.
        /// </summary>
        public void OnDrageStart()
        {
            var dock = CanvasControl.Instance.FindPanel<DockPanel>();
            if (dock != null)
            {
                dock.HideDock();
            }
            RoomSwitching = true;
        }

        public void OnDragEnd()
        {
        }

        /// <summary>
        /// Each system button follows the same pattern: play the enter sound, show the lock message
        /// and stop if the system switch is locked, otherwise open and refresh the panel.
        /// </summary>
        public void OnButtonCapsuleToyClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.Gacha))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            var panel = CanvasControl.Instance.ShowPanel<GachaPanel>(GachaPanel.Name, null);
            panel.Refresh();
        }

        public void OnButtonEquipReformClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            SystemSwitchHelper.ShowEquipReformPanel();
        }

        public void OnButtonRecipeClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.RecipeItem))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            CanvasControl.Instance.ShowPanel<RecipesPanel>("UGuiPrefabs/RecipesPanel", null);
        }

        public void OnButtonMixClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.MixItem))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            var panel = CanvasControl.Instance.ShowPanel<MixItemPanel>("UGuiPrefabs/MixItemPanel", null);
            if (panel != null)
            {
                panel.Refresh();
            }
        }

        /// <summary>
        /// This board button only plays a sound and shows the "working" message box.
        /// </summary>
        public void OnButtonBoardClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            MessageBoxHelper.ShowWorking(null);
        }

        public void OnButtonBaseEventClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.ActivityQuest))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            var panel = CanvasControl.Instance.ShowPanel<BaseEventPanel>("UGuiPrefabs/BaseEventPanel", null);
            panel.Refresh();
        }

        public void OnButtonQuestClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.MainQuest))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            var panel = CanvasControl.Instance.ShowPanel<BattleMenuPanel>("UGuiPrefabs/BattleMenuPanel", null);
            panel.Refresh();
        }

        public void OnButtonStoreClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            SystemSwitchHelper.ShowShopPanel(ShopPanel.EShopPage.Character, null);
        }

        public void OnButtonAdentureClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.TunTownMap))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            var panel = CanvasControl.Instance.ShowPanel<MapPanel>("UGuiPrefabs/MapPanel", null);
            panel.Refresh();
        }

        /// <summary>
        /// Snapping to page 1 leads, through OnRelease and OnLearpComplete, to Room becoming Right.
        /// </summary>
        public void OnButtonToRightRoomClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            Scorll.SnapToIndex(1);
        }

        public void OnButtonToLeftRoomClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            Scorll.SnapToIndex(0);
        }

        public void OnButtonAlbumClicked()
        {
            UIAudioHelper.Play(eAudioType.Enter);
            if (SystemSwitchHelper.IsLock(eSystemSwitchType.Album))
            {
                SystemSwitchHelper.ShowLockMessage(null);
                return;
            }

            var panel = CanvasControl.Instance.ShowPanel<AlbumPanel>("UGuiPrefabs/AlbumPanel", null);
            if (panel != null)
            {
                // Opens the album on its character page.
                panel.SetDefaultPage((int)AlbumPanel.eAlbumPage.Character);
            }
        }

        /// <summary>
        /// If bCanSyncServer stays true, the else branch runs every frame, resetting the timer and
        /// refreshing the badge each time.
        /// </summary>
        void Update()
        {

            if (!bCanSyncServer && ftimestamp < SyncTimeGap)
            {
                ftimestamp += Time.deltaTime;
            }
            else
            {
                bCanSyncServer = true;
                ftimestamp = 0;
                OnTicketRenew();
            }

        }

        /// <summary>
        /// Counts album entries with a non-zero ID whose prize is complete and claimable; for
        /// example IDs 0, 5 and 7 with only 7 claimable give a count of 1.
        /// </summary>
        public void RefreshAlbumNew()
        {
            AlbumNewCount = 0;

            var list = ManagerData.GameData.GetAlbumList();
            var finalList = list.Where(x => x.ID != 0).ToList();
            for (int i = 0; i < finalList.Count; i++)
            {
                if (AlbumHelper.IsCompleteAndMayGetPrize(finalList[i]))
                {
                    AlbumNewCount++;
                }
            }

            // The badge shows only when at least one prize is waiting, though the text is updated
            // even at zero.
            UIHelper.SetActive(NewNotifyImage, AlbumNewCount > 0);
            UIHelper.SetText(NewNotifyText, AlbumNewCount.ToString());
        }

        public Image NewNotifyImage;
        public Text NewNotifyText;

        /// <summary>
        /// SOCKET TEST 
        /// </summary>
        public void OnSocketButtonClicked()
        {
            // Toggles the socket: close if already opened, otherwise register handlers and open.
            if (bSocketConnected)
            {
                manager.Close();
                bSocketConnected = false;
            }
            else
            {
                SocketOpen();
            }
        }
        /// <summary>
        /// Handlers are attached before Open so connect and error events raised on opening are
        /// caught.
        /// </summary>
        private void SocketOpen()
        {
            manager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
            manager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
            manager.Socket.On(SocketIOEventTypes.Error, OnError);

            manager.Socket.On("reconnect", OnReconnect);
            manager.Socket.On("reconnecting", OnReconnecting);
            manager.Socket.On("reconnect_attempt", OnReconnectAttempt);
            manager.Socket.On("reconnect_failed", OnReconnectFailed);

            // Server commands arrive on the "cmd" event and are handled by OnCommandMessage.
            manager.Socket.On("cmd", OnCommandMessage);

            manager.Open();
            bSocketConnected = true;
        }
        /// <summary>
        /// Only works after SocketOpen; asks for text and sends it as a "cmd" event with a
        /// "loudlyPublic" function name.
        /// </summary>
        public void SendChatMessage()
        {
            if (bSocketConnected)
            {
                MessageBox.ShowInputMessage("聊天訊息", "請輸入聊天訊息", (string result) =>
                {
                    // Empty or cancelled input sends nothing.
                    if (string.IsNullOrEmpty(result))
                    {
                        return;
                    }
                    // Payload shape: {"fun":"loudlyPublic","args":{"message":text}}.
                    Dictionary<string, object> command = new Dictionary<string, object>();
                    command.Add("fun", "loudlyPublic");
                    Dictionary<string, object> commandArgs = new Dictionary<string, object>();
                    commandArgs.Add("message", result);
                    command.Add("args", commandArgs);
                    manager.Socket.Emit("cmd", SendMessageCallback, command);
                }, string.Empty);
            }
        }

        void SendMessageCallback(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("ChatMessageCallback !! ");
        }

        /// <summary>
        /// Expects the first argument to be a decoded dictionary; a "player_broadcast" command
        /// shows its message in the reminder UI, and anything else is only logged.
        /// </summary>
        void OnCommandMessage(Socket socket, Packet packet, params object[] args)
        {
            Dictionary<string, object> obj = args[0] as Dictionary<string, object>;

            if (obj.ContainsKey("fun") && obj["fun"].Equals("player_broadcast"))
            {
                Chocoremind.ShowRemind(obj["message"].ToString());
                Debug.Log("player_broadcast : " + obj["message"]);
            }
            else
                Debug.Log("OnCommandMessage : " + obj.ToString());
        }

        void OnServerConnect(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("Connected");
        }

        void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("Disconnected");
        }

        /// <summary>
        /// Without arguments only the raw payload is logged; otherwise the first argument is read
        /// as an Error and its code picks the warning text.
        /// </summary>
        void OnError(Socket socket, Packet packet, params object[] args)
        {
            if (args == null)
            {
                Debug.LogWarning(packet.Payload);
                return;
            }

            Error error = args[0] as Error;

            switch (error.Code)
            {
                case SocketIOErrors.User:
                    Debug.LogWarning("Exception in an event handler!");
                    break;
                case SocketIOErrors.Internal:
                    Debug.LogWarning("Internal error!");
                    break;
                default:
                    Debug.LogWarning("server error!");
                    break;
            }
        }

        void OnReconnect(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("Reconnected");
        }

        void OnReconnecting(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("Reconnecting");
        }

        void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("ReconnectAttempt");
        }

        void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("ReconnectFailed");
        }
        void OnWebSocketOpen(BestHTTP.WebSocket.WebSocket webSocket)
        {
            Debug.Log("websocket open!!!!");
        }

        /// <summary>
        /// Server data refresh
        /// </summary>
        public void OnTicketRenew()
        {
            var tut = FrameworkManager.GetFramework<TutorialManager>();
            if (!tut.IsTutorialFinished(E_TutorialFlag.MainPart2))
            {
                UIHelper.SetActive(FreeGachaNotify, false);
                return;
            }
            var dict = ManagerData.GameData.GetRealGacha();
            bool hasTicket = false;
            foreach (var kvp in dict)
            {
                if (kvp.Enable && kvp.TicketId > 0 && TicketUI.ClientTicketCount(kvp.TicketId) > 0)
                {
                    hasTicket = true;
                    // One usable ticket is enough, so the scan stops at the first match.
                    break;
                }
            }
            UIHelper.SetActive(FreeGachaNotify, hasTicket);
        }


        /// <summary>
        /// Re-enables the scrollers and album button and activates the right room; a Left request
        /// changes nothing, and ToRoom is left untouched.
        /// </summary>
        public void ShowInteractiveRoom(EBaseRoom inRoom)
        {
            if (inRoom == EBaseRoom.Left)
            {
                return;
            }

            UIHelper.SetEnable(Scorll, true);
            UIHelper.SetEnable(ScrollRect, true);
            UIHelper.SetInteractable(AlbumButton, true);

            UIHelper.SetActive(RightRoom, true);
            Room = inRoom;
        }

        /// <summary>
        /// Asks the server who is visiting, and only after the MainPart2 tutorial; FriendComingId
        /// is cleared first so it stays empty when no visitor comes back.
        /// </summary>
        private void GetWhoComing()
        {
            var tut = FrameworkManager.GetFramework<TutorialManager>();
            if (!tut.IsTutorialFinished(E_TutorialFlag.MainPart2))
            {
                return;
            }

            FriendComingId = string.Empty;

            ManagerConnect.Friend.WhoComing((JSONObject _value) =>
            {
                string errorMsg = LocalizeManager.Instance.GetMessage("EventObj_Error");
                // A failed server check ends the callback without changing any state.
                if (ManagerInfo.ServerCallbackCheck(errorMsg, _value, null) == false)
                    return;

                if (_value["visit"]["id"] != null)
                {
                    FriendComingId = _value["visit"]["id"].str;
                    // A visitor is added when flag is 0 or their id is not yet cached, so with a
                    // non-zero flag the same friend is added once per cache period.
                    if ((_value["visit"]["flag"].IntNum == 0) || (!IsPlayerIdCahce(strWhoComingPref, FriendComingId)))
                    {
                        TeamMembers.AddFriendMember(_value["visit"]["leader"].IntNum, _value["visit"]["name"].str, _value["visit"]["flag"].IntNum == 0);
                        SetPlayerIdCahce(strWhoComingPref, FriendComingId);
                    }
                }

            });
        }

        /// <summary>
        /// Id of the last visitor the server reported, or empty when none was reported.
        /// </summary>
        public string FriendComingId { get; protected set; }

        /// <summary>
        /// Linear search of the cached id list for the given key; an expired or absent cache has no
        /// list, so it returns false.
        /// </summary>
        public bool IsPlayerIdCahce(string inKey, string inID)
        {
            var obj = GetPlayerIdCahceList(inKey);
            if (obj.HasField("list"))
            {
                var objlist = obj["list"];
                for (int i = 0; i < objlist.Count; i++)
                {
                    var item = objlist[i];
                    if (item.str.Equals(inID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds an id to the cached list and writes it back to PlayerPrefs.
        /// </summary>
        public void SetPlayerIdCahce(string inKey, string inID)
        {
            var strlist = new List<string>();
            var obj = GetPlayerIdCahceList(inKey);
            if (obj.HasField("list"))
            {
                var objlist = obj["list"];
                for (int i = 0; i < objlist.Count; i++)
                {
                    var item = objlist[i];
                    strlist.Add(item.str);
                }
                // The object is rebuilt with only its old "time" so that adding "list" below does
                // not keep the old list too, and the expiry stays the same.
                var newobj = new JSONObject();
                newobj.AddField("time", obj["time"].str);
                obj = newobj;
            }
            // Ids are kept unique.
            if (!strlist.Contains(inID))
            {
                strlist.Add(inID);
            }
            var listObj = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var itm in strlist)
            {
                listObj.Add(itm);
            }
            obj.AddField("list", listObj);

            PlayerPrefs.SetString(inKey, obj.ToString());
            // Saving at once writes the cache to storage now.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns the stored cache while it is unexpired; once DateTimeNow passes its stored time,
        /// the key is deleted and a fresh object is returned.
        /// </summary>
        public JSONObject GetPlayerIdCahceList(string inKey)
        {
            if (PlayerPrefs.HasKey(inKey))
            {
                var str = PlayerPrefs.GetString(inKey);
                var obj = new JSONObject(str, -2, false, false);
                var timeobj = obj["time"].str;
                var expiry = DateTimeHelper.GetDateTime(timeobj);
                var timeSpan = DateTimeHelper.DateTimeNow.Subtract(expiry);
                // A positive span means the stored time is already in the past, so the cache has
                // expired.
                if (timeSpan.TotalSeconds > 0)
                {
                    PlayerPrefs.DeleteKey(inKey);
                }
                else
                {
                    return obj;
                }
            }

            var newobj = new JSONObject();
            // A new cache expires one day after the date from DateTimeHelper.GetUtcDate, written
            // in the same format GetDateTime reads back above.
            var endTime = DateTimeHelper.GetDateTime(DateTimeHelper.GetUtcDate()).AddDays(1);
            var endStr = endTime.ToString("yyyy/MM/dd HH:mm:ss");
            newobj.AddField("time", endStr);
            return newobj;
        }

    }
}
