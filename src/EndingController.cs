/*
 * Plays the ending credits. Roll animations appear one after another every CHANGE_TIME seconds,
 * and a key press after the first roll skips to the last. On easy difficulty, a challenge panel
 * then waits for a key. The controller then returns to the Menu scene through the Switch scene.
 * Each Update first runs one-time entry work when m_step differs from m_stepHis, then the work of
 * the current step.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndingController : CmnBase
{
    public List<Animation> m_rollAnimList;
    public Animation m_challengeAnim;

    void OnEnable()
    {
        // m_stepHis starts at its default, BEGIN, so entering BEGIN runs no entry work; the move
        // to MAIN does.
        m_step = STEP.BEGIN;

		SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.ENDING );
	}

    private enum STEP
    {
        BEGIN,
        MAIN,
        CHALLENGE,
        CLOSE,
        END
    }

    /// <summary>
    /// Sets how long each roll stays before the next one starts.
    /// </summary>
    readonly float CHANGE_TIME = 4.6f;


    private STEP m_step;
    private STEP m_stepHis;
    
    private int m_rollNum;
    /// <summary>
    /// Index of the roll shown last. -1 means none, so SetRoll plays no out-animation the first
    /// time.
    /// </summary>
    private int m_rollPlay = -1;
    private float m_rollTimer;
    
    void Update()
    {
        // 状態変更関数呼び出し.
        if( m_step != m_stepHis ) {
            m_stepHis = m_step;
            switch( m_step )
            {
                case STEP.MAIN:
                    m_rollNum = 0;
                    m_rollPlay = -1;
                    m_rollTimer = 0.0f;
                    SetRoll();
                    break;
                case STEP.CHALLENGE:
                    m_challengeAnim.gameObject.SetActive( true );
                    SoundManager.GetInstance().PlaySe( "se_serial_enter_01", 0f );
                    break;
            }
        }

        switch( m_step )
        {
            case STEP.BEGIN:
                m_step = STEP.MAIN;
                break;
        
            case STEP.MAIN:
                UpdateMain();
                break;

            case STEP.CHALLENGE:
                // Waits until the challenge animation has finished and then for any key.
                if( !m_challengeAnim.isPlaying && Input.anyKeyDown ) {
                    m_challengeAnim.Play( "EndingChallengeOut" );
					
					SoundManager.GetInstance().PlaySe( "se_menu_enter_01", 0f );

                    m_step = STEP.CLOSE;
                }
                break;

            case STEP.CLOSE:
                m_step = STEP.END;
                break;
            
            case STEP.END:
                // SetEnd is called on each Update while in END.
                SetEnd();
                break;
        }

        // 古いのは非表示
        if( m_rollNum > 0 ) {
            if( !m_rollAnimList[m_rollNum-1].isPlaying ) {
                m_rollAnimList[m_rollNum-1].gameObject.SetActive( false );
            }
        }
    }

    /// <summary>
    /// メインの更新処理.
    /// </summary>
    private void UpdateMain()
    {
        m_rollTimer += GetDeltaTime();

        // キー操作.
        if( m_rollNum > 0 && m_rollNum < m_rollAnimList.Count-1 && Input.anyKeyDown ) 
        {
            SoundManager.GetInstance().PlaySe( "se_menu_cansel_02", 0f );

            // スキップさせる
            m_rollNum = m_rollAnimList.Count-1;
            SetRoll();
            return;
        }
        
        // 時間計測.
        if( m_rollTimer > CHANGE_TIME ) 
        {
            ++m_rollNum;
            m_rollTimer = 0.0f;
            
            // Past the last roll, SetRoll still plays the last roll's out-animation but starts no
            // new one.
            if( m_rollNum >= m_rollAnimList.Count ) 
            {
                // ブレイクイン.
                if( MonoSingleton<CmnConfig>.GetInstance().gameSetting.difficulty == CmnConfig.DIFFICULTY.EASY )
                {
                    m_step = STEP.CHALLENGE;
                }
                else
                {
                    m_step = STEP.CLOSE;
                }
            }
            SetRoll();
        }
    }

    private void SetRoll()
    {
        // 古いのは終了モーション.
        if( m_rollPlay >= 0 ) {
            m_rollAnimList[m_rollPlay].Play( "EndingRollOut" );
        }
        
        // アニメーション入れ替え.
        if( m_rollNum < m_rollAnimList.Count ) {
            m_rollAnimList[m_rollNum].gameObject.SetActive(true);
            m_rollPlay = m_rollNum;
        }
    }

    private void SetEnd()
    {
		SoundManager.GetInstance().StopBgm();

        // シーン遷移.
        MonoSingleton<CmnConfig>.GetInstance().switchSceneName = "Menu";
        // The Switch scene loads whatever scene is named in switchSceneName.
        Application.LoadLevel( "Switch" );
    }
}
