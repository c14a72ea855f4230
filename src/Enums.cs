/// <summary>
/// Enumerations shared across the game: kinds of owned things, growth classes, battle kinds and
/// star conditions, skill targets, difficulty, sign-in types and scenes. Members take numeric
/// values from zero in the order listed, and those values are what gets saved, so eLoginType.Device
/// is 0 and Facebook is 1. Reordering members changes stored values. Renaming an E_OwnerKind member
/// changes the "Icon_" sprite name GeneralIcon builds from it.
/// </summary>
public enum E_OwnerKind
{
    None,
    Item,
    Material,
    Equip,
    Crystal,
    Character,
    CharacterFragment,
    ShopItem,
    Coin,
    FriendCoin,
}

public enum E_GrowClass
{
    Soldier,
    Normal,
}

public enum E_BattleKind
{
    Battle,
}

/// <summary>
/// How a star of a battle is won.
/// </summary>
public enum E_BattleEndCondition
{
    None,
    BattleWin,
    AllSurvive,
    RoundCount,
    TeamMemberLess,
    TeamMemberMore,
    UseItemCount,
    UseActiveSkillCount,
    NonItem,
    SpecificCharacterOn,
    SpecificCharacterWin,
    SpecificItemUsed,
    SpecificItemToBoss,
    SpecificSkillLaunched,
    SpecificSkillToBoss,
    SkillKnockDown,
}

public enum E_SkillKind_Target
{
    TotalHP,
    Damage,
    Imprison,
    Invisible,
    ConfusionInvalid,
    FascinationInvalid,
    PoisonInvalid,
    ParalysisInvalid,
    ImprisonInvalid,
    FreezeInvalid,
    BurnInvalid,
    DisableInvalid,
    ControlInvalid,
    SwitchPropertyInvalid,
    MarkSymbol,
}

public enum eBattleDifficulty
{
    Easy,
    Normal,
    Hard,
}

public enum E_Feature { None, }
public enum E_Mold { Impulse, }
public enum eCharacterSize { Normal, }
public enum eCreatureType { Undefine, Cat, }
public enum eLeaderSkill { None, AtkUp, }
public enum E_Skill_Amount { Unit, }
public enum eSexType { UnDefine, }
public enum eJoinType { Bronze, }
public enum E_MaterialType { None, }
public enum E_Property { Physical, }
public enum E_Specialty { None, }
public enum eAlbumType { Combo, }
public enum E_ServerIdx { Local, }
public enum eLoginType { Device, Facebook, }
public enum E_Scene { MainGame, MainStoryMap, }
