/*
 * Each opening resets the cursor to the first item. Update moves the cursor over the m_menuText
 * items with a sound. When IsDecide holds, it plays the enter sound, sets END and deactivates,
 * leaving the cursor for subclasses to read as their menu.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// ポーズ中の二択メニュー（ポーズ、コンティニュー）: 止まった時間の中で選び、決定で閉じる
/// </summary>
public class BattleSeqSelect : MenuBase
{
	private enum STEP {
		NO,

		SELECT,
		END,
		MAX,
	};

	/// <summary>
	/// Labels read m_menuText by the same index, so m_menuText needs at least as many entries as
	/// there are labels.
	/// </summary>
	public List<UILabel> m_labelList = null;	// 項目順
	public string[] m_menuText = null;			// 項目順
	private STEP m_step = STEP.NO;
	protected int m_cursor = 0;

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		OnEnableBase();
		SetReverse( true );
		m_cursor = 0;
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
		UpdateMenu( ref m_cursor, m_menuText.Length );
		if( m_cursor != cursorHis )
		{
			SoundManager.GetInstance().PlaySe( "se_menu_select_01", 0f );
		}
		if( IsDecide() )
		{
			SoundManager.GetInstance().PlaySe( "se_menu_enter_01", 0f );
			m_step = STEP.END;
			gameObject.SetActive( false );
		}
		SetLabel();
	}


	/// <summary>
	/// 決定したか（m_cursor を決めてもよい）
	/// </summary>
	protected virtual bool IsDecide()
	{
		return CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE );
	}


	void SetLabel()
	{
		for( int i=0; i<m_labelList.Count; i++ )
		{
			m_labelList[i].text = ( i == m_cursor ? "> " : "  " ) + m_menuText[i];
		}
	}
}
