/*
 * Polls a chat server for lobby messages and lays out the newest ones as rows under m_trRoot.
 * While idle, Update adds frame time to a timer and calls RequestLog once REQUEST_SPAN seconds
 * pass. RequestLog starts the RequestServer coroutine unless a request is already running or the
 * common window is open. While a request runs, Update counts toward TIME_OUT instead. The
 * coroutine posts the last received id, and SetLog parses the reply with LobbyMessageParser,
 * appends to or replaces the stored list, rebuilds every row and keeps the reply's last id for the
 * next poll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//=============================================================================
/// <summary>
/// Class Name : LobbyMessageList
/// </summary>
//=============================================================================
public class LobbyMessageList : CmnBase
{
	#region members
	public GameObject m_prefab;
	public Transform m_trRoot;
	/// <summary>
	/// Raw text of the most recent successful reply; only SetLog writes it.
	/// </summary>
	private string m_log = string.Empty;
	/// <summary>
	/// Parsed entries kept across polls; OnEnable empties it, and SetLog either appends to it or
	/// replaces it.
	/// </summary>
	private List<LobbyMessageParser.Log> m_logList;
	private List<LobbyMessageLog> m_messageList;
	private bool m_isRequesting;
	/// <summary>
	/// Seconds since the running request began; Update compares it with TIME_OUT.
	/// </summary>
	private float m_responseTime;
	/// <summary>
	/// Idle seconds since the last reply or timeout; a request is made once this passes
	/// REQUEST_SPAN.
	/// </summary>
	private float m_requestTime;
	/// <summary>
	/// Id taken from the last parsed reply and sent as pklstid; 0 asks for the list from the start.
	/// </summary>
	private int m_lastId;
	/// <summary>
	/// Set on a timeout or a transport error and cleared only by OnEnable, so a later successful
	/// reply leaves it set.
	/// </summary>
	private bool m_isError;
	#endregion
	#region const
	private readonly string LOBBY_SERVER_URL = "http://203.0.113.10:8080/ISChatServer/chatRoomGetMessageList";
	private readonly float  TIME_OUT = 30.0f;
	private readonly float	REQUEST_SPAN = 10.0f;
	/// <summary>
	/// Caps the number of rows shown, and is also sent to the server as the request limit.
	/// </summary>
	private readonly int	LIST_MAX = 19;
	/// <summary>
	/// Row j is placed at y = POS_RATE * j, so the fourth row (j = 3) sits at -72.
	/// </summary>
	private readonly float POS_RATE = -24.0f;
	#endregion
	#region public
	#region property
	public bool isError
	{
		get	{
			return m_isError;
		}
	}
	#endregion
	#endregion
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// Message Awake.
	/// </summary>
	//-------------------------------------------------------------------------
	void Awake()
	{
		// Removes the row template placed under the root in the scene, so only rows built from
		// m_prefab remain.
		Transform logPrefab = m_trRoot.Find( "LobbyMessageLog" );
		if( logPrefab != null ) {
			Destroy( logPrefab.gameObject );
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Resets the request state.
	/// </summary>
	//-------------------------------------------------------------------------
	private void OnEnable()
	{
		m_isError = false;
		m_isRequesting = false;
		// Starting the idle timer at the span means the first Update with a positive delta passes
		// the check, so a request goes out right after enabling.
		m_requestTime = REQUEST_SPAN;
		if( m_logList != null ) {
			m_logList.Clear();
		}
		m_lastId = 0;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Update message.
	/// </summary>
	//-------------------------------------------------------------------------
	void Update()
	{
		if( m_isRequesting ) {
			m_responseTime += GetDeltaTime();
			// No reply within TIME_OUT ends the request as a failure, so polling goes on.
			if( m_responseTime > TIME_OUT ) {
				// Stopping the coroutines abandons the pending RequestServer; zeroing the idle
				// timer makes the next attempt wait a full REQUEST_SPAN.
				StopAllCoroutines();
				m_isRequesting = false;
				m_responseTime = 0.0f;
				m_requestTime = 0.0f;
				m_isError = true;
			}
		}
		else {
			m_requestTime += GetDeltaTime();
			if( m_requestTime > REQUEST_SPAN ) {
				// If RequestLog declines, the timer stays above the span and the call is retried
				// on every frame until it starts.
				RequestLog();
			}
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Requests the log.
	/// </summary>
	//-------------------------------------------------------------------------
	public void RequestLog()
	{
		if( m_isRequesting ) {
			return;
		}
		// No request starts while the common window is open.
		if( MonoSingleton<CmnWindow>.GetInstance().isOpen ) {
			return;
		}
		StartCoroutine( RequestServer() );
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the log.
	/// </summary>
	//-------------------------------------------------------------------------
	private void SetLog( string _log )
	{
		m_log = _log;
		// Once an id is known, new entries are appended; an empty parse returns here, leaving the
		// list, the rows and m_lastId as they were.
		if( m_logList != null && m_lastId != 0 ) {
			List<LobbyMessageParser.Log> _logList = LobbyMessageParser.Parse( _log );
			if( _logList.Count == 0 ) {
				return;
			}
			for( int i = 0; i < _logList.Count; i++ ) {
				m_logList.Add( _logList[i] );
			}
		}
		else {
			// A reply asked from id 0 holds the list from the start, so it becomes the list itself.
			m_logList = LobbyMessageParser.Parse( _log );
		}
		if( m_messageList != null ) {
			for( int i = 0; i < m_messageList.Count; i++ ) {
				// Every existing row is destroyed and rebuilt from the list on each accepted
				// reply; rows are not reused.
				Destroy( m_messageList[i].gameObject );
			}
			m_messageList.Clear();
		}
		else {
			m_messageList = new List<LobbyMessageLog>();
		}
		// Only the newest LIST_MAX entries get rows: with 25 entries, _start = 25 - 19 = 6, so
		// rows 0 to 18 show entries 6 to 24; with 5 entries, _start clamps to 0.
		int _start = m_logList.Count - LIST_MAX;
		if( _start < 0 ) {
			_start = 0;
		}
		int _end = m_logList.Count;
		for( int i = _start, j = 0; i < _end; i++, j++ ) {
			float _y = POS_RATE * j;
			GameObject go;
			go = Instantiate( m_prefab ) as GameObject;
			go.transform.parent = m_trRoot;
			go.transform.localPosition = new Vector3( 0.0f, _y, 0.0f );
			go.transform.localRotation = Quaternion.Euler( Vector3.zero );
			go.transform.localScale = Vector3.one;
			LobbyMessageLog _mesLog = go.transform.GetSafeComponent<LobbyMessageLog>();
			_mesLog.log = m_logList[i];
			m_messageList.Add( _mesLog );
		}
		// If the reply lacks a single lastedId field this becomes 0, and the next reply then
		// replaces the whole list.
		m_lastId = LobbyMessageParser.GetLastId( _log );
	}
	#endregion
	#region coroutine
	//-------------------------------------------------------------------------
	/// <summary>
	/// Requests the server.
	/// </summary>
	//-------------------------------------------------------------------------
	IEnumerator RequestServer()
	{
Log.Info( "Request Lobby Server" );
		// Set before the request so Update counts toward the timeout and RequestLog refuses to
		// start a second coroutine.
		m_isRequesting = true;
		// WWW 作成.
		m_responseTime = 0.0f;
		WWWForm form = new WWWForm();
		// Fields sent: a fixed room id of 1, the device id as user, the last received id and the
		// row limit.
		form.AddField( "pkrmid", 1 );
		form.AddField( "pkun", SystemInfo.deviceUniqueIdentifier );
		form.AddField( "pklstid", m_lastId );
		form.AddField( "pklmt", LIST_MAX );
		WWW www = new WWW( LOBBY_SERVER_URL, form );

		// 送受信開始.
		yield return www;

		// Both timers reset whatever the outcome, so the next poll comes REQUEST_SPAN seconds
		// after this reply.
		m_isRequesting = false;
		m_responseTime = 0.0f;
		m_requestTime = 0.0f;
		if (!string.IsNullOrEmpty(www.error))
		{
			// On a transport error the text is not parsed and m_lastId stays as it was, so the
			// next poll asks from the same id.
			m_isError = true;
		}
		else {
			SetLog( www.text );
		}
		www.Dispose();
	}
	#endregion
}
