/*
 * Declares the mood, appetite and pet room decoration enums; in each one, the first member is zero
 * and the default.
 */
using DG.Tweening;
using DragonU3DSDK.Asset;
using DragonU3DSDK.Network.API.Protocol;
using INX.SpineQueue;
using LitJson;
using UnityEngine;
public enum ECharMood
{
	Worse,
	Ordinary,
	Great,
}
public enum ECharAppetite
{
	Worse,
	Great,
}
public enum EDecoration
{
	// 牆壁
	PetRoomWall,

	// 地板
	PetRoomFloor,
}
