/*
 * Crafting recipe data and a player's level on one recipe. baseMix lists the required materials,
 * the produced entry and the level-up costs, and its top level is one more than the number of cost
 * entries. unitMix pairs a recipe id with a clamped level. It checks whether the player's stored
 * counts cover a craft and whether materials and creative points cover the next level-up. Its
 * descriptions are resolved through the produced item's first skill.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.Linq;

[Serializable]
public struct baseMixFail {
	public int				FailID;
	public E_OwnerKind		FailKind;

	public void Init() {
		FailID							= 0;
		FailKind						= E_OwnerKind.Equip;
    }
}

[Serializable]
public struct baseMixLevelData {
	public int				CreativePoint;
	public int				MaterialId;
	public int				Count;

	public void Init() {
		CreativePoint		= 0;
		MaterialId			= 0;
		Count				= 0;
    }
}

/// <summary>
/// 제조법 base 정보 
/// </summary>
[Serializable]
public struct baseMix
{
    // 제조법명 현지화 키 ( 제조법 ID )
    public const string LocalizeKeyName = "{0}_Name";
    
    // 제조법명 현지화 데이터
    public baseLocalMessage LocalizeName;

    
    /// <summary>
    /// 제조법 id
    /// </summary>
    public int ID;

    /// <summary>
    /// 필요 재료, 필요 크리에이티브 포인트 등 ※ DataLib/MixStuffValue : Material/DataID/Count/Jewel/Creative
    /// </summary>
    public baseElement[] Materials;

    /// <summary>
    /// 완성된 장비 혹은 아이템  ※ DataLib/MixStuffValue : Equip/DataID/Count/0/0
    /// </summary>
    public baseElement[] Finisheds;

    // 크리스탈 가격
    public int Price;

    /// <summary>
    /// 제작자 시간
    /// </summary>
    public int MakerTime;

    // 완성도 상세 정보
    public List<baseMixLevelData> LevelDatas;

    // 사용하는 여부
    public bool Enable;

    // 제조법명 현지화 키
    public string	KeyName			=> string.Format( LocalizeKeyName, ID );
    /// <summary>
    /// 이름을 가져옵니다.
    /// </summary>
    public string	Name			=> LocalizeName.GetMessage();
    /// <summary>
    /// An ID of 0 marks a default or freshly Init-ed recipe.
    /// </summary>
    public bool IsEmpty => ID == 0;

	/// <summary>
	/// Builds a new list from the other recipe's entries, so adding or removing entries here leaves
	/// the source list unchanged. Because baseMixLevelData is a struct, each entry is copied by
	/// value.
	/// </summary>
	public void CopyLevelData( baseMix inOther ) {
		LevelDatas						= new List<baseMixLevelData>( inOther.LevelDatas );
	}

    public int ItemId => Finisheds[0].DataID;
    /// <summary>
    /// Entry n holds the cost of leaving level n+1, so two entries give levels 1 to 3.
    /// </summary>
    public int MaxLevel => LevelDatas.Count + 1;
    public baseItem GetItem() => ManagerData.GameData.GetItem( ItemId );
    /// <summary>
    /// Chain: Finisheds[0].DataID, then the item table, then that item's skill at index 0.
    /// </summary>
    public baseSkill GetSkill() => GetItem().GetSkill( 0 );
	public string GetLevelDesc( int inLevel ) => GetSkill().GetLevelDesc( inLevel ); 
	public string GetLevelSimpleDesc( int inLevel ) => GetSkill().GetLevelDesc( inLevel ); 

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        ID = 0;

        // Three material slots and one product slot, each holding a default baseElement.
        Materials = new baseElement[ 3 ];
        Finisheds = new baseElement[ 1 ];				
		LevelDatas			= new List<baseMixLevelData>();

        MakerTime = 0;

        Price = 0;
        Enable = false;

		LocalizeName = new baseLocalMessage();
    }
}

public class unitMix
{
    public int ID;
    public baseMix Info;
	/// <summary>
	/// Backing field for Level; 1 is the lowest level the clamp allows.
	/// </summary>
	int _level							= 1;

    public unitMix()
	{
        ID = 0;
		_level			= 1;
        Info = new baseMix();
	}

	public unitMix(
		int inId,
		int inLevel
	) {
		ID					= inId;
		// Info must be loaded before Level is assigned, because the Level setter's clamp reads
		// Info.LevelDatas.
		Info				= ManagerData.GameData.GetMix( ID );
		Level				= inLevel;
    }

	public int Level {
		// The range is 1 to min(TrainingData.MaxMaxLevel, LevelDatas.Count+1); with 2 entries and
		// a cap of 10, setting 5 stores 3. The getter clamps again in case Info changes later.
		get { return Mathf.Clamp( _level, 1, Mathf.Min( TrainingData.MaxMaxLevel, Info.LevelDatas.Count + 1 ) ); }
		set { _level = Mathf.Clamp( value, 1, Mathf.Min( TrainingData.MaxMaxLevel, Info.LevelDatas.Count + 1 ) ); }
    }

    public string	Description			=> Info.GetLevelDesc( Level );
    public string	SimpleDescription	=> Info.GetLevelSimpleDesc( Level );
    /// <summary>
    /// True once no cost entry remains for the current level; with 2 entries, level 3 is the
    /// maximum.
    /// </summary>
    public bool IsMaxLevel => Level > Info.LevelDatas.Count;
    /// <summary>
    /// Reads entry Level-1, which is the cost of the next level-up; at max level the index is past
    /// the end, so IsMaxLevel is checked first.
    /// </summary>
    public baseMixLevelData GetLevelData() => Info.LevelDatas[Level-1];
    public int MaxLevel => Info.MaxLevel;

	/// <summary>
	/// Returns false at the first material whose need exceeds the held count, and true for an empty
	/// Materials array.
	/// </summary>
	public bool IsMakeable( int inMakeCount = 1 ) {
		foreach ( baseElement element in Info.Materials ) {
			int haveCount			= ( element.Kind == E_OwnerKind.Material ) ? 
										ManagerSave.Player.FindMaterialCount( element.DataID ) :
										ManagerSave.Player.FindItemCount( element.DataID );
			// For example, a CheckValue of 2 with inMakeCount 3 needs 6; Material kinds are
			// counted from material storage and all other kinds from item storage.
			int needCount			= element.CheckValue * inMakeCount;
			if ( needCount > haveCount ) {
				return false;
            }
        }
		
		return true;
    }

	public bool IsAllowLevelUp {
		get {
			if ( IsMaxLevel ) {
				return false;
            }
			else {
				baseMixLevelData levelData = GetLevelData();
				int haveCount		= ManagerSave.Player.FindMaterialCount( levelData.MaterialId );
				int haveCreative	= ManagerSave.Player.PlayerCreative;
				// Both requirements must be met, with equality enough: holding exactly Count
				// materials and exactly CreativePoint points allows the level-up.
				return ( haveCount >= levelData.Count ) && !( haveCreative < levelData.CreativePoint );
            }
        }
    }
}
