/*
 * Runs the fighter select screen as a per-frame state machine. Update moves m_step from WAIT_AB to
 * MYSELF, then to RIVAL in practice and normal battles or to WAIT_RIVAL_DECIDE in other modes, and
 * finishes through CLOSE to END. Stick input walks m_cursor through the neighbour indices in
 * CURSOR_TBL, and the same index picks the CharaSelCursor in m_cursorList and the portrait in
 * m_charaTexList. Picks and decided flags are written into the CmnConfig singleton as they happen,
 * and callers poll isEnd and isReturn. In network battles, UpdateOnNetwork runs after the state
 * switch on every frame to mirror the remote rival's pick.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラ選択コントローラ.
/// </summary>
public class CharaSelController : CmnBase
{
    /// <summary>
    /// Awake hides this root and SetBegin shows it on the first Update, so nothing appears until
    /// the state machine starts.
    /// </summary>
    public GameObject		m_goRoot;
	/// <summary>
	/// Awake hides the rival frame in tournament mode and shows it in the other modes.
	/// </summary>
	public GameObject		m_goRivalFrame;
	public UISprite			m_rivalFace;
	public GameObject		m_goRivalDecide;
	public UISprite			m_rivalName;
	public Transform		m_trSelecter;
	public GameObject		m_goPlayerDecide;

	/// <summary>
	/// Holds one cursor per CURSOR_TBL row, addressed by m_cursor, m_cursorHis and m_cursorMyself.
	/// </summary>
	public List<CharaSelCursor>	m_cursorList;

	public UITexture		m_bgTex;
	[System.Serializable]
	public class Tex
	{
		public UITexture	tex;
	}
	/// <summary>
	/// Awake indexes this list by CURSOR_TBL row, so it needs at least as many entries as the
	/// table.
	/// </summary>
	public List<Tex>		m_charaTexList;

    /// <summary>
    /// プロパティ：対戦相手登録.
    /// </summary>
    public string rival {
        // The name is used as a sprite-name suffix, as in SetRival.
        set { SetRival(value); }
    }

    /// <summary>
    /// プロパティ：対戦相手決定状態登録.
    /// </summary>
    public bool rivalDecide {
        set { m_goRivalDecide.SetActive(value); }
    }

    /// <summary>
    /// プロパティ：終了状態取得.
    /// </summary>
    public bool isEnd {
        get { return m_step == STEP.END; }
    }

	/// <summary>
	/// プロパティ：戻り状態取得.
	/// </summary>
	public bool isReturn {
		get { return m_isReturn; }
	}

    private static readonly string CHARA_TEX_HEAD = "CharaCharaSel";
	private static readonly string RIVAL_FACE_SPR_HEAD = "CharaSelRivalFace";
	private static readonly string RIVAL_NAME_SPR_HEAD = "CharaSelNameChara";
	/// <summary>
	/// Stick tilts of magnitude 0.3 or less are ignored; beyond that, either vertical direction
	/// uses the same vertical target.
	/// </summary>
	private static readonly float AXIS_ON_VALUE = 0.3f;
    /// <summary>
    /// After each cursor change, further stick moves are blocked until m_cursorTime has counted
    /// down from 0.2 s.
    /// </summary>
    private static readonly float KEYREPEAT_TIME = 0.2f;
    /// <summary>
    /// Sets how long CLOSE waits before END.
    /// </summary>
    private static readonly float CLOSE_TIME = 0.5f;
    private static readonly int CURSOR_DEF = 0;
	private static readonly Vector3 MENU_POS_DEF = Vector3.zero;
	/// <summary>
	/// In tournament mode the selecter moves up 50 units, because the rival frame is hidden there.
	/// </summary>
	private static readonly Vector3 MENU_POS_TOURNAMENT = new Vector3( 0.0f, 50.0f, 0.0f );

    private enum STEP
    {
        WAIT_AB,            // AB3かAB4を待つ
        MYSELF,             // プレイヤーチョイス
        RIVAL,              // ライバルチョイス
        WAIT_RIVAL_DECIDE,  // ライバル決定を待つ
		SEL_RETURN,			// 戻る選択
        CLOSE,              // 閉じる
        END,                // 終わり
        MAX
    };

    /// <summary>
    /// Each row gives the indices reached by moving left, right and vertically, then the fighter
    /// type and name. Rows must stay in the same order as m_cursorList and m_charaTexList, since
    /// one index addresses all three.
    /// </summary>
    Cursor[]    CURSOR_TBL = new Cursor[]
    {
        new Cursor ( 4, 2, 1, ActorSpec.TYPE.BYAKUSHIKI, "Ichika" ),
        new Cursor ( 6, 3, 0, ActorSpec.TYPE.AKATSUBAKI, "Houki" ),
        new Cursor ( 0, 4, 3, ActorSpec.TYPE.BLUE_TEARS, "Cecilia" ),
        new Cursor ( 1, 5, 2, ActorSpec.TYPE.SHENLONG, "Lingyin" ),
        new Cursor ( 2, 0, 5, ActorSpec.TYPE.REVIVE, "Charlotte" ),
        new Cursor ( 3, 6, 4, ActorSpec.TYPE.REGEN, "Laura" ),
        new Cursor ( 5, 1, 6, ActorSpec.TYPE.NO, "Random" ),
    };

    /// <summary>
    /// キャラクターパラメータ.
    /// </summary>
    private class Cursor
    {
        // 移動先
        public int right;
        public int left;
        public int vertical;

        public ActorSpec.TYPE   type;
        public string           name;


        /// <summary>
        /// The arguments run left, right, vertical, in the table's column order, although the
        /// fields are declared with right first.
        /// </summary>
        public Cursor ( int _left, int _right, int _vertical, ActorSpec.TYPE _type, string _name )
        {
            right = _right;
            left = _left;
            vertical = _vertical;

            type = _type;
            name = _name;
        }
    }

    //--------------------------------------------------------------------
    //!< ステップ
    //--------------------------------------------------------------------
    private STEP m_step = STEP.WAIT_AB;


    //--------------------------------------------------------------------
    //!< カーソル
    //--------------------------------------------------------------------
    private int m_cursor = CURSOR_DEF;
    /// <summary>
    /// Holds the row highlighted last. -1 means none, so the next input pass highlights m_cursor
    /// without closing an old row. In MYSELF that first highlight also plays no select sound.
    /// </summary>
    private int m_cursorHis = -1;
    /// <summary>
    /// Remembers the row the player decided, so that a cancel from RIVAL can close that portrait.
    /// </summary>
    private int m_cursorMyself = -1;
    /// <summary>
    /// Holds the last rival row shown in network mode. Starting at -1 makes the first
    /// UpdateOnNetwork call play the select sound.
    /// </summary>
    private int m_cursorNet = -1;


    //--------------------------------------------------------------------
	//!< キー用
	//--------------------------------------------------------------------

	private float m_cursorTime = 0.0f;


    //--------------------------------------------------------------------
    //!< 閉じる
    //--------------------------------------------------------------------
    private float m_closeTime = CLOSE_TIME;


	//--------------------------------------------------------------------
	//!< 戻る
	//--------------------------------------------------------------------
    
	bool	m_isReturn = false;

    // Use this for initialization
	private void Awake()
    {
        // コントローラ停止
        m_goRoot.SetActive( false );

        // 画像情報登録
        for( int i=0; i<CURSOR_TBL.Length; ++i ) {
            // Rows whose name is empty get no portrait texture loaded.
            if( CURSOR_TBL[i].name.Length > 0 ) {
                m_charaTexList[i].tex.mainTexture = Resources.Load<Texture>( "Textures/CharaSel/" + CHARA_TEX_HEAD + CURSOR_TBL[i].name );
            }
        }
        // Hides every portrait. In MYSELF, the input code then shows and opens only the one under
        // the cursor.
        for( int i=0; i<CURSOR_TBL.Length; ++i ) {
            m_charaTexList[i].tex.gameObject.SetActive(false);
        }

		// 対戦モードによる切りわけ
		if (MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT)
		{
			m_goRivalFrame.SetActive( false );
			m_trSelecter.localPosition = MENU_POS_TOURNAMENT;
		}
		else
		{
			m_goRivalFrame.SetActive( true );
			m_trSelecter.localPosition = MENU_POS_DEF;
		}

        m_goPlayerDecide.SetActive( false );

        // コンフィグ情報登録
        MonoSingleton<CmnConfig>.GetInstance().isActorDecideMyself = false;
        // Clearing isActorDecideEnemy matters, because outside tournament mode WAIT_RIVAL_DECIDE
        // ends only once it turns true.
        MonoSingleton<CmnConfig>.GetInstance().isActorDecideEnemy = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // While a CmnWindow dialog is open, the whole update is skipped, including the network
        // update. This is why SEL_RETURN only ever sees the window after it has closed.
        if( MonoSingleton<CmnWindow>.GetInstance().isOpen ) return;

	    switch( m_step )
        {
            // 始まり待ち状態.
            case STEP.WAIT_AB:
                // WAIT_AB lasts a single frame.
                m_step = STEP.MYSELF;
			    m_isReturn = false;
                SetBegin();
                break;

            // プレイヤーチョイス.
            case STEP.RIVAL:
            // RIVAL and MYSELF share this input code. m_step decides whether a change updates the
            // portrait and actorTypeMyself, or the rival sprites and actorTypeEnemy.
            case STEP.MYSELF:
		        if( m_cursorTime <= 0.0f )
                {
                    // Vertical is applied before horizontal, so a diagonal tilt takes two steps in
                    // one frame. For example, up-right from row 0 goes vertical to row 1, then
                    // right from row 1 to row 3.
                    if( Mathf.Abs( Input.GetAxis( "Vertical" ) ) > AXIS_ON_VALUE )
                    {
                        m_cursor = CURSOR_TBL[m_cursor].vertical;
                    }
                    if( Input.GetAxis( "Horizontal" ) > AXIS_ON_VALUE )
                    {
                        m_cursor = CURSOR_TBL[m_cursor].right;
                    }
                    if( Input.GetAxis( "Horizontal" ) < -AXIS_ON_VALUE )
                    {
                        m_cursor = CURSOR_TBL[m_cursor].left;
                    }

                    // Nothing is redrawn and the repeat timer is not restarted unless the row
                    // actually changed.
                    if ( m_cursor != m_cursorHis ) {
						if ( m_cursorHis >= 0 ) {
                            m_cursorList[m_cursorHis].isActive = false;
                            if ( m_step == STEP.MYSELF ) {
                                // Only MYSELF animates the old portrait closed. In RIVAL the
                                // portraits are left alone.
                                m_charaTexList[m_cursorHis].tex.gameObject.animation.Play( "CharaSelCharaClose" );
                            }
                        }
                        m_cursorList[m_cursor].isActive = true;

                        if (m_step == STEP.MYSELF) {
                            m_charaTexList[m_cursor].tex.gameObject.SetActive(true);
                            m_charaTexList[m_cursor].tex.gameObject.animation.Play( "CharaSelCharaOpen" );
							// The player's actor type follows the hovered row, not only the
							// decided one.
							MonoSingleton<CmnConfig>.GetInstance().actorTypeMyself = CURSOR_TBL[m_cursor].type;

							if ( m_cursorHis >= 0 ) {
								SoundManager.GetInstance().PlaySe( "se_menu_select_01", 0f );
							}
                        } else {
							// In RIVAL every change, including the first highlight, sets
							// actorTypeEnemy, redraws the rival face and name, and plays the rival
							// select sound.
							MonoSingleton<CmnConfig>.GetInstance().actorTypeEnemy = CURSOR_TBL[m_cursor].type;
                            SetRival( CURSOR_TBL[m_cursor].name );
							SoundManager.GetInstance().PlaySe( "se_menu_select_02", 0f );
						}
                        m_cursorHis = m_cursor;

						m_cursorTime = KEYREPEAT_TIME;
                    }
                }
                else
                {
                    // The countdown runs only while the timer is positive, so one frame's delta
                    // can take it below zero.
                    m_cursorTime -= GetDeltaTime();
                }
				
                // 決定判定.
                if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) ) 
                {
					SoundManager.GetInstance().PlaySe( "se_charasele_enter_01", 0f );

                    if (m_step == STEP.MYSELF) {
                        MonoSingleton<CmnConfig>.GetInstance().actorTypeMyself = CURSOR_TBL[m_cursor].type;
                        m_cursorMyself = m_cursor;
                        MonoSingleton<CmnConfig>.GetInstance().isActorDecideMyself = true;
						SoundManager.GetInstance().PlayVoice( CURSOR_TBL[m_cursor].type, SoundTbl.VOICE_TYPE.CHARA_SEL, 0 );
                        // The chosen cursor is switched off before rival mode is applied, so it
                        // does not reappear with rival visuals.
                        m_cursorList[m_cursor].isActive = false;

						// ライバル選択に切り替える.
						if ( MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.PRACTICE ||
							 MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NORMAL
							)
                        {
                            // Rival choice restarts at row 0 with m_cursorHis at -1, so the next
                            // input pass highlights row 0 in rival mode.
                            m_cursor = CURSOR_DEF;
                            m_cursorHis = -1;
                            m_step = STEP.RIVAL;
                            // Flipping every cursor to rival mode swaps which overlay each cursor
                            // uses for its highlight.
                            for( int i=0; i<m_cursorList.Count; ++i ) 
                            {
                                m_cursorList[i].isRivalMode = true;
                            }
                        }
                        else
                        {
							// ネットワーク状態
							m_step = STEP.WAIT_RIVAL_DECIDE;
						}

                        // The player-decided marker stays on until a cancel from RIVAL clears it.
                        m_goPlayerDecide.SetActive( true );
                    } else {
                        MonoSingleton<CmnConfig>.GetInstance().actorTypeEnemy = CURSOR_TBL[m_cursor].type;
                        MonoSingleton<CmnConfig>.GetInstance().isActorDecideEnemy = true;
						SoundManager.GetInstance().PlayVoice( CURSOR_TBL[m_cursor].type, SoundTbl.VOICE_TYPE.CHARA_SEL, 1 );
                        m_cursorList[m_cursor].isActive = false;

						// 対戦相手決定表示
						m_goRivalDecide.SetActive( true );
						// 終了（通常対戦）.
                        m_step = STEP.CLOSE;
                    }
                }

            
                // 戻る判定
                if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) &&
                    MonoSingleton<CmnConfig>.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK ) 
                {
                    // Cancel is ignored in network mode. In RIVAL it goes back to MYSELF;
                    // otherwise it opens the return-to-menu dialog.
                    if( m_step == STEP.RIVAL ) {
                        m_goPlayerDecide.SetActive( false );

                        // 値無効化
                        MonoSingleton<CmnConfig>.GetInstance().isActorDecideMyself = false;

						SoundManager.GetInstance().PlaySe( "se_charasele_cansel_01", 0f );

                        // 切り替え
                        m_step = STEP.MYSELF;
                        for( int i=0; i<m_cursorList.Count; ++i ) m_cursorList[i].isRivalMode = false;

                        // The decided portrait stayed open during RIVAL. If the cursor now rests
                        // on a different row, that portrait is closed and the hovered one is
                        // opened. m_cursorHis already equals m_cursor, so the next input pass
                        // redraws nothing.
                        if( m_cursor != m_cursorMyself ) {
                            m_charaTexList[m_cursorMyself].tex.gameObject.animation.Play( "CharaSelCharaClose" );
                            m_charaTexList[m_cursor].tex.gameObject.SetActive( true );
                            m_charaTexList[m_cursor].tex.gameObject.animation.Play( "CharaSelCharaOpen" );
                        }
                    } else {
                        // メニューへ戻る.
                        MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.SELECT, "メインメニューに戻ります。よろしいですか？" );
                        
						SoundManager.GetInstance().PlaySe( "se_charasele_cansel_01", 0f );
						
                        // ウィンドウへ.
                        m_step = STEP.SEL_RETURN;
                    }
                }
                break;

            // ライバル決定待ち.
            case STEP.WAIT_RIVAL_DECIDE:
                // Tournament mode ends right away; other modes wait for the enemy's decided flag.
                if( MonoSingleton<CmnConfig>.GetInstance().isActorDecideEnemy || 
                    MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT ) {
                    m_step = STEP.END;
                }
                break;

			// 戻る選択.
            case STEP.SEL_RETURN:
                if( !MonoSingleton<CmnWindow>.GetInstance().isOpen ) {
                    // 選択した後、続ける
                    if( MonoSingleton<CmnWindow>.GetInstance().isOk ) {
                        m_isReturn = true;
                        // On OK, isReturn becomes true and the screen ends through the CLOSE
                        // delay.
                        m_step = STEP.CLOSE;
                    // 選択後、キャンセル
                    } else {
                        m_isReturn = false;
                        // On cancel, m_cursorHis is left as it was, so the current highlight and
                        // portrait stay.
                        m_step = STEP.MYSELF;
                    }
                }
                break;

            // クロス開始.
            case STEP.CLOSE:
                m_closeTime -= GetDeltaTime();
                if( m_closeTime <= 0.0f ) {
                    m_step = STEP.END;
                }
                break;
        }

        // ネットワーク上の更新.
        if( MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
            // This runs in every step, after the switch, so the rival display tracks CmnConfig
            // throughout the screen.
            UpdateOnNetwork();
        }
	}

    /// <summary>
    /// 始まり処理.
    /// </summary>
    private void SetBegin()
    {
        m_goRoot.SetActive( true );
    }

    /// <summary>
    /// 終わりの前処理.
    /// </summary>
    public void SetDestroy()
    {
        // Destroys the whole GameObject this controller sits on.
        GameObject.Destroy( gameObject );
    }

    /// <summary>
    /// 対戦相手名表示登録.
    /// </summary>
    private void SetRival( string _name )
    {
        // Sprite names are built from a prefix plus the table name, for example
        // RIVAL_FACE_SPR_HEAD + "Random" for the random row.
        m_rivalFace.spriteName = RIVAL_FACE_SPR_HEAD + _name;
        m_rivalName.spriteName = RIVAL_NAME_SPR_HEAD + _name;
    }

    /// <summary>
    /// ネットワーク上の更新処理.
    /// </summary>
    private void UpdateOnNetwork()
    {
        // If no row matches actorTypeEnemy, the index falls back to row 0. If several rows match,
        // the loop keeps the last one.
        int indexEnemy = 0;
        for( int i=0; i<CURSOR_TBL.Length; ++i ) {
            ActorSpec.TYPE actorType = MonoSingleton<CmnConfig>.GetInstance().actorTypeEnemy;
            if( actorType == CURSOR_TBL[i].type ) {
                indexEnemy = i;
            }
        }

        SetRival( CURSOR_TBL[indexEnemy].name );

        // The select sound plays only when the remote pick moves to a different row.
        if( m_cursorNet != indexEnemy ) {
            SoundManager.GetInstance().PlaySe( "se_menu_select_02", 0f );
            m_cursorNet = indexEnemy;
        }

        // Because the marker's activeSelf gates this block, the decide sound and voice play once
        // per decision.
        if (!m_goRivalDecide.activeSelf && MonoSingleton<CmnConfig>.GetInstance().isActorDecideEnemy)
        {
			SoundManager.GetInstance().PlaySe( "se_charasele_enter_01", 0f );
			
			// 音声再生
			SoundManager.GetInstance().PlayVoice( CURSOR_TBL[indexEnemy].type, SoundTbl.VOICE_TYPE.CHARA_SEL, 1 );

            // 決定表示
            m_goRivalDecide.SetActive(true);
        }
    }
}
