// Stand-in for the game's server: one plain in-process server that answers each request path the client sends,
// from the request and a small player state read from the starting save (StartingSave.json beside the program).
// Each partial file adds its paths: `static readonly bool _x = On("/path", Handler);`.
using System;
using System.Collections.Generic;
using System.IO;

namespace Server
{
	public static partial class GameServer
	{
		private static Dictionary<string, Func<JSONObject, JSONObject>> handlers;

		/// <summary>The player state, as the starting save holds it.</summary>
		public static JSONObject State { get; private set; }

		private static readonly bool _login = On("/login", Login);

		static GameServer() { Reset(); }

		/// <summary>Back to the starting save.</summary>
		public static void Reset()
		{
			State = new JSONObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Server", "StartingSave.json")));
		}

		/// <summary>Registers the handler of a path; for field initializers of the partial files.</summary>
		public static bool On(string path, Func<JSONObject, JSONObject> handler)
		{
			(handlers ??= new Dictionary<string, Func<JSONObject, JSONObject>>())[path] = handler;
			return true;
		}

		/// <summary>Answers the JSON text of a request with JSON text, as the network would carry it.</summary>
		public static string Request(string path, string body)
		{
			Func<JSONObject, JSONObject> handler;
			if (!handlers.TryGetValue(path, out handler)) return Error(404).ToString();
			return handler(new JSONObject(body)).ToString();
		}

		/// <summary>An error answer: {"error":code}.</summary>
		public static JSONObject Error(int code)
		{
			JSONObject answer = new JSONObject(JSONObject.Type.OBJECT);
			answer.AddField("error", code);
			return answer;
		}

		/// <summary>The whole player state and the server time (Unix seconds).</summary>
		private static JSONObject Login(JSONObject request)
		{
			JSONObject answer = new JSONObject(State.ToString());
			answer.AddField("server_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			return answer;
		}
	}
}
