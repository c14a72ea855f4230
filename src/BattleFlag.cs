using System;
using System.Collections.Generic;

/// <summary>
/// A battle cleared at a difficulty, with the stars won (three).
/// </summary>
[Serializable]
public class BattleFlag
{
    public int BattleID;
    public eBattleDifficulty Difficulty;
    public bool[] BattleStarArray = new bool[3];

    public List<bool> BattleStarList => new List<bool>(BattleStarArray);

    public bool IsFullStar => Array.TrueForAll(BattleStarArray, x => x);
}
