// Stand-in for the game's Socket.IO server, in process: it takes connections at addresses on this machine
// and broadcasts what a client emits to every socket connected to the same address. Its one command,
// "cmd" {fun:"loudlyPublic", args:{message}}, goes out as "cmd" {fun:"player_broadcast", message}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using BestHTTP.SocketIO;
using UnityEngine;

namespace Server
{
    public static class SocketHub
    {
        private static readonly List<Socket> sockets = new List<Socket>();

        static SocketHub() { EngineLoop.OnReset += () => { foreach (var s in sockets) s.IsOpen = false; sockets.Clear(); }; }

        /// <summary>The sockets connected now.</summary>
        public static IReadOnlyList<Socket> Connected { get { return sockets; } }

        internal static void Connect(Socket socket)
        {
            var uri = socket.Manager.Uri;
            if (!uri.IsLoopback && !string.Equals(uri.Host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                socket.Raise("error", null, new object[] { new Error(SocketIOErrors.Internal, "No server at " + uri.Authority) });
                return;
            }
            socket.IsOpen = true;
            sockets.Add(socket);
            socket.Raise("connect", Encode("connect"), new object[0]);
        }

        internal static void Disconnect(Socket socket)
        {
            socket.IsOpen = false;
            sockets.Remove(socket);
            socket.Raise("disconnect", Encode("disconnect"), new object[0]);
        }

        /// <summary>Takes an event from a client.</summary>
        internal static void Receive(Socket from, string eventName, string payload)
        {
            var args = Decode(payload);
            if (eventName == "cmd" && args.Length > 0 && args[0] is Dictionary<string, object> cmd && Equals(cmd.GetValueOrDefault("fun"), "loudlyPublic")
                && cmd.GetValueOrDefault("args") is Dictionary<string, object> a)
                payload = Encode("cmd", new Dictionary<string, object> { { "fun", "player_broadcast" }, { "message", a.GetValueOrDefault("message") } });
            Send(from.Manager.Uri.Authority, eventName, payload);
        }

        /// <summary>Sends an event to every socket connected to the address (host:port).</summary>
        public static void Broadcast(string authority, string eventName, params object[] args) { Send(authority, eventName, Encode(eventName, args)); }

        private static void Send(string authority, string eventName, string payload)
        {
            foreach (var s in sockets.Where(s => s.Manager.Uri.Authority == authority).ToList())
                s.Raise(eventName, payload, Decode(payload));
        }

        internal static string Encode(string eventName, params object[] args)
        {
            return JsonSerializer.Serialize(new object[] { eventName }.Concat(args), new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        /// <summary>The arguments of a packet's JSON text (after the event name).</summary>
        internal static object[] Decode(string payload)
        {
            using (var doc = JsonDocument.Parse(payload))
                return doc.RootElement.EnumerateArray().Skip(1).Select(Value).ToArray();
        }

        private static object Value(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Value).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
