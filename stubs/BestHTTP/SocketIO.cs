// Stand-in for BestHTTP's Socket.IO client (BestHTTP.SocketIO): a manager whose root socket connects to the
// in-process socket server (Server.SocketHub) at the manager's address; events and their arguments travel
// as JSON text, as on the wire, and arrive as Dictionary<string, object> / List<object> / double / string / bool.
using System;
using System.Collections.Generic;
using Server;

namespace BestHTTP.SocketIO
{
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);

    public enum SocketIOEventTypes { Unknown = -1, Connect = 0, Disconnect = 1, Event = 2, Ack = 3, Error = 4 }
    public enum SocketIOErrors { UnknownTransport = 0, UnknownSid, BadHandshakeMethod, BadRequest, Internal, User, Custom }

    public sealed class SocketOptions
    {
        public bool AutoConnect = true;
        public bool Reconnection = true;
    }

    public sealed class Error
    {
        public SocketIOErrors Code { get; private set; }
        public string Message { get; private set; }
        public Error(SocketIOErrors code, string msg) { Code = code; Message = msg; }
        public override string ToString() { return string.Format("Code: {0} Message: \"{1}\"", Code, Message); }
    }

    public sealed class Packet
    {
        /// <summary>The JSON text of the packet: [eventName, args...].</summary>
        public string Payload { get; internal set; }
    }

    public sealed class SocketManager
    {
        public Uri Uri { get; private set; }
        public SocketOptions Options { get; private set; }
        public Socket Socket { get; private set; }

        public SocketManager(Uri uri, SocketOptions options)
        {
            Uri = uri;
            Options = options ?? new SocketOptions();
            Socket = new Socket(this);
            if (Options.AutoConnect) Open();
        }

        public void Open() { if (!Socket.IsOpen) SocketHub.Connect(Socket); }

        public void Close() { if (Socket.IsOpen) SocketHub.Disconnect(Socket); }
    }

    public sealed class Socket
    {
        private readonly Dictionary<string, List<SocketIOCallback>> handlers = new Dictionary<string, List<SocketIOCallback>>();
        public SocketManager Manager { get; private set; }
        public bool IsOpen { get; internal set; }

        internal Socket(SocketManager manager) { Manager = manager; }

        /// <summary>Adds a handler; handlers added twice are called twice.</summary>
        public void On(string eventName, SocketIOCallback callback)
        {
            if (!handlers.TryGetValue(eventName, out var list)) handlers[eventName] = list = new List<SocketIOCallback>();
            list.Add(callback);
        }

        public void On(SocketIOEventTypes type, SocketIOCallback callback) { On(type.ToString().ToLowerInvariant(), callback); }

        /// <summary>Sends an event to the server; the ack callback is called once the server has taken it.</summary>
        public Socket Emit(string eventName, SocketIOAckCallback callback, params object[] args)
        {
            if (!IsOpen) return this;
            SocketHub.Receive(this, eventName, SocketHub.Encode(eventName, args));
            if (callback != null) Call(() => callback(this, new Packet { Payload = "[]" }, new object[0]));
            return this;
        }

        /// <summary>An event from the server: its handlers are called with the decoded arguments; a handler that throws
        /// raises "error" with SocketIOErrors.User.</summary>
        internal void Raise(string eventName, string payload, object[] args)
        {
            if (!handlers.TryGetValue(eventName, out var list)) return;
            var packet = new Packet { Payload = payload };
            foreach (var h in list.ToArray())
                if (!Call(() => h(this, packet, args)) && eventName != "error")
                    Raise("error", payload, new object[] { new Error(SocketIOErrors.User, "Exception in an event handler") });
        }

        private static bool Call(Action action)
        {
            try { action(); return true; }
            catch (Exception e) { UnityEngine.Debug.LogException(e); return false; }
        }
    }
}

namespace BestHTTP.WebSocket
{
    public sealed class WebSocket { }
}
