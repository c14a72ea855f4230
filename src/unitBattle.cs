/*
 * A battle definition for the data editor: an id, a kind, and one unitBattleInfo per difficulty in
 * LevelInfo, where the list index equals the difficulty value. The current CSV layout puts the
 * whole LevelInfo list in one JSON column, written by WriteCsvLine and read by ReadCsvLine.
 * ReadOldCsv parses a wider column layout instead. It copies shared values into every difficulty
 * and adds or updates one wave per row, so repeated rows for the same battle build up waves and
 * drops. Localized names, descriptions and wave texts go through the separate localize methods.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

[Serializable]
public class unitBattle : IEditorData
{
	// 배틀가능한 최대 난이도 갯수
	public const int        DifficultyCount                     = 3;
	// 전투시 최대 도우미 리스트
	public const int        AdviceItemCount                     = 5;
	// 전투명 현지화 키
	public const string		LocalizeKeyName						= "{0}_Name";

    // 배틀 이름 현지화 데이터
    public baseLocalMessage LocalizeName;

    // 전투 정보 ID
    public int              Id;
    // 전투 종류
    public E_BattleKind     BattleKind;                                                         // 싱글전투, 그룹전투

    // 전투 난이도별 정보는 0부터 DifficultyCount 까지 읽는다.
    public List<unitBattleInfo> LevelInfo = new List<unitBattleInfo>();

	// 전투명 현지화 키
	public string			KeyName								=> string.Format( LocalizeKeyName, Id );
    /// <summary>
    /// 이름을 가져옵니다.
    /// </summary>
    public string Name => LocalizeName.GetMessage();
    public unitBattle()
    {
        // Reset gives a new instance DifficultyCount (3) entries, so ReadOldCsv can index
        // LevelInfo[0..2] directly.
        Reset();
    }

	IEditorData IEditorData.Clone() {
		return Clone();
    }

	public void Reset()
    {
        Id = 0;
        BattleKind = E_BattleKind.Battle;
        LevelInfo = new List<unitBattleInfo>();

        for (int i = 0; i < DifficultyCount; i++)
        {
            var info = new unitBattleInfo();
            // Entry i is given difficulty i, so index 2 gets (eBattleDifficulty)2, which is what
            // the enum overloads below rely on when they cast to int.
            info.eDifficulty = (eBattleDifficulty)i;
            LevelInfo.Add(info);
        }

		LocalizeName = new baseLocalMessage();
    }

    // 설정의 난이도를 인덱스로 설정해준다.            
    public void LevelResetIndex()
    {
        // Renumbers every entry to its current index after entries are added, removed or
        // reordered, restoring index equals difficulty.
        for (int i = 0; i < LevelInfo.Count; i++)
        {
            var info = LevelInfo[i];
            info.eDifficulty = (eBattleDifficulty)i;
        }
    }

	public void SetData( unitBattle inOther ) {
		Id						= inOther.Id;
		BattleKind				= inOther.BattleKind;
		// Builds a new list of new unitBattleInfo objects from the source entries, so adding or
		// removing levels on the clone leaves the source list untouched.
		LevelInfo				= inOther.LevelInfo.ConvertAll( x => new unitBattleInfo( x ) );
		LocalizeName			= inOther.LocalizeName;
    }

	public unitBattle Clone() {
		unitBattle outClone = new unitBattle();
		outClone.SetData( this );
		return outClone;
    }

	public int DataEditorId() {
		return Id;
    }

	public string DataEditorName() {
		// Returns the raw Msg0 field of the name as the editor label.
		return LocalizeName.Msg0;
    }

	public void SetData( IEditorData inOther ) {
		// A non-unitBattle argument becomes null through `as`, and SetData then throws
		// NullReferenceException reading its Id.
		SetData( inOther as unitBattle );
	}

	/// <summary>
	/// There are three columns: Id, the numeric kind and the JSON level list. An unparsable Id or
	/// kind falls back to 0 instead of throwing.
	/// </summary>
	public void ReadCsvLine( string inLine ) {
		string line = string.Empty;
		int result;

		line				= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		Id					= int.TryParse( line, out result ) ? result : 0;

		line				= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		BattleKind			= ( E_BattleKind ) ( int.TryParse( line, out result ) ? result : 0 );

		// Datas replaces LevelInfo wholesale, so the number of levels comes from the JSON, not
		// from DifficultyCount. The ListData wrapper is there because JsonUtility handles objects,
		// not bare lists.
		line				= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// Name => 현지화
		LevelInfo			= ( JsonUtility.FromJson<ListData<unitBattleInfo>>( line ) ).Datas;
	}

	/// <summary>
	/// Column order is fixed, and every int.Parse column throws on empty or non-numeric text.
	/// LevelInfo must already hold DifficultyCount entries, as after the constructor. Most values
	/// are written identically into all three difficulties.
	/// </summary>
	public void ReadOldCsv( string inLine ) {
		string line										= string.Empty;

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		Id												= int.Parse( line );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].ID								= Id;
		}

		// Texture Name
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// The column before this one is read and dropped; this one is the battle kind.
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		BattleKind										= ( E_BattleKind ) int.Parse( line );
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].SceneryID						= line;
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].Biscuit						= int.Parse( line );
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].TicketId						= int.Parse( line );
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].Exp							= int.Parse( line );
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].Coin							= int.Parse( line );
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			LevelInfo[i].CreativePoint					= int.Parse( line );
		}

		// Three star conditions of two columns each, end type then value, written into Stars[i] of
		// every level; each Stars list needs at least three entries.
		for ( int i = 0; i < 3; i++ ) {
			line										= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			for ( int j = 0; j < DifficultyCount; j++ ) {
				LevelInfo[j].Stars[i].EndType			= ( E_BattleEndCondition ) int.Parse( line );
			}

			line										= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			for ( int j = 0; j < DifficultyCount; j++ ) {
				LevelInfo[j].Stars[i].ConditionValue	= int.Parse( line );
			}
		}

		// Four drop slots of four columns each. A slot is added only if its kind is not None and i
		// is at or past the current drop count. For example, after a first row added drops 0 and
		// 1, a repeat row skips those two slots.
		for ( int i = 0; i < 4; i++ ) {
			baseGift Gift = new baseGift();
			Gift.Init();

			line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			Gift.GiftKind									= ( E_OwnerKind ) int.Parse( line );
			line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			Gift.GiftID										= int.Parse( line );
			line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			Gift.GiftCount									= int.Parse( line );
			line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			Gift.Chances									= int.Parse( line );

			if ( Gift.GiftKind != E_OwnerKind.None && i >= LevelInfo[0].Drops.Count ) {
				for ( int j = 0; j < DifficultyCount; j++ ) {
					LevelInfo[j].Drops.Add( Gift );
				}
			}
		}

		// Lottery Count			
		for ( int i = 0; i < 4; i++ ) {
			// Four lottery counts go into Lotterys[0..3] of every level, so each array must
			// already have four slots.
			line										= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );

			for ( int j = 0; j < DifficultyCount; j++ ) {
				LevelInfo[j].Lotterys[i] = int.Parse( line );
			}
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		int waveIndex									= int.Parse( line );
		// Only the first level is searched; the waves are added to all levels together below, so
		// the first level's list stands for the others.
		unitWave info											= LevelInfo[0].Waves.Find( x => x.WaveId == waveIndex );
		bool isnew												= false;
		// A new wave is flagged here and added to the levels only at the end, after its fields and
		// its enemy are set.
		if ( info == null ) {
			info											= new unitWave();
			isnew											= true;
		}

		info.BattleId									= Id;
		info.WaveId										= waveIndex;

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		info.IsRun										= line.Equals( "1" ) ? true : false;

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		info.IsTalk										= line.Equals( "1" ) ? true : false;

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		info.BossIdx									= int.Parse( line );

		// Monster Text
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// This column and the one before it are both read and discarded.
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );





		// Each row yields at most one enemy from six columns. float.Parse uses the current
		// culture, so the scale's decimal separator must match it.
		baseEnemy enemy										= new baseEnemy();
		enemy.Init();
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		enemy.ID										= int.Parse( line );
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		enemy.Level										= int.Parse( line );
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		enemy.GrowClass									= ( E_GrowClass ) int.Parse( line );
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		enemy.AIMold									= int.Parse( line );
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		enemy.Equip										= int.Parse( line );
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		enemy.CharScale									= float.Parse( line );

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		for ( int i = 0; i < DifficultyCount; i++ ) {
			// Later rows for the same battle overwrite the enable flag set by earlier rows, on
			// every level.
			LevelInfo[i].Enable							= line.Equals( "1" ) ? true : false;          // 사용 여부
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		int result;
		// The chat ids are optional: an empty or non-numeric column leaves the wave's existing
		// value.
		if ( int.TryParse( line, out result ) ) {
			info.PreChatID								= result;
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		if ( int.TryParse( line, out result ) ) {
			info.AftChatID								= result;
		}

		// An enemy ID of 0 or less leaves the wave's enemy list unchanged, so waves can be defined
		// without enemies.
		if ( enemy.ID > 0 ) {
			info.Enemys.Add( enemy );
		}

		// One wave object is shared by all three Waves lists, so after the loop its eDifficulty
		// holds the last value, 2.
		if ( isnew ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				info.eDifficulty						= ( eBattleDifficulty ) i;
				LevelInfo[i].Waves.Add( info );
			}
		}

		// The three event score columns are optional; each overwrites all levels only when its
		// text parses as an int.
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		result											= 0;
		if ( int.TryParse( line, out result ) ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				LevelInfo[i].ActivityBattleWinScoreMax	= result;       // 이벤트(할로윈) 배틀 승리 시 점수 (최대)
			}
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		result											= 0;
		if ( int.TryParse( line, out result ) ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				LevelInfo[i].ActivityBattleWinScoreMin	= result;       // 이벤트(할로윈) 배틀 승리 시 점수 (최소)
			}
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		result											= 0;
		if ( int.TryParse( line, out result ) ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				LevelInfo[i].ActivityBattleUseItemScorePower	= result;       // 이벤트(할로윈) 배틀에서 아이템 사용 시 얻는 점수 가중치
			}
		}

		// The background and BGM columns replace the existing values only when non-empty, so a
		// blank column keeps the earlier row's value.
		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// 배경 텍스쳐명
		if ( !string.IsNullOrEmpty( line ) ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				LevelInfo[i].Background					= line;
			}
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		result											= 0;
		if ( int.TryParse( line, out result ) ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				LevelInfo[i].AdviceLevel				= result;
			}
		}

		// Five columns map to AdviceItemsKind[0..4]; each array needs AdviceItemCount slots, and
		// an unparsable column leaves its slot as it was.
		for ( int j = 0; j < AdviceItemCount; j++ ) {
			line										= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
			result										= 0;
			if ( int.TryParse( line, out result ) ) {
				for ( int i = 0; i < DifficultyCount; i++ ) {
					LevelInfo[i].AdviceItemsKind[j]		= ( E_SkillKind_Target ) result;
				}
			}
		}

		line											= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		if ( !string.IsNullOrEmpty( line ) ) {
			for ( int i = 0; i < DifficultyCount; i++ ) {
				LevelInfo[i].BGM						= line;
			}
		}
	}

	/// <summary>
	/// These three header names match the columns that WriteCsvLine writes and ReadCsvLine reads.
	/// </summary>
	public string WriteCsvTitle()
	{
		string outLine = string.Empty;

		outLine                         += "Id;";
		outLine                         += "Kind;";
		outLine                         += "Level;";

		return outLine;
	}

	public string WriteCsvLine()
	{
		string outLine = string.Empty;

		outLine                         += string.Format( "{0};", Id );
		outLine                         += string.Format( "{0};", ( int ) BattleKind );

		// The whole level list, waves and drops included, is serialized as one JSON string inside
		// a single ';'-terminated column.
		string level                     = JsonUtility.ToJson( new ListData<unitBattleInfo>( LevelInfo ) );
		outLine                         += string.Format( "{0};", level );

		return outLine;
	}

	public void ReadCsvLineLocalize( EditorLocalizeData inLocalizeDatas ) {
		// 전투명
		LocalizeName					= inLocalizeDatas.GetMessage( KeyName );
		// The loop runs to DifficultyCount rather than LevelInfo.Count, so a JSON level list with
		// fewer than three entries throws here.
		for ( int i = 0; i < DifficultyCount; i++ ) {
			// 전투정보
			LevelInfo[i].LocalizeDescription	= inLocalizeDatas.GetMessage( LevelInfo[i].KeyDescription );
			for ( int j = 0; j < LevelInfo[i].Waves.Count; j++ ) {
				// 자막
				LevelInfo[i].Waves[j].LocalizeText = inLocalizeDatas.GetMessage( LevelInfo[i].Waves[j].KeyText );
			}
		}
	}

	/// <summary>
	/// Entries with an existing key are overwritten, so the last writer of a key wins.
	/// </summary>
	public void WriteCsvLineLocalize( ref Dictionary<string, baseLocalMessage> outLocalizeDatas ) {
		// 전투명
		outLocalizeDatas[ KeyName ]		= LocalizeName;
		for ( int i = 0; i < DifficultyCount; i++ ) {
			// 전투정보
			outLocalizeDatas[ LevelInfo[i].KeyDescription ]		= LevelInfo[i].LocalizeDescription;
			for ( int j = 0; j < LevelInfo[i].Waves.Count; j++ ) {
				// 자막
				outLocalizeDatas[ LevelInfo[i].Waves[j].KeyText ]	= LevelInfo[i].Waves[j].LocalizeText;
			}
		}
	}

    public bool Enable(eBattleDifficulty inType) { return Enable((int)inType); }
    /// <summary>
    /// Returns false for a null list or an index at or past the end; a negative index throws
    /// ArgumentOutOfRangeException from the list indexer.
    /// </summary>
    public bool Enable(int inLevel=0)
    {
        if ((LevelInfo == null)  ||
            (inLevel >= LevelInfo.Count) ) return false;
        return LevelInfo[inLevel].Enable;
    }

    public List<StarCondition> StarCondition(eBattleDifficulty inType) { return StarCondition((int)inType); }
    /// <summary>
    /// LevelInfo is indexed directly, so any index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException; Enable is the range-checked query.
    /// </summary>
    public List<StarCondition> StarCondition(int inLevel)
    { 
        return LevelInfo[inLevel].Stars; 
    }

    public List<baseGift> Drops(eBattleDifficulty inType) { return Drops((int)inType); }
    public List<baseGift> Drops(int inLevel)
    {
        return LevelInfo[inLevel].Drops;
    }

    public unitBattleInfo GetLevelInfo(eBattleDifficulty inType) { return GetLevelInfo((int)inType); }
    public unitBattleInfo GetLevelInfo(int inLevel) { return LevelInfo[inLevel]; }
}
