using System;

/// <summary>
/// base 일일임무 정보
/// </summary>
[Serializable]
public struct baseMission
{
    /// <summary>
    /// 임무 이름 현지화 키
    /// </summary>
    public const string LocalizeKeyName = "{0}_Name";
    /// <summary>
    /// 임무 설명 현지화 키
    /// </summary>
    public const string LocalizeKeyDescription = "{0}_Description";

    // 이름 현지화 데이터
    public baseLocalMessage LocalizeName;
    // 설명 현지화 데이터
    public baseLocalMessage LocalizeDescription;

    /// <summary>
    /// 임무 ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 발주처
    /// </summary>
    public E_Specialty Specialty;
    /// <summary>
    /// 임무 조건
    /// </summary>
    public baseElement[] Task;
    /// <summary>
    /// 임무 완료 시 보상
    /// </summary>
    public baseElement[] Finished;
    /// <summary>
    /// 반복 요일
    /// </summary>
    public bool[] Weeks;
    /// <summary>
    /// 일시 체크 유무
    /// </summary>
    public bool CheckDateTime;
    /// <summary>
    /// 임무 시작 시간
    /// </summary>
    public string DateStart;
    /// <summary>
    /// 임무 종료 시간
    /// </summary>
    public string DateEnd;
    /// <summary>
    /// 활용 유무
    /// </summary>
    public bool Enable;

    /// <summary>
    /// 임무 진행 시 씬명
    /// </summary>    
    public string ProcessingSceneryID;
    /// <summary>
    /// 임무 완료 시 씬명
    /// </summary>
    public string SceneryID;
    /// <summary>
    /// 서버 요청값
    /// </summary>
    public int MissionRequestCount;
    /// <summary>
    /// 임무에 사용할 아이콘명 ( 발주처 리스트에서 사용할 거 )
    /// </summary>
    public string IconID;

	/// <summary>
	/// 임무 성공시 이동할 지점
	/// </summary>
	public int FinishTeleportId;
	/// <summary>
	/// 임무 진행시 이동할 지점
	/// </summary>
	public int ProcessTeleportId;

    // 임무명 현지화 키 ( 임무ID )
    public string	KeyName			=> string.Format( LocalizeKeyName, ID );
    /// <summary>
    /// 이름을 가져옵니다.
    /// </summary>
    public string	Name			=> LocalizeName.GetMessage();
	/// <summary>
	/// 임무 상세 설명 현지화 키 ( 임무ID )
	/// </summary>
	public string	KeyDescription	=> string.Format( LocalizeKeyDescription, ID );
	/// <summary>
	/// 임무 상세 설명
	/// </summary>
	public string	Description		=> LocalizeDescription.GetMessage();

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        ID = 0;
        Specialty = E_Specialty.None;

        // Default sizes: one task condition, one reward slot, and seven day flags, one per
        // weekday.
        Task = new baseElement[ 1 ];
        Finished = new baseElement[ 1 ];
        Weeks = new bool[ 7 ];

        CheckDateTime = false;
        DateStart = string.Empty;
        DateEnd = string.Empty;

        Enable = false;

        ProcessingSceneryID = string.Empty;
        SceneryID = string.Empty;
        MissionRequestCount = 0;

        IconID = string.Empty;

		// -1 means no teleport target on completion or while in progress.
		FinishTeleportId = ProcessTeleportId = -1;

        LocalizeName        = new baseLocalMessage();
        LocalizeDescription = new baseLocalMessage(); 
    }
}

public class unitMission
{
    public int ID;           // 일일임무ID
    /// <summary>
    /// Step is the server's code; see Finished below for the order used on screen.
    /// </summary>
    public int Step;         // 진행상황 (0: 진행중, 1: 완료, 2: 완료 불가능)
    
    /// <summary>
    /// Stays 0 when the server leaves out flags_mission_count.
    /// </summary>
    public int MissionCount; // 해당 일일임무 서버 요청 값으로 기본은 지정 무언가 필요한 일일임무에서 사용됨


    public unitMission()
	{
    }

	/// <summary>
	/// 완료 상태 구분용 코드
	/// 0: 완료 불가능
	/// 1: 진행중
	/// 2: 완료
	/// </summary>
	public int Finished => ( Step == 1 ? 2 : ( Step == 2 ? 0 : 1 ) );
	/// <summary>
	/// 설정
	/// </summary>
	public void SetInfo( JSONObject _json )
	{
		ID = _json["flags_mission_id"].IntNum;
		Step = _json["flags_mission_step"].IntNum;

        if ( _json.HasField( "flags_mission_count" ) )
        { 
            MissionCount = _json["flags_mission_count"].IntNum;
        }
        else
        {
            MissionCount = 0;
        }
	}
}
