/*
 * Lists the in-app purchase platforms; None is first, so it is zero and any unset value.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Solmeto;
using Coredrop;
using DragonU3DSDK.Network.API;
using DragonU3DSDK.Network.API.ILProtocol;
using DragonU3DSDK.Network.API.Protocol;
using DragonU3DSDK.Storage;
using DragonU3DSDK.Utils;
public enum EIapPlatform
{
	None,
	Apple,
	Google,
	Mol,
	MyCard,
}
