/*
 * Turns the chat server's reply text into Log entries by plain string splitting. Parse cuts the
 * reply at each userName key and walks the pieces from last to first. From each piece it takes
 * name, message and date, escapes NGUI symbols in name and message, and turns messages with marker
 * tags into colored SYSTEM lines. GetLastId separately reads the integer after the lastedId key.
 * The two header checks in Parse return a one-entry error list built by SetError.
 */
using System;
using System.Collections.Generic;

//=============================================================================
/// <summary>
/// LobbyMessageParser
/// </summary>
//=============================================================================
public class LobbyMessageParser
{
	/// <summary>
	/// One chat line; name and message may carry NGUI color prefixes added by Parse.
	/// </summary>
	public class Log
	{
		public string name;
		public string message;
		public DateTime time;

		public Log( string _name, string _mes, DateTime _time )
		{
			name = _name;
			message = _mes;
			time = _time;
		}
	}

	/// <summary>
	/// Login and logout markers get SYSTEM_COLOR; battle begin and result markers get RESULT_COLOR.
	/// </summary>
	public static readonly string	SYSTEM_COLOR	= "[E5004F]";
	public static readonly string   RESULT_COLOR		= "[FF72A3]"; 
	public static readonly string	LOGIN_MESSAGE	= "[LoginMessage]";
	public static readonly string	LOGOUT_MESSAGE	= "[LogoutMessage]";
	// 対戦結果の文字列を出している
	public static readonly string	BATTLE_BEGIN_MESSAGE	= "[BeginBattle]";
	public static readonly string	BATTLE_RESULT_MESSAGE	= "[BattleResult]";
	//-------------------------------------------------------------------------
	/// <summary>
	/// Parse the specified _log.
	/// </summary>
	//-------------------------------------------------------------------------
	public static List<Log> Parse( string _log )
	{
		string[] _splitter = { "userName\":\"" };
		// Text before the first userName key lands in _words[0], which must contain the
		// messageList key; each later piece holds one message.
		string[] _words = _log.Split( _splitter, StringSplitOptions.None );
		if( _words.Length == 0 ) {
			return SetError( "Can't received message." );
		}
		if( _words[0].Contains( "messageList" ) == false ) {
			return SetError( "Unknown Messages." );
		}

		List<Log> _logList = new List<Log>();
		// Splitting a piece on the message and date keys yields its name, message and date parts;
		// name and message end at the first quote followed by a comma, the date at the first
		// quote.
		string[] _splitter2 = { "message\":\"", "date\":\"" };
		string[] _splitter3 = { "\"," };
		string[] _splitter4 = { "\"" };

		// Pieces are read backwards and index 0 is skipped as header, so a reply holding A, B, C
		// splits into four pieces and yields the list C, B, A.
		for( int i = _words.Length - 1; i > 0; i-- ) {
			string[] _words2 = _words[i].Split( _splitter2, StringSplitOptions.None );
			string[] _words3_name = _words2[0].Split( _splitter3, StringSplitOptions.None );
			string[] _words3_mes = _words2[1].Split( _splitter3, StringSplitOptions.None );
			string[] _words3_date = _words2[2].Split( _splitter4, StringSplitOptions.None );
			string _name = NGUIText.EscapeSymbols( _words3_name[0] );
			string _mes = NGUIText.EscapeSymbols( _words3_mes[0] );
			string _date = _words3_date[0];

			// The checks run in turn on the already rewritten message, so each matching marker is
			// removed and adds its own prefix, and the name takes the color of the last match.
			if( _mes.Contains( LOGIN_MESSAGE ) ) {
				_mes = SYSTEM_COLOR + _mes.Replace( LOGIN_MESSAGE, string.Empty );
				_name = SYSTEM_COLOR + "SYSTEM";
			}
			if( _mes.Contains( LOGOUT_MESSAGE ) ) {
				_mes = SYSTEM_COLOR + _mes.Replace( LOGOUT_MESSAGE, string.Empty );
				_name = SYSTEM_COLOR + "SYSTEM";
			}
			if( _mes.Contains( BATTLE_BEGIN_MESSAGE ) ) {
				_mes = RESULT_COLOR + _mes.Replace( BATTLE_BEGIN_MESSAGE, string.Empty );
				_name = RESULT_COLOR + "SYSTEM";
			}
			if( _mes.Contains( BATTLE_RESULT_MESSAGE ) ) {
				_mes = RESULT_COLOR + _mes.Replace( BATTLE_RESULT_MESSAGE, string.Empty );
				_name = RESULT_COLOR + "SYSTEM";
			}
			// DateTime.Parse reads the date text using the current culture.
			_logList.Add( new Log( _name, _mes, DateTime.Parse( _date ) ) );
		}
		return _logList;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the error.
	/// </summary>
	//-------------------------------------------------------------------------
	private static List<Log> SetError( string _error )
	{
		// Wraps the error text in a single SYSTEM entry stamped with the current time, so it shows
		// as a chat row.
		List<Log> _logList = new List<Log>();
		_logList.Add( new Log( "SYSTEM", "[ff0000]" + _error, DateTime.Now ) );
		return _logList;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Gets the last identifier.
	/// </summary>
	//-------------------------------------------------------------------------
	public static int GetLastId( string _log )
	{
		// Needs exactly one lastedId key; none or several give 0. The number runs up to the next
		// closing brace, so "lastedId":42} yields 42.
		string[] _splitter = { "\"lastedId\":" };
		string[] _words = _log.Split( _splitter, StringSplitOptions.None );
		if( _words.Length != 2 ) {
			return 0;
		}
		string[] _word = _words[1].Split( '}' );
		return int.Parse( _word[0] );
	}
}
