/*
 * Main menu run as a step machine. MAIN moves the main cursor, SUB shows a looping column of items
 * for the chosen entry, and END is reported through isEnd. Each Update first runs one-time setup
 * when m_step differs from m_stepHis, then runs the handler for the current step. SetBegin must be
 * called to enter MAIN, since the step starts as NO and nothing updates. Sub-item data comes from
 * MenuSubTbl.subMenuTbl indexed by the main cursor. Sub cursor objects are instantiated when the
 * sub menu opens and destroyed when it closes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メインメニュー: 項目を選び、サブメニューのある項目はサブメニューを開く
/// </summary>
public class MenuMainMenu : MenuBase
{
	public enum MENU { ACTIVE, STAND, OPTION, LOBBY, TROPHY, EXIT, MAX }

	public MenuBg			m_menuBg;
	public GameObject		m_goCursor;			// メインカーソル
	public Transform		m_trSubRoot;
	public GameObject		m_subCursorPrefab;
	public GameObject		m_goArrowUp;
	public GameObject		m_goArrowDown;

	/// <summary>
	/// After END these hold the chosen main entry and, for entries with a sub menu, the chosen sub
	/// item.
	/// </summary>
	public int				mainMenuCursor;
	public int				subMenuCursor;

	private List<MenuSubCursor>	m_subCursorList = new List<MenuSubCursor>();
	private TweenPosition	m_cursorAnim;

	private STEP			m_step = STEP.NO;
	private STEP			m_stepHis = STEP.NO;

	private readonly float	ITEM_HEIGHT = 60.0f;
	/// <summary>
	/// Seven sub cursors are made, at rows -3..3 around list index 3.
	/// </summary>
	private readonly int	SUB_CURSOR_MAX = 7;
	private readonly int	SUB_CURSOR_CENTER = 3;
	private readonly float	SUB_CURSOR_DELAY = 0.03f;

	// 項目の説明（MENU の順）
	private static readonly string[] INFO_NAMES = {
		"MenuInfoActive", "MenuInfoStand", "MenuInfoOption", "MenuInfoLobby", "MenuInfoTrophy", "MenuInfoExit",
	};

	private enum STEP
	{
		NO,
		MAIN,
		SUB,
		END,
		MAX,
	};

	public bool isEnd
	{
		get { return m_step == STEP.END; }
	}

	private void Awake()
	{
		SetReverse( true );
	}

	private void OnEnable()
	{
		OnEnableBase();
	}

	public void SetBegin()
	{
		m_step = STEP.MAIN;
		// Clearing the history forces the MAIN setup on the next Update, even when the step was
		// already MAIN.
		m_stepHis = STEP.NO;
		m_menuBg.SetBegin();
	}

	private void Update()
	{
		UpdateBase();

		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			switch( m_step )
			{
				case STEP.MAIN:
					CloseSub();
					SetCursorPos();
					// INFO_NAMES is in MENU order, so the main cursor indexes it directly.
					m_menuBg.SetInfo( INFO_NAMES[mainMenuCursor] );
					break;

				case STEP.SUB:
					OpenSub();
					m_menuBg.SetInfo( MenuSubTbl.subMenuTbl[mainMenuCursor].infoNames[subMenuCursor] );
					break;

				case STEP.END:
					CloseSub();
					break;
			}
		}

		switch( m_step )
		{
			case STEP.MAIN:
				UpdateMain();
				break;

			case STEP.SUB:
				UpdateSub();
				break;
		}
	}

	private void UpdateMain()
	{
		int cursor = mainMenuCursor;
		// The value is kept beforehand because UpdateMenu changes the cursor in place; the
		// comparison below detects a move.
		UpdateMenu( ref mainMenuCursor, (int)MENU.MAX );
		if( cursor != mainMenuCursor )
		{
			SetCursorPos();
			m_menuBg.SetInfo( INFO_NAMES[mainMenuCursor] );
			SoundManager.GetInstance().PlaySe( "se_cursor_01" );
		}

		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
		{
			SoundManager.GetInstance().PlaySe( "se_decide_01" );
			// The sub cursor restarts at the first item on every decide.
			subMenuCursor = 0;
			// Entries whose table row has max 0 (LOBBY, TROPHY, EXIT) skip the sub menu and end at
			// once.
			if( MenuSubTbl.subMenuTbl[mainMenuCursor].max > 0 )
			{
				m_step = STEP.SUB;
			}
			else
			{
				m_step = STEP.END;
			}
		}
	}

	// MenuLoopDebug と同じ、端で回るサブメニュー
	private void UpdateSub()
	{
		MenuSubTbl.Sub sub = MenuSubTbl.subMenuTbl[mainMenuCursor];
		int cursorMove = 0;

		updateJoystickKey();
		if( getPressJoystickKeyUp() )
		{
			subMenuCursor--;
			cursorMove = -1;
		}
		// Wraps at both ends. With 2 items, up from 0 gives -1 and becomes 1, and down from 1
		// gives 2 and becomes 0.
		if( subMenuCursor < 0 )
		{
			subMenuCursor = sub.max - 1;
		}
		if( getPressJoystickKeyDown() )
		{
			subMenuCursor++;
			cursorMove = 1;
		}
		if( subMenuCursor >= sub.max )
		{
			subMenuCursor = 0;
		}

		if( cursorMove != 0 )
		{
			for( int i = 0; i < m_subCursorList.Count; i++ )
			{
				int range = i - SUB_CURSOR_CENTER;
				// Each object is given the item now at row range - cursorMove, which is the item
				// it showed before the move, and slides from row range to that row. After a down
				// move (cursorMove 1), the object at range 1 slides to the centre row 0 and
				// becomes active.
				m_subCursorList[i].SetMove( sub.sprNames[GetSubType( range - cursorMove )], range, range - cursorMove, range - cursorMove == 0 );
			}
			m_menuBg.SetInfo( sub.infoNames[subMenuCursor] );
			SoundManager.GetInstance().PlaySe( "se_cursor_01" );
		}

		if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) )
		{
			SoundManager.GetInstance().PlaySe( "se_cancel_01" );
			m_step = STEP.MAIN;
		}
		else if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
		{
			SoundManager.GetInstance().PlaySe( "se_decide_01" );
			m_step = STEP.END;
		}
	}

	private void OpenSub()
	{
		MenuSubTbl.Sub sub = MenuSubTbl.subMenuTbl[mainMenuCursor];
		for( int i = 0; i < SUB_CURSOR_MAX; i++ )
		{
			int range = i - SUB_CURSOR_CENTER;
			GameObject goCursor = Instantiate( m_subCursorPrefab ) as GameObject;
			MenuSubCursor cursor = goCursor.transform.GetSafeComponent<MenuSubCursor>();
			cursor.transform.parent = m_trSubRoot;
			// Each cursor's fade-in starts 0.03 s after the previous one, so the seventh starts
			// 0.18 s after the first.
			cursor.SetOpen( sub.sprNames[GetSubType( range )], range, range == 0, i * SUB_CURSOR_DELAY );
			m_subCursorList.Add( cursor );
		}
		m_goArrowUp.SetActive( true );
		m_goArrowDown.SetActive( true );
	}

	private void CloseSub()
	{
		foreach( MenuSubCursor cursor in m_subCursorList )
		{
			Destroy( cursor.gameObject );
		}
		m_subCursorList.Clear();
		m_goArrowUp.SetActive( false );
		m_goArrowDown.SetActive( false );
	}

	private void SetCursorPos()
	{
		// The main cursor sits 60 units lower per entry (entry 2 at y -120) and tweens there over
		// 0.1 s.
		SetTweenPosition( m_goCursor, ref m_cursorAnim, new Vector3( 0, -mainMenuCursor * ITEM_HEIGHT, 0 ), 0.1f, UITweener.Method.EaseOut );
	}

	// 中央からの行に並ぶ項目（端で回る）
	private int GetSubType( int _loc )
	{
		int max = MenuSubTbl.subMenuTbl[mainMenuCursor].max;
		// C# % keeps the sign of the left operand, so a negative result is shifted up; loc -3,
		// cursor 0 and max 2 give -1, then 1. This is called only for entries with max > 0,
		// because max 0 would throw DivideByZeroException.
		int cursor = ( _loc + subMenuCursor ) % max;
		if( cursor < 0 )
		{
			cursor += max;
		}
		return cursor;
	}
}
