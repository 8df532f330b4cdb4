/*
 * Runs the looping sub menu on its own. On Start it spawns seven cursor objects centred on the
 * selection. Up and down input rotates the selection through the current main menu entry's items
 * and tells each cursor its new sprite and offset. Decide and cancel input are read but do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuLoopDebug : MenuBase
{
	public Transform		m_trSubRoot;
	
	private int				m_mainMenuCursor;
	public int				m_subMenuCursor;
	
	public GameObject		m_subCursorPrefab;
	
	private List<MenuSubCursor>	m_subCursorList;
	
	/// <summary>
	/// Seven slots with slot 3 as the selection give offsets -3 to 3. Each spawned cursor's open
	/// animation starts 0.03 s after the one before.
	/// </summary>
	private readonly int	SUB_CURSOR_MAX = 7;
	private readonly int	SUB_CURSOR_CENTER = 3;
	private readonly float	SUB_CURSOR_DELAY = 0.03f;
	
	void Awake()
	{
		m_subCursorList = new List<MenuSubCursor>();
	}
	
	private void OnEnable()
	{
		m_subMenuCursor = 0;
	}
	
	private void Start()
	{
		SetOpen();
	}
	
	private void Update()
	{
		UpdateSubMenu();
	}
	
	private void SetOpen()
	{
		m_subMenuCursor = 0;
		
		for( int i = 0; i < SUB_CURSOR_MAX; i++ )
		{
			int range = i - SUB_CURSOR_CENTER;
			int type = GetType( range );
			AddSubCursor( MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprNames[type], range, i == SUB_CURSOR_CENTER );
		}
		
		Log.Info( "Open." );
	}
	
	
	private void UpdateSubMenu()
	{
		int cursorMove = 0;
		int max = MenuSubTbl.subMenuTbl[m_mainMenuCursor].max;
		
		updateJoystickKey();
		if ( getPressJoystickKeyUp() )
		{
			m_subMenuCursor--;
			cursorMove = -1;
		}
		// Wraps the cursor: up from 0 gives max-1, and down from max-1 gives 0.
		if ( m_subMenuCursor < 0)
		{
			m_subMenuCursor = max - 1;
		}
		if ( getPressJoystickKeyDown() )
		{
			m_subMenuCursor++;
			cursorMove = 1;
		}
		if ( m_subMenuCursor >= max)
		{
			m_subMenuCursor = 0;
		}
		
		if ( cursorMove != 0 )
		{
			// Each slot animates from offset range to range - cursorMove and gets the sprite of
			// the item it will show. The slot reaching offset 0 becomes active.
			for( int i = 0; i < m_subCursorList.Count; i++ )
			{
				int range = i - SUB_CURSOR_CENTER;
				int type = GetType( range - cursorMove );
				
				m_subCursorList[i].SetMove( MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprNames[type], range, range - cursorMove, range - cursorMove == 0 );
			}
		}
		
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) )
		{
		}
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
		{
		}
	}
	
	private void AddSubCursor( string _name, int _locY, bool _isActive )
	{
		GameObject goCursor = Instantiate( m_subCursorPrefab ) as GameObject;
		MenuSubCursor cursor = goCursor.transform.GetSafeComponent<MenuSubCursor>();
		cursor.transform.parent = m_trSubRoot;
		
		cursor.SetOpen( _name, _locY, _isActive, m_subCursorList.Count * SUB_CURSOR_DELAY );
		
		m_subCursorList.Add( cursor );
	}
	
	/// <summary>
	/// Maps a slot offset to an item index modulo the item count, which must be positive. For
	/// example, with 5 items, cursor 1 and offset -3 give -2, which wraps to 3.
	/// </summary>
	private int GetType( int _loc )
	{
		int max = MenuSubTbl.subMenuTbl[m_mainMenuCursor].max;
		
		int cursor = _loc + m_subMenuCursor;
		
		while( cursor < 0 )
		{
			cursor += max;
		}
		
		for( ; cursor >= max; )
		{
			cursor -= max;
		}
		
		return cursor;
	}
}
