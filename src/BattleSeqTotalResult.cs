/*
 * Shows the overall win or lose banner. Enabling sets the OPEN step, and on the next Update the
 * entry block calls OpenWindow. OpenWindow activates the win or lose object, plays its sounds and
 * stores the matching frame and text animations in m_frameAnim and m_strAnim for the later steps.
 * The banner waits for the open to finish, stays up until END_TIME passes or decide is pressed,
 * plays the close animations and deactivates itself when they stop, after which isFinish is true.
 * Set result before activation.
 */
using UnityEngine;


public class BattleSeqTotalResult : CmnBase
{
	public enum RESULT {
		NO,

		WIN,
		LOSE,
		MAX,
	};

	private enum STEP {
		NO,

		OPEN,
		WAIT,
		CLOSE,
		END,
		MAX,
	};

	private readonly float END_TIME = 5.0f;
	private readonly float CLOSE_TIME = 0.5f;

	public GameObject m_goWin = null;
	public GameObject m_goLose = null;
	public Animation m_winFrameAnim = null;
	public Animation m_winStrAnim = null;
	public Animation m_loseFrameAnim = null;
	public Animation m_loseStrAnim = null;
	public string m_openFrameAnimName;
	public string m_closeFrameAnimName;
	public string m_openStrAnimName;
	public string m_closeStrAnimName;

	private Animation m_frameAnim = null;
	private Animation m_strAnim = null;
	private STEP m_step = STEP.NO;
	private STEP m_stepHis = STEP.NO;
	private float m_stepTime = 0.0f;
	private RESULT m_result = RESULT.NO;

	public RESULT result
	{
		set { m_result = value; }
		get { return m_result; }
	}

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		m_step = STEP.OPEN;
	}


	void Update()
	{
		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			m_stepTime = 0.0f;

			switch( m_step )
			{
			case STEP.OPEN:			OpenWindow();	break;
			case STEP.WAIT:
				break;
			case STEP.CLOSE:
				break;
			case STEP.END:
				break;
			}
		}


		switch( m_step )
		{
		case STEP.OPEN:
			if( !m_frameAnim.isPlaying )
			{
				m_step = STEP.WAIT;
			}
			break;

		case STEP.WAIT:
			// m_stepTime restarts at zero on entering WAIT, so pressing decide cuts short the
			// 5-second hold.
			if( m_stepTime > END_TIME ||
				CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
			{
				m_step = STEP.CLOSE;
				CloseWindow();
			}
			break;
		
		case STEP.CLOSE:
			// Both checks are needed, so CLOSE lasts at least 0.5 seconds even when the frame
			// close animation is shorter.
			if( !m_frameAnim.isPlaying &&
				m_stepTime > CLOSE_TIME )
			{
				m_step = STEP.END;
				gameObject.SetActive( false );
			}
			break;
		}

		m_stepTime += GetDeltaTime();
	}


	void OpenWindow()
	{
		Assert( m_result != RESULT.NO, "Result is not setting." );

		// Any result other than WIN, including NO after the assert logs, shows the lose banner.
		if( m_result == RESULT.WIN )
		{
			m_goWin.SetActive( true );
			m_goLose.SetActive( false );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_total_win" );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_win_jingle" );
			m_frameAnim = m_winFrameAnim;
			m_strAnim = m_winStrAnim;
		}
		else
		{
			m_goWin.SetActive( false );
			m_goLose.SetActive( true );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_total_lose" );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_lose_jingle" );
			m_frameAnim = m_loseFrameAnim;
			m_strAnim = m_loseStrAnim;
		}

		m_frameAnim.Play( m_openFrameAnimName );
		m_strAnim.Play( m_openStrAnimName );
	}


	void CloseWindow()
	{
		m_frameAnim.Play( m_closeFrameAnimName );
		m_strAnim.Play( m_closeStrAnimName );
	}
}
