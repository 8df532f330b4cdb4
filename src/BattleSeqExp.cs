/*
 * OnEnable starts the count at nowExp. Update raises it toward afterExp and snaps to afterExp when
 * it gets there or on decide. It then waits up to 2 s or another decide before END and
 * deactivation. SetLabel refreshes the gain and level shown, and plays the level-up voice whenever
 * the counted level rises above the last one.
 */
using UnityEngine;


/// <summary>
/// 獲得経験値: 増えた分を数え上げ、レベルが上がればボイス。決定で飛ばす
/// </summary>
public class BattleSeqExp : CmnBase
{
	private enum STEP {
		NO,

		COUNT,
		WAIT,
		END,
		MAX,
	};

	private readonly float COUNT_TIME = 1.0f;
	private readonly float END_TIME = 2.0f;

	public UILabel m_labelExp = null;
	public UILabel m_labelLevel = null;

	private STEP m_step = STEP.NO;
	private STEP m_stepHis = STEP.NO;
	private float m_stepTime = 0.0f;
	private int m_nowExp = 0;
	private int m_afterExp = 0;
	private float m_countExp = 0.0f;
	private int m_level = 0;

	public int nowExp
	{
		set { m_nowExp = value; }
		get { return m_nowExp; }
	}

	public int afterExp
	{
		set { m_afterExp = value; }
		get { return m_afterExp; }
	}

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		// nowExp / afterExp は有効化の前にセットされる
		m_step = STEP.COUNT;
		m_stepHis = STEP.NO;
		m_countExp = m_nowExp;
		m_level = GetLevel( m_nowExp );
		SetLabel();
	}


	void Update()
	{
		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			m_stepTime = 0.0f;
		}

		switch( m_step )
		{
		case STEP.COUNT:
			// The whole gain takes about COUNT_TIME: 300 gained over 1 s adds 5 per frame at 60
			// fps. A gain of zero or less ends on the first Update.
			m_countExp += Mathf.Max( m_afterExp - m_nowExp, 1 ) * GetDeltaTime() / COUNT_TIME;
			if( m_countExp >= m_afterExp || CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
			{
				m_countExp = m_afterExp;
				m_step = STEP.WAIT;
			}
			SetLabel();
			break;
		case STEP.WAIT:
			if( m_stepTime > END_TIME || CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
			{
				m_step = STEP.END;
				gameObject.SetActive( false );
			}
			break;
		}

		m_stepTime += GetDeltaTime();
	}


	void SetLabel()
	{
		int exp = (int)m_countExp;
		int level = GetLevel( exp );
		if( level > m_level )
		{
			SoundManager.GetInstance().PlayVoice( CmnConfig.GetInstance().actorTypeMyself, SoundTbl.VOICE_TYPE.LVUP, 0 );
			m_level = level;
		}
		m_labelExp.text = "EXP +" + ( exp - m_nowExp );
		m_labelLevel.text = "Lv " + level;
	}


	static int GetLevel( int _exp )
	{
		// Level starts at 1: exp of twice LEVELUP_EXP gives level 3.
		return _exp / CmnConfig.LEVELUP_EXP + 1;
	}
}
