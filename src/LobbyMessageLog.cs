/*
 * One chat row: the log setter copies a parsed LobbyMessageParser.Log into three labels, each
 * given an NGUI color prefix. The time label shows an age relative to the clock at the moment it
 * is set, and nothing here refreshes it afterwards.
 */
using System;
using UnityEngine;

//=============================================================================
/// <summary>
/// Class Name : LobbyMessageLog
/// </summary>
//=============================================================================
public class LobbyMessageLog : CmnBase
{
	#region members
	public UILabel	m_name;
	public UILabel	m_message;
	public UILabel	m_time;
	private DateTime m_dateTime;
	#endregion
	#region const
	#endregion
	#region public
	#region property
	public string name
	{
		set {
			m_name.text = "[ffffff]" + value;
		}
	}
	public string message
	{
		set {
			m_message.text = "[000000]" + value;
		}
	}
	public DateTime time
	{
		set {
			m_dateTime = value;
			SetDateTime( value );
		}
	}
	/// <summary>
	/// Assigning an entry fills all three labels through the setters above.
	/// </summary>
	public LobbyMessageParser.Log log
	{
		set {
			name = value.name;
			message = value.message;
			time = value.time;
		}
	}
	#endregion
	#endregion
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the DateTime.
	/// </summary>
	//-------------------------------------------------------------------------
	private void SetDateTime( DateTime _time )
	{
		// Uses the largest whole unit of at least one: 26 hours gives 1 with the day suffix, 90
		// minutes gives 1 with the hour suffix, and under a minute gives the just-now text. A
		// future timestamp makes the span negative, which also falls through to just now.
		TimeSpan _ts = DateTime.Now - _time;
		string _t = string.Empty;
		if( Mathf.FloorToInt( (float)_ts.TotalDays ) > 0 ) {
			_t = Mathf.FloorToInt( (float)_ts.TotalDays ) + "日前";
		}
		else if( Mathf.FloorToInt( (float)_ts.TotalHours ) > 0 ) {
			_t = Mathf.FloorToInt( (float)_ts.TotalHours ) + "時間前";
		}
		else if( Mathf.FloorToInt( (float)_ts.TotalMinutes ) > 0 ) {
			_t = Mathf.FloorToInt( (float)_ts.TotalMinutes ) + "分前";
		}
		else {
			_t = "たった今";
		}
		m_time.text = "[606060]" + _t;
	}
	#endregion
}
