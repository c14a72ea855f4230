/*
 * Declares the shop sale kinds and the shop types; in both, None is first, so it is zero and the
 * value an unset field holds.
 */
using UnityEngine;
using DragonU3DSDK.Asset;
using DragonU3DSDK.Network.API.ILProtocol;
using UnityEngine.UI;
using Coredrop;
using Solmeto;
using CardData = DragonU3DSDK.Network.API.Protocol.CardData;


public enum EShopOnSaleType
{
	None,
	Discount,
	Bonus,
}
public enum EShopType
{
	None,
	Crystal,
	CrystalPackage,
	CoinPackage,
	Character,
}
