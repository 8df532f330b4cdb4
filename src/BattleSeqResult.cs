/*
 * Drives the set-result sequence as a step machine. OnEnable starts at the empty step or the
 * time-up step when those flags are set, and otherwise at the win, lose or draw step chosen from
 * result. Update runs each step's entry work once, when m_step differs from m_stepHis, by showing
 * the matching object or window and playing a sound. It then polls for the step to complete: the
 * empty and time-up objects hand over to the result step once they are no longer active, and a
 * result window hands over once its isFinish is true. Set result, isEmpty and isTimeUp before
 * activating the object.
 */
using UnityEngine;
using System.Collections.Generic;


public class BattleSeqResult : CmnBase
{
	public enum RESULT {
		NO,

		WIN,
		LOSE,
		DRAW,
		MAX,
	};

	private enum STEP {
		NO,

		TIME_UP,
		EMPTY,
		WIN,
		LOSE,
		DRAW,
		WAIT_END,
		END,
		MAX,
	};

	private enum WINDOW {
		WIN,
		LOSE,
		DRAW,
		MAX,
	};

	public GameObject m_goEmpty = null;
	public GameObject m_goTimeUp = null;
	public List<BattleSeqResultWindow> m_windowList = null;

	private STEP m_step = STEP.NO;
	/// <summary>
	/// Step whose entry work last ran; the entry block compares against it so that showing and
	/// sounds happen once per step change.
	/// </summary>
	private STEP m_stepHis = STEP.NO;
	private float m_stepTime = 0.0f;
	private RESULT m_result = RESULT.WIN;

	private bool m_isEmpty = false;
	private bool m_isTimeUp = false;

	public RESULT result
	{
		set { m_result = value; }
		get { return m_result; }
	}

	public bool isEmpty
	{
		set { m_isEmpty = value; }
	}

	public bool isTimeUp
	{
		set { m_isTimeUp = value; }
		get { return m_isTimeUp; }
	}

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		if( m_isEmpty )
		{
			m_step = STEP.EMPTY;
		}
		else if( m_isTimeUp )
		{
			m_step = STEP.TIME_UP;
		}
		else
		{
			SetResultStep();
		}
	}


	void Update()
	{
		if( m_step != m_stepHis )
		{
			switch( m_step )
			{
			case STEP.TIME_UP:	m_goTimeUp.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_time_up" );
				break;
			case STEP.EMPTY:	m_goEmpty.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_not_shielded_window_op" );
				break;
			// m_windowList is indexed by WINDOW values, so it needs the win, lose and draw windows
			// at indices 0, 1 and 2.
			case STEP.WIN:		m_windowList[(int)WINDOW.WIN].isTimeUp = m_isTimeUp;
								m_windowList[(int)WINDOW.WIN].gameObject.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_1set_result" );
				break;
			case STEP.LOSE:		m_windowList[(int)WINDOW.LOSE].isTimeUp = m_isTimeUp;
								m_windowList[(int)WINDOW.LOSE].gameObject.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_1set_result" );
				break;
			case STEP.DRAW:		m_windowList[(int)WINDOW.DRAW].gameObject.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_1set_result" );
				break;
			case STEP.END:	gameObject.SetActive( false );
				break;
			}

			m_stepHis = m_step;
			m_stepTime = 0.0f;
		}


		switch( m_step )
		{
		case STEP.TIME_UP:
			if( !m_goTimeUp.activeSelf )
			{
				SetResultStep();
			}
			break;
		case STEP.EMPTY:
			if( !m_goEmpty.activeSelf )
			{
				SetResultStep();
			}
			break;
		case STEP.WIN:
			if( m_windowList[(int)WINDOW.WIN].isFinish )
			{
				m_step = STEP.WAIT_END;
			}
			break;
		case STEP.LOSE:
			if( m_windowList[(int)WINDOW.LOSE].isFinish )
			{
				m_step = STEP.WAIT_END;
			}
			break;
		case STEP.DRAW:
			if( m_windowList[(int)WINDOW.DRAW].isFinish )
			{
				m_step = STEP.WAIT_END;
			}
			break;

		case STEP.WAIT_END:
			// m_stepTime was zeroed on entering WAIT_END, so the screen is held about 0.5 seconds
			// after the window finishes before END deactivates the object.
			if( m_stepTime > 0.5f )
			{
				m_step = STEP.END;
			}
			break;
		case STEP.END:
			break;
		}


		m_stepTime += GetDeltaTime();
	}


	void SetResultStep()
	{
		switch( m_result )
		{
		case RESULT.WIN:	m_step = STEP.WIN;		break;
		case RESULT.LOSE:	m_step = STEP.LOSE;		break;
		case RESULT.DRAW:	m_step = STEP.DRAW;		break;
		// With result still NO or MAX, m_step keeps its value and the sequence does not advance.
		default:
			Log.Error( "Result is not setting." );
			break;
		}
	}
}
