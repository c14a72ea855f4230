// Stand-in for the DragonU3DSDK plug-in: the one type a file names (an alias in ShopPanel.cs), nothing of it used.
namespace DragonU3DSDK.Network.API.Protocol
{
	public class CardData { }
}
