/*
 * Holds one map (region) record for a semicolon-separated editor table through IEditorData.
 * ReadCsvLine and WriteCsvLine move the numeric and text columns. The region name and location
 * text travel separately, through ReadCsvLineLocalize and WriteCsvLineLocalize, under keys built
 * from Id. ReadCsvLine must therefore run before ReadCsvLineLocalize. SetData and Clone copy every
 * stored field from another instance, and the computed keys follow the copied Id.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

[Serializable]
public class baseMap : IEditorData {
	// 지역명 현지화 키
	public const string		LocalizeKeyName						= "{0}_Name";
	// 지역정보 현지화 키
	public const string		LocalizeKeyLocation					= "{0}_Location";

	// 지역명 현지화 데이터
	public baseLocalMessage	LocalizeName;
	// 지역정보 현지화 데이터
	public baseLocalMessage	LocalizeLocation;

	public int				Id;
	public int				EventId;
	public int				EventLotteryCountMin;
	public int				EventLotteryCountMax;
	public string			MapMusic							= string.Empty;
	public bool				Enable;

	// 지역명 현지화 키
	public string			KeyName								=> string.Format( LocalizeKeyName, Id );
	// 지역명
	public string			Name								=> LocalizeName.GetMessage();
	// 지역정보 현지화 키
	public string			KeyLocation							=> string.Format( LocalizeKeyLocation, Id );
	// 지역정보
	public string			Location							=> LocalizeLocation.GetMessage();

	/// <summary>
	/// Copies all eight stored fields; KeyName and KeyLocation need no copying because they are
	/// derived from Id on each read.
	/// </summary>
	public void SetData( baseMap inOther ) {
		LocalizeName			= inOther.LocalizeName;
		LocalizeLocation		= inOther.LocalizeLocation;
		Id                      = inOther.Id;
		EventId                 = inOther.EventId;
		EventLotteryCountMin    = inOther.EventLotteryCountMin;
		EventLotteryCountMax    = inOther.EventLotteryCountMax;
		MapMusic				= inOther.MapMusic;
		Enable                  = inOther.Enable;
    }

	public baseMap Clone() {
		baseMap outClone = new baseMap();
		outClone.SetData( this );
		return outClone;
    }

	/// <summary>
	/// This explicit interface member lets editor code that only knows IEditorData get a baseMap
	/// copy through the typed Clone.
	/// </summary>
	IEditorData IEditorData.Clone() {
		return Clone();
    }

	public int DataEditorId() {
		return Id;
    }

	public string DataEditorName() {
		return LocalizeName.GetEditorMessage();
    }

	/// <summary>
	/// The `as` cast gives null for any argument that is not a baseMap, and SetData(baseMap) then
	/// throws NullReferenceException on its first read of inOther.
	/// </summary>
	public void SetData( IEditorData inOther ) {
		SetData( inOther as baseMap );
	}

	/// <summary>
	/// Columns are taken in the same order WriteCsvTitle lists them, each CutStrBeforeKey call
	/// removing the next ';'-separated piece from inLine through the ref parameter.
	/// </summary>
	public void ReadCsvLine( string inLine ) {
		string sVal = string.Empty;

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// int.Parse throws FormatException on an empty or non-numeric Id column, and that stops
		// the row.
		Id									= int.Parse( sVal );

		// The Name and Location columns are read only to advance past them; their text comes from
		// ReadCsvLineLocalize instead.
		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// Name->현지화 파일로

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// Loation->

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		EventId								= int.Parse( sVal );

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		EventLotteryCountMin				= int.Parse( sVal );

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		EventLotteryCountMax				= int.Parse( sVal );

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		MapMusic							= sVal;

		sVal								= valvatecCryptography.CutStrBeforeKey( ref inLine, ";" );
		// Only the exact text "1" enables the map; "0", "true" or an empty column all give false.
		Enable								= sVal.Equals( "1" ) ? true : false;
	}

	/// <summary>
	/// The header's eight columns match ReadCsvLine's order; the last has no trailing ';', while
	/// WriteCsvLine ends every column, Enable included, with one.
	/// </summary>
	public string WriteCsvTitle()
	{
		string outLine = string.Empty;

		outLine += "Id;";
		outLine += "Name;";
		outLine += "Location;";
		outLine += "EventId;";
		outLine += "EventLotteryCountMin;";
		outLine += "EventLotteryCountMax;";
		outLine += "MapMusic;";
		outLine += "Enable";

		return outLine;
    }

	/// <summary>
	/// The Name and Location columns carry editor text for readability, but ReadCsvLine skips both
	/// of them on load.
	/// </summary>
	public string WriteCsvLine()
	{
		string outLine = string.Empty;

		outLine += string.Format( "{0};", Id );
		outLine += string.Format( "{0};", LocalizeName.GetEditorMessage() );
		outLine += string.Format( "{0};", LocalizeLocation.GetEditorMessage() );
		outLine += string.Format( "{0};", EventId );
		outLine += string.Format( "{0};", EventLotteryCountMin );
		outLine += string.Format( "{0};", EventLotteryCountMax );
		outLine += string.Format( "{0};", MapMusic );
		outLine += string.Format( "{0};", Enable ? "1" : "0" );

		return outLine;
	}

	/// <summary>
	/// Keys are built from Id, so Id 12 looks up "12_Name" and "12_Location"; Id must already be
	/// set.
	/// </summary>
	public void ReadCsvLineLocalize( EditorLocalizeData inLocalizeDatas ) {
		// 지역명 현지화 데이터
		LocalizeName						= inLocalizeDatas.GetMessage( KeyName );
		// 지역정보 현지화 데이터
		LocalizeLocation					= inLocalizeDatas.GetMessage( KeyLocation );
	}

	/// <summary>
	/// The indexer overwrites any existing entry, so two maps sharing an Id leave only the later
	/// map's text in the dictionary.
	/// </summary>
	public void WriteCsvLineLocalize( ref Dictionary<string, baseLocalMessage> outLocalizeDatas ) {
		// 지역명 현지화 데이터
		outLocalizeDatas[ KeyName ]			= LocalizeName;
		// 지역정보 현지화 데이터
		outLocalizeDatas[ KeyLocation ]		= LocalizeLocation;
    }
}


public class unitMap
{

}
