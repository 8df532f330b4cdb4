/*
 * Shows one set-result window. Enabling it plays the frame and text open animations, and Update
 * waits for the frame animation to stop, holds until END_TIME has passed, plays the close
 * animations and deactivates the object once the frame stops again, leaving isFinish true. The
 * isTimeUp setter only swaps the text sprite, so set it before activation.
 */
using UnityEngine;


public class BattleSeqResultWindow : CmnBase
{
	private enum STEP {
		NO,

		OPEN,
		WAIT,
		CLOSE,
		END,
		MAX,
	};

	private readonly float END_TIME = 3.0f;

	public Animation m_frameAnim = null;
	public Animation m_textAnim = null;
	public UISprite m_sprText = null;
	public string m_frameOpenAnimName;
	public string m_frameCloseAnimName;
	public string m_textOpenAnimName;
	public string m_textCloseAnimName;
	public string m_compSprName;
	public string m_timeUpSprName;

	private float m_nowTime = 0.0f;
	private float m_endTime = 0.0f;
	private STEP m_step = STEP.NO;

	public bool isTimeUp
	{
		set
		{
			if( value )
			{
				m_sprText.spriteName = m_timeUpSprName;
			}
			else
			{
				m_sprText.spriteName = m_compSprName;
			}
		}
	}

	public bool isFinish {
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		m_nowTime = Time.realtimeSinceStartup;
		m_endTime = Time.realtimeSinceStartup + END_TIME;

		m_step = STEP.OPEN;
		m_frameAnim.Play( m_frameOpenAnimName );
		m_textAnim.Play( m_textOpenAnimName );
	}


	void Update()
	{
		m_nowTime += Time.deltaTime;


		switch( m_step )
		{
		case STEP.OPEN:
			if( !m_frameAnim.isPlaying )
			{
				m_step = STEP.WAIT;
			}
			break;
		
		case STEP.WAIT:
			// m_nowTime starts at real time but advances by scaled deltaTime, so at a time scale
			// of 1 the close begins about 3 seconds after enabling.
			if( m_endTime < m_nowTime )
			{
				m_step = STEP.CLOSE;
				m_frameAnim.Play( m_frameCloseAnimName );
				m_textAnim.Play( m_textCloseAnimName );
			}
			break;

		case STEP.CLOSE:
			if( !m_frameAnim.isPlaying )
			{
				m_step = STEP.END;
				gameObject.SetActive( false );
			}
			break;
		}
	}
}
