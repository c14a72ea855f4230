using System;

public static partial class ManagerConnect
{
    public static ConnectRevision Revision = new ConnectRevision();
}

public partial class ConnectLogin
{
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
public partial class ConnectRevision
{
    /// <summary>
    /// Sets the quick password {acc, pwd} that moves the account to another device.
    /// </summary>
    public void SetFastPwd(JSONObject inJson, Action<JSONObject> inCallback)
    {
        ManagerConnect.JsonConnect("/revision/set_fast_pwd", inJson, inCallback);
    }
}
