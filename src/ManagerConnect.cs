using System;

/// <summary>
/// The game's server requests, one group a field (Login, ...); each other part holds a group and its field.
/// </summary>
public static partial class ManagerConnect
{
    public static ConnectLogin Login = new ConnectLogin();
    public static ConnectRevision Revision = new ConnectRevision();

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
public class ConnectLogin
{
    /// <summary>
    /// The answer holds the player's id and save, and the server time.
    /// </summary>
    public void DoLogin(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/login", inJson, inCallback);
    }

    /// <summary>
    /// Binds the player to the account {acc, pwd, type} (type 1: Facebook).
    /// </summary>
    public void DoAccountRegister(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/login/account_register", inJson, inCallback);
    }
}

/// <summary>
/// Account requests.
/// </summary>
public class ConnectRevision
{
    /// <summary>
    /// Sets the quick password {acc, pwd} that moves the account to another device.
    /// </summary>
    public void SetFastPwd(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/revision/set_fast_pwd", inJson, inCallback);
    }
}
