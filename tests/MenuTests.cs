/*
 * Tests that drive the Menu scene frame by frame through the test engine. They feed key presses
 * and axis pushes, then check the controller's private m_step, its child menus, the shared
 * CmnConfig and CmnWindow singletons, and which level loads. StartAt and the reflected s_step skip
 * the install check by forcing a step. Axis, TypeSerial and OpenOption are input sequences that
 * the tests build on. TestGame's constructor runs before each test's own, so every test starts
 * from a reset engine with default settings.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : TestGame
{
	/// <summary>
	/// m_step is a private enum field read and written by reflection. Step gives its enum name, and
	/// StartAt parses a name back with Enum.Parse, so a name the enum lacks throws.
	/// </summary>
	static readonly FieldInfo s_step = typeof( MenuController ).GetField( "m_step", BindingFlags.Instance | BindingFlags.NonPublic );

	/// <summary>
	/// Because the base constructor has already reset the engine, this registration is made again
	/// for each test. Its empty loader lets a test see Application.loadedLevelName become "Battle"
	/// without building the battle scene.
	/// </summary>
	public MenuTests()
	{
		// 遷移先は名前だけ確かめる
		Engine.RegisterLevel( "Battle", () => { } );
	}

	/// <summary>
	/// The controller is looked up on every access, so a reloaded scene is found without any cached
	/// reference.
	/// </summary>
	static MenuController Ctrl { get { return (MenuController)UnityEngine.Object.FindObjectOfType( typeof( MenuController ) ); } }
	static string Step { get { return s_step.GetValue( Ctrl ).ToString(); } }
	static CmnConfig Config { get { return CmnConfig.GetInstance(); } }
	static CmnWindow Window { get { return CmnWindow.GetInstance(); } }

	// インストール確認の先から始める（テストだけが行う）
	static void StartAt( string step )
	{
		Engine.Load( "Menu" );
		// One frame lets the newly loaded scene create its objects, so that Ctrl finds a
		// controller to set.
		Frames( 1 );
		s_step.SetValue( Ctrl, Enum.Parse( s_step.FieldType, step ) );
		// Two frames let the forced step take effect before the test starts giving input.
		Frames( 2 );
	}

	/// <summary>
	/// Gives one push per unit of n, with the axis back at 0 for a frame after each push, so
	/// consecutive pushes stay distinct. For "Vertical" a positive n sends -1, so Axis("Vertical",
	/// 3) gives three -1 pushes; for other axes a positive n sends +1.
	/// </summary>
	static void Axis( string axis, int n )
	{
		for( int i = 0; i < Math.Abs( n ); i++ ) {
			Input.SetAxis( axis, n > 0 ? ( axis == "Vertical" ? -1 : 1 ) : ( axis == "Vertical" ? 1 : -1 ) );
			Frames( 1 );
			Input.SetAxis( axis, 0 );
			Frames( 1 );
		}
	}

	static void TypeSerial()
	{
		// Presses '1' sixteen times, then Return to confirm the entry.
		for( int i = 0; i < 16; i++ ) Press( KeyCode.Alpha1 );
		Press( KeyCode.Return );
	}

	// メインメニューの OPTION から、サブメニューを _sub 行動かしたモードを開く（一行目が出るまで）
	static MenuOption OpenOption( int _sub, string _firstRow )
	{
		// The first Return opens OPTION's submenu and the second opens the chosen mode. A negative
		// _sub moves up from the first row. The wait ends once the first row carries the cursor
		// mark "> ", which means the mode's rows have been filled.
		Press( KeyCode.Return );
		Axis( "Vertical", _sub );
		Press( KeyCode.Return );
		MenuOption option = Ctrl.m_menuOption;
		RunUntil( () => option.m_labelList[0].text.StartsWith( "> " + _firstRow ) );
		return option;
	}

	[Fact]
	public void InstallCheckRefuses()
	{
		Engine.Load( "Menu" );
		// The step is not forced here, so the scene stays at its own first step. Return then
		// brings up a window instead of moving on from INIT, and the logo stays hidden.
		Frames( 120 );
		Press( KeyCode.Return );
		Frames( 10 );
		Assert.True( Window.isOpen );
		Assert.Equal( "INIT", Step );
		Assert.False( Ctrl.m_logo.gameObject.activeSelf );
	}

	[Fact]
	public void LogoAndTitleStartInLocalModeWithoutServer()
	{
		StartAt( "LOGO" );
		Assert.True( Ctrl.m_logo.gameObject.activeSelf );
		Frames( 30 );
		Press( KeyCode.Space );
		RunUntil( () => Step == "TITLE" );
		// The serial entry belongs to the title, and typing only counts once its frame is active.
		MenuInputSerial serial = Ctrl.m_title.m_inputSerial;
		RunUntil( () => serial.m_goFrame.activeSelf );
		TypeSerial();
		Assert.Equal( "1111", serial.m_labelList[3].text.TrimEnd( '|' ) );
		Frames( 2 );
		Assert.True( Window.isOpen );	// 接続できずローカルモード
		Window.Close();
		RunUntil( () => serial.isEnd );
		// Because no server is reached, closing the window ends the entry in local mode, and the
		// local-mode count goes from 0 to 1.
		Assert.Equal( 1, Config.playerSetting.nbLocalMode );
		Frames( 10 );
		Assert.Equal( "TITLE", Step );	// キー入力待ち
		Press( KeyCode.Space );
		RunUntil( () => Step == "MENU" );
		Frames( 1 );
		Assert.True( Config.isBoot );
		Assert.True( Ctrl.m_mainMenu.gameObject.activeSelf );
	}

	[Fact]
	public void SerialRefusedGoesBackToInputAndLocalModeIsLimited()
	{
		// Serial checks go to this local server through GAME_SERVER. The finally block stops the
		// server even if an assertion fails.
		Server.GameServer server = StartServer( "1.02" );
		try {
			StartAt( "TITLE" );
			MenuInputSerial serial = Ctrl.m_title.m_inputSerial;
			RunUntil( () => serial.m_goFrame.activeSelf );
			TypeSerial();
			Frames( 2 );
			Assert.True( Window.isOpen );	// 拒否された
			Window.Close();
			Frames( 2 );
			Assert.Equal( string.Empty, serial.serial );
			// The server was reached and gave a refusal, so the local-mode count stays at 0.
			Assert.Equal( 0, Config.playerSetting.nbLocalMode );

			// サーバー無し: ローカルモードの回数を超えると入力へ戻る
			Environment.SetEnvironmentVariable( "GAME_SERVER", null );
			// Starting from LOCAL_MODE_MAX, the next local entry raises the count to max + 1. That
			// brings up a second window for the limit, and the entry is cleared while the step
			// stays at TITLE.
			Config.playerSetting.nbLocalMode = CmnConfig.LOCAL_MODE_MAX;
			TypeSerial();
			Frames( 2 );
			Window.Close();
			Frames( 2 );
			Assert.Equal( CmnConfig.LOCAL_MODE_MAX + 1, Config.playerSetting.nbLocalMode );
			Assert.True( Window.isOpen );	// 回数限界
			Window.Close();
			Frames( 2 );
			Assert.Equal( string.Empty, serial.serial );
			Assert.False( serial.isEnd );
			Assert.Equal( "TITLE", Step );
		} finally {
			server.Stop();
		}
	}

	/// <summary>
	/// main is the number of down pushes in the main menu. sub is the number of down pushes in that
	/// item's submenu, or -1 for an item without one. For example, row (1, 1) moves down once in
	/// each menu and expects DEMO.
	/// </summary>
	[Theory]
	[InlineData( 0, 0, CmnConfig.BATTLE_MODE.TOURNAMENT )]
	[InlineData( 0, 1, CmnConfig.BATTLE_MODE.PRACTICE )]
	[InlineData( 1, 1, CmnConfig.BATTLE_MODE.DEMO )]
	[InlineData( 3, -1, CmnConfig.BATTLE_MODE.NETWORK )]
	[InlineData( 5, -1, CmnConfig.BATTLE_MODE.NO )]
	public void MainMenuStartsTheMode( int main, int sub, CmnConfig.BATTLE_MODE mode )
	{
		// Matches the state the title leaves behind once it reaches MENU.
		Config.isBoot = true;
		StartAt( "MENU" );
		Axis( "Vertical", main );
		if( sub >= 0 ) {
			Press( KeyCode.Return );
			// Leaving the submenu and entering again checks that the main cursor keeps its row.
			Press( KeyCode.Escape );	// サブメニューから戻る
			Frames( 1 );
			Assert.Equal( main, Ctrl.m_mainMenu.mainMenuCursor );
			Press( KeyCode.Return );
			Axis( "Vertical", sub );
		}
		Press( KeyCode.Return );
		// This waits at most 60 frames. The NO row is expected to end by quitting instead of
		// loading Battle.
		RunUntil( () => Application.loadedLevelName == "Battle" || Engine.isQuit, 60 );
		Assert.Equal( mode, Config.battleMode );
		Assert.Equal( mode == CmnConfig.BATTLE_MODE.NO, Engine.isQuit );
	}

	[Fact]
	public void StandReplayOpensTheReplayList()
	{
		Config.isBoot = true;
		StartAt( "MENU" );
		// The enum value is used as the number of pushes, so this relies on MENU's order matching
		// the row order.
		Axis( "Vertical", (int)MenuMainMenu.MENU.STAND );
		Press( KeyCode.Return );
		Press( KeyCode.Return );	// サブメニューの先頭 REPLAY
		Frames( 2 );
		Assert.Equal( "REPLAY", Step );
		Assert.True( Ctrl.m_menuReplay.gameObject.activeSelf );
	}

	[Fact]
	public void OptionChangeIsSavedAndReadBack()
	{
		Config.isBoot = true;
		StartAt( "MENU" );
		Axis( "Vertical", (int)MenuMainMenu.MENU.OPTION );
		MenuOption option = OpenOption( -1, "BGM" );	// 端で回って SOUND
		// Five pushes from 6 would reach 11, so the last push checks the clamp at the maximum of
		// 10.
		Axis( "Horizontal", 5 );	// 6 から最大 10 まで
		Axis( "Vertical", 1 );
		Axis( "Horizontal", -1 );
		// The label lost its "> " mark because the cursor moved to the second row.
		Assert.Equal( "  BGM : 10", option.m_labelList[0].text );
		Press( KeyCode.Escape );
		RunUntil( () => !option.gameObject.activeSelf );
		Assert.Equal( "MENU", Step );

		// 次の起動
		CmnConfig old = Config;
		Engine.Reset();
		// The old instance's settings are replaced with defaults, so the checks below can only
		// pass on values read back from the save.
		old.soundSetting = new CmnConfig.SoundSetting();
		Assert.Equal( CmnConfig.SOUND_VOLUME_MAX, Config.soundSetting.bgmVolume );
		Assert.Equal( 7, Config.soundSetting.seVolume );
	}

	[Fact]
	public void OptionsTakeEffectOnLeaving()
	{
		Config.isBoot = true;
		StartAt( "MENU" );
		Axis( "Vertical", (int)MenuMainMenu.MENU.OPTION );
		OpenOption( (int)MenuOptTbl.MODE.VIDEO, "解像度" );
		Axis( "Horizontal", -1 );	// 1280x720 → 1024x768
		Press( KeyCode.Escape );
		RunUntil( () => Step == "MENU" );
		OpenOption( -1, "BGM" );
		Axis( "Horizontal", -2 );	// BGM 6 → 4
		Press( KeyCode.Escape );	// 抜けるときに反映
		// The resolution was changed before the first Escape, and this checks it has been applied.
		Assert.Equal( 1024, Screen.width );
		Assert.Equal( 768, Screen.height );
		AudioSource[] sources = SoundManager.GetInstance().GetComponents<AudioSource>();	// BGM, SE, ボイス二つ
		// BGM was lowered from 6 to 4 and shows as 0.4. The three untouched sources stay at 8 and
		// show as 0.8, so volume here is the setting divided by 10.
		Assert.Equal( new[] { 0.4f, 0.8f, 0.8f, 0.8f }, Array.ConvertAll( sources, a => a.volume ) );
	}

	[Fact]
	public void TrophyOwnedShowsAsOwned()
	{
		// The trophy is marked as owned before the scene loads.
		Config.playerSetting.trophyList[(int)MenuTrophyTbl.TYPE.TournamentHardHouki] = true;
		Config.isBoot = true;
		StartAt( "MENU" );
		Axis( "Vertical", (int)MenuMainMenu.MENU.TROPHY );
		Press( KeyCode.Return );
		MenuTrophy trophy = Ctrl.m_menuTrophy;
		// A non-empty info sprite shows that the trophy list has been drawn.
		RunUntil( () => trophy.m_info.spriteName.Length > 0 );
		Assert.Equal( "TrophyIconOff", trophy.m_iconList[0].spriteName );
		Axis( "Vertical", (int)MenuTrophyTbl.TYPE.TournamentHardHouki );
		// After moving to the owned trophy, it shows in the sixth visible row with the On icon,
		// and the row above it stays Off.
		Assert.Equal( MenuTrophyTbl.titleTbl[(int)MenuTrophyTbl.TYPE.TournamentHardHouki], trophy.m_titleList[5].spriteName );
		Assert.Equal( "TrophyIconOn", trophy.m_iconList[5].spriteName );
		Assert.Equal( "TrophyIconOff", trophy.m_iconList[4].spriteName );
		Press( KeyCode.Escape );
		RunUntil( () => Step == "MENU" && !trophy.gameObject.activeSelf );
	}

	[Fact]
	public void LogoTimesFromItsOwnStart()
	{
		Engine.Load( "Menu" );
		// 150 frames pass before LOGO is forced, so a timer counted from scene load would already
		// be past 2.5 s.
		Frames( 150 );		// 起動から 2.5 秒
		s_step.SetValue( Ctrl, Enum.Parse( s_step.FieldType, "LOGO" ) );
		Window.Close();
		Frames( 2 );
		Press( KeyCode.Space );	// MIN_TIME 前のキーは効かない
		// 2 + 1 + 200 frames after forcing LOGO is about 3.4 s, under 4 s. Measured from scene
		// load it would be about 5.9 s, so the logo still showing proves the timer starts with the
		// step.
		Frames( 200 );
		Assert.Equal( "LOGO", Step );	// END_TIME 4 秒まで出ている
		Assert.True( Ctrl.m_logo.gameObject.activeSelf );
		RunUntil( () => Step == "TITLE", 200 );
	}

	[Fact]
	public void LoopDebugHighlightsTheCentreRow()
	{
		Engine.Load( "MenuLoopDebug" );
		Frames( 30 );
		Input.SetAxis( "Vertical", -1 );
		Frames( 1 );
		Input.SetAxis( "Vertical", 0 );
		// 20 frames give the list time to settle after a single upward push.
		Frames( 20 );
		UnityEngine.Object[] rows = UnityEngine.Object.FindObjectsOfType( typeof( MenuSubCursor ) );
		Assert.Equal( 7, rows.Length );
		foreach( MenuSubCursor row in rows ) {
			// Only the row at exactly y == 0 may be fully opaque, and after one push it shows the
			// practice entry.
			bool isCentre = row.transform.localPosition.y == 0;
			Assert.Equal( isCentre, row.m_sprite.alpha == 1.0f );	// 中央の行だけ濃い
			if( isCentre ) Assert.Equal( "MenuSubPractice", row.m_sprite.spriteName );
		}
	}
}
