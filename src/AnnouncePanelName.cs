/*
 * Names the panels an announcement can point to; the lowercase none is first, so it is zero and
 * every unset value of this type.
 */
using DragonU3DSDK.Asset;
using DragonU3DSDK.Network.API.Protocol;
using UnityEngine;
using UnityEngine.UI;
public enum AnnouncePanelName
{
	none,
	Battle,
	Lottery,
	Mission,
	Adventure,
	Friend,
	BackPack,
	Achievement,
	DailyAchi,
	EquipReform,
	Mix,
	Recipe,
	Announce,
	Store,
	OpenUrl,
	Despatch,
	AnnounceDetail,
}
