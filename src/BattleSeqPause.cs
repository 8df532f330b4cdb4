using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// ポーズメニュー: 止まった時間の中で RESUME / END を選ぶ（決定で閉じる）
/// </summary>
public class BattleSeqPause : MenuBase
{
	public enum MENU { RESUME, END, MAX }

	private enum STEP {
		NO,

		SELECT,
		END,
		MAX,
	};

	private static readonly string[] MENU_TEXT = { "RESUME", "END" };

	public List<UILabel> m_labelList = null;	// MENU 順

	private STEP m_step = STEP.NO;
	private int m_cursor = 0;

	public MENU menu
	{
		get { return (MENU)m_cursor; }
	}

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		OnEnableBase();
		SetReverse( true );
		m_cursor = (int)MENU.RESUME;
		m_step = STEP.SELECT;
		SetLabel();
	}


	void Update()
	{
		// 時間が止まっているので、メニューは実時間で動く
		UpdateBase();

		if( m_step != STEP.SELECT )
		{
			return;
		}
		int cursorHis = m_cursor;
		UpdateMenu( ref m_cursor, (int)MENU.MAX );
		if( m_cursor != cursorHis )
		{
			SoundManager.GetInstance().PlaySe( "se_menu_select_01", 0f );
		}
		// ポーズボタンはそのまま再開
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.PAUSE ) )
		{
			m_cursor = (int)MENU.RESUME;
		}
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) || CmnInput.GetButtonDown( CmnInput.BUTTON.PAUSE ) )
		{
			SoundManager.GetInstance().PlaySe( "se_menu_enter_01", 0f );
			m_step = STEP.END;
			gameObject.SetActive( false );
		}
		SetLabel();
	}


	void SetLabel()
	{
		for( int i=0; i<m_labelList.Count; i++ )
		{
			m_labelList[i].text = ( i == m_cursor ? "> " : "  " ) + MENU_TEXT[i];
		}
	}
}
