using System;

public static partial class ManagerConnect
{
    public static ConnectFriend Friend = new ConnectFriend();
}

/// <summary>
/// Friend requests.
/// </summary>
public class ConnectFriend
{
    /// <summary>
    /// The friend visiting today: {visit:{id, flag (0 while the gift is unclaimed), leader, name}}; visit is empty
    /// when nobody comes.
    /// </summary>
    public void WhoComing(Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/friend/who_coming", new JSONObject(JSONObject.Type.OBJECT), inCallback);
    }

    /// <summary>
    /// Claims the visiting friend's gift: {reward}.
    /// </summary>
    public void WhoComingRward(Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/friend/who_coming_reward", new JSONObject(JSONObject.Type.OBJECT), inCallback);
    }

    /// <summary>
    /// Claims the bonus of a friend's room: {reward}.
    /// </summary>
    public void FriendShiny(string inFriendId, Action<JSONObject> inCallback)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("friend_id", inFriendId);
        ManagerConnect.JsonConnect("/friend/shiny", json, inCallback);
    }
}
