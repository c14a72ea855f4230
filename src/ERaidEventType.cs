/*
 * Tells the two raid event kinds apart; WorldBoss is first, so it is zero and an unset value.
 */
using UnityEngine;
using UnityEngine.UI;
using Solmeto;
using DragonU3DSDK.Network.API.Protocol;
using DragonU3DSDK.Asset;
using DragonU3DSDK.Service;
using DragonU3DSDK.Network.API.ILProtocol;
using DragonU3DSDK.Network.API;
public enum ERaidEventType
{
	WorldBoss,
	FriendBoss,
}
