using System.Collections.Generic;
using System;
using Util;

/// <summary>
/// base 메일 정보
/// </summary>
public class baseMail
{
    // 보낸 사람 id (s_1 시스템이 보내는)
    private enum SendId
    {
        Player = 0,
        Sys_Create = 1,
        Sys_Daily = 2,
        Sys_LostCharacter = 3,
        Sys_Lost = 4,
        Sys_Full = 5,
        Sys_GachaFull = 6,
        Sys_SupBattle = 7,
        Sys_AB_Score = 8, 
        Sys_AB_Rank = 9,
        Sys_AB_Lucky = 10,
        Sys_OmiyageFeed = 11,
        Sys_OmiyageAward = 12,
        Sys_PvP = 13,
        Sys_PayCrystal = 14,            //크리스탈 구매 보상 제목 
        Sys_PayCrystalBouns = 15,       //크리스탈 구매 보상 보너스 제목 
        Sys_PreLoing = 16,              //사전 리워드 지급 알림
        Sys_Questionnaire = 17,      //설문조사 
    }

    /// <summary>
    /// mail id
    /// </summary>
    public long MailID;

    /// <summary>
    /// 보낸사람 
    /// </summary>
    public string MailSenderID;

    /// <summary>
    /// 메일 제목
    /// </summary>
    public string MailTitle;

    /// <summary>
    /// 메일 내용
    /// </summary>
    public string MailContent;

    
    /// <summary>
    /// 받은시간
    /// </summary>
    public DateTime CreateMailTime;

 
    /// <summary>
    /// UTC만료시간
    /// </summary>    
    public DateTime ExpireMailTime;

    /// <summary>
    /// 보낸 선물리스트 
    /// </summary>
    public List<baseGift> MailGiftList;

    public string UUID;             // 미사용


    public int mailKind;            // 미사용           
    public int maillEvent;          // 미사용

    public baseGift[] mailGift;     // 미사용
    public DateTime mailTime;     // 미사용

    public baseMail()
    {
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        MailID = -1;
        MailSenderID = string.Empty;
        MailTitle = string.Empty;
        MailContent = string.Empty;

        MailGiftList = new List<baseGift>();
    }

    /// <summary>
    /// 첨부파일이 있는지
    /// </summary>
    /// <returns></returns>
    public bool CheckAnnex()
    {
        return (MailGiftList != null && MailGiftList.Count > 0);
    }

    /// <summary>
    /// 데이타 셋팅( json )
    /// </summary>
    /// <param name="_json"></param>
    public void Init(JSONObject _json)
    {
        Init();

        MailID = _json["id"].LongNum;                       // id
       
        MailSenderID = _json["sender_id"].str;              // player or s_1

        SendId _sendID = SendId.Player;

        if ( string.IsNullOrEmpty( MailSenderID ) == false ) {
            try {
                // Enum.Parse matches enum names such as "Sys_PvP" and also plain numeric strings;
                // an unknown name throws and falls back to Player, so such mail is localized by
                // key.
                _sendID = (SendId)Enum.Parse( typeof( SendId ), MailSenderID );
            } catch {
                _sendID = SendId.Player;
            }
        }

        // 서버에서 받은 데이타의 인덱스 값으로 메일 제목, 내용을 세팅해주자
        switch ( _sendID ) {
            // For these senders the server sends numbers, not keys: title is the event reward kind
            // and content is the index into that reward's table list.
            case SendId.Sys_AB_Score:
            case SendId.Sys_AB_Rank:
            case SendId.Sys_AB_Lucky:
            case SendId.Sys_PvP:
                int _rewardKind = 0;
                int _rewardIdx = 0;

                if ( int.TryParse( _json[ "title" ].str, out _rewardKind ) == true && int.TryParse( _json[ "content" ].str, out _rewardIdx ) == true ) {
                    //  base Reward Table
                    baseEventReward _bassRewardTable = ManagerData.GameData.GetEventReward( _rewardKind );
                    if ( _bassRewardTable != null ) {

                        //  index정보 그래서 해당 테이블을 가져온다 ( index_0 or index_1 )
                        if ( _bassRewardTable.Tables.Count > _rewardIdx && _bassRewardTable.Tables[ _rewardIdx ] != null ) {
                            baseEventRewardTable _tbaleRewardTable = _bassRewardTable.Tables[ _rewardIdx ];

                            MailTitle   = _tbaleRewardTable.MailTitle;
                            MailContent = _tbaleRewardTable.MailMsg;
                        }
                    }
                }
                break;
            default:
                MailTitle   = LocalizeManager.Instance.GetMessage( _json[ "title" ].str );          // title
                MailContent = LocalizeManager.Instance.GetMessage( _json[ "content" ].str );        // content
                break;
        }

        // Fallback for both paths: if no table matched or the localization lookup came back empty,
        // the raw server string is shown as is.
        if ( string.IsNullOrEmpty( MailTitle ) == true ) {
            MailTitle = _json[ "title" ].str;                       // title
        }

        if ( string.IsNullOrEmpty( MailContent ) == true ) {
            MailContent = _json[ "content" ].str;                   // content
        }

        // args[0] fills the {n} slots of the title and args[1] those of the content; any further
        // arg groups are read and dropped. Numbers are turned into integer text, so with title
        // "{0} pt" and args [[120]] the title becomes "120 pt".
        for ( int loop = 0; loop < _json[ "args" ].Count; loop++ ) {
            string[] vals = new string[ _json[ "args" ][ loop ].Count ];

            for ( int i = 0; i < vals.Length; i++ ) {
                vals[ i ] = _json[ "args" ][ loop ][ i ].IsNumber ? _json[ "args" ][ loop ][ i ].IntNum.ToString() : _json[ "args" ][ loop ][ i ].str;
            }

            if ( loop == 0 ) {
                // string.Format throws FormatException if the title has more placeholders than
                // values given, or a stray brace.
                MailTitle = string.Format( MailTitle, vals );
            } else if ( loop == 1 ) {
                MailContent = string.Format( MailContent, vals );
            }
        }

        // Each annex entry is a three-element array [kind, id, count], read by position.
        int _count = _json[ "annex" ].Count;						// 선물 개수

        MailGiftList.Clear();										// 첨부파일초기화
        for ( int i = 0; i < _count; ++i ) {
            JSONObject _val = _json[ "annex" ][ i ];					// 선물 정보
            baseGift _base = new baseGift();
            _base.GiftKind = (E_OwnerKind)_val[ 0 ].IntNum;	// 종류
            _base.GiftID = _val[ 1 ].IntNum;							// id
            _base.GiftCount = _val[ 2 ].IntNum;								// 개수
            MailGiftList.Add( _base );
        }

        // Both times are kept as the server's UTC values; any conversion to local time is left to
        // the caller.
        CreateMailTime = Util.DateTimeHelper.GetDateTime( _json.GetStrValue( "createtime" ) );		// UTC기준  createtime
        ExpireMailTime = Util.DateTimeHelper.GetDateTime( _json.GetStrValue( "expiretime" ) );        // UTC기준 expiretime
    }
}


public class unitMail
{

}
