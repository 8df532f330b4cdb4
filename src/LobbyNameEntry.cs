/*
 * Step machine for entering the player's name. The first Update focuses the input and moves to
 * INPUT. In INPUT, UpdateInput caps the text length and treats a newline as submit; a non-empty
 * name opens a yes/no CmnWindow and moves to CONFIRMATION. When that window closes, OK stores the
 * name in the player settings and reaches END; otherwise input resumes. isEnd reports END.
 */
using System;
using System.Collections.Generic;

//=============================================================================
/// <summary>
/// Class Name : LobbyNameEntry
/// </summary>
//=============================================================================
public class LobbyNameEntry : CmnBase
{
	#region types
	enum STEP
	{
		NO,
		INPUT,
		CONFIRMATION,
		END,
		MAX,
	};
	#endregion
	#region members
	public UIInput m_input;
	private STEP m_step;
	private string m_name = string.Empty;
	#endregion
	#region const
	#endregion
	#region public
	#region property
	public bool isEnd
	{
		get {
			return m_step == STEP.END;
		}
	}
	#endregion
	#endregion
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// Awake
	/// </summary>
	//-------------------------------------------------------------------------
	void Awake()
	{
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Update.
	/// </summary>
	//-------------------------------------------------------------------------
	void Update()
	{
		// END has no case, so once it is reached Update does nothing further.
		switch( m_step ) {
		case STEP.NO:
			m_step = STEP.INPUT;
			m_input.isSelected = true;
			break;
		case STEP.INPUT:
			UpdateInput();
			break;
		case STEP.CONFIRMATION:
			// Waits until the window has closed before reading its result.
			if( MonoSingleton<CmnWindow>.GetInstance().isOpen == false ) {
				if( MonoSingleton<CmnWindow>.GetInstance().isOk ) {
					MonoSingleton<CmnConfig>.GetInstance().playerSetting.name = m_name;
					m_step = STEP.END;
				} else {
					m_step = STEP.INPUT;
					m_input.isSelected = true;
				}
			}
			break;
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Updates the input.
	/// </summary>
	//-------------------------------------------------------------------------
	private void UpdateInput()
	{
		m_name = m_input.text;
		// A newline in the field counts as submit; every newline is removed, and an empty name
		// stays in INPUT.
		if( m_name.Contains( "\n" ) ) {
			m_name = m_name.Replace( "\n", string.Empty );
			if( m_name.Length > 0 ) {
				m_step = STEP.CONFIRMATION;
				m_input.isSelected = false;
				// The word name in the prompt template is replaced with the entered name.
				string _message = "「name」でよろしいですか？";
				_message = _message.Replace( "name", m_name );
				MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.SELECT, _message );
			}
		} else {
			// Truncation to CmnConfig.PLAYER_NAME_MAX only happens on frames without a newline.
			if( m_name.Length > CmnConfig.PLAYER_NAME_MAX ) {
				m_name = m_name.Remove( CmnConfig.PLAYER_NAME_MAX );
			}
			if( m_input.isSelected == false ) {
				m_input.isSelected = true;
			}
		}
		// Written back every frame so the truncation and newline removal show in the field.
		m_input.text = m_name;
	}
	#endregion
	#region coroutine
	#endregion
}
