/*
 * SetBegin sets the ROUND step. On the first frame of each new step, Update resets the step timer
 * and switches between the round and start objects. It moves on once the step time passes 1.2 s
 * for ROUND and 0.8 s for START. Reaching END hides the start object and deactivates this object,
 * so Update stops running.
 */
using UnityEngine;


/// <summary>
/// 開幕演出: ラウンド数を見せてから開始を見せる（約2秒）、その後自分を隠す
/// </summary>
public class BattleSeqBegin : CmnBase
{
	private enum STEP {
		NO,

		ROUND,
		START,
		END,
		MAX,
	};

	private readonly float ROUND_TIME = 1.2f;
	private readonly float START_TIME = 0.8f;

	public GameObject m_goRound = null;
	public UISprite m_sprRound = null;
	public GameObject m_goStart = null;

	private STEP m_step = STEP.NO;
	private STEP m_stepHis = STEP.NO;
	private float m_stepTime = 0.0f;
	private int m_roundNum = 0;

	/// <summary>
	/// これまでのラウンド数（表示は +1）
	/// </summary>
	public int roundNum
	{
		set { m_roundNum = value; }
		get { return m_roundNum; }
	}

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	public void SetBegin()
	{
		m_step = STEP.ROUND;
		m_stepHis = STEP.NO;
	}


	void Update()
	{
		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			m_stepTime = 0.0f;

			switch( m_step )
			{
			case STEP.ROUND:
				// A roundNum of 0 selects the sprite ending in 1.
				m_sprRound.spriteName = BattleTbl.fontRoundSprHead + ( m_roundNum + 1 );
				m_goRound.SetActive( true );
				m_goStart.SetActive( false );
				break;
			case STEP.START:
				m_goRound.SetActive( false );
				m_goStart.SetActive( true );
				break;
			}
		}

		switch( m_step )
		{
		case STEP.ROUND:
			if( m_stepTime > ROUND_TIME )
			{
				m_step = STEP.START;
			}
			break;
		case STEP.START:
			if( m_stepTime > START_TIME )
			{
				// isFinish は次の OnEnable/SetBegin まで true のまま
				m_step = STEP.END;
				m_goStart.SetActive( false );
				gameObject.SetActive( false );
			}
			break;
		}

		// Time is added after the checks, so the first frame of each step sees zero.
		m_stepTime += GetDeltaTime();
	}
}
