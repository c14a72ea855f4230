/// <summary>
/// Holds one character's end-of-battle numbers as plain int fields, and is marked Serializable so
/// its fields can be serialized.
/// </summary>
[System.Serializable]
public struct BattleEndCharacterData
{
	public int character_id;

	public int character_level;

	public int character_exp;

	public int character_allexp;

	public int character_equip;

	public int character_friendship;

	public int character_buff;
}
