using System;

/// <summary>
/// The game's server requests, one group a field (Login, ...). Each area adds its groups in its own part.
/// </summary>
public static partial class ManagerConnect
{
    public static ConnectLogin Login = new ConnectLogin();

    /// <summary>
    /// Sends a path and its JSON body to the game server and calls back with the answer.
    /// </summary>
    public static void JsonConnect(string inPath, JSONObject inJson, Action<JSONObject> inCallback)
    {
        JSONObject answer = new JSONObject(Server.GameServer.Request(inPath, inJson.ToString()));
        if (inCallback != null)
            inCallback(answer);
    }
}

/// <summary>
/// Login requests.
/// </summary>
public partial class ConnectLogin
{
    /// <summary>
    /// The answer holds the player's id and save, and the server time.
    /// </summary>
    public void DoLogin(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/login", inJson, inCallback);
    }
}
