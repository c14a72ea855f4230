using System;
using System.Collections.Generic;

/// <summary>
/// One difficulty of a battle. The localized description is not part of the row's JSON; it comes from the
/// battle's localization under KeyDescription.
/// </summary>
[Serializable]
public class unitBattleInfo
{
    public const string LocalizeKeyDescription = "{0}_{1}_Description";

    public eBattleDifficulty eDifficulty;
    public int ID;
    public string SceneryID = string.Empty;
    public int Biscuit;
    public int TicketId;
    public int Exp;
    public int Coin;
    public int CreativePoint;
    public bool Enable;
    public List<StarCondition> Stars = new List<StarCondition> { new StarCondition(), new StarCondition(), new StarCondition() };
    public List<baseGift> Drops = new List<baseGift>();
    public int[] Lotterys = new int[4];
    public List<unitWave> Waves = new List<unitWave>();
    public int ActivityBattleWinScoreMax;
    public int ActivityBattleWinScoreMin;
    public int ActivityBattleUseItemScorePower;
    public string Background = string.Empty;
    public int AdviceLevel;
    public E_SkillKind_Target[] AdviceItemsKind = new E_SkillKind_Target[unitBattle.AdviceItemCount];
    public string BGM = string.Empty;
    [NonSerialized]
    public baseLocalMessage LocalizeDescription = new baseLocalMessage();

    public string KeyDescription => string.Format(LocalizeKeyDescription, ID, (int)eDifficulty);

    public unitBattleInfo() { }

    /// <summary>
    /// Its own lists and star conditions; the waves themselves are shared.
    /// </summary>
    public unitBattleInfo(unitBattleInfo inOther)
    {
        eDifficulty = inOther.eDifficulty;
        ID = inOther.ID;
        SceneryID = inOther.SceneryID;
        Biscuit = inOther.Biscuit;
        TicketId = inOther.TicketId;
        Exp = inOther.Exp;
        Coin = inOther.Coin;
        CreativePoint = inOther.CreativePoint;
        Enable = inOther.Enable;
        Stars = inOther.Stars.ConvertAll(x => new StarCondition { EndType = x.EndType, ConditionValue = x.ConditionValue });
        Drops = new List<baseGift>(inOther.Drops);
        Lotterys = (int[])inOther.Lotterys.Clone();
        Waves = new List<unitWave>(inOther.Waves);
        ActivityBattleWinScoreMax = inOther.ActivityBattleWinScoreMax;
        ActivityBattleWinScoreMin = inOther.ActivityBattleWinScoreMin;
        ActivityBattleUseItemScorePower = inOther.ActivityBattleUseItemScorePower;
        Background = inOther.Background;
        AdviceLevel = inOther.AdviceLevel;
        AdviceItemsKind = (E_SkillKind_Target[])inOther.AdviceItemsKind.Clone();
        BGM = inOther.BGM;
        LocalizeDescription = inOther.LocalizeDescription;
    }
}

/// <summary>
/// A star of a battle: the condition and its value.
/// </summary>
[Serializable]
public class StarCondition
{
    public E_BattleEndCondition EndType;
    public int ConditionValue;
}

/// <summary>
/// One wave of a battle difficulty. BossIdx and the chat ids use -1 for none.
/// </summary>
[Serializable]
public class unitWave
{
    public const string LocalizeKeyText = "{0}_{1:00}_Text";

    public int BattleId;
    public int WaveId;
    public bool IsRun;
    public bool IsTalk;
    public int BossIdx = -1;
    public int PreChatID = -1;
    public int AftChatID = -1;
    public List<baseEnemy> Enemys = new List<baseEnemy>();
    public eBattleDifficulty eDifficulty;
    [NonSerialized]
    public baseLocalMessage LocalizeText = new baseLocalMessage();

    public string KeyText => string.Format(LocalizeKeyText, BattleId, WaveId);
}
