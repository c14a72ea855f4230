/// <summary>
/// None is 0 and the default; the other members keep implicit positions.
/// </summary>
public enum ActivityRewardImage
{
	None,
	Chest, //特典是宝箱
	Character, //特典是角色
}
