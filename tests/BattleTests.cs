/*
 * Drives the Battle scene and related scenes through simulated keys and axes. Results are checked
 * through CmnConfig state, scene names and lines captured from Engine.onLog. The constructor
 * subscribes a handler that appends each log line to m_log, and Dispose removes it and clears
 * input, so each test gets its own log and starts with no keys held. Helpers stack: OpenCharaSel
 * loads Battle and picks practice, StartPractice confirms both fighters, RunUntilBattle waits for
 * the battle step, and AttackUntil holds forward and attack until a condition holds. Experience
 * gain and trophy awards are also checked directly on CmnConfig and the trophy sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests : TestGame
{
	readonly List<string> m_log = new List<string>();
	/// <summary>
	/// The delegate is stored so Dispose removes the very instance that was added. A new lambda
	/// written there would not match, and the handler would stay subscribed.
	/// </summary>
	readonly Action<string> m_onLog;

	public BattleTests()
	{
		m_onLog = line => m_log.Add( line );
		Engine.onLog += m_onLog;
	}

	public override void Dispose()
	{
		Engine.onLog -= m_onLog;
		Input.Clear();
		base.Dispose();
	}

	/// <summary>
	/// The controller is looked up by name on every access, so it follows whichever Battle scene is
	/// loaded. It throws if no object named BattleController exists.
	/// </summary>
	BattleController controller { get { return GameObject.Find( "BattleController" ).GetComponent<BattleController>(); } }

	bool Logged( string _line ) { return m_log.Contains( _line ); }

	// 試合の開始まで進める（ログを消して次の "battle" を待てるように）
	void RunUntilBattle()
	{
		// This waits on the exact log text, so changing that message would keep the wait from ever
		// matching.
		RunUntil( () => Logged( "Battle step : battle" ), 6000 );
		m_log.Clear();
	}

	// デバッグメニューで練習を選び（M で相手を木偶に、D で自分を AI に）、キャラ選択が出るまで
	static void OpenCharaSel( bool _isMock = false, bool _isDemo = false )
	{
		Engine.Load( "Battle" );
		RunUntil( () => GameObject.Find( "BattleDebugMenu" ) != null );
		Frames( 1 );
		if( _isMock ) Press( KeyCode.M );
		if( _isDemo ) Press( KeyCode.D );
		Press( KeyCode.Return );
		// The practice mode must already be in CmnConfig right after the Return press.
		Assert.Equal( CmnConfig.BATTLE_MODE.PRACTICE, CmnConfig.GetInstance().battleMode );
		RunUntil( () => GameObject.Find( "CharaSelMain" ) != null );
	}

	// キャラ選択で二人を決めて対戦へ
	void StartPractice( bool _isMock, bool _isDemo = false )
	{
		OpenCharaSel( _isMock, _isDemo );
		Frames( 2 );
		Press( KeyCode.Return );	// 自分
		Frames( 2 );
		Press( KeyCode.Return );	// 相手
		RunUntilBattle();
	}

	// 近づいて攻撃し続ける（片方の勝ち数が決まるまで）
	void AttackUntil( Func<bool> _cond )
	{
		// Both keys stay held for every frame of the wait. If RunUntil ends with an exception the
		// releases are skipped, and Input.Clear in Dispose is what drops them.
		Input.Hold( KeyCode.UpArrow );
		Input.Hold( KeyCode.S );
		RunUntil( _cond, 20000 );
		Input.Release( KeyCode.UpArrow );
		Input.Release( KeyCode.S );
	}

	// 結果・経験値・トロフィーを決定で送って、シーンが Switch になるまで
	void SkipToSwitch()
	{
		// Return is pressed on every 30th frame, starting at frame 0, to step through the result
		// screens. The loop allows up to 20000 frames before the assertion reports the wrong
		// scene.
		for( int i = 0; i < 20000 && Application.loadedLevelName != "Switch"; i++ ) {
			if( i % 30 == 0 ) Input.Press( KeyCode.Return );
			Engine.Frame();
		}
		Assert.Equal( "Switch", Application.loadedLevelName );
	}

	List<ActorController> Actors()
	{
		List<ActorController> list = new List<ActorController>();
		// Only objects tagged Player are collected, in the order FindGameObjectsWithTag returns
		// them.
		foreach( GameObject go in GameObject.FindGameObjectsWithTag( "Player" ) ) list.Add( go.GetComponent<ActorController>() );
		return list;
	}

	//-------------------------------------------------------------------------

	[Fact]
	public void DebugMenuPicksModeAndPracticeAgainstMockIsWonToTheNextBattle()
	{
		StartPractice( true );
		// With M pressed, one actor is expected to be on DEBUG input.
		Assert.Contains( Actors(), a => a.inputType == ActorInput.TYPE.DEBUG );
		Assert.Contains( "Time", Array.ConvertAll( UnityEngine.Object.FindObjectsOfType( typeof( UILabel ) ), o => o.name ) );

		AttackUntil( () => GameObject.Find( "BattleSeqTotalResult" ) != null );
		CmnConfig config = CmnConfig.GetInstance();
		Assert.True( config.battleRecord.isWin );
		// The match ends at two round wins, while the saved totals count it as one battle and one
		// win.
		Assert.Equal( 2, config.battleResultNbWin );
		Assert.Equal( 1, config.playerSetting.nbWin );
		Assert.Equal( 1, config.playerSetting.nbBattle );

		SkipToSwitch();
		// 30 is the practice gain the theory below lists for 0 and for 500 experience on a win.
		Assert.Equal( 30, config.playerSetting.exp );
		Assert.True( config.playerSetting.trophyList[(int)MenuTrophyTbl.TYPE.TimeMin30] );
		// Practice returns to Battle by way of the Switch scene, which then lands on character
		// select again.
		Assert.Equal( "Battle", config.switchSceneName );
		Frames( 3 );
		Assert.Equal( "Battle", Application.loadedLevelName );
		RunUntil( () => GameObject.Find( "CharaSelMain" ) != null );
	}

	[Fact]
	public void CharaSelCancelFromRivalShowsPlayerCursorAgain()
	{
		OpenCharaSel();
		Frames( 2 );
		Press( KeyCode.Return );	// 自分
		Frames( 20 );
		// ActiveRival exists only while the opponent cursor is active. After Escape it is gone and
		// the player's Active cursor is back.
		Assert.NotNull( GameObject.Find( "ActiveRival" ) );
		Press( KeyCode.Escape );	// 相手から戻る
		Frames( 2 );
		Assert.Null( GameObject.Find( "ActiveRival" ) );
		Assert.NotNull( GameObject.Find( "Active" ) );
	}

	[Fact]
	public void CharaSelCursorMovesAlongTheRowsLeftToRight()
	{
		// 上段 一夏・セシリア・シャルロット、下段 箒・鈴・ラウラ・ランダム（CURSOR_TBL の順に交互）
		OpenCharaSel();
		Frames( 15 );
		CmnConfig config = CmnConfig.GetInstance();
		Assert.Equal( ActorSpec.TYPE.BYAKUSHIKI, config.actorTypeMyself );
		// Moves pair with expectations: right, down, right, right from the starting type. The
		// final right lands on the random cell, which reads as TYPE.NO.
		string[] moves = { "Horizontal", "Vertical", "Horizontal", "Horizontal" };
		ActorSpec.TYPE[] expect = { ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.NO };
		for( int i = 0; i < moves.Length; i++ ) {
			// The axis is held for one frame and then zeroed, and 15 frames pass before the
			// selection is checked.
			Input.SetAxis( moves[i], 1 );
			Frames( 1 );
			Input.SetAxis( moves[i], 0 );
			Frames( 15 );
			Assert.Equal( expect[i], config.actorTypeMyself );
		}
	}

	[Fact]
	public void DebugMenuDMakesYourSideAi()
	{
		StartPractice( true, true );
		ActorController myself = Actors().Find( a => a.userId == 1 );
		Assert.Equal( ActorInput.TYPE.AI, myself.inputType );
	}

	[Fact]
	public void CharaSelRandomCellGivesFighters()
	{
		OpenCharaSel();
		CmnConfig config = CmnConfig.GetInstance();
		for( int i = 0; i < 2; i++ ) {
			// 一夏から縦で箒、左でランダム（自分、相手の順）
			Frames( 15 );
			foreach( string axis in new[] { "Vertical", "Horizontal" } ) {
				Input.SetAxis( axis, axis == "Vertical" ? 1 : -1 );
				Frames( 1 );
				Input.SetAxis( axis, 0 );
				Frames( 15 );
			}
			Press( KeyCode.Return );
		}
		// Both types are still NO when the choices are confirmed. A concrete fighter is expected
		// only once the versus step is logged.
		Assert.Equal( ActorSpec.TYPE.NO, config.actorTypeMyself );	// ランダムのまま決めた
		Assert.Equal( ActorSpec.TYPE.NO, config.actorTypeEnemy );
		RunUntil( () => Logged( "Battle step : versus" ) );
		Assert.NotEqual( ActorSpec.TYPE.NO, config.actorTypeMyself );
		Assert.NotEqual( ActorSpec.TYPE.NO, config.actorTypeEnemy );
	}

	[Fact]
	public void CharaSelCancelAsksAndGoesBackToTheMenu()
	{
		OpenCharaSel();
		Frames( 2 );
		Press( KeyCode.Escape );
		// Escape opens a confirmation window, and the Return below answers it.
		RunUntil( () => CmnWindow.GetInstance().isOpen );
		Press( KeyCode.Return );	// はい
		RunUntil( () => Application.loadedLevelName == "Switch" );
		Assert.Equal( "Menu", CmnConfig.GetInstance().switchSceneName );
		// With no versus step in the log, the battle never started.
		Assert.False( Logged( "Battle step : versus" ) );
	}

	[Fact]
	public void TournamentRivalStageContinueAndEndingBackToMenu()
	{
		CmnConfig config = CmnConfig.GetInstance();
		// Tournament state is set directly instead of through menus. Battle number 4 should give
		// the rival from rivalIchikaTbl[4] and stage 4.
		config.battleMode = CmnConfig.BATTLE_MODE.TOURNAMENT;
		config.actorTypeMyself = ActorSpec.TYPE.BYAKUSHIKI;
		config.battleRecord.tournamentBattleNum = 4;
		Engine.Load( "Battle" );
		RunUntilBattle();
		Assert.Equal( BattleTournamentTbl.rivalIchikaTbl[4], config.actorTypeEnemy );
		Assert.Equal( 4, config.battleRecord.stageNum );
		Assert.NotNull( GameObject.Find( "Stage" ) );

		// 何もしないで負ける → コンティニュー → RETRY
		RunUntil( () => GameObject.Find( "BattleSeqContinue" ) != null, 20000 );
		Assert.True( config.battleRecord.isTournamentLose );
		// The continue screen is expected with a time scale of 0.
		Assert.Equal( 0.0f, Time.timeScale );
		Press( KeyCode.Return );
		RunUntil( () => Application.loadedLevelName == "Switch" );
		Assert.Equal( "Battle", config.switchSceneName );

		// 同じ相手とキャラ選択なしで再戦し、相手を止めて勝つ → エンディング
		RunUntil( () => Logged( "Battle step : versus" ) );
		// The character-select intro BGM must be absent from the log after the retry.
		Assert.DoesNotContain( "Sound: BGM BgmCharaSeleIntro", m_log );
		RunUntilBattle();
		// The battle number stays at 4 after the loss.
		Assert.Equal( 4, config.battleRecord.tournamentBattleNum );
		// List.Find returns null when no actor is AI-driven, and this line would then throw.
		Actors().Find( a => a.inputType == ActorInput.TYPE.AI ).inputType = ActorInput.TYPE.DEBUG;
		AttackUntil( () => GameObject.Find( "BattleSeqTotalResult" ) != null );
		SkipToSwitch();
		// Winning the last battle sets tournamentBattleNum to TOURNAMENT_BATTLE_MAX, and two
		// frames later the scene is Ending.
		Assert.Equal( CmnConfig.TOURNAMENT_BATTLE_MAX, config.battleRecord.tournamentBattleNum );
		Frames( 2 );
		Assert.Equal( "Ending", Application.loadedLevelName );

		// エンディング: キーで飛ばし、EASY のチャレンジ告知をキーで閉じてメニューへ
		RunUntil( () => GameObject.Find( "Roll1" ) != null );
		Press( KeyCode.Space );
		// The challenge notice gets up to 1000 frames to appear after the credits are skipped.
		RunUntil( () => GameObject.Find( "Challenge" ) != null, 1000 );
		Frames( 2 );
		Press( KeyCode.Space );
		RunUntil( () => Application.loadedLevelName == "Switch" );
		Assert.Equal( "Menu", config.switchSceneName );
		Frames( 2 );
		Assert.Equal( "Menu", Application.loadedLevelName );
	}

	[Fact]
	public void PauseStopsTimeResumesAndEnds()
	{
		StartPractice( true );
		Press( KeyCode.Escape );
		RunUntil( () => GameObject.Find( "BattleSeqPause" ) != null );
		Assert.Equal( 0.0f, Time.timeScale );
		BattleFrontend frontend = controller.m_frontend;
		// remainTime is sampled before 120 frames: it must be unchanged while paused and lower
		// after resuming.
		int remain = frontend.remainTime;
		Frames( 120 );
		Assert.Equal( remain, frontend.remainTime );
		Press( KeyCode.Return );	// RESUME
		RunUntil( () => Time.timeScale == 1.0f );
		Assert.Null( GameObject.Find( "BattleSeqPause" ) );
		Frames( 120 );
		Assert.True( frontend.remainTime < remain );

		Press( KeyCode.Escape );
		RunUntil( () => GameObject.Find( "BattleSeqPause" ) != null );
		// DownArrow moves the selection from RESUME to END before Return is pressed.
		Press( KeyCode.DownArrow );
		Press( KeyCode.Return );	// END
		RunUntil( () => Application.loadedLevelName == "Switch" );
		Assert.Equal( "Menu", CmnConfig.GetInstance().switchSceneName );
		// Ending the match from pause must restore the time scale to 1.
		Assert.Equal( 1.0f, Time.timeScale );
	}

	[Fact]
	public void RoundLostOnTimeThenDrawCountsNoWin()
	{
		StartPractice( true );
		List<ActorController> actors = Actors();
		ActorController myself = actors.Find( a => a.inputType == ActorInput.TYPE.USER );
		ActorController enemy = actors.Find( a => a.inputType == ActorInput.TYPE.DEBUG );
		BattleController bc = controller;

		// 時間切れでシールドが少ない方の負け
		myself.GetComponent<ActorState>().shield *= 0.5f;
		// Only the player's shield was scaled by 0.5, so the player is behind when time runs out.
		RunUntil( () => bc.m_seqResult.gameObject.activeSelf, 6000 );
		Assert.Equal( BattleSeqResult.RESULT.LOSE, bc.m_seqResult.result );
		Assert.True( bc.m_seqResult.isTimeUp );
		// 時間切れの帯は出てから自分で隠れる
		GameObject banner = bc.m_seqResult.m_goTimeUp;
		// The banner gets up to 120 frames to show and then up to 600 to hide.
		RunUntil( () => banner.activeSelf, 120 );
		RunUntil( () => !banner.activeSelf, 600 );
		Assert.Equal( 1, enemy.winNum );
		Assert.Equal( 0, myself.winNum );

		// 次のラウンドは同じシールドのまま時間切れ: 引き分けは数えない
		RunUntilBattle();
		// roundNum is 1 both after the lost round and after the draw, so the draw did not advance
		// it.
		Assert.Equal( 1, bc.m_seqBegin.roundNum );
		RunUntil( () => bc.m_seqResult.gameObject.activeSelf, 6000 );
		Assert.Equal( BattleSeqResult.RESULT.DRAW, bc.m_seqResult.result );
		RunUntilBattle();
		Assert.Equal( 1, bc.m_seqBegin.roundNum );
		// Total wins stay at 1 and no total result appears, so the match goes on.
		Assert.Equal( 1, enemy.winNum + myself.winNum );
		Assert.Null( GameObject.Find( "BattleSeqTotalResult" ) );
	}

	[Fact]
	public void RaycastTestLogsHitOnlyWithinRange()
	{
		Engine.Load( "RaycastTest" );
		Transform box = GameObject.Find( "RaycastTest" ).transform;
		Frames( 1 );
		Assert.Contains( m_log, l => l.StartsWith( "Hit Lay RaycastTest" ) );
		m_log.Clear();
		// The log was cleared first, so the miss check at z=5 sees only lines from the frame after
		// the move.
		box.position = new Vector3( 0, 0, 5 );	// 光線は z=2 まで
		Frames( 1 );
		Assert.DoesNotContain( m_log, l => l.StartsWith( "Hit Lay" ) );
		box.position = new Vector3( 0, 0, 2.4f );
		Frames( 1 );
		Assert.Contains( m_log, l => l.StartsWith( "Hit Lay" ) );
	}

	[Fact]
	public void AddUnitHUDPutsHudOnItsTarget()
	{
		Engine.Load( "AddUnitHUD" );
		Frames( 2 );
		GameObject unit = GameObject.Find( "Unit" );
		UnitHUD hud = (UnitHUD)UnityEngine.Object.FindObjectOfType( typeof( UnitHUD ) );
		Assert.NotNull( hud );
		Assert.Same( unit.transform, hud.target );
		// AddUnitHUD is expected to have removed itself once the HUD is attached.
		Assert.Null( unit.GetComponent<AddUnitHUD>() );
	}

	//-------------------------------------------------------------------------

	[Theory]
	[InlineData( CmnConfig.BATTLE_MODE.PRACTICE, 0, false, 30 )]
	[InlineData( CmnConfig.BATTLE_MODE.PRACTICE, 500, true, 30 )]
	[InlineData( CmnConfig.BATTLE_MODE.PRACTICE, 500, false, 10 )]
	[InlineData( CmnConfig.BATTLE_MODE.PRACTICE, 1000, true, 10 )]
	[InlineData( CmnConfig.BATTLE_MODE.NETWORK, 1000, true, 30 )]
	[InlineData( CmnConfig.BATTLE_MODE.TOURNAMENT, 2500, false, 0 )]
	[InlineData( CmnConfig.BATTLE_MODE.NETWORK, 2500, false, 8 )]
	[InlineData( CmnConfig.BATTLE_MODE.NETWORK, 4700, true, 2 )]
	[InlineData( CmnConfig.BATTLE_MODE.NETWORK, 4900, true, 0 )]
	[InlineData( CmnConfig.BATTLE_MODE.DEMO, 0, true, 0 )]
	public void GettingExpByLevelBracket( CmnConfig.BATTLE_MODE _mode, int _exp, bool _isWin, int _expect )
	{
		// Each row sets the mode and current experience and checks the gain. For example, practice
		// at 500 gives 30 for a win and 10 for a loss. Network gain falls from 30 at 1000 to 2 at
		// 4700 and 0 at 4900, and the tournament and demo rows give 0.
		CmnConfig config = CmnConfig.GetInstance();
		config.battleMode = _mode;
		config.playerSetting.exp = _exp;
		Assert.Equal( _expect, config.GetGettingExp( _isWin ) );
	}

	// トロフィー演出を出して、取れたものを返す
	List<MenuTrophyTbl.TYPE> Award()
	{
		CmnConfig config = CmnConfig.GetInstance();
		// The list is reset to 61 false entries, so only trophies from this activation count.
		config.playerSetting.trophyList = new List<bool>( new bool[61] );
		BattleSeqTrophy trophy = controller.m_seqTrophy;
		// The list is read right after SetActive(true) with no frame in between, so awarding must
		// happen during activation. Deactivating lets the next Award activate it again.
		trophy.gameObject.SetActive( true );
		List<MenuTrophyTbl.TYPE> list = new List<MenuTrophyTbl.TYPE>();
		for( int i = 0; i < 61; i++ ) if( config.playerSetting.trophyList[i] ) list.Add( (MenuTrophyTbl.TYPE)i );
		trophy.gameObject.SetActive( false );
		return list;
	}

	[Fact]
	public void TrophyAwards()
	{
		Engine.Load( "Battle" );
		Frames( 1 );
		CmnConfig config = CmnConfig.GetInstance();
		CmnConfig.BattleRecord rec = config.battleRecord;

		// 練習で Lv5: レベルの二つ、シールド 8% で 10% のみ
		config.battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
		config.playerSetting.exp = 400;
		rec.shieldMin = 0.08f;
		// SetEquals demands exactly these three trophies, so any extra award fails.
		Assert.True( new HashSet<MenuTrophyTbl.TYPE>( Award() ).SetEquals( new[] { MenuTrophyTbl.TYPE.PlayerLv5, MenuTrophyTbl.TYPE.PlayerLv2, MenuTrophyTbl.TYPE.Shield10 } ) );

		// デモでは何も取れない
		config.battleMode = CmnConfig.BATTLE_MODE.DEMO;
		Assert.Empty( Award() );

		// トーナメント優勝（NORMAL、全勝）
		config.battleMode = CmnConfig.BATTLE_MODE.TOURNAMENT;
		config.playerSetting.exp = 0;
		rec.shieldMin = 1.0f;
		rec.tournamentBattleNum = CmnConfig.TOURNAMENT_BATTLE_MAX;
		rec.isWin = true;
		rec.isTournamentPerfect = true;
		config.gameSetting.difficulty = CmnConfig.DIFFICULTY.NORMAL;
		config.actorTypeMyself = ActorSpec.TYPE.BYAKUSHIKI;
		List<MenuTrophyTbl.TYPE> got = Award();
		Assert.Contains( MenuTrophyTbl.tournamentNorm[(int)ActorSpec.TYPE.BYAKUSHIKI], got );
		Assert.Contains( MenuTrophyTbl.TYPE.PerfectNorm, got );

		// ネットの3連勝は NetCont3、5連勝で NetCont5
		config.battleMode = CmnConfig.BATTLE_MODE.NETWORK;
		rec.isWin = false;
		// A streak of 3 gives NetCont3 but not NetCont5. NetLogin is expected in network mode even
		// though isWin is false.
		config.playerSetting.nbWinNetCont = 3;
		got = Award();
		Assert.Contains( MenuTrophyTbl.TYPE.NetCont3, got );
		Assert.DoesNotContain( MenuTrophyTbl.TYPE.NetCont5, got );
		Assert.Contains( MenuTrophyTbl.TYPE.NetLogin, got );
		config.playerSetting.nbWinNetCont = 5;
		Assert.Contains( MenuTrophyTbl.TYPE.NetCont5, Award() );
	}
}
