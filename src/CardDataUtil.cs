/*
 * Declares three plain enums with no behavior of their own: sort directions, the kinds of list a
 * sort applies to, and the ways a ticket can be used.
 */
using System;
using DragonU3DSDK.Config;
using DragonU3DSDK.Network.API.Protocol;
using DragonU3DSDK.Network.API.GameAPI;
using UnityEngine;
using DragonU3DSDK.Storage;
using DragonU3DSDK.Network.API;
using Dota;
using Solmeto;
using MirrorSpace.Entity;
using DragonU3DSDK.Asset;
using Object = UnityEngine.Object;
using WMNpcExQ;
using SolmetoURPReader;

/// <summary>
/// Desc is first, so it is zero and default(ESortDirection).
/// </summary>
public enum ESortDirection
{
	Desc,
	Asc,
}
public enum ESortType
{
	SortCharacter,
	SortEquip,
	SortUpgradeEquips,
	SortItem,
	SortMaterial,
	SortShopItem,
	SortMix,
	SortFriend,
	SortCharcterFragment,
	SortGuildMember,
	SortTicket,
}
public enum ETicketUseType
{
	None,
	Lottery,
}
