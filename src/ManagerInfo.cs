using System;
using UGui;
using ZalviMex.NetworkData;

/// <summary>
/// The game's shared settings and the checks of the server's answers.
/// </summary>
public static class ManagerInfo
{
    /// <summary>
    /// Resources folder of the Spine data.
    /// </summary>
    public const string SDataPath = "Spine/";

    /// <summary>
    /// Resources folder of the UI effects.
    /// </summary>
    public const string NewUiFxPath = "Effects/UI/";

    /// <summary>
    /// The Spine animation's name.
    /// </summary>
    public static string Animation(E_Anim inAnim)
    {
        return inAnim.ToString();
    }

    /// <summary>
    /// True for an answer without error; otherwise shows the error under inTitle (inCallback runs when it is
    /// closed) and gives false.
    /// </summary>
    public static bool ServerCallbackCheck(string inTitle, JSONObject inValue, Action inCallback = null)
    {
        if (inValue != null && !inValue.HasField("error"))
            return true;
        int code = inValue == null ? 0 : inValue.GetIntValue("error");
        MessageBox.ShowMessage(inTitle, LocalizeManager.Instance.GetMessage("Server_" + code), inCallback);
        return false;
    }

    public static void ShowServerErrorMessage(NetworkError inError)
    {
        MessageBoxHelper.ShowServerErrorCode(inError.Code);
    }

    public static E_OwnerKind CostKindToOwnerKind(E_CostKind inCostKind)
    {
        switch (inCostKind)
        {
            case E_CostKind.Coin:
                return E_OwnerKind.Coin;
            case E_CostKind.Crystal:
                return E_OwnerKind.Crystal;
            case E_CostKind.FriendCoin:
                return E_OwnerKind.FriendCoin;
        }
        return E_OwnerKind.None;
    }
}

/// <summary>
/// What a price is paid in.
/// </summary>
public enum E_CostKind
{
    Coin,
    Crystal,
    FriendCoin,
}

/// <summary>
/// The characters' Spine animations.
/// </summary>
public enum E_Anim
{
    Idle,
    Atk,
    Atk2,
    Buff,
    Catch,
    Weak,
    Win,
}
