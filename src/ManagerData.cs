/*
 * Defines the static game-table records: reward entries, enemy slots inside waves, waves inside
 * battles, spine resource pairs and character definitions, plus a per-character training record.
 * Each struct's parameterless Init() sets defaults and allocates its fixed-size arrays, so a
 * freshly declared struct has null arrays until Init() runs. A battle owns an ordered list of
 * waves, and ReIndex writes each wave's battle and wave numbers back into it. A wave holds six
 * enemy slots, and each enemy slot can build new runtime character, equipment and AI objects on
 * demand. Character chat lines sit in one flat array addressed by mood, appetite and a variant
 * number. TrainingData combines stored training counts with parameters from ManagerData.GameData
 * to derive level caps, using fixed fallbacks for some of them before that data is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A value type, so a setter changes the stored data only when it is called on a variable or array
/// element directly, not on a copy read out of a List or property.
/// </summary>
[System.Serializable]
public struct baseGift
{
    public E_OwnerKind GiftKind;
    public int GiftID;                       // 실제 획득가능한 유닛쪽 럭키보드 키가 존재 ( 경우에 따라 다른 럭키보드를 찾아야 함 )
    public int GiftCount;                // 획득할 수량
    public int Chances;                  // 획득 휙 ( % )
    public int Quality;                  // 품질 

    /// <summary>
    /// Sets every field to zero or None except Quality, which starts at 1.
    /// </summary>
    public void Init()
    {
        GiftKind    =   E_OwnerKind.None;
        GiftID      =   0;
        GiftCount   =   0;
        Chances     =   0;
        Quality     =   1;
    }

    /// <summary>
    /// Quality is not read here, so it keeps its current value: 0 for a default-constructed struct,
    /// or 1 if Init() ran first.
    /// </summary>
    public void Init( JSONObject _json )
    {
        GiftKind    =   (E_OwnerKind)_json.GetIntValue("GiftKind");
        GiftID      =   _json.GetIntValue("GiftID");
        GiftCount   =   _json.GetIntValue("GiftCount");
        Chances     =   _json.GetIntValue("Chances");
    }

    /// <summary>
    /// Looks up how many the player currently holds in ManagerSave.Player. Only Item and Material
    /// kinds are counted, and an ID with no saved record gives 0, as does every other kind.
    /// </summary>
    public int OwnerCount
    {
        get
        {
            switch (GiftKind)
            {
                case E_OwnerKind.Item:
                    unitItem _item = ManagerSave.Player.FindItem(GiftID);

                    return _item == null ? 0 : _item.OwnerCount;

                case E_OwnerKind.Material:
                    unitMaterial _material = ManagerSave.Player.FindMaterial(GiftID);

                    return _material == null ? 0 : _material.Count;

                default:
                    return 0;
            }
        }
    }

    #region 에디터
    public void SetKind(E_OwnerKind _kind)
    {
        GiftKind = _kind;
    }

    public void SetID(int _id)
    {
        GiftID = _id;
    }

    public void SetGiftCount(int _count)
    {
        GiftCount = _count;
    }

    public void SetChances(int _chances)
    {
        Chances = _chances;
    }

    public void SetQuality(int _quality)
    {
        Quality = _quality;
    }
    #endregion
}

/// <summary>
/// One enemy slot of a wave; an ID of 0 leaves the slot without a character.
/// </summary>
[System.Serializable]
public struct baseEnemy
{
    public int      ID;
    public int      Level;
    public E_GrowClass GrowClass;               // 등급
    public int      AIMold;                     // Ai 우선순위
    public int      Equip;
    public float    CharScale;
    public int EquipLevel;
    public int[] SkillLv;
    /// <summary>
    /// SkillLv gets three entries, all zero, so Character always has a skill array to hand on.
    /// </summary>
    public void Init()
    {
        ID          = 0;
        Level     = 1;
        GrowClass   = E_GrowClass.Soldier;
        AIMold = 0;
        Equip = 0;
        CharScale = 1;
        EquipLevel = 1; 
        SkillLv = new int[3];
    }

    /// <summary>
    /// Fills the slot from an avatar setting. AIMold is not set here and keeps its current value.
    /// GrowClass comes from the character table when the ID is positive; otherwise it keeps
    /// whatever it held before.
    /// </summary>
    public void Init(ZalviMex.AvatarSetting inAvatar, float inCharScale)
    {
        ID = inAvatar.ID;
        Level = inAvatar.Level;
        GrowClass = ID > 0 ? ManagerData.GameData.GetCharacter(ID).GrowClass : GrowClass;
        Equip = inAvatar.EquipID;
        EquipLevel = inAvatar.EquipLevel;
        SkillLv = inAvatar.SkillLv.ToArray();
        CharScale = inCharScale;
    }

    /// <summary>
    /// Builds a new unitCharacter on every access and returns null when ID is 0. The level, grow
    /// class and skill levels are assigned after Character_SetInfo, so the enemy's values are the
    /// last ones written.
    /// </summary>
    public unitCharacter Character
    {
        get
        {
            unitCharacter _Character = new unitCharacter();

            if (ID != 0)
            {
                _Character.Character_SetInfo(ID);
                _Character.Level = Level;
                _Character.Info.GrowClass = GrowClass;
                _Character.Training.SkillTraining = SkillLv;
            }
            else
            {
                _Character = null;
            }

            return _Character;
        }
    }

    /// <summary>
    /// Always builds a new equipment object, even when Equip is 0, and applies EquipLevel after
    /// Equip_SetInfo.
    /// </summary>
    public unitEquip NewEquip
    {
        get
        {
            unitEquip newEquip = new unitEquip();
            newEquip.Equip_SetInfo(Equip);
            newEquip.Level = EquipLevel;
            return newEquip;
        }
    }

    /// <summary>
    /// Returns null unless AIMold is positive, so 0 or a negative value gives the enemy no AI
    /// object.
    /// </summary>
    public unitAI NewAI
    {
        get
        {
            unitAI _AI = null;

            if (AIMold > 0)
            {
                _AI = new unitAI();
                _AI.AI_SetInfo(AIMold);
            }

            return _AI;
        }
    }
}
/// <summary>
/// One wave of a battle. BattleId and WaveId are the parent battle's ID and the wave's list
/// position, as written by baseBattle.ReIndex.
/// </summary>
[System.Serializable]
public struct baseWave
{
    /// <summary>
    /// The {1:00} format pads the wave number to two digits; battle 12, wave 3 gives "12_03_Text".
    /// </summary>
    public const string LocalizeKeyText = "{0}_{1:00}_Text";
    public baseLocalMessage LocalizeText;
    public int      BattleId;
    public int WaveId;
    public bool IsRun;
    public bool IsTalk;
    public int BossIdx;
    public int PreChatID;
    public int AftChatID;

    public string KeyText { get { return string.Format(LocalizeKeyText, BattleId, WaveId); } }
    public string Text { get { return LocalizeText.GetMessage(); } }

    public baseEnemy[]  Enemys;

    /// <summary>
    /// BossIdx and both chat IDs start at -1, not 0.
    /// </summary>
    public void Init()
    {
        BattleId   = 0;
        WaveId      = 0;
        IsRun       = false;
        IsTalk = false;
        BossIdx = -1;
        Enemys = new baseEnemy[6];

        // Enemys[Index].Init() works on the array element in place; copying the element into a
        // local first would leave the array unchanged.
        for (int Index = 0; Index < 6; Index++)
        {
            Enemys[Index].Init();
        }

        PreChatID = -1;
        AftChatID = -1;
        LocalizeText = new baseLocalMessage();
    }
}

[System.Serializable]
public struct baseBattle
{

    public const string LocalizeKeyName = "{0}_Name";
    public const string LocalizeKeyDescription = "{0}_Description";
    public baseLocalMessage LocalizeName;
    public baseLocalMessage LocalizeDescription;
    public int ID;                                               // 배틀 번호    ( 번호는 인게임 진입시 데이터와 같은 파라메터를 입력해주어야 함 )
    public E_BattleKind BattleKind;                              // 전투 종류    ( 별도 속성에 따른 처리가 필요할수 있기 때문.)
    public int Biscuit;                                 // 소비 과자
    public int TicketId;
    public int Exp;                                              // 배틀 경험치  ( 이벤트, 던전 등은 별도로 테이블이나, 파라메터가 필요할수 있기에 데이터는 비어둔다. )
    public int Coin;                                             // 일반 코인    ( 이벤트, 던전 등은 별도로 테이블이나, 파라메터가 필요할수 있기에 데이터는 비어둔다. )
    public int CreativePoint;
    public string SceneryID;
    public E_BattleEndCondition[] BattleEndCondition;            // 클리어 시 별 획득 조건 입력 설정( 별도 로직에 따른 별 획득 조건이 존재할수 있기 때문에 별개로 관리 )
    public int[] ConditionValue;                               // 클리어 시 별 획득 값 설정( 별도 로직에 따른 별 획득 조건이 존재할수 있기 때문에 별개로 관리 )
    public baseGift[] Gift;                                      // 클리어 시 보상 해제 ( 레디테이블의 내용을 이름만 주기적으로 수정하도록 한다. ) ( 4개의 가능성 중에서 1개 )
    /// <summary>
    /// Indexed in parallel with Gift, so entry i is the weight for Gift[i].
    /// </summary>
    public int[] BattleEndLottery;                               // 클리어 시 보상 해제에 대한 확률값 ( Gift와 같은 키를 사용한다. ) ( 4개의 가능성 중에서 1개 ) // Data에서 100이 합산되도록 체크해야 함.
    public List<baseWave> Waves;                                 // 배틀에 속해있는 웨이브 정보 데이터 갱신시 웨이브 내용이 다를경우 검증은 필수 ( Editor on only )

    public bool Enable;


    public int ActivityBattleWinScoreMax;// 진행 Max 스코어
    public int ActivityBattleWinScoreMin; // 진행 Min 스코어
    public int ActivityBattleUseItemScorePower;
    public string Background;
    public int AdviceLevel;
    public const int AdviceItemCount = 5;
    public E_SkillKind_Target[] AdviceItemsKind;
    public string BGM;
    /// <summary>
    /// Battle 1001 gives the key "1001_Name".
    /// </summary>
    public string KeyName { get { return string.Format( LocalizeKeyName, ID); } }
    public string Name { get { return LocalizeName.GetMessage();} }
    public string KeyDescription { get { return string.Format(LocalizeKeyDescription, ID); } }
    public string Description { get { return LocalizeDescription.GetMessage(); } }
    /// <summary>
    /// Makes each wave's BattleId and WaveId match this battle and the wave's current list index.
    /// Call it after waves are added, removed or reordered. For example, after the middle wave of
    /// three is removed, the last wave becomes WaveId 1, and its KeyText changes from "…_02_Text"
    /// to "…_01_Text".
    /// </summary>
    public void ReIndex()
    {
        for (int Index = 0; Index < Waves.Count; Index++)
        {
            // The List indexer returns a copy of the struct, so the copy is edited and then stored
            // back; editing Waves[Index] directly would not compile.
            baseWave battleWave = Waves[Index];

            battleWave.BattleId = ID;
            battleWave.WaveId = Index;

            Waves[Index] = battleWave;
        }
    }

    /// <summary>
    /// Allocates 3 end conditions, 4 gifts and 4 lottery weights. The gift entries are left at
    /// default values without baseGift.Init(), so their Quality is 0. TicketId is not reset here.
    /// </summary>
    public void Init()
    {
        ID = 0;
        BattleKind = E_BattleKind.Battle;
        Biscuit = 0;
        Exp = 0;
        Coin = 0;
        CreativePoint = 0;
        SceneryID = string.Empty;
        BattleEndCondition = new E_BattleEndCondition[3];
        ConditionValue = new int[3];
        Gift = new baseGift[4];
        BattleEndLottery = new int[4];
        Waves = new List<baseWave>();
        Enable = true;

        ActivityBattleWinScoreMax = 0;
        ActivityBattleWinScoreMin = 0;
        ActivityBattleUseItemScorePower = 0;
        Background = string.Empty;
        AdviceLevel = 0;
        // Only slots 0 and 4 are assigned; slots 1 to 3 keep the enum's zero value.
        AdviceItemsKind = new E_SkillKind_Target[AdviceItemCount];
        AdviceItemsKind[0] = E_SkillKind_Target.TotalHP;
        AdviceItemsKind[4] = E_SkillKind_Target.Damage;
        BGM = string.Empty;
        LocalizeName = new baseLocalMessage();
        LocalizeDescription = new baseLocalMessage();
    }
}
/// <summary>
/// A pair of strings, sData and sName, set together by the two-argument Init or cleared by Init().
/// </summary>
[System.Serializable]
public struct baseSpineModule
{
    public string sData;
    public string sName;

    public void Init()
    {
        sData = string.Empty;
        sName = string.Empty;
    }

    public void Init(string _data, string _name)
    {
        sData = _data;
        sName = _name;
    }
}
[System.Serializable]
public struct baseCharacter
{
    public const int ChatMoodCount = 3;
    public const int ChatAppetiteCount = 2;
    public const int ChatRandomCount = 3;
    /// <summary>
    /// 3 moods × 2 appetites × 3 variants = 18 chat slots. They are laid out mood-major, then by
    /// appetite, then by variant.
    /// </summary>
    public const int ChatCount = ChatMoodCount * ChatAppetiteCount * ChatRandomCount;

    public const int ConversationCount = 3;

    public const int LeaderSkillParaCount = 3;

    public const string LocalizeKeyName = "{0}_Name";
    public const string LocalizeKeyArtTitle = "{0}_ArtTitle";
    public const string LocalizeKeyDescription = "{0}_Description";
    public const string LocalizeKeyLeaderTitle = "{0}_LeaderTitle";
    public const string LocalizeKeyBreed = "{0}_Breed";

    public const string LocalizeKeyChat = "{0}_{1:00}_Chat";
    public const string LocalizeKeyConversation = "{0}_{1:00}_Conversation";

    public baseLocalMessage LocalizeName;
    public baseLocalMessage LocalizeArtTitle;
    public baseLocalMessage LocalizeDescription;
    public baseLocalMessage LocalizeBreed;
    public baseLocalMessage LocalizeLeaderTitle;

    public baseLocalMessage[] LocalizeConversations;
    public baseLocalMessage[] LocalizeChats;

    public int                      ID;                                         // 번호
	public int MaxLevel;    // 최대 레벨
	public E_Feature                Feature;                                    // 특성
    public E_Mold                   Mold;                                       // 성향
	public E_GrowClass				GrowClass;								    // Class
    public int BaseHP;                    // 기본HP
    public int BaseAtk;                    // 기본Atk
    public int BaseDef;                    // 기본Def
    public int BaseSpeed;                    // 기본Speed
    public int BaseAngry;                    // 기본Angry
    public int[] TalentID;                // 특성
    public int[] TalentLevel;              // 특성 Level
    public string IconID;                   // IconID
    public string PictureID;                 // PictureID
    public Vector2[] PictureDelta;               // PictureDelta
    public float TalkScale;
    public bool[] PictureMirror;                // PictureMirror
    public baseSpineModule BattleMold;
    public baseSpineModule EventMold;

    public int SummonCount;                   // SummonCount
	public int TrainingCount;                 // TrainingCount
	public string ChatStrings;
    public bool Enable;
    public Vector2[] MoodOffsetPos;
    public Vector2[] MoodOffsetRot;
    public Vector2[] MoodOffsetScale;
    public Vector2[] FaceOffDelta;                // 表情 위치 보정값.

    public eCharacterSize Size;
    public eCreatureType CreatureType;

    public eSexType                 SexType;                                    // 성별.
    public eJoinType JoinType;
    public int NormalAttackSkill;                        // 성장능력치 ( 기본공격 스킬 )
    public int StartFriendShip;          // 친밀도 시작값
    public string ArtName;                         // 화가명
    public int BaseCritical;          // 기본Critical
    public eLeaderSkill LeaderSkill;     // 리더스킬
    public float[] LeaderSkillPara;   // 리더스킬
    public E_Skill_Amount LeaderAmount;  // 리더대상
    public int LeaderSkillID;
    public string LeaderIcon;
    public int UnlockEventFlag;
    public int AlbumScaleSize;

    public string Name { get { return LocalizeName.GetMessage(); } }
    public string KeyName { get { return string.Format(LocalizeKeyName, ID); } }
    public string ArtTitle { get { return LocalizeArtTitle.GetMessage(); } }
    public string KeyArtTitle { get { return string.Format(LocalizeKeyArtTitle, ID); } }
    public string Description { get { return LocalizeDescription.GetMessage(); } }
    public string KeyDescription { get { return string.Format(LocalizeKeyDescription, ID); } }
    public string Breed { get { return LocalizeBreed.GetMessage(); } }
    public string KeyBreed { get { return string.Format(LocalizeKeyBreed, ID); } }
    public string LeaderTitle { get { return LocalizeLeaderTitle.GetMessage(); } }
    public string KeyLeaderTitle { get { return string.Format(LocalizeKeyLeaderTitle, ID); } }

    /// <summary>
    /// The conversation index is padded to two digits; character 7, conversation 1 gives
    /// "7_01_Conversation".
    /// </summary>
    public string GetKeyConveration(int inId) { return string.Format(LocalizeKeyConversation, ID, inId); }
    /// <summary>
    /// An index at or past the end of the array gives an empty string instead of throwing.
    /// </summary>
    public string GetConversation(int inId) { return inId >= LocalizeConversations.Length ? string.Empty : LocalizeConversations[inId].GetMessage(); }

    public string GetKeyChat(int inId) { return string.Format(LocalizeKeyChat, ID, inId); }
    public string GetChat(int inId) { return inId >= LocalizeChats.Length ? string.Empty : LocalizeChats[inId].GetMessage(); }

    /// <summary>
    /// Returns the first index of the three-entry block for one mood and appetite pair. Mood 2 with
    /// appetite 1 gives 2*6 + 1*3 = 15, so the block is 15 to 17. Out-of-range values wrap: mood 4
    /// acts as mood 1. Inputs should be non-negative, because C#'s % keeps the sign and a negative
    /// mood yields a negative index.
    /// </summary>
    public static int GetChatsId(int inMood, int inAppetite)
    {
        inMood %= ChatMoodCount;
        inAppetite %= ChatAppetiteCount;
        return inMood * ChatAppetiteCount * ChatRandomCount + inAppetite * ChatRandomCount;
    }
    /// <summary>
    /// Adds the variant number modulo 3 to the block start; (2, 1, 4) gives 15 + 1 = 16.
    /// </summary>
    public static int GetChatId(int inMood, int inAppetite, int inId)
    {
        return GetChatsId(inMood, inAppetite) + inId % ChatRandomCount;
    }

    /// <summary>
    /// Always returns exactly three strings. An entry is empty when its index falls past
    /// LocalizeChats.
    /// </summary>
    public string[] GetChats(int inMood, int inAppetite)
    {
        int id = GetChatsId(inMood, inAppetite);
        return new string[] { GetChat(id), GetChat(id + 1), GetChat(id + 2) };
    }

    public string GetChat(int inMood, int inAppetite, int inId)
    {
        inId %= ChatRandomCount;

        int id = GetChatsId(inMood, inAppetite);
        return GetChat(id + inId);
    }

    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes the upper bound, so this picks one of
    /// indices 0 to 2 with equal odds, and empty entries can be picked too.
    /// </summary>
    public string RandomChat(int inMood, int inAppetite)
    {
        string[] chats = GetChats(inMood, inAppetite);

        if (chats == null || chats.Length == 0)
            return string.Empty;

        return chats[UnityEngine.Random.Range(0, chats.Length)];
    }

    public float PvpPictureScale;
    public bool PvpLeftMirror;
    public bool PvpRightMirror;
    public string VoiceNormal;
    public string VoiceInteractive;


    public List<unitSkill> ExtraSkill;


    /// <summary>
    /// Sets table defaults: base stats of 10, a blank picture setup and Enable false. Ten mood
    /// offsets get position (0, 333) and scale (1, 1), while their rotations stay at zero. The
    /// conversation and chat arrays are sized from the constants and filled with fresh messages, so
    /// GetChat and GetConversation find no null entries after this runs.
    /// </summary>
    public void Init()
    {
        ID = 0;
        MaxLevel = 0;
        Feature = E_Feature.None;
        Mold = E_Mold.Impulse;
        GrowClass = E_GrowClass.Normal;
        BaseHP = 10;
        BaseAtk = 10;
        BaseDef = 10;
        BaseSpeed = 10;
        BaseAngry = 10;
        TalentID = new int[3];
        TalentLevel = new int[3];
        PictureMirror = new bool[2];
        IconID = PictureID = string.Empty;
        PictureDelta = new Vector2[2];
        PictureDelta[0] = Vector2.zero;
        PictureDelta[1] = Vector2.zero;
        TalkScale = 1;
        PictureMirror[0] = false;
        PictureMirror[1] = false;
        BattleMold.Init();
        EventMold.Init();
        Enable = false;
        int moodCount = 10;
        MoodOffsetPos = new Vector2[moodCount];
        MoodOffsetRot = new Vector2[moodCount];
        MoodOffsetScale = new Vector2[moodCount];
        for (int i = 0; i < moodCount; ++i)
        {
            MoodOffsetPos[i] = new Vector2(0, 333);
            MoodOffsetScale[i] = new Vector2(1, 1);
        }
        Size = eCharacterSize.Normal;
        CreatureType = eCreatureType.Undefine;
        NormalAttackSkill = 0;
        FaceOffDelta = new Vector2[2];
        FaceOffDelta[0] = Vector2.zero;
        FaceOffDelta[1] = Vector2.zero;
        StartFriendShip = 0;
        ArtName = string.Empty;
        BaseCritical = 0;
        LeaderSkill = eLeaderSkill.None;
        LeaderSkillPara = new float[LeaderSkillParaCount];
        for (int i = 0; i < LeaderSkillPara.Length; ++i)
            LeaderSkillPara[i] = 0;
        LeaderAmount = E_Skill_Amount.Unit;
        LeaderSkillID = 0;
        LeaderIcon = string.Empty;
        SexType = eSexType.UnDefine;
        JoinType = eJoinType.Bronze;
        UnlockEventFlag = 0;
        AlbumScaleSize = 100;
        LocalizeName = new baseLocalMessage();
        LocalizeArtTitle = new baseLocalMessage();
        LocalizeDescription = new baseLocalMessage();
        LocalizeBreed = new baseLocalMessage();
        LocalizeLeaderTitle = new baseLocalMessage();
        LocalizeConversations = new baseLocalMessage[ConversationCount];
        for (int i = 0; i < ConversationCount; ++i)
            LocalizeConversations[i] = new baseLocalMessage();
        LocalizeChats = new baseLocalMessage[ChatCount];
        for (int i = 0; i < ChatCount; ++i)
            LocalizeChats[i] = new baseLocalMessage();
        PvpPictureScale = 1;
        PvpRightMirror = PvpLeftMirror = false;
        VoiceNormal = VoiceInteractive = string.Empty;
        ExtraSkill = new List<unitSkill>();
    }

}
/// <summary>
/// A reference type, unlike the structs above, so every holder of the same instance sees the same
/// changes.
/// </summary>
public class TrainingData
{
    public const string JsonCharcterKey = "character_rank_lv";
    public const string JsonSkillKey = "character_rank_skill";
    public int CharacterTraining = 0;
    public int[] SkillTraining = new int[3];
    public TrainingData() { }
    /// <summary>
    /// Returns 99 until game data is loaded, then the "CharacterMaxLevel" parameter, with 0 passed
    /// as the second argument.
    /// </summary>
    public static int MaxMaxLevel
    {
        get
        {
            if (!ManagerData.GameData.IsLoaded)
                return 99;
            return ManagerData.GameData.GetParameterInt("CharacterMaxLevel", 0);
        }
    }
    /// <summary>
    /// The key uses the join type's integer value; a value of 2 reads "CharacterMaxLevel_2".
    /// Returns 99 until game data is loaded.
    /// </summary>
    public static int JoinMaxLevel(eJoinType inJoin)
    {
        if (!ManagerData.GameData.IsLoaded)
            return 99;
        return ManagerData.GameData.GetParameterInt("CharacterMaxLevel_" + (int)inJoin, 0);
    }
    public static int SkillMaxLevel
    {
        get
        {
            if (!ManagerData.GameData.IsLoaded)
                return 5;
            return ManagerData.GameData.GetParameterInt("SkillMaxLevel", 0);
        }
    }
    /// <summary>
    /// This property and TrainingCharacterLevel read their parameters without the IsLoaded check
    /// the caps above use.
    /// </summary>
    public static int TrainingSkillLevel
    {
        get
        {
            return ManagerData.GameData.GetParameterInt("TrainingSkillLevel", 0);
        }
    }
    public static int TrainingCharacterLevel
    {
        get
        {
            return ManagerData.GameData.GetParameterInt("TrainingCharacterLevel", 0);
        }
    }

    /// <summary>
    /// Reuses the existing SkillTraining array and writes at most its first three entries; extra
    /// JSON entries are ignored. When the skill field is missing, or has fewer than three entries,
    /// the remaining entries keep their earlier values.
    /// </summary>
    public void SetData(JSONObject inCharacterJson)
    {
        CharacterTraining = inCharacterJson.GetIntValue(JsonCharcterKey);
        if (inCharacterJson.HasField(JsonSkillKey))
        {
            JSONObject skillJson = inCharacterJson[JsonSkillKey];
            for (int i = 0; i < skillJson.Count; ++i)
            {
                if (i < 3)
                {
                    SkillTraining[i] = skillJson[i].IntNum;
                }
            }
        }

    }
    /// <summary>
    /// Allocates a fresh array and fills any entry the source lacks, or all three when the source
    /// list is null, with 0.
    /// </summary>
    public void SetData(CharacterData inData)
    {
        CharacterTraining = inData.character_rank_lv;
        SkillTraining = new int[3];
        for (int i = 0; i < 3; ++i)
        {
            if (inData.character_rank_skill != null &&
                inData.character_rank_skill.Count > i)
                SkillTraining[i] = inData.character_rank_skill[i];
            else
                SkillTraining[i] = 0;
        }
    }
    /// <summary>
    /// Copies into a new array, so the two instances never share SkillTraining. A null source
    /// resets this record to zero training.
    /// </summary>
    public void SetData(TrainingData inOther)
    {
        if (inOther == null)
        {
            CharacterTraining = 0;
            SkillTraining = new int[3];
            return;
        }

        CharacterTraining = inOther.CharacterTraining;
        SkillTraining = new int[3];
        for (int i = 0; i < 3; ++i)
        {
            if (inOther.SkillTraining != null &&
                inOther.SkillTraining.Length > i)
                SkillTraining[i] = inOther.SkillTraining[i];
            else
                SkillTraining[i] = 0;
        }
    }

    /// <summary>
    /// The join type's cap plus the training count times the per-training bonus, clamped to 0
    /// through MaxMaxLevel. A cap of 30 with 2 trainings at 10 each gives 50; if MaxMaxLevel is 40,
    /// the result is 40.
    /// </summary>
    public int GetMaxLevel(eJoinType inJoinType)
    {
        int level = JoinMaxLevel(inJoinType) + CharacterTraining * TrainingCharacterLevel;
        level = Mathf.Clamp(level, 0, MaxMaxLevel);
        return level;
    }
    /// <summary>
    /// Skill index 0 to 2. The result is 1 plus the skill's training count times
    /// TrainingSkillLevel, so a count of 2 at 1 per step gives 3. It is not clamped to
    /// SkillMaxLevel.
    /// </summary>
    public int GetSkillLevel(int inIndex)
    {
        return 1 + SkillTraining[inIndex] * TrainingSkillLevel;
    }
}
