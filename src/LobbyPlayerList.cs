/*
 * Shows rooms from a Photon room list as a scrolling list of rivals to pick from. The roomList
 * setter stores an array. The next UpdateSelect call passes it through UpdateList and
 * GetPlayerList into Player entries and then drops it, so each array assigned rebuilds the rows
 * once. UpdateSelect moves the cursor with the vertical stick under a short cooldown, highlights
 * the row under the cursor and eases the root toward its scroll target. rival and rivalName read
 * the entry under the cursor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//=============================================================================
/// <summary>
/// LobbyPlayerList
/// </summary>
//=============================================================================
public class LobbyPlayerList : LobbyBtn
{
	#region types
	/// <summary>
	/// One rival, built from a room's name, its custom properties and its player count.
	/// </summary>
	public class Player
	{
		public string room;
		public string name;
		public string comment;
		public int lv;
		public int playerNum;

		public Player( string _room, string _name, string _comment, int _lv, int _pn )
		{
			room = _room;
			name = _name;
			comment = _comment;
			lv = _lv;
			playerNum = _pn;
		}
	}
	#endregion
	#region members
	public GameObject m_prefab;
	public Transform m_trRoot;
	private RoomInfo[] m_roomList;
	private List<Player> m_playerList;
	/// <summary>
	/// Row objects matching m_playerList by index; UpdateList grows or shrinks it to the same
	/// count.
	/// </summary>
	private List<LobbyPlayer> m_cursorList = new List<LobbyPlayer>();
	private int m_cursor;
	/// <summary>
	/// Target y of the root, set by ScrollList from the cursor.
	/// </summary>
	private float m_aimPosY;
	private float m_cursorTime;
	private float m_updateTime;
	#endregion
	#region const
	/// <summary>
	/// The first row sits at y 335 and each later row 60 lower.
	/// </summary>
	private readonly float	CURSOR_POS_OFS	= 335.0f;
	private readonly float	CURSOR_SPAN		= -60.0f;
	private readonly float  CURSOR_TIME     = 0.2f;
	private readonly float  CURSOR_RATE     = 0.8f;
	private readonly float	UPDATE_TIME		= 2.0f;
	private readonly float	SCROLL_SP		= 0.2f;
	private readonly int	SCROLL_CURSOR_NUM = 9;
	private readonly int	ROOM_LIST_MAX	= 30;
	#endregion
	#region public
	#region property
	public string rivalName
	{
		get {
			// Indexes the list directly, so callers need nbRival above 0.
			return m_playerList[ m_cursor ].name;
		}
	}
	public Player rival
	{
		get {
			return m_playerList[ m_cursor ];
		}
	}
	public RoomInfo[] roomList
	{
		set	{
			m_roomList = value;
		}
	}
	public int nbRival
	{
		get {
			if( m_playerList == null ) {
				return 0;
			}
			return m_playerList.Count;
		}
	}
	#endregion
	public void UpdateSelect()
	{
		// While Photon is not connected nothing runs here, including the list rebuild.
		if( PhotonNetwork.connected == false ) {
			return;
		}
		// 操作.
		if( isAct && m_cursorTime <= 0.0f && m_playerList != null ) {
			int _cursor = m_cursor;
			// A stick push past 0.8 moves up (the index goes down) and wraps from the top to the
			// last row; an empty list keeps it at 0.
			if( Input.GetAxis( "Vertical" ) > CURSOR_RATE ) {
				m_cursor--;
				if( m_cursor < 0 ) {
					m_cursor = Mathf.Max( m_playerList.Count - 1, 0 );
				}
				m_cursorTime = CURSOR_TIME;
			}
			// A push below -0.8 moves down, wrapping from the last row back to 0.
			if( Input.GetAxis( "Vertical" ) < -CURSOR_RATE ) {
				m_cursor++;
				if( m_cursor > m_playerList.Count - 1 ) {
					m_cursor = 0;
				}
				m_cursorTime = CURSOR_TIME;
			}
			// The row left behind loses its highlight, if it still exists.
			if( _cursor != m_cursor
			&& _cursor >= 0
			&& _cursor < m_cursorList.Count ) {
				m_cursorList[ _cursor ].isAct = false;
			}
		}
		if( m_cursorList.Count > m_cursor
		&& m_cursorList.Count > 0
		&& m_cursor >= 0 ) {
			// The row under the cursor follows isAct, so it is lit while this list is active and
			// unlit otherwise.
			m_cursorList[ m_cursor ].isAct = isAct;
		}
		// With CURSOR_TIME at 0.2, holding the stick moves one row about every 0.2 seconds.
		if( m_cursorTime > 0.0f ) {
			m_cursorTime -= GetDeltaTime();
		}
		ScrollList();
		UpdateList();
	}
	#endregion
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// Awake.
	/// </summary>
	//-------------------------------------------------------------------------
	void Awake()
	{
		Transform cursor = m_trRoot.Find( "LobbyPlayerFrame" );
		if( cursor != null ) {
			Destroy( cursor.gameObject );
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Gets the player list.
	/// </summary>
	//-------------------------------------------------------------------------
	private void GetPlayerList()
	{
		if( m_playerList != null ) {
			m_playerList.Clear();
		}
		else {
			m_playerList = new List<Player>();
		}
		if( m_roomList == null ) {
			return;
		}
		foreach( RoomInfo room in m_roomList ) {
			// Skips the room the local player is in, matched by name; outside any room every room
			// is listed. The casts expect name and comment as strings and lv as an int.
			if( PhotonNetwork.room == null
			|| PhotonNetwork.room.name.CompareTo( room.name ) != 0 ) {
				Player _player = new Player( room.name,
					(string)room.customProperties[ "name" ],
					(string)room.customProperties[ "comment" ],
					(int)room.customProperties[ "lv" ], room.playerCount );
				m_playerList.Add( _player );
			}
			// Stops after ROOM_LIST_MAX entries, so at most 30 rivals are shown.
			if( m_playerList.Count >= ROOM_LIST_MAX ) {
				break;
			}
		}
		// Consumes the array so UpdateList rebuilds only after the next assignment.
		m_roomList = null;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Updates the list.
	/// </summary>
	//-------------------------------------------------------------------------
	private void UpdateList()
	{
		if( m_roomList == null ) {
			return;
		}

		// ルーム入力情報を遊び人情報にコンバート.
		GetPlayerList();

		// カーソル修正.
		if( m_cursor >= m_playerList.Count ) {
			m_cursor = m_playerList.Count - 1;
			if( m_cursor < 0 ) {
				m_cursor = 0;
			}
		}

		// カーソルをプレイヤーと同じ数を用意.
		float _y = CURSOR_POS_OFS;
		for( int i = 0; i < m_playerList.Count; i++ ) {
			// Existing rows are reused by index; new ones are instantiated only past the current
			// count.
			if( i >= m_cursorList.Count ) {
				GameObject go = Instantiate( m_prefab ) as GameObject;
				m_cursorList.Add( go.transform.GetSafeComponent<LobbyPlayer>() );
				go.transform.parent = m_trRoot;
				m_cursorList[i].transform.localScale = Vector3.one;
				m_cursorList[i].transform.localRotation = Quaternion.Euler( Vector3.zero );
			}
			m_cursorList[i].name = NGUIText.EscapeSymbols( m_playerList[i].name ) + " (Lv" + m_playerList[i].lv + ")";
			m_cursorList[i].comment = NGUIText.EscapeSymbols( m_playerList[i].comment );
			m_cursorList[i].transform.localPosition = new Vector3( 0.0f, _y, 0.0f );
			if( i == m_cursor && isAct ) {
				m_cursorList[i].isAct = true;
			}
			else {
				m_cursorList[i].isAct = false;
			}
			_y += CURSOR_SPAN;
		}
		// Surplus rows are destroyed from the end until the count matches the player list.
		for( int i = m_cursorList.Count - 1; i >= m_playerList.Count; i-- ) {
			Destroy( m_cursorList[i].gameObject );
			m_cursorList.Remove( m_cursorList[i] );
		}
		m_updateTime = UPDATE_TIME;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Scrolls the list.
	/// </summary>
	//-------------------------------------------------------------------------
	private void ScrollList()
	{
		if( m_cursor > SCROLL_CURSOR_NUM ) {
			// Beyond row 9, the root rises by 60 per extra row: a cursor of 12 gives a target of
			// (12 - 9) * 60 = 180.
			m_aimPosY = ( m_cursor - SCROLL_CURSOR_NUM ) * -CURSOR_SPAN;
		} else {
			m_aimPosY = 0.0f;
		}
		float _posY = m_aimPosY - m_trRoot.transform.localPosition.y;
		// Each call covers 20% of the remaining distance: from 0 toward 180 it moves 36, then
		// 28.8, easing in.
		_posY *= SCROLL_SP;
		Vector3 _pos = m_trRoot.transform.localPosition;
		_pos.y += _posY;
		m_trRoot.transform.localPosition = _pos;
	}
	#endregion
	#region coroutine
	#endregion
}
