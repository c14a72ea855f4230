using System;
using System.Collections.Generic;

/// <summary>
/// A lottery (gacha) table row (Resources/Tables/Lottery): whether it is on, and the ticket that pays for a draw
/// (0: none); its prize kind, price in a currency, dates ("yyyyMMddHHmm", server time), texts, the chances shown
/// (percent) and the prize tables.
/// </summary>
[Serializable]
public struct baseLottery
{
    public int ID;
    public bool Enable;
    public int TicketId;
    public E_LotteryGiftKind MainLotteryGiftKind;
    public E_CostKind CostType;
    public int OnShotCostValue;
    public int MutiShotCostVale;
    public int MutiShotCount;
    public string DateStart;
    public string DateEnd;
    public string Description;
    public string GachaSlogan1;
    public string GachaSlogan2;
    public List<baseLotteryChance> EquipQualityChances;
    public int MaterialChance;
    public int FragmentChances;
    public int ItemChances;
    public List<baseLotteryTable> Tables;
}

/// <summary>
/// The chance (percent) of an equipment quality.
/// </summary>
[Serializable]
public struct baseLotteryChance
{
    public int Quality;
    public int Chance;
}

/// <summary>
/// A lottery's prize table: each gift drawn by its Chances.
/// </summary>
[Serializable]
public struct baseLotteryTable
{
    public List<baseGift> Gifts;
}

/// <summary>
/// A lottery's main prize kind.
/// </summary>
public enum E_LotteryGiftKind
{
    Equip,
    Item,
    Character,
    Material,
    Mix,
}
