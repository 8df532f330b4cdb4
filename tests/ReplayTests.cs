/*
 * Tests for saving and replaying battles and for the menu's replay list. One test plays a demo
 * match until a replay file appears, then replays it under a different random seed and compares
 * the sequence of win changes and the final results. Another checks that nothing is saved when the
 * setting is off. The rest write header-only replay files, force the menu to its REPLAY step, and
 * check the list, the chosen file name and the switch to Battle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ReplayTests : TestGame
{
	static string[] ReplayFiles()
	{
		// A missing folder counts as no files, so a test sees zero before the first save.
		return Directory.Exists( BattleReplay.folder ) ? Directory.GetFiles( BattleReplay.folder ) : new string[0];
	}

	/// <summary>Runs frames until done, noting each change of the players' wins (player 0 - player 1).</summary>
	static List<string> RunMatch( Func<bool> done )
	{
		// Only changes are recorded, and the starting "0-0" is not. A match might give "1-0",
		// "1-1", "2-1".
		List<string> wins = new List<string>();
		string last = "0-0";
		// Capped at 40000 frames; the assertion after the loop fails if done() still does not hold
		// by then.
		for( int i = 0; i < 40000 && !done(); i++ ) {
			Engine.Frame();
			List<ActorController> players = new List<ActorController>();
			foreach( GameObject go in GameObject.FindGameObjectsWithTag( "Player" ) ) players.Add( go.GetComponent<ActorController>() );
			// Frames with other than two players, such as loading, are skipped without changing
			// last.
			if( players.Count != 2 ) continue;
			// Sorting by userId keeps player 0 on the left whatever order the tag search returns.
			players.Sort( ( a, b ) => a.userId - b.userId );
			string now = players[0].winNum + "-" + players[1].winNum;
			if( now != last ) wins.Add( now );
			last = now;
		}
		Assert.True( done(), "match not ended" );
		return wins;
	}

	[Fact]
	public void DemoMatchSavedThenReplayedEndsTheSame()
	{
		CmnConfig config = CmnConfig.GetInstance();
		config.battleMode = CmnConfig.BATTLE_MODE.DEMO;
		Engine.Load( "Battle" );
		// The demo's replay file is written at the end of the match, so its appearance marks the
		// finish.
		List<string> demoWins = RunMatch( () => ReplayFiles().Length > 0 );
		int nbWin = config.battleResultNbWin;
		int nbBattle = config.battleResultNbBattle;
		ActorSpec.TYPE myself = config.actorTypeMyself;
		ActorSpec.TYPE enemy = config.actorTypeEnemy;
		int stageNum = config.battleRecord.stageNum;
		SoundTbl.BGM bgm = config.battleRecord.bgmNum;
		Assert.Single( ReplayFiles() );

		// 別の乱数で再生しても同じ結果になる
		Engine.Reset();
		// The seed differs from the base class's 1, so matching results have to come from the
		// replay data rather than the random sequence.
		UnityEngine.Random.seed = 7;
		// A blank record and -1 make sure the stage, BGM and results checked below were set by the
		// replay itself.
		config.battleRecord = new CmnConfig.BattleRecord();
		config.battleResultNbBattle = -1;
		config.battleMode = CmnConfig.BATTLE_MODE.REPLAY;
		config.replayFileName = Path.GetFileName( ReplayFiles()[0] );
		Engine.Load( "Battle" );
		List<string> replayWins = RunMatch( () => config.battleResultNbBattle >= 0 );

		Assert.Equal( demoWins, replayWins );
		Assert.Equal( nbWin, config.battleResultNbWin );
		Assert.Equal( nbBattle, config.battleResultNbBattle );
		Assert.Equal( myself, config.actorTypeMyself );
		Assert.Equal( enemy, config.actorTypeEnemy );
		Assert.Equal( stageNum, config.battleRecord.stageNum );
		Assert.True( config.isReplay );
		Assert.Equal( bgm, config.battleRecord.bgmNum );
		Assert.Single( ReplayFiles() );		// 再生は保存しない
	}

	[Fact]
	public void NoReplaySavedWhenTheSettingIsOff()
	{
		CmnConfig config = CmnConfig.GetInstance();
		config.gameSetting.isSaveReplay = false;
		// One round keeps the match short. -1 marks that no result has been written yet.
		config.gameSetting.roundMax = 1;
		config.battleMode = CmnConfig.BATTLE_MODE.DEMO;
		config.battleResultNbBattle = -1;
		Engine.Load( "Battle" );
		RunMatch( () => config.battleResultNbBattle >= 0 );
		Assert.Empty( ReplayFiles() );
	}

	//-------------------------------------------------------------------------

	static void WriteReplay( string name, ActorSpec.TYPE myself, ActorSpec.TYPE enemy )
	{
		BattleReplay.Data data = new BattleReplay.Data();
		data.head.actorTypeMyself = myself;
		data.head.actorTypeEnemy = enemy;
		data.head.roundMax = 3;
		// The folder may not exist yet in a fresh run.
		Directory.CreateDirectory( BattleReplay.folder );
		data.Write( Path.Combine( BattleReplay.folder, name ) );
	}

	static readonly FieldInfo s_step = typeof( MenuController ).GetField( "m_step", BindingFlags.NonPublic | BindingFlags.Instance );

	/// <summary>The Menu scene with MenuController put at its REPLAY step (behind the install check).</summary>
	static MenuController OpenMenuReplay()
	{
		Engine.Load( "Menu" );
		MenuController menu = (MenuController)UnityEngine.Object.FindObjectOfType( typeof( MenuController ) );
		// Unlike MenuTests.StartAt, the step is forced right after loading without running a frame
		// first.
		s_step.SetValue( menu, Enum.Parse( s_step.FieldType, "REPLAY" ) );
		Frames( 2 );
		return menu;
	}

	[Fact]
	public void MenuPlaysTheChosenReplay()
	{
		WriteReplay( "20260101_100000_BYAKUSHIKI_REGEN.rep", ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.REGEN );
		WriteReplay( "20260102_100000_SHENLONG_REVIVE.rep", ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.REVIVE );
		OpenMenuReplay();
		MenuReplay menuReplay = (MenuReplay)UnityEngine.Object.FindObjectOfType( typeof( MenuReplay ) );
		// The label for the second file written comes first with the cursor on it, and the .rep
		// extension is not shown.
		Assert.StartsWith( "> 20260102_100000_SHENLONG_REVIVE\n  20260101", menuReplay.m_labelList.text );

		Press( KeyCode.DownArrow );
		Frames( 1 );
		Assert.StartsWith( "  20260102_100000_SHENLONG_REVIVE\n> 20260101", menuReplay.m_labelList.text );
		Press( KeyCode.Return );
		CmnConfig config = CmnConfig.GetInstance();
		// Deciding stores the chosen name with its extension.
		Assert.Equal( "20260101_100000_BYAKUSHIKI_REGEN.rep", config.replayFileName );

		RunUntil( () => Application.loadedLevelName == "Battle" );
		Assert.Equal( CmnConfig.BATTLE_MODE.REPLAY, config.battleMode );
		// The actor types come from the file's header after Battle loads, so this waits for them.
		RunUntil( () => config.actorTypeEnemy == ActorSpec.TYPE.REGEN );
		Assert.Equal( ActorSpec.TYPE.BYAKUSHIKI, config.actorTypeMyself );
	}

	[Fact]
	public void MenuReplayWithoutFilesIgnoresDecideAndReturnsOnCancel()
	{
		MenuController menu = OpenMenuReplay();
		MenuReplay menuReplay = (MenuReplay)UnityEngine.Object.FindObjectOfType( typeof( MenuReplay ) );
		// With an empty list, Return changes nothing: the step, the visible list and the empty
		// file name all stay as they were.
		Press( KeyCode.Return );
		Frames( 2 );
		Assert.Equal( "REPLAY", s_step.GetValue( menu ).ToString() );
		Assert.True( menuReplay.gameObject.activeSelf );
		Assert.Equal( string.Empty, CmnConfig.GetInstance().replayFileName );

		Press( KeyCode.Escape );
		Frames( 1 );
		Assert.Equal( "MENU", s_step.GetValue( menu ).ToString() );
		Assert.False( menuReplay.gameObject.activeSelf );
	}
}
