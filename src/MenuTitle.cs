/*
 * Title screen step machine. SERIAL shows the serial input object until it reports isEnd. KEY
 * hides that object and fades in the press-key prompt over 0.5 s. Any key then plays the decide
 * sound and moves to END. Each step's setup runs on the frame the step changes.
 */
using UnityEngine;

/// <summary>
/// タイトル: シリアル登録が終わってからキー入力で終了
/// </summary>
public class MenuTitle : MenuBase
{
	public MenuInputSerial	m_inputSerial;
	public GameObject		m_goPressKey;		// 「キーを押してください」

	private TweenAlpha		m_pressKeyAnim;

	private STEP			m_step = STEP.NO;
	private STEP			m_stepHis = STEP.NO;

	private enum STEP
	{
		NO,
		SERIAL,
		KEY,
		END,
		MAX,
	};

	public bool isEnd
	{
		get { return m_step == STEP.END; }
	}

	private void OnEnable()
	{
		OnEnableBase();
		m_step = STEP.SERIAL;
		m_stepHis = STEP.NO;
		m_goPressKey.SetActive( false );
	}

	private void Update()
	{
		UpdateBase();

		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			switch( m_step )
			{
				case STEP.SERIAL:
					m_inputSerial.gameObject.SetActive( true );
					break;

				case STEP.KEY:
					m_inputSerial.gameObject.SetActive( false );
					m_goPressKey.SetActive( true );
					SetTweenAlpha( m_goPressKey, ref m_pressKeyAnim, 0, 1, 0.5f, UITweener.Method.EaseOut );
					break;

				case STEP.END:
					gameObject.SetActive( false );
					// Deactivating stops further Updates; isEnd stays true until OnEnable resets
					// the step.
					return;
			}
			// 切り替えた回のキーは使わない
			return;
		}

		switch( m_step )
		{
			case STEP.SERIAL:
				if( m_inputSerial.isEnd )
				{
					m_step = STEP.KEY;
				}
				break;

			case STEP.KEY:
				if( Input.anyKeyDown )
				{
					SoundManager.GetInstance().PlaySe( "se_decide_01" );
					m_step = STEP.END;
				}
				break;
		}
	}
}
