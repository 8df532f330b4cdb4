/*
 * Trophy list in which a fixed set of label rows scrolls over every MenuTrophyTbl.TYPE entry. Each
 * row's icon shows whether the save data's trophyList holds that trophy. OnEnable enters SELECT,
 * and the next Update resets the cursor and scroll and draws. Later Updates move the cursor,
 * redraw on a change, and end on cancel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// トロフィー一覧: 獲得済みかどうかをセーブデータから表示する
/// </summary>
public class MenuTrophy : MenuBase
{
	public List<UISprite>	m_titleList;		// 行のトロフィー名
	public List<UISprite>	m_iconList;			// 行の獲得マーク
	public GameObject		m_goCursor;
	public UISprite			m_info;				// 選択中のトロフィーの説明

	private int				m_cursor;
	private int				m_top;				// 先頭の行のトロフィー
	private TweenPosition	m_cursorAnim;

	private STEP			m_step = STEP.NO;
	private STEP			m_stepHis = STEP.NO;

	private readonly float	ROW_HEIGHT = 60.0f;

	private readonly string	ICON_ON = "TrophyIconOn";
	private readonly string	ICON_OFF = "TrophyIconOff";

	private enum STEP
	{
		NO,
		SELECT,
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
		m_step = STEP.SELECT;
		m_stepHis = STEP.NO;
	}

	private void Update()
	{
		UpdateBase();

		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			if( m_step == STEP.SELECT )
			{
				m_cursor = 0;
				m_top = 0;
				SetList();
			}
			return;
		}

		if( m_step != STEP.SELECT )
		{
			return;
		}

		int cursor = m_cursor;
		UpdateMenu( ref m_cursor, (int)MenuTrophyTbl.TYPE.Max );
		if( cursor != m_cursor )
		{
			SoundManager.GetInstance().PlaySe( "se_cursor_01" );
			SetList();
		}

		if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) )
		{
			SoundManager.GetInstance().PlaySe( "se_cancel_01" );
			m_step = STEP.END;
		}
	}

	private void SetList()
	{
		// カーソルが見える位置まで送る
		int rows = m_titleList.Count;
		if( m_cursor < m_top )
		{
			m_top = m_cursor;
		}
		// Scrolls so the cursor becomes the last visible row; with 5 rows, cursor 7 and top 0 give
		// top 3.
		if( m_cursor >= m_top + rows )
		{
			m_top = m_cursor - rows + 1;
		}

		List<bool> trophyList = MonoSingleton<CmnConfig>.GetInstance().playerSetting.trophyList;
		for( int i = 0; i < rows; i++ )
		{
			int type = m_top + i;
			// Rows past the last trophy are hidden.
			bool isShow = type < (int)MenuTrophyTbl.TYPE.Max;
			m_titleList[i].gameObject.SetActive( isShow );
			m_iconList[i].gameObject.SetActive( isShow );
			if( isShow )
			{
				m_titleList[i].spriteName = MenuTrophyTbl.titleTbl[type];
				// trophyList is indexed by TYPE, so it needs at least TYPE.Max entries.
				m_iconList[i].spriteName = trophyList[type] ? ICON_ON : ICON_OFF;
			}
		}

		m_info.spriteName = MenuTrophyTbl.infoTbl[m_cursor];
		// The cursor's y position follows its screen row, not its trophy index.
		SetTweenPosition( m_goCursor, ref m_cursorAnim, new Vector3( 0, -( m_cursor - m_top ) * ROW_HEIGHT, 0 ), 0.1f, UITweener.Method.EaseOut );
	}
}
