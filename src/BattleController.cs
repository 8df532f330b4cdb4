/*
 * Runs one match scene as a frame-driven state machine held in m_step, taking it from setup
 * through the lobby or character select, the versus screen, repeated rounds and the result
 * screens, and finally into a scene switch. Update does two things each frame: it runs a one-time
 * entry action when m_step has changed since the last frame, then it runs the per-frame logic for
 * the current step, which may set the next step. The helper methods load sub-scenes additively,
 * build the two actors and wire them to the camera and HUD, decide round and match results, and
 * write records into the shared CmnConfig singleton. In network mode, step numbers and character
 * choices are exchanged through m_photonController, and the peer's step decides when a round may
 * begin.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 対戦ステージの管理クラス
/// </summary>
public class BattleController : CmnBase {

	/// <summary>
	/// 処理ステップ
	/// </summary>
	private enum STEP  {
		/// <summary>
		/// The integer values of these members are sent to the peer through SendBattleStep and
		/// compared with enemyBattleStep, so both sides must use the same numbering; inserting a
		/// member shifts every value after it.
		/// </summary>
		NO = 0,				// 未処理
		INIT,				// 初期化
		DEBUG_MENU,			// デバッグメニュー
		LOBBY,				// ロビー
		CHARA_SEL,			// キャラ選択画面
		VERSUS,				// 対戦前演出
		WAIT_ENEMY,			// 対戦相手待ち
		BEGIN_BATTLE,		// 対戦開始演出
		BATTLE,				// 対戦
		WAIT_RESULT,		// 終了条件到達
		ROUND_RESULT,		// リザルト表示
		TOTAL_RESULT,		// 対戦結果表示
		EXP,				// 獲得経験値
		PAUSE,				// ポーズメニュー
		TROPHY,				// 獲得トロフィー
		CONTINUE,			// コンティニュー
		DISCONNECT,			// ネットワーク切断
		RIVAL_DISCONNECT,	// 対戦相手のネットワークが切断
		NEXT_BATTLE,		// 次の戦闘
		ENDING,				// エンディング
		END,				// そのまま終了
		MAX,				// 使用しない値
	}
	
	/// <summary>
	/// Update compares m_step with m_stepHis to detect a newly entered step, so its entry action
	/// runs exactly once, on the frame after m_step was assigned.
	/// </summary>
	private STEP m_step = STEP.NO;			// 処理ステップ
	private STEP m_stepHis = STEP.NO;		// 処理ステップ履歴
	
	/// <summary>
	/// Awake hides this only when it is assigned; it stays hidden until something else enables it.
	/// </summary>
	public GameObject m_goDebug;						// デバッグコンポーネント

	public BattleDebugMenu m_debugMenu;				// デバッグメニュー
	public BattleSeqBegin m_seqBegin;					// 開幕演出
	public BattleSeqPause m_seqPause;					// ポーズメニュー
	public BattleSeqResult m_seqResult;				// リザルト
	public BattleSeqTotalResult m_seqTotalResult;		// 最終リザルト
	public BattleSeqExp m_seqExp;						// 獲得経験値
	public BattleSeqTrophy m_seqTrophy;				// 獲得トロフィー
	public BattleSeqContinue m_seqContinue;			// コンティニュー
	
	public GameObject m_goCurtain;					// 暗転幕
	public Tonemapping m_tonemapping;					// トーンマッピング
	
	public PhotonController m_photonController;		// フォトンコントローラ
	public BattleCamera m_camera;						// カメラ
	public BattleFrontend m_frontend;					// フロントエンドUI
	
	public BattleOptCompass m_compass;					// コンパス
	public BattleIndLockOn m_indLockOn;				// ロックオンマーカー
	
	/// <summary>
	/// Filled by SetPlayerList and sorted by userId, so index 0 always holds the lowest userId;
	/// m_myselfNum and m_enemyNum index into it.
	/// </summary>
	private List<ActorController> m_playerList;		// プレイヤーのリスト
	/// <summary>
	/// This initial value is overwritten by SetPlayerList before any round logic reads it.
	/// </summary>
	private int m_enemyNum = 1;						// 相手の番号（リストへの添字）
	private int m_myselfNum;							// 自分の番号（リストへの添字）

	/// <summary>
	/// Seconds left in the round. It is set to BATTLE_TIME_MAX on WAIT_ENEMY entry, counted down in
	/// UpdateBattle, and clamped at 0.
	/// </summary>
	private float m_remainTime;						// 残り時間
	/// <summary>
	/// Only used in network mode, to hold WAIT_RESULT for just over 0.5 seconds before the round
	/// result is shown.
	/// </summary>
	private float m_waitResultTime;					// 終了条件到達から待つ時間
	
	/// <summary>
	/// Set by SetStage and cleared in UpdateVersus once the load is done, so a non-null value means
	/// the stage is still pending.
	/// </summary>
	private AsyncOperation m_stageAo;				// ステージの非同期読み込み
	private Texture m_stageCubemap;					// ステージのCubemap

	private LobbyController m_lobbyController;		// ロビーのコントローラ
	private CharaSelController m_charaSelController;	// キャラセレのコントローラ

	/// <summary>
	/// Holds the last character type sent to the peer, so UpdateCharaSel only sends again when the
	/// selection changes.
	/// </summary>
	private ActorSpec.TYPE m_charaSelActorTypeMyself;	// 選択されたキャラ
	/// <summary>
	/// Holds the last decided flag sent to the peer; it works together with
	/// m_charaSelActorTypeMyself.
	/// </summary>
	private bool m_isCharaSelActorDecideMyself = false;	// 決定しているか

	private VersusController m_vsController;			// 対戦前演出のコントローラ

	public BattleReplay m_replay;						// リプレイ

	//-------------------------------------------------------------------------

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake() {
		// The HUD elements start hidden and the curtain starts shown, so the screen stays dark
		// until the lobby, character select or versus step hides the curtain.
		if( m_goDebug != null ) {
			m_goDebug.SetActive( false );
		}
		m_frontend.gameObject.SetActive( false );
		m_compass.gameObject.SetActive( false );
		m_indLockOn.gameObject.SetActive( false );
		m_goCurtain.SetActive( true );
		SoundManager.GetInstance().PreLoad( SoundTbl.TYPE.BATTLE );
	}
	
	//-------------------------------------------------------------------------

	/// <summary>
	/// アップデート
	/// </summary>
	void Update() {
		// Entry actions. A step assigned during the per-frame switch below gets its entry action
		// on the next frame, before its own per-frame logic runs for the first time.
		if( m_step != m_stepHis ) {
			switch( m_step ) {
				case STEP.INIT:				// 初期化
					EffectManager.GetInstance().LoadPrefabs();
					m_tonemapping.enabled = false;
					break;
				case STEP.DEBUG_MENU:		// デバッグメニュー
					Log.Info( "Battle step : debug menu" );
					m_debugMenu.gameObject.SetActive( true );
					m_frontend.gameObject.SetActive( false );
					m_compass.gameObject.SetActive( false );
					m_indLockOn.gameObject.SetActive( false );
					m_goCurtain.SetActive( false );
					CmnConfig.GetInstance();
					break;
				case STEP.LOBBY:			// ロビー
					InitLobby();
					break;
				case STEP.CHARA_SEL:		// キャラ選択画面
					InitCharaSel();
					break;
				case STEP.VERSUS:			// 対戦前演出
					Log.Info( "Battle step : versus" );
					// The round count comes from the game settings, but network matches replace it
					// with ROUND_MAX_DEF so both peers need the same number of wins.
					CmnConfig.GetInstance().battleRoundMax = CmnConfig.GetInstance().gameSetting.roundMax;
					// The replay is started before InitVersus, because InitVersus reaches
					// SetStage, which in REPLAY mode reads stageNum from the replay's play head.
					m_replay.SetBegin();
					if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
						CmnConfig.GetInstance().battleRoundMax = CmnConfig.ROUND_MAX_DEF;
					}
					InitVersus();
					m_tonemapping.enabled = true;
					break;
				case STEP.WAIT_ENEMY:		// 対戦相手待ち
					Log.Info( "Battle step : wait enemy" );
					// WAIT_ENEMY is also entered between rounds from ROUND_RESULT, so this entry
					// puts actors back at their start positions and resets the timer and HUD for
					// every round.
					SetBattleSetting();
					for( int ii=0; ii<m_playerList.Count; ii++ ) {
						m_playerList[ ii ].SetReset();
					}
					m_remainTime = CmnConfig.BATTLE_TIME_MAX;
					m_frontend.remainTime = (int)m_remainTime;

					// The round number shown is the sum of both win counts, so drawn rounds, which
					// add no win, do not advance it.
					m_seqBegin.roundNum = 0;
					for( int ii=0; ii<m_playerList.Count; ii++ ) {
						m_seqBegin.roundNum += m_playerList[ ii ].winNum;
					}
					// The third argument is the number of wins needed to take the match, for
					// example 3 rounds needs 3/2+1 = 2 wins.
					m_frontend.SetWinNum( m_playerList[m_myselfNum].winNum, m_playerList[m_enemyNum].winNum, (CmnConfig.GetInstance().battleRoundMax/2)+1 );
					m_camera.mode = BattleCamera.MODE.BATTLE;
					m_frontend.gameObject.SetActive( true );
					m_compass.gameObject.SetActive( true );
					m_indLockOn.gameObject.SetActive( true );
					// The peer's WAIT_ENEMY handler waits until it receives this step value, so
					// each side starts the round only after both have reset.
					m_photonController.SendBattleStep( (int)m_step );
					break;
				case STEP.BEGIN_BATTLE:		// 対戦開始演出
					Log.Info( "Battle step : begin battle" );
					m_seqBegin.gameObject.SetActive( true );
					m_seqBegin.SetBegin();
					break;
				case STEP.BATTLE:			// 対戦
					// Resuming from the pause menu goes on with the round and its BGM.
					if( m_stepHis == STEP.PAUSE ) {
						break;
					}
					Log.Info( "Battle step : battle" );
					for( int ii=0; ii<m_playerList.Count; ii++ ) {
						m_playerList[ ii ].SetBegin();
					}
					m_photonController.SendBattleStep( (int)m_step );
					// The BGM is started on every real round start, and the pause branch above
					// skips it, so a resume does not restart the music.
					PlayBattleBgm();
					break;
				case STEP.WAIT_RESULT:		// 終了条件到達
					// The delay counter is reset on entry, and both actors are put to sleep while
					// the network result settles.
					m_waitResultTime = 0;
					for( int ii=0; ii<m_playerList.Count; ii++ ) {
						m_playerList[ ii ].SetSleep();
					}
					break;
				case STEP.ROUND_RESULT:		// リザルト
					Log.Info( "Battle step : round result" );
					SetRoundResult();
					m_photonController.SendBattleStep( (int)m_step );
					break;
				case STEP.TOTAL_RESULT:		// 最終リザルト
					m_frontend.gameObject.SetActive( false );
					m_compass.gameObject.SetActive( false );
					m_indLockOn.gameObject.SetActive( false );
					SoundManager.GetInstance().StopBgm();
					SetTotalResult();
					break;
				case STEP.PAUSE:			// ポーズメニュー
					SetPause();
					break;
				case STEP.EXP:				// 獲得経験値
					SetExp();
					break;
				case STEP.TROPHY:			// 獲得トロフィー
					SetTrophy();
					break;
				case STEP.CONTINUE:			// コンティニュー
					SetContinue();
					break;
				case STEP.DISCONNECT:		// ネットワーク切断
					// The window is confirmation-only; its per-frame case waits for it to close
					// and then leaves through NEXT_BATTLE.
					CmnWindow.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, "ネットワークが切断されました。" );
				   	CmnConfig.GetInstance().isDisconnectBattle = true;

					break;
				case STEP.RIVAL_DISCONNECT:	// 対戦相手のネットワークが切断
					// When the rival drops, this side also disconnects before it shows the notice.
					m_photonController.SetDisconnect();
					CmnWindow.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, "対戦相手がネットワークを切断しました。" );
				   	CmnConfig.GetInstance().isDisconnectBattle = true;
					break;
				case STEP.NEXT_BATTLE:
				case STEP.ENDING:
				case STEP.END:
					// All three exits share the curtain fade-in, and their per-frame cases wait
					// for the animation to stop before they switch scenes.
					m_goCurtain.SetActive( true );
					m_goCurtain.animation.Play( "BattleCurtainFadeIn" );
					break;
			}
		}
		
		// This must be updated before the per-frame switch, so a step set below counts as new on
		// the next frame.
		m_stepHis = m_step;
		
		switch( m_step ) {
			case STEP.NO:			// 未処理
				// NO exists only so the INIT entry action runs on the second frame.
				m_step = STEP.INIT;
				break;
			case STEP.INIT:			// 初期化
				switch( CmnConfig.GetInstance().battleMode ) {
					case CmnConfig.BATTLE_MODE.NO:
						m_step = STEP.DEBUG_MENU;
						break;
					case CmnConfig.BATTLE_MODE.TOURNAMENT:
						// In a tournament, character select appears only before the first match of
						// a run that has not been lost; later matches and retries after a loss go
						// straight to the versus screen with the current selection.
						if( CmnConfig.GetInstance().battleRecord.tournamentBattleNum == 0 &&
							( CmnConfig.GetInstance().battleRecord.isTournamentLose == false ) ) {
							m_step = STEP.CHARA_SEL;
						} else {
							m_step = STEP.VERSUS;
						}
						break;
					case CmnConfig.BATTLE_MODE.PRACTICE:
						m_step = STEP.CHARA_SEL;
						break;
					case CmnConfig.BATTLE_MODE.NETWORK:
						m_step = STEP.LOBBY;
						break;
					case CmnConfig.BATTLE_MODE.REPLAY:
					case CmnConfig.BATTLE_MODE.DEMO:
						m_step = STEP.VERSUS;
						break;
				}
				break;
			case STEP.DEBUG_MENU:	// デバッグメニュー
				// The menu decides the route: network mode goes to the lobby, cursor 4 goes
				// straight to the versus screen, and any other cursor goes to character select.
				if( m_debugMenu.isDecide == true ) {
					m_debugMenu.gameObject.SetActive( false );
					if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
						m_step = STEP.LOBBY;
					} else if( m_debugMenu.cursor == 4 ) {
						m_step = STEP.VERSUS;
					} else {
						m_step = STEP.CHARA_SEL;
					}
				}
				break;
			case STEP.LOBBY:				// ロビー
				UpdateLobby();
				break;
			case STEP.CHARA_SEL:			// キャラ選択画面
				UpdateCharaSel();
				break;
			case STEP.VERSUS:				// 対戦前演出
				UpdateVersus();
				break;
			case STEP.WAIT_ENEMY:			// 対戦相手待ち
				if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
					// Only the peer's reported step is checked, because this side already sent
					// WAIT_ENEMY in its entry action.
					if( CmnConfig.GetInstance().enemyBattleStep == (int)STEP.WAIT_ENEMY ) {
						m_step = STEP.BEGIN_BATTLE;
					}
					CheckDisconnect();
				} else {
					// Offline matches have no peer to wait for, so the round intro starts on the
					// next frame.
					m_step = BattleController.STEP.BEGIN_BATTLE;
				}
				break;
			case STEP.BEGIN_BATTLE:			// 対戦開始演出
				for( int ii=0; ii<m_playerList.Count; ii++ ) {
					// Both actors are put back to sleep every frame of the intro while
					// UpdatePlayers still runs them and the replay.
					m_playerList[ ii ].SetSleep();
				}
				UpdatePlayers();
				if( m_seqBegin.isFinish == true ) {
					m_step = STEP.BATTLE;
				}
				break;
			case STEP.BATTLE:				// 対戦
				CheckDisconnect();
				UpdatePlayers();
				UpdateBattle();
				break;
			case STEP.WAIT_RESULT:			// 終了条件到達
				CheckDisconnect();
				UpdatePlayers();
				m_waitResultTime += GetDeltaTime();
				// The delay is measured with GetDeltaTime, so it passes once more than half a
				// second has built up since WAIT_RESULT was entered.
				if( m_waitResultTime > 0.5f ) {
					m_step = STEP.ROUND_RESULT;
				}
				break;
			case STEP.ROUND_RESULT:			// リザルト
				UpdatePlayers();
				if( m_seqResult.isFinish == true ) {
					// 終了確認
					bool isFinish = false;
					// A match ends as soon as either player reaches a majority of battleRoundMax;
					// for example with 5 rounds the threshold is 3, whatever the opponent holds.
					int winNum = ( CmnConfig.GetInstance().battleRoundMax / 2 ) + 1;
					for( int ii=0; ii<m_playerList.Count; ii++ ) {
						if( m_playerList[ ii ].winNum >= winNum ) {
							isFinish = true;
						}
					}
					if( isFinish == true ) {
						m_step = STEP.TOTAL_RESULT; //総合リザルト
					} else {
						// The replay is told a new round begins before it returns to WAIT_ENEMY,
						// which resets positions for that round.
						m_replay.SetRecordNextRound();
						m_step = STEP.WAIT_ENEMY; //対戦相手待ち
					}
				}
				break;
			case STEP.TOTAL_RESULT:			// 最終リザルト
				UpdatePlayers();
				if( m_seqTotalResult.isFinish == true ) {
					m_step = STEP.EXP;
				}
				break;
			case STEP.PAUSE:				// ポーズメニュー
				// UpdatePlayers is not called while paused, so actors and the replay do not
				// advance until the menu finishes.
				if( m_seqPause.isFinish == true ) {
					switch( m_seqPause.menu ) {
						case BattleSeqPause.MENU.RESUME:
							SoundManager.GetInstance().PauseBgm( false );
							m_step = STEP.BATTLE;
							break;
						case BattleSeqPause.MENU.END:
							SoundManager.GetInstance().StopBgm();
							m_step = STEP.END;
							break;
					}
					// This is cleared for either menu choice; SetPause set it on entry.
					CmnConfig.GetInstance().isPause = false;
				}
				break;
			case STEP.EXP:					// 獲得経験値
				if( m_seqExp.isFinish == true ) {
					m_step = STEP.TROPHY;
				}
				break;
			case STEP.TROPHY:				// 獲得トロフィー
				if( m_seqTrophy.isFinish == true ) {
					switch( CmnConfig.GetInstance().battleMode ) {
						case CmnConfig.BATTLE_MODE.TOURNAMENT:
							if( CmnConfig.GetInstance().battleRecord.isWin == true ) {
								// SetTotalResult has already added one to tournamentBattleNum for
								// this win, so winning the last match makes it equal
								// TOURNAMENT_BATTLE_MAX and leads to the ending.
								if( CmnConfig.GetInstance().battleRecord.tournamentBattleNum < CmnConfig.TOURNAMENT_BATTLE_MAX ) {
									m_step = STEP.NEXT_BATTLE;							// 次の戦闘
								} else {
									m_step = STEP.ENDING;								// エンディング
								}
							} else {
								m_step = STEP.CONTINUE;									// コンティニュー
							}
							break;
						case CmnConfig.BATTLE_MODE.PRACTICE:
						case CmnConfig.BATTLE_MODE.NETWORK:
						// These modes restart the Battle scene after each match; REPLAY and any
						// other mode return to the menu.
						case CmnConfig.BATTLE_MODE.DEMO:
							m_step = BattleController.STEP.NEXT_BATTLE;					// 次の戦闘
							break;
						default:
							m_step = BattleController.STEP.END;							// そのまま終了
							break;
					}
				}
				break;
			case STEP.CONTINUE:				// コンティニュー
				if( m_seqContinue.isFinish == true ) {
					switch( m_seqContinue.menu ) {
						// Retry reloads the Battle scene; isTournamentLose is set at this point,
						// so the INIT step skips character select.
						case BattleSeqContinue.MENU.RETRY:
							SoundManager.GetInstance().PauseBgm( false );
							m_step = STEP.NEXT_BATTLE;
							break;
						case BattleSeqContinue.MENU.END:
							SoundManager.GetInstance().StopBgm();
							m_step = STEP.END;
							break;
					}
					CmnConfig.GetInstance().isPause = false;
				}
				break;
			case STEP.DISCONNECT:			// ネットワーク切断
			case STEP.RIVAL_DISCONNECT:		// 対戦相手のネットワーク切断
				// The step moves on once the player dismisses the disconnect notice.
				if( !CmnWindow.GetInstance().isOpen ) {
					m_step = STEP.NEXT_BATTLE;
					SoundManager.GetInstance().StopBgm();
				}
				break;
			case STEP.NEXT_BATTLE:			// 次の戦闘
				// Before the Battle scene reloads through the Switch scene, the record is saved
				// and the connection is closed; the same order is used for ENDING and END.
				if( m_goCurtain.animation.isPlaying == false  ) {
					CmnConfig.GetInstance().Save();
					m_photonController.SetDisconnect();
					m_tonemapping.enabled = false;
					CmnConfig.GetInstance().switchSceneName = "Battle";
					Application.LoadLevel( "Switch" );
				}
				break;
			case STEP.ENDING:				// エンディング
				if( m_goCurtain.animation.isPlaying == false  ) {
					CmnConfig.GetInstance().Save();
					m_photonController.SetDisconnect();
					m_tonemapping.enabled = false;
					CmnConfig.GetInstance().switchSceneName = "Ending";
					Application.LoadLevel( "Switch" );
				}
				break;
			case STEP.END:					// そのまま終了
				if( m_goCurtain.animation.isPlaying == false ) {
					CmnConfig.GetInstance().Save();
					m_photonController.SetDisconnect();
					SoundManager.GetInstance().StopBgm();
					m_tonemapping.enabled = false;
					CmnConfig.GetInstance().switchSceneName = "Menu";
					Application.LoadLevel( "Switch" );
				}
				break;
		}
	}
	
	//-------------------------------------------------------------------------

	/// <summary>
	/// 準備
	/// </summary>
	void SetReady() {
		// SetStage runs first because it starts the async stage load that UpdateVersus waits for
		// and loads the cubemap that SetPlayerList gives to the actors.
		SetStage();
		if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT ) {
			ActorSpec.TYPE typeMyself = CmnConfig.GetInstance().actorTypeMyself;
			// The tournament opponent is the entry at the current match index in the rival table
			// for the player's own character, so each match in a run has a fixed opponent.
			BattleTournamentTbl.Tournament tournament = BattleTournamentTbl.rivalTbls[ (int)typeMyself ];
			CmnConfig.GetInstance().actorTypeEnemy = tournament.rivalTbl[ CmnConfig.GetInstance().battleRecord.tournamentBattleNum ];
		}
		if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.DEMO ) {
			// Random.Range(1, MAX) gives types 1 to 6 and never gives 0.
			CmnConfig.GetInstance().actorTypeMyself = (ActorSpec.TYPE)Random.Range( 1, (int)ActorSpec.TYPE.MAX );
			CmnConfig.GetInstance().actorTypeEnemy = (ActorSpec.TYPE)Random.Range( 1, (int)ActorSpec.TYPE.MAX );
		}
		Log.Info( "Myself: " + CmnConfig.GetInstance().actorTypeMyself );
		Log.Info( "Enemy: " + CmnConfig.GetInstance().actorTypeEnemy );
		switch( CmnConfig.GetInstance().battleMode ) {
			case CmnConfig.BATTLE_MODE.PRACTICE:
			case CmnConfig.BATTLE_MODE.TOURNAMENT:
			case CmnConfig.BATTLE_MODE.DEMO:
				SetOfflineBattle();
				break;
			case CmnConfig.BATTLE_MODE.NETWORK:
				// Network mode creates no actors here; SetPlayerList still expects PLAYER_MAX
				// objects tagged Player.
				break;
			case CmnConfig.BATTLE_MODE.REPLAY:
				SetOfflineBattle();
				break;
		}
		// SetPlayerList runs after the actors exist, because it collects them by tag and asserts
		// how many there are.
		SetPlayerList();
		SetBattleSetting();
		m_camera.SetStart();
	}
	
	//-------------------------------------------------------------------------

	/// <summary>
	/// ロビーの初期化
	/// </summary>
	void InitLobby() {
		// The lobby scene is loaded additively, and UpdateLobby polls each frame for its root
		// object.
		Application.LoadLevelAdditive( "Lobby" );
		// Lobby BGM starts only when nothing is playing, so music already running from an earlier
		// scene carries on.
		if( SoundManager.GetInstance().isPlayingBgm == false ) {
			SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.LOBBY );
		}
	}

	/// <summary>
	/// ロビーの更新
	/// </summary>
	void UpdateLobby() {
		if( m_lobbyController == null ) {
			// Find returns null until the additive load has finished, so this check repeats on
			// each frame until the object shows up.
			GameObject goMain = GameObject.Find( "LobbyMain" );
			if( goMain != null ) {
				m_lobbyController = goMain.GetSafeComponent<LobbyController>();
				m_lobbyController.SetBegin();
				m_goCurtain.SetActive( false );
			}
		} else if( m_lobbyController.isBattle == true ) {
			// isBattle is checked before isEnd, so if both are set the match goes ahead.
			m_lobbyController.SetDestroy();
			m_lobbyController = null;
			m_step = STEP.CHARA_SEL;
		} else if( m_lobbyController.isEnd == true ) {
			m_lobbyController.SetDestroy();
			m_lobbyController = null;
			m_step = STEP.END;
		}
	}
	
	//-------------------------------------------------------------------------
	
	/// <summary>
	/// キャラ選択画面の初期化
	/// </summary>
	void InitCharaSel() {
		Application.LoadLevelAdditive( "CharaSelect" );
		// Network mode clears the last-sent cache so that the first real selection always differs
		// and gets sent, and it shows a cancellable wait window until a rival joins.
		if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
			m_charaSelActorTypeMyself = ActorSpec.TYPE.NO;
			m_isCharaSelActorDecideMyself = false;
			CmnWindow.GetInstance().Open( CmnWindow.MODE.CANCEL, "対戦相手を待っています・・・" );
		}
		SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.CHARA_SEL );
	}

	/// <summary>
	/// キャラ選択画面の更新処理
	/// </summary>
	void UpdateCharaSel() {
		if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
			// While the rival is present the window is closed each frame; if the window closes
			// without a rival, the player cancelled, and the Battle scene reloads through
			// NEXT_BATTLE.
			if( m_photonController.isReady == true ) {
				// 対戦相手が入室した
				CmnWindow.GetInstance().Close();
			} else {
				if( CmnWindow.GetInstance().isOpen == false ) {
					m_step = STEP.NEXT_BATTLE;
				}
			}
			
			CheckDisconnect();
		
			if( ( m_charaSelController != null ) &&
				m_photonController.isReady == true &&
				m_charaSelController.isEnd == false ) {
				// Info is sent only when the type or the decided flag differs from what was last
				// sent, not on every frame.
				if( ( CmnConfig.GetInstance().actorTypeMyself != m_charaSelActorTypeMyself ) ||
					( CmnConfig.GetInstance().isActorDecideMyself != m_isCharaSelActorDecideMyself ) ) {
					SendCharaSelInfo();
				}
			}
		}
		if( m_charaSelController == null ) {
			GameObject goMain = GameObject.Find( "CharaSelMain" );
			if( goMain != null ) {
				m_charaSelController = goMain.GetSafeComponent<CharaSelController>();
				m_goCurtain.SetActive( false );
			}
		} else if( m_charaSelController.isEnd == true ) {
			// A return request ends the match only offline; in network mode the flow goes on to
			// the versus screen after sending the final choice.
			if( (m_charaSelController.isReturn == true ) &&
				( CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK ) ) {
				m_step = STEP.END;
			} else {
				SendCharaSelInfo();
				m_step = STEP.VERSUS;
			}
		}
	}
	
	/// <summary>
	/// キャラ選択情報を送信
	/// </summary>
	void SendCharaSelInfo() {
		// A decided choice of NO is replaced with a random type, as is an offline enemy still NO,
		// so both actors have a real type before SetReady runs.
		if( CmnConfig.GetInstance().isActorDecideMyself == true ) {
			if( CmnConfig.GetInstance().actorTypeMyself == ActorSpec.TYPE.NO ) {
				CmnConfig.GetInstance().actorTypeMyself = (ActorSpec.TYPE)Random.Range( 1, (int)ActorSpec.TYPE.MAX );
			}
			if( ( CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK ) &&
				( CmnConfig.GetInstance().actorTypeEnemy == ActorSpec.TYPE.NO ) ) {
				CmnConfig.GetInstance().actorTypeEnemy = (ActorSpec.TYPE)Random.Range( 1, (int)ActorSpec.TYPE.MAX );
			}
		}
		// The cache is updated before sending, so UpdateCharaSel compares later changes with what
		// the peer has received.
		m_charaSelActorTypeMyself = CmnConfig.GetInstance().actorTypeMyself;
		m_isCharaSelActorDecideMyself = CmnConfig.GetInstance().isActorDecideMyself;

		m_photonController.SendCharaSelInfo( m_charaSelActorTypeMyself, m_isCharaSelActorDecideMyself );
	}
	
	//-------------------------------------------------------------------------

	/// <summary>
	/// 対戦前演出の初期化
	/// </summary>
	void InitVersus() {
		Application.LoadLevelAdditive( "Versus" );
		// SetReady runs in the same frame as the additive load, which starts the stage load and
		// builds the actors while the versus screen is coming up.
		SetReady();
		SoundManager.GetInstance().StopBgm();
	}
	
	/// <summary>
	/// 対戦前演出の更新処理
	/// </summary>
	void UpdateVersus() {
		if( m_vsController == null ) {
			GameObject goMain = GameObject.Find( "VersusMain" );
			if( goMain != null ) {
				m_vsController = goMain.GetSafeComponent<VersusController>();
				// The versus screen is held open until the stage has loaded; canClose is set to
				// true below.
				m_vsController.canClose = false;
			}
		} else {
			if( ( m_vsController.isOpen == true ) && ( m_charaSelController != null ) ) {
				// Once the versus screen covers the view, the character select scene is destroyed.
				m_charaSelController.SetDestroy();
				m_charaSelController = null;
			}
			// All three conditions must hold: the load was started, it has finished, and the
			// versus screen is showing. Only then may the screen close and the curtain lift.
			if( ( m_stageAo != null ) && m_stageAo.isDone && m_vsController.isOpen ) {
				m_vsController.canClose = true;
				m_stageAo = null;
				m_goCurtain.SetActive( false );
			}

			if( m_vsController.isEnd == true ) {
				m_vsController.SetDestroy();
				m_vsController = null;
				// 対戦相手の入室待ち
				m_step = STEP.WAIT_ENEMY;
			}
		}
	}
	
	//-------------------------------------------------------------------------

	/// <summary>
	/// 戦闘中の更新処理
	/// </summary>
	void UpdateBattle() {
		m_remainTime -= GetDeltaTime();
		if( m_remainTime < 0 ) {
			m_remainTime = 0;
		}
		// The HUD shows whole seconds truncated, for example 59.7 seconds left shows as 59.
		m_frontend.remainTime = (int)m_remainTime;
		
		// Pause is offered only offline. An end condition found lower down in the same frame
		// overwrites this, so the round ends instead of pausing.
		if( ( CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK ) &&
			( CmnInput.GetButtonDown( CmnInput.BUTTON.PAUSE ) == true ) ) {
			m_step = STEP.PAUSE;
		}
		
		bool bWait = false;
		for( int jj=0; jj<m_playerList.Count; jj++ ) {
			if( m_playerList[ jj ].isDead ) {
				bWait = true;
			}
		}
		if( m_remainTime <= 0 ) {
			bWait = true;
		}
		// Network rounds pass through WAIT_RESULT for a short settling delay, while offline rounds
		// go straight to the result.
		if( bWait == true ) {
			if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
				m_step = STEP.WAIT_RESULT;
			} else {
				m_step = STEP.ROUND_RESULT;
			}
		}
		
		// Number keys 1 to 9 switch camera modes, and only in debug builds.
		if( Debug.isDebugBuild ) {
			if( Input.GetKeyDown( KeyCode.Alpha1 ) || Input.GetKeyDown( KeyCode.Keypad1 ) ) {
				m_camera.mode = BattleCamera.MODE.BATTLE;
			}
			if( Input.GetKeyDown( KeyCode.Alpha2 ) || Input.GetKeyDown( KeyCode.Keypad2 ) ) {
				m_camera.mode = BattleCamera.MODE.RESULT;
			}
			if( Input.GetKeyDown( KeyCode.Alpha3 ) || Input.GetKeyDown( KeyCode.Keypad3 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_MIN;
			}
			if( Input.GetKeyDown( KeyCode.Alpha4 ) || Input.GetKeyDown( KeyCode.Keypad4 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_FRONT2;
			}
			if( Input.GetKeyDown( KeyCode.Alpha5 ) || Input.GetKeyDown( KeyCode.Keypad5 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_SIDE1;
			}
			if( Input.GetKeyDown( KeyCode.Alpha6 ) || Input.GetKeyDown( KeyCode.Keypad6 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_SIDE2;
			}
			if( Input.GetKeyDown( KeyCode.Alpha7 ) || Input.GetKeyDown( KeyCode.Keypad7 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_REAR;
			}
			if( Input.GetKeyDown( KeyCode.Alpha8 ) || Input.GetKeyDown( KeyCode.Keypad8 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_UP;
			}
			if( Input.GetKeyDown( KeyCode.Alpha9 ) || Input.GetKeyDown( KeyCode.Keypad9 ) ) {
				m_camera.mode = BattleCamera.MODE.REPLAY_WORLD;
			}
		}
	}

	/// <summary>
	/// プレイヤーの更新
	/// </summary>
	void UpdatePlayers() {
		bool bDestroy = false;
		for( int ii=0; ii<m_playerList.Count; ii++ ) {
			// Each actor receives its replay stream by list index, so the sorted order from
			// SetPlayerList must match the order the replay records.
			m_playerList[ ii ].SetReplay( m_replay.GetReplayPlayer( ii ) );
			if( ( m_playerList[ ii ] != null ) && ( m_playerList[ ii ].gameObject != null ) ) {
				m_playerList[ ii ].Exec();
			} else {
				bDestroy = true;
			}
		}
		// If any actor object is gone, replay playback and recording are skipped for this frame,
		// while the actors that remain still run.
		if( bDestroy == false ) {
			m_replay.Play( m_playerList );
		    m_replay.Record( m_remainTime, m_playerList );
		}
		// Input is cleared only after every actor has executed and the replay has recorded, so
		// each frame's input is used once.
		for( int ii=0; ii<m_playerList.Count; ii++ ) {
			if( ( m_playerList[ ii ] != null ) && ( m_playerList[ ii ].gameObject != null ) ) {
				m_playerList[ ii ].ResetInput();
			}
		}
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// ラウンドのリザルトを求める
	/// </summary>
	void SetRoundResult() {
		// Records are updated only when the enemy's shield reached zero: the lowest own shield
		// left, and the least and most time left at such a finish.
		if( m_playerList[ m_enemyNum ].shieldRate <= 0 ) {
			CmnConfig.BattleRecord battleRecord = CmnConfig.GetInstance().battleRecord;
			if( battleRecord.shieldMin > m_playerList[ m_myselfNum ].shieldRate ) {
				battleRecord.shieldMin = m_playerList[ m_myselfNum ].shieldRate;
			}
			if( battleRecord.timeMin > m_remainTime ) {
				battleRecord.timeMin = m_remainTime;
			}
			if( battleRecord.timeMax < m_remainTime ) {
				battleRecord.timeMax = m_remainTime;
			}
		}

		// isEmpty reflects whether this player died, and isTimeUp whether the timer ran out; the
		// outcome itself comes only from comparing shield rates.
		m_seqResult.isEmpty = m_playerList[ m_myselfNum ].isDead;
		m_seqResult.isTimeUp = ( m_remainTime <= 0 );
		// The higher shield rate wins and equal rates draw; for example 0.4 against 0.0 is a win,
		// and a time-up with equal shields is a draw.
		if( m_playerList[ m_myselfNum ].shieldRate > m_playerList[ m_enemyNum ].shieldRate ) {
			m_seqResult.result = BattleSeqResult.RESULT.WIN;
		} else if( m_playerList[ m_myselfNum ].shieldRate < m_playerList[ m_enemyNum ].shieldRate ) {
			m_seqResult.result = BattleSeqResult.RESULT.LOSE;
		} else {
			m_seqResult.result = BattleSeqResult.RESULT.DRAW;
		}
		m_seqResult.gameObject.SetActive( true );
		// Only the winner's winNum is increased, so a draw leaves both counts as they were and
		// adds an extra round.
		switch( m_seqResult.result ) {
			case BattleSeqResult.RESULT.WIN:
				m_playerList[ m_myselfNum ].SetWin();
				m_playerList[ m_enemyNum ].SetSleep();
				m_playerList[ m_myselfNum ].winNum++;
				SoundManager.GetInstance().PlayVoice( m_playerList[ m_myselfNum ].actorType, SoundTbl.VOICE_TYPE.WIN, 0 );
				break;
			case BattleSeqResult.RESULT.LOSE:
				m_playerList[ m_myselfNum ].SetSleep();
				m_playerList[ m_enemyNum ].SetWin();
				m_playerList[ m_enemyNum ].winNum++;
				SoundManager.GetInstance().PlayVoice( m_playerList[ m_myselfNum ].actorType, SoundTbl.VOICE_TYPE.LOSE, 0 );
				break;
			case BattleSeqResult.RESULT.DRAW:
			default:
				m_playerList[ m_myselfNum ].SetSleep();
				m_playerList[ m_enemyNum ].SetSleep();
				SoundManager.GetInstance().PlayVoice( m_playerList[ m_myselfNum ].actorType, SoundTbl.VOICE_TYPE.DRAW, 0 );
				break;
		}
		m_frontend.result = m_seqResult.result;
		m_frontend.SetWinNum( m_playerList[m_myselfNum].winNum, m_playerList[m_enemyNum].winNum, (CmnConfig.GetInstance().battleRoundMax/2)+1 );
		m_camera.mode = BattleCamera.MODE.RESULT;
	}
	
	/// <summary>
	/// 最後のリザルトを求める
	/// </summary>
	void SetTotalResult() {
		CmnConfig config = CmnConfig.GetInstance();
		CmnConfig.BattleRecord battleRecord = CmnConfig.GetInstance().battleRecord;
		// isWin needs strictly more round wins; SetExp and the TROPHY step read the outcome from
		// this record and from m_seqTotalResult.
		battleRecord.isWin = m_playerList[ m_myselfNum ].winNum > m_playerList[ m_enemyNum ].winNum;
		if( battleRecord.isWin == true ) {
			config.playerSetting.nbWin++;
		}
		config.playerSetting.nbBattle++;
		if( config.battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT ) {
			if( battleRecord.isWin == true ) {
				// The index moves to the next match only on a win; SetStage, SetReady and
				// PlayBattleBgm read it as the current match.
				battleRecord.tournamentBattleNum++;
			}
			if( m_playerList[ m_myselfNum ].winNum < m_playerList[ m_enemyNum ].winNum ) {
				battleRecord.isTournamentLose = true;
			}
			// A run stays perfect only while no opponent takes a single round.
			if( m_playerList[ m_enemyNum ].winNum > 0 ) {
				battleRecord.isTournamentPerfect = false;
			}
		}
		if( config.battleMode == CmnConfig.BATTLE_MODE.NETWORK ) {
			if( battleRecord.isWin == true ) {
				config.playerSetting.nbWinNet++;
				// The streak counter grows on each network win and goes back to 0 on any network
				// loss.
				config.playerSetting.nbWinNetCont++;
			} else {
				config.playerSetting.nbWinNetCont = 0;
			}
			config.playerSetting.nbBattleNet++;
		}
		if( m_playerList[ m_myselfNum ].winNum > m_playerList[ m_enemyNum ].winNum ) {
			m_seqTotalResult.result =  BattleSeqTotalResult.RESULT.WIN;
		} else {
			m_seqTotalResult.result =  BattleSeqTotalResult.RESULT.LOSE;
		}
		m_seqTotalResult.gameObject.SetActive( true );
		
		CmnConfig.GetInstance().battleResultNbWin = m_playerList[ m_myselfNum ].winNum;
		// The battle count is the sum of round wins, so drawn rounds are not counted.
		CmnConfig.GetInstance().battleResultNbBattle = m_playerList[ m_myselfNum ].winNum + m_playerList[ m_enemyNum ].winNum;
		
		// The replay is saved once per match, when the final result is set.
		m_replay.Save();
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// ポーズメニューをセットする
	/// </summary>
	void SetPause() {
		m_seqPause.gameObject.SetActive( true );
		CmnConfig.GetInstance().isPause = true;
		SoundManager.GetInstance().PauseBgm( true );
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// 獲得経験値をセットする
	/// </summary>
	void SetExp() {
		bool isWin = ( m_seqTotalResult.result == BattleSeqTotalResult.RESULT.WIN );
		// nowExp and afterExp give the screen the range to animate, and the gain is written into
		// the player setting straight away; for example 100 with a gain of 30 shows 100 to 130 and
		// stores 130.
		int getting = CmnConfig.GetInstance().GetGettingExp( isWin );
		m_seqExp.nowExp = CmnConfig.GetInstance().playerSetting.exp;
		m_seqExp.afterExp = CmnConfig.GetInstance().playerSetting.exp + getting;
		CmnConfig.GetInstance().playerSetting.exp += getting;
		m_seqExp.gameObject.SetActive( true );
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// 獲得トロフィーをセットする
	/// </summary>
	void SetTrophy() {
		m_seqTrophy.gameObject.SetActive( true );
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// コンティニューをセットする
	/// </summary>
	void SetContinue() {
		m_seqContinue.gameObject.SetActive( true );
		// The continue menu uses the same pause flag and BGM pause as the pause menu, and its
		// CONTINUE step clears the flag once a choice is made.
		CmnConfig.GetInstance().isPause = true;
		SoundManager.GetInstance().PauseBgm( true );
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// オフライン対戦をセットする
	/// </summary>
	void SetOfflineBattle() {
		// This list is local and is not kept; the actors are found again by tag in SetPlayerList.
		List <ActorController> actorList = new List<ActorController>();

		for( int ii=0; ii<CmnConfig.PLAYER_MAX; ii++ ) {
			GameObject prefabBase = (GameObject)Resources.Load( "Prefabs/Actors/ActorBasePrefab" );
			GameObject goBase =  (GameObject)Instantiate( prefabBase );
			ActorController ac = goBase.GetSafeComponent<ActorController>(); 
			// userId starts at 1 and sets the sort order in SetPlayerList, so actor 0 here ends up
			// at index 0 there.
			ac.userId = ii + 1;
			actorList.Add( ac );
		}
		actorList[ 0 ].inputType = ActorInput.TYPE.USER;
		switch( CmnConfig.GetInstance().battleMode ) {
			case CmnConfig.BATTLE_MODE.PRACTICE:
			case CmnConfig.BATTLE_MODE.TOURNAMENT:
				// In practice and tournament, the debug menu can make player 0 run on AI and
				// player 1 use debug input; by default player 0 is the user and player 1 is AI.
				if( m_debugMenu.isDemo ) {
					actorList[ 0 ].inputType = ActorInput.TYPE.AI;
				} else {
					actorList[ 0 ].inputType = ActorInput.TYPE.USER;
				}

				if( m_debugMenu.isMock ) {
					actorList[ 1 ].inputType = ActorInput.TYPE.DEBUG;
				} else {
					actorList[ 1 ].inputType = ActorInput.TYPE.AI;
				}

				break;
			case CmnConfig.BATTLE_MODE.DEMO:
				actorList[ 0 ].inputType = ActorInput.TYPE.AI;
				actorList[ 1 ].inputType = ActorInput.TYPE.AI;
				break;
			case CmnConfig.BATTLE_MODE.REPLAY:
				actorList[ 0 ].inputType = ActorInput.TYPE.REPLAY;
				actorList[ 1 ].inputType = ActorInput.TYPE.REPLAY;
				break;
			case CmnConfig.BATTLE_MODE.NETWORK:
				break;
		}
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// プレイヤーのリストをセットする
	/// </summary>
	void SetPlayerList() {
		m_playerList = new List<ActorController>();
		GameObject[] goList = GameObject.FindGameObjectsWithTag( "Player" );
		// The asserted count is PLAYER_MAX, but the code below indexes only slots 0 and 1.
		Assert( goList.Length == CmnConfig.PLAYER_MAX, "Player num error. [" + goList.Length + "]" );
		foreach( GameObject go in goList ) {
			ActorController ac = go.GetSafeComponent<ActorController>();
			m_playerList.Add( ac );
		}
		// Sorting by userId makes the order independent of the order FindGameObjectsWithTag
		// returns.
		m_playerList.Sort( delegate( ActorController a, ActorController b ) {
			return a.userId - b.userId;
		} );

		// Slot 1 is this player only when its input is USER; otherwise slot 0 is, which covers
		// offline play where slot 0 is the user and demo or replay where neither slot is.
		m_myselfNum = 1;
		m_enemyNum = 0;
		if( m_playerList[ 1 ].inputType != ActorInput.TYPE.USER ) {
			m_myselfNum = 0;
			m_enemyNum = 1;
		}

		m_playerList[ 0 ].enemyController = m_playerList[ 1 ];
		m_playerList[ 1 ].enemyController = m_playerList[ 0 ];

		m_playerList[ 0 ].enemyState = m_playerList[ 1 ].transform.GetSafeComponent<ActorState>();
		m_playerList[ 1 ].enemyState = m_playerList[ 0 ].transform.GetSafeComponent<ActorState>();

		m_playerList[ m_myselfNum ].SetReady( CmnConfig.GetInstance().actorTypeMyself );
		m_playerList[ m_enemyNum ].SetReady( CmnConfig.GetInstance().actorTypeEnemy );

		for( int ii=0; ii<m_playerList.Count; ii++ ) {
			m_playerList[ ii ].cubemap = m_stageCubemap;
		}

		// Every distance-based helper (camera, compass, lock-on) uses the closedLength of this
		// player's character, not the enemy's.
		float closedLength = CmnSpec.GetInstance().GetActorSpec( m_playerList[ m_myselfNum ].actorType ).closedLength;

		m_camera.goEnemy = m_playerList[ m_enemyNum ].gameObject;
		m_camera.goMyself = m_playerList[ m_myselfNum ].gameObject;
		m_camera.closedLength = closedLength;

		m_frontend.myselfState = m_playerList[ m_myselfNum ].transform.GetSafeComponent<ActorState>();
		m_frontend.enemyState = m_playerList[ m_enemyNum ].transform.GetSafeComponent<ActorState>();

		m_compass.trMyself = m_playerList[ m_myselfNum ].transform;
		m_compass.trEnemy = m_playerList[ m_enemyNum ].transform;
		m_compass.closedLength = closedLength;

		m_indLockOn.trMyself = m_playerList[ m_myselfNum ].transform;
		m_indLockOn.trEnemy = m_playerList[ m_enemyNum ].transform;
		m_indLockOn.closedLength = closedLength;
	}

	/// <summary>
	/// 対戦の設定をセットする
	/// </summary>
	void SetBattleSetting() {
		// Slot 0 starts at z = 10 facing 180 degrees and slot 1 at z = -10 facing 0, so the two
		// face each other 20 units apart.
		m_playerList[ 0 ].beginPosition = new Vector3( 0, 0.5f, 10 );
		m_playerList[ 0 ].beginRotation = new Vector3( 0, 180, 0 );
		m_playerList[ 1 ].beginPosition = new Vector3( 0, 0.5f, -10 );
		m_playerList[ 1 ].beginRotation = new Vector3( 0, 0, 0 );
		m_playerList[ 0 ].transform.localPosition = m_playerList[ 0 ].beginPosition;
		m_playerList[ 0 ].transform.localEulerAngles = m_playerList[ 0 ].beginRotation;
		m_playerList[ 1 ].transform.localPosition = m_playerList[ 1 ].beginPosition;
		m_playerList[ 1 ].transform.localEulerAngles = m_playerList[ 1 ].beginRotation;
		m_frontend.Reset();
	}
	
	/// <summary>
	/// ネットワークの切断を確認する
	/// </summary>
	void CheckDisconnect() {
		// Outside network mode this never changes the step.
		if( CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK ) {
			return;
		}
		
		if( m_photonController.isOwnDisconnected ) {
			m_step = STEP.DISCONNECT;
		}
		// The rival check runs second, so if both flags are set the rival-disconnect step wins.
		if( m_photonController.isRivalDisconnected ) {
			m_step = STEP.RIVAL_DISCONNECT;
		}
	}

	/// <summary>
	/// 戦闘BGMを再生する
	/// </summary>
	private void PlayBattleBgm() {
		switch( CmnConfig.GetInstance().battleMode ) {
			case CmnConfig.BATTLE_MODE.TOURNAMENT:
				// tournamentBattleNum counts from 0 and only increases after a win, so this
				// matches the last match of the run, which gets the main theme.
				if( CmnConfig.GetInstance().battleRecord.tournamentBattleNum == ( CmnConfig.TOURNAMENT_BATTLE_MAX - 1 ) ) {
					CmnConfig.GetInstance().battleRecord.bgmNum = SoundTbl.BGM.MAIN_THEME;
				} else {
					CmnConfig.GetInstance().battleRecord.bgmNum = SoundTbl.CHARA_TBL[ (int)( m_playerList[ m_enemyNum ].actorType ) ].bgm;
				}
				break;
			case CmnConfig.BATTLE_MODE.REPLAY:
				// A replay plays the BGM stored in its header, so playback sounds like the
				// recorded match.
				CmnConfig.GetInstance().battleRecord.bgmNum = (SoundTbl.BGM)m_replay.GetPlayHead().bgmNum;
				break;
			default:
				// Other modes choose the BGM from the enemy's character type.
				CmnConfig.GetInstance().battleRecord.bgmNum = SoundTbl.CHARA_TBL[ (int) ( m_playerList[ m_enemyNum ].actorType ) ].bgm;
				break;
		}
		SoundManager.GetInstance().PlayBgm( CmnConfig.GetInstance().battleRecord.bgmNum );
	}
	
	//-------------------------------------------------------------------------

	/// <summary>
	/// ステージをセットする
	/// </summary>
	private void SetStage() {
		switch( CmnConfig.GetInstance().battleMode ) {
			case CmnConfig.BATTLE_MODE.TOURNAMENT:
				// In a tournament the stage index equals the match index, so each match has a
				// fixed stage.
				CmnConfig.GetInstance().battleRecord.stageNum = CmnConfig.GetInstance().battleRecord.tournamentBattleNum;
				break;
			case CmnConfig.BATTLE_MODE.REPLAY:
				CmnConfig.GetInstance().battleRecord.stageNum = m_replay.GetPlayHead().stageNum;
				break;
			default:
				// Random.Range with int bounds excludes the upper bound, so this picks any valid
				// index from 0 to Length-1.
				CmnConfig.GetInstance().battleRecord.stageNum = Random.Range( 0, BattleTbl.stageTbl.Length );
				break;
		}
		BattleTbl.Stage stage = BattleTbl.stageTbl[ CmnConfig.GetInstance().battleRecord.stageNum ];
		// The load is asynchronous; UpdateVersus holds the versus screen open until m_stageAo
		// reports done.
		m_stageAo = Application.LoadLevelAdditiveAsync( stage.scene );
		m_stageCubemap = (Texture)Resources.Load( "Textures/CubeMap/" + stage.cubemap );
	}
}
