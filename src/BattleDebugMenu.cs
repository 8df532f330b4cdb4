/*
 * In SELECT, each frame moves the cursor over the four modes and toggles the demo and mock flags
 * on D and M. On decide it stores the chosen mode in CmnConfig and moves to END, which isDecide
 * reports. After that Update returns early, so the cursor and flags stay fixed for whoever reads
 * them.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 対戦のデバッグメニュー（モード未設定で Battle を開いたとき）: 対戦モードを選ぶ。
/// cursor = BATTLE_MODE - 1（4 の DEMO はキャラ選択を飛ばす。REPLAY はメニューのリプレイ一覧から）。
/// D で自分を AI、M で相手を木偶にする
/// </summary>
public class BattleDebugMenu : MenuBase
{
	private enum STEP {
		NO,

		SELECT,
		END,
		MAX,
	};

	private static readonly CmnConfig.BATTLE_MODE[] MODE_TBL = {
		CmnConfig.BATTLE_MODE.PRACTICE,
		CmnConfig.BATTLE_MODE.TOURNAMENT,
		CmnConfig.BATTLE_MODE.NETWORK,
		CmnConfig.BATTLE_MODE.DEMO,
	};

	/// <summary>
	/// SetLabel indexes MODE_TBL by each label, so there must be no more than four labels.
	/// </summary>
	public List<UILabel> m_labelList = null;	// MODE_TBL 順
	public UILabel m_labelDemo = null;
	public UILabel m_labelMock = null;

	private STEP m_step = STEP.NO;
	private int m_cursor = 0;
	private bool m_isDemo = false;
	private bool m_isMock = false;

	public bool isDecide
	{
		get { return m_step == STEP.END; }
	}

	public int cursor
	{
		// Gives the mode's enum value minus one, the same number shown on its label.
		get { return (int)MODE_TBL[m_cursor] - 1; }
	}

	public bool isDemo
	{
		get { return m_isDemo; }
	}

	public bool isMock
	{
		get { return m_isMock; }
	}


	void OnEnable()
	{
		OnEnableBase();
		SetReverse( true );
		m_step = STEP.SELECT;
		SetLabel();
	}


	void Update()
	{
		UpdateBase();

		if( m_step != STEP.SELECT )
		{
			return;
		}
		UpdateMenu( ref m_cursor, MODE_TBL.Length );
		if( Input.GetKeyDown( KeyCode.D ) )
		{
			m_isDemo = !m_isDemo;
		}
		if( Input.GetKeyDown( KeyCode.M ) )
		{
			m_isMock = !m_isMock;
		}
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
		{
			CmnConfig.GetInstance().battleMode = MODE_TBL[m_cursor];
			Log.Info( "Debug menu : " + MODE_TBL[m_cursor] + " demo " + m_isDemo + " mock " + m_isMock );
			m_step = STEP.END;
		}
		SetLabel();
	}


	void SetLabel()
	{
		for( int i=0; i<m_labelList.Count; i++ )
		{
			m_labelList[i].text = ( i == m_cursor ? "> " : "  " ) + ( (int)MODE_TBL[i] - 1 ) + " " + MODE_TBL[i];
		}
		m_labelDemo.text = "D: DEMO (AI myself) " + ( m_isDemo ? "ON" : "OFF" );
		m_labelMock.text = "M: MOCK (idle rival) " + ( m_isMock ? "ON" : "OFF" );
	}
}
