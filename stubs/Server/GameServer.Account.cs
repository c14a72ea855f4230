// Stand-in for the game's server: the account the player's save is bound to (a Facebook account, or the device's
// with its quick password).
namespace Server
{
	public static partial class GameServer
	{
		public const int ErrorAccountBound = 2024, ErrorAccount = 2025;

		private static readonly bool _register = On("/login/account_register", AccountRegister);
		private static readonly bool _fastPwd = On("/revision/set_fast_pwd", SetFastPwd);

		/// <summary>{acc, pwd, type} → {}; a save already bound to another Facebook account refuses.</summary>
		private static JSONObject AccountRegister(JSONObject request)
		{
			if (State.GetStrValue("account_type") == "1" && State.GetStrValue("account") != request.GetStrValue("acc")) return Error(ErrorAccountBound);
			State.SetField("account", request.GetStrValue("acc"));
			State.SetField("account_type", request.GetStrValue("type"));
			return new JSONObject(JSONObject.Type.OBJECT);
		}

		/// <summary>{acc, pwd} → {}; the account must be the save's.</summary>
		private static JSONObject SetFastPwd(JSONObject request)
		{
			if (State.GetStrValue("account") != request.GetStrValue("acc")) return Error(ErrorAccount);
			State.SetField("fast_pwd", request.GetStrValue("pwd"));
			return new JSONObject(JSONObject.Type.OBJECT);
		}
	}
}
