using System;
using SimpleJson;
using UnityEngine;
using ZalviMex.NetworkData;

/// <summary>
/// How a request is sent.
/// </summary>
public enum E_ConnectType
{
    Get,
    Post,
}

/// <summary>
/// Sends a request's JSON to the game server and calls back with its error (the answer's "error" code; 0 for none)
/// and the answer.
/// </summary>
public class baseConnect : MonoBehaviour
{
    public void JsonConnectNew(string inPath, E_ConnectType inType, JsonObject inJson, Action<NetworkError, JsonObject> inCallback, bool inWait)
    {
        JsonObject answer = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Server.GameServer.Request(inPath, inJson.ToString()));
        object code;
        NetworkError error = new NetworkError { Code = answer.TryGetValue("error", out code) ? Convert.ToInt32(code) : 0 };
        if (inCallback != null)
            inCallback(error, answer);
    }
}
