using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// コンティニュー: 負けたあと RETRY / END を選ぶ（決定で閉じる）
/// </summary>
public class BattleSeqContinue : MenuBase
{
	public enum MENU { RETRY, END, MAX }

	private enum STEP {
		NO,

		SELECT,
		END,
		MAX,
	};

	private static readonly string[] MENU_TEXT = { "RETRY", "END" };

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
		m_cursor = (int)MENU.RETRY;
		m_step = STEP.SELECT;
		SetLabel();
	}


	void Update()
	{
		// ポーズ中（時間が止まる）なので、メニューは実時間で動く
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
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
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
