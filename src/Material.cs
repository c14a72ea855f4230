using System;
/// <summary>
/// 재료 base 정보 
/// </summary>
[Serializable]
public struct baseMaterial
{
    // 재료 이름 현지화 키 ( 재료 ID )
    public const string LocalizeKeyName       = "{0}_Name";
    // 재료 설명 현지화 키 ( 재료 ID )
    public const string LocalizeKeyDescription= "{0}_Description";

    // 재료 이름 현지화 데이터
    public baseLocalMessage LocalizeName;
    // 재료 설명 현지화 데이터
    public baseLocalMessage LocalizeDescription;
    
	/// <summary>
	/// ID is also the {0} part of the "{ID}_Name" and "{ID}_Description" localization keys.
	/// </summary>
	public int ID;                // 재료 id
   
	public E_MaterialType Type;   // 종류
    public E_Property Property;   // 속성
    public int Star;              // 별
   
	// 이름
	public string Name		 => LocalizeName.GetMessage();
    // Asset/Resources/Material/{0}
    public string IconID;         // icon
    // 재료 이름 현지화 키
    public string	KeyName			=> string.Format( LocalizeKeyName, ID );
    // 아이템 정보
    public string Description => LocalizeDescription.GetMessage();
    // Asset/Resources/Material/{0}
    public string PictureID;      // Picture

    public int Price;            // 구매하는 가격           
    public bool Enable;          // 사용하는 여부
    // 재료 설명 현지화 키
    public string	KeyDescription		=> string.Format( LocalizeKeyDescription, ID );

    /// <summary>
    /// Default state: Property falls back to Physical and Star to 1, not to zero.
    /// </summary>
    public void Init()
	{
        ID = 0;

        Type = E_MaterialType.None;
        Property = E_Property.Physical;
        Star = 1;

        IconID = string.Empty;
        PictureID = string.Empty;

        Price = 0;
        Enable = false;

        LocalizeName = new baseLocalMessage();
        LocalizeDescription = new baseLocalMessage();
	}

	public void Init( JSONObject _json )
	{
        ID = _json["ID"].IntNum;
      
        // Type is read through GetIntValue while the other numbers use IntNum on the indexed
        // field.
        Type = (E_MaterialType)_json.GetIntValue( "Type" );
        Property = (E_Property)_json["Property"].IntNum;
        Star = _json["Star"].IntNum;
   
        IconID = _json["IconID"].str;
        PictureID = _json["PictureID"].str;

        Price = _json["Price"].IntNum;
        Enable = _json["Enable"].b;

        // Only the fields are reset; LocalizeName and LocalizeDescription are filled in place from
        // their JSON objects.
        LocalizeName.Init( _json[ "LocalizeName" ] );
        LocalizeDescription.Init( _json[ "LocalizeDescription" ] );
	}
}

/// <summary>
/// 재료
/// </summary>
public class unitMaterial
{
    public string UUID;         // uuid
	public int Count;           // 개수
    // 재료 정보
    public baseMaterial Info = new baseMaterial();

    public unitMaterial()
	{
	}

	/// <summary>
	/// 데이터로 셋팅
	/// </summary>
    public void Material_SetInfo( int _dataID )
	{
        // baseMaterial is a struct, so Info holds a copy of the table row; later edits to Info do
        // not reach the table.
        Info = ManagerData.GameData.GetMaterial( _dataID );
	}

	/// <summary>
	/// 데이터로 셋팅
	/// </summary>
    public void SetData( ZalviMex.NetworkData.MaterialData inData )
	{
        Info                    = ManagerData.GameData.GetMaterial( inData.material_id );
        UUID                    = inData.material_uuid;
        // CountDiff is written back into the incoming packet: new count minus the count held
        // before. From 3 to 5 it gives 2; on the first update Count is still 0, so it equals the
        // full count.
        inData.CountDiff        = inData.material_count - Count;
        Count                   = inData.material_count;
	}

    // 재료 id
    public int DataID => Info.ID;
    // 재료 이름
    public string Name => Info.Name;
    // 재료 설명
    public string Description => Info.Description;
    // 재료 이미지 파일
    public string Picture => Info.PictureID;
    // 재료 아이콘 파일
    public string Icon => Info.IconID;
    // 재료 재료 종류
    public E_MaterialType Type => Info.Type;
    // 재료 속성
    public E_Property Property => Info.Property;
    // 재료 별
    public int Star => Info.Star;

    /// <summary>
    /// Sort key built from the enum's numeric value, so sort order follows the E_MaterialType
    /// declaration order.
    /// </summary>
    public int SortMaterialType => (int)Type;
}
