/*
 * Lists the activity kinds; None is first, so it is zero and the default value.
 */
using Coredrop;
using DragonU3DSDK.Asset;
using UnityEngine;
using UnityEngine.UI;
public enum ActivityType
{
	None,
	Battle,
	BattleReward,
	FirstBuyBonus,
	FirstBuyDouble,
	ContinuousBuy,
	BuyItemBonus,
	AccumulationBuy,
	TimerReward,
}
