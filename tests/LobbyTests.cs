/*
 * Runs the network lobby and network battle through the Battle scene in NETWORK mode, against a
 * local game server started per test and the PhotonRival helper playing the other side. Console
 * output is redirected into m_out for the test's lifetime so printed notices can be asserted.
 * Dispose stops the server, restores the console and resets PhotonRival. Battle progress is read
 * from the EVENT_BATTLE_STEP events this client sends, whose values come from BattleController's
 * private STEP enum through reflection. Helpers handle input timing: Move nudges an axis briefly,
 * and Answer waits for a window with the given text and confirms it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby and the network battle through the Battle scene in NETWORK mode, against the server stand-in and the Photon stand-in's second player.
/// </summary>
public class LobbyTests : TestGame
{
	/// <summary>
	/// STEP is found by name as a non-public nested type. If it is renamed or made public,
	/// GetNestedType returns null and the Enum.Parse calls in these static initializers throw.
	/// </summary>
	static readonly Type s_battleStep = typeof( BattleController ).GetNestedType( "STEP", System.Reflection.BindingFlags.NonPublic );
	static readonly int WAIT_ENEMY = Step( "WAIT_ENEMY" ), BATTLE = Step( "BATTLE" ), ROUND_RESULT = Step( "ROUND_RESULT" );
	static int Step( string _name ) { return (int)Enum.Parse( s_battleStep, _name ); }
	Server.GameServer m_server;
	readonly StringWriter m_out = new StringWriter();
	readonly TextWriter m_stdout = Console.Out;

	public LobbyTests()
	{
		// TextWriter.Synchronized keeps writes from several threads from interleaving inside the
		// StringWriter.
		Console.SetOut( TextWriter.Synchronized( m_out ) );
	}

	public override void Dispose()
	{
		// m_server stays null in tests that never call Open.
		if( m_server != null ) m_server.Stop();
		Console.SetOut( m_stdout );
		PhotonRival.Reset();
		base.Dispose();
	}

	void Open( string _version = "1.02", string _name = "Tester" )
	{
		m_server = StartServer( _version );
		CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.NETWORK;
		CmnConfig.GetInstance().playerSetting.name = _name;
		Engine.Load( "Battle" );
	}

	static LobbyController Lobby { get { return GameObject.Find( "LobbyMain" ).GetComponent<LobbyController>(); } }
	static string WindowText { get { GameObject go = GameObject.Find( "CmnWindowText" ); return go == null ? "" : go.GetComponent<UILabel>().text; } }

	static void OpenSelect()
	{
		// The wait ends once the lobby exists and its first cursor is active, and 15 more frames
		// follow.
		RunUntil( () => GameObject.Find( "LobbyMain" ) != null && Lobby.m_cursorList[0].isAct );
		Frames( 15 );
	}

	/// <summary>Typed text, then Enter on the next frame.</summary>
	static void Enter( UIInput _input, string _text )
	{
		Input.Type( _text );
		Engine.Frame();
		Input.Type( "\n" );
		Engine.Frame();
	}

	static void Move( string _axis, float _value )
	{
		Input.SetAxis( _axis, _value );
		Frames( 2 );
		Input.SetAxis( _axis, 0 );
		Frames( 15 );
	}

	static void Answer( string _text )
	{
		// The match is by substring, so the expected text may be only part of the window message.
		RunUntil( () => CmnWindow.GetInstance().isOpen && WindowText.Contains( _text ) );
		Press( KeyCode.Return );
		Engine.Frame();
	}

	static bool HasRow<T>( Func<T, bool> _cond ) where T : UnityEngine.Object
	{
		foreach( T row in UnityEngine.Object.FindObjectsOfType( typeof( T ) ) ) {
			if( _cond( row ) ) return true;
		}
		return false;
	}

	static bool Sent( byte _code, object _content )
	{
		// Content is compared with Equals, so a step value must be sent as an int to match the int
		// fields above.
		return PhotonRival.received.Exists( e => e.Key == _code && e.Value.Equals( _content ) );
	}

	[Fact]
	public void NameChatNoticeAndExit()
	{
		// Starting with the default name sends the lobby to name entry first.
		Open( "1.02", CmnConfig.PLAYER_NAME_DEF );
		RunUntil( () => GameObject.Find( "LobbyNameEntry" ) != null );
		Frames( 2 );
		Enter( Lobby.m_nameEntry.m_input, "Tester" );
		Answer( "「Tester」でよろしいですか？" );
		Assert.Equal( "Tester", CmnConfig.GetInstance().playerSetting.name );
		OpenSelect();
		Assert.True( CmnConfig.GetInstance().isLoginLobby );

		// 発言: 一覧に行が出る
		UIInput input = Lobby.m_inputMessage.m_input;
		Press( KeyCode.Return );
		Enter( input, "hello all" );
		RunUntil( () => HasRow<LobbyMessageLog>( r => r.m_message.text.EndsWith( "hello all" ) && r.m_name.text.EndsWith( "Tester" ) ) );

		// '*' で始まる発言は通知にも
		Press( KeyCode.Return );
		Enter( input, "*come and play" );
		RunUntil( () => HasRow<LobbyMessageLog>( r => r.m_message.text.EndsWith( "]come and play" ) ) );
		// A '*' message is expected on the console as a notice line too.
		Assert.Contains( "notice: come and play", m_out.ToString() );

		// 退室: ログアウトを送って終わる
		Move( "Vertical", 1 );
		Move( "Horizontal", 1 );
		Move( "Horizontal", 1 );
		Assert.True( Lobby.m_cursorList[5].isAct );
		Press( KeyCode.Return );
		Assert.False( CmnConfig.GetInstance().isLoginLobby );
		RunUntil( () => Application.loadedLevelName == "Switch" );
		// pklstid is the last-seen message id, and 0 asks for the whole list.
		WWWForm form = new WWWForm();
		form.AddField( "pklstid", 0 );
		Assert.Contains( "Testerさん(Lv1)がログアウトしました", new WWW( "http://127.0.0.1/ISChatServer/chatRoomGetMessageList", form ).text );
	}

	static string Row( string _mes ) { return "{\"userName\":\"Rival\",\"message\":\"" + _mes + "\",\"date\":\"2026/12/14 10:00:00\"}"; }

	[Fact]
	public void ReplyWithoutLastIdAddsNoRowTwice()
	{
		// 一覧は送られた ID より新しい分だけ: 2件目は2回目の取得から出て、その返事にだけ最終 ID が無い
		int port = FreePort();
		HttpListener server = new HttpListener();
		server.Prefixes.Add( "http://127.0.0.1:" + port + "/" );
		server.Start();
		int polls = 0;
		new Thread( () => {
			while( server.IsListening ) {
				HttpListenerContext c;
				// GetContext throws once the listener is closed in finally, which ends this
				// thread.
				try { c = server.GetContext(); } catch( Exception ) { return; }
				// Every path other than the version and message list gets OK.
				string path = c.Request.Url.AbsolutePath, reply = path.EndsWith( "systemVersionGetter" ) ? "1.02" : "OK";
				if( path.EndsWith( "chatRoomGetMessageList" ) ) {
					int from = int.Parse( Regex.Match( new StreamReader( c.Request.InputStream ).ReadToEnd(), "pklstid=(\\d+)" ).Groups[1].Value );
					List<string> rows = new List<string>();
					if( ++polls > 1 && from < 2 ) rows.Add( Row( "second" ) );
					if( from < 1 ) rows.Add( Row( "first" ) );
					// Trace: poll 1 with id 0 returns first and lastedId 1. Poll 2 with id 1
					// returns second with no lastedId. If the client kept id 1, poll 3 returns
					// second again with lastedId 2, which is the duplicate the test rules out.
					// Poll 4 with id 2 returns nothing.
					reply = "{\"messageList\":[" + string.Join( ",", rows ) + "]" + ( polls == 2 ? "" : ",\"lastedId\":" + ( polls > 1 ? 2 : 1 ) ) + "}";
				}
				byte[] bytes = Encoding.UTF8.GetBytes( reply );
				c.Response.OutputStream.Write( bytes, 0, bytes.Length );
				c.Response.Close();
			}
		} ) { IsBackground = true }.Start();
		try {
			// GAME_SERVER is pointed at this listener's port.
			Environment.SetEnvironmentVariable( "GAME_SERVER", "127.0.0.1:" + port );
			CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.NETWORK;
			CmnConfig.GetInstance().playerSetting.name = "Tester";
			Engine.Load( "Battle" );
			OpenSelect();
			// The test waits for four polls, then one more frame before counting rows.
			RunUntil( () => polls >= 4 );
			Engine.Frame();
			foreach( string mes in new[] { "first", "second" } ) {
				// Single fails both when a row is duplicated and when it is absent.
				Assert.Single( UnityEngine.Object.FindObjectsOfType( typeof( LobbyMessageLog ) ), r => ( (LobbyMessageLog)r ).m_message.text.EndsWith( mes ) );
			}
		} finally {
			server.Close();
		}
	}

	[Fact]
	public void AnotherVersionGivesTheUpdateNotice()
	{
		// This serves version 1.03 instead of the 1.02 the other tests use.
		Open( "1.03" );
		Answer( "新しいバージョンがリリースされています" );
		RunUntil( () => Application.loadedLevelName == "Switch" );
		Assert.False( PhotonNetwork.connected );
	}

	[Fact]
	public void LostConnectionShowsTheDisconnectWindow()
	{
		Open();
		OpenSelect();
		PhotonRival.CutLocal();
		Answer( "サーバーとの接続が切断されました" );
		RunUntil( () => Application.loadedLevelName == "Switch" );
	}

	[Fact]
	public void OwnRoomCommentAndChallenger()
	{
		Open();
		OpenSelect();
		// 対戦受付: 自分のルームを開く
		Move( "Vertical", 1 );
		// Down then Return opens this player's own room. Its properties carry the name, level 1
		// and, later, the comment.
		Press( KeyCode.Return );
		RunUntil( () => PhotonNetwork.room != null );
		Frames( 2 );
		Assert.Equal( "Tester", PhotonNetwork.room.customProperties["name"] );
		Assert.Equal( 1, PhotonNetwork.room.customProperties["lv"] );
		Assert.True( Lobby.m_goPlayerListCover.activeSelf );
		Assert.True( Lobby.m_cursorList[3].isOn );

		// コメントを変えて送る
		Move( "Vertical", 1 );
		Press( KeyCode.Return );
		// Twelve backspaces clear the existing comment before the new text is typed.
		Enter( Lobby.m_comment.m_input, new string( '\b', 12 ) + "Hi all" );
		Assert.Equal( "Hi all", CmnConfig.GetInstance().playerSetting.comment );
		Assert.Equal( "Hi all", PhotonNetwork.room.customProperties["comment"] );

		// 挑戦者が来る
		PhotonRival.JoinLocalRoom( "Rival", 5 );
		// The prompt includes the challenger's name and level.
		Answer( "Rivalさん(Lv5)から対戦を挑まれました" );
		RunUntil( () => GameObject.Find( "CharaSelMain" ) != null && !CmnWindow.GetInstance().isOpen );
	}

	// 相手のルームに申し込み（カーソルは INPUT から）、キャラを選び合って最初のラウンドの BATTLE まで
	static void ChallengeToBattle()
	{
		// The room is listed with its name, comment and level 7, shown as "Rival (Lv7)".
		PhotonRival.OpenRoom( "room-r", "Rival", "Come on", 7 );
		RunUntil( () => HasRow<LobbyPlayer>( r => r.m_name.text.EndsWith( "Rival (Lv7)" ) && r.m_comment.text.EndsWith( "Come on" ) ) );
		// From the input field, right moves to cursor 2, the challenge entry.
		Move( "Horizontal", 1 );
		Assert.True( Lobby.m_cursorList[2].isAct );
		Press( KeyCode.Return );
		Answer( "Rivalさんに、対戦を申し込みますか？" );
		RunUntil( () => GameObject.Find( "CharaSelMain" ) != null && !CmnWindow.GetInstance().isOpen );
		Assert.Equal( "Rival", CmnConfig.GetInstance().playerNameEnemy );

		// キャラ選択の交換
		Frames( 3 );
		Press( KeyCode.Return );
		// The wait is for this client's character-select event with its second element true. The
		// rival then answers with REGEN, confirmed the same way.
		RunUntil( () => PhotonRival.received.Exists( e => e.Key == PhotonController.EVENT_CHARA_SEL && (bool)( (object[])e.Value )[1] ) );
		PhotonRival.RaiseEvent( PhotonController.EVENT_CHARA_SEL, new object[] { (int)ActorSpec.TYPE.REGEN, true } );
		// Handshake: this client sends WAIT_ENEMY, the rival sends it back, and this client then
		// sends BATTLE.
		RunUntil( () => Sent( PhotonController.EVENT_BATTLE_STEP, WAIT_ENEMY ) );
		Assert.Equal( ActorSpec.TYPE.REGEN, CmnConfig.GetInstance().actorTypeEnemy );
		PhotonRival.RaiseEvent( PhotonController.EVENT_BATTLE_STEP, WAIT_ENEMY );
		RunUntil( () => Sent( PhotonController.EVENT_BATTLE_STEP, BATTLE ) );
	}

	[Fact]
	public void RandomFailsThenChallengeAndBattleUntilTheRivalDrops()
	{
		Open();
		OpenSelect();
		// 相手がいなければランダムは失敗
		Move( "Vertical", 1 );
		Move( "Horizontal", 1 );
		Press( KeyCode.Return );
		Answer( "対戦相手が見つかりません" );
		Move( "Vertical", -1 );

		// 一覧の相手が去った直後に上を押しても、次に来た相手を選べる
		PhotonRival.OpenRoom( "room-r", "Rival", "Come on", 7 );
		RunUntil( () => HasRow<LobbyPlayer>( r => true ) );
		Move( "Horizontal", 1 );
		PhotonRival.Leave();
		RunUntil( () => !HasRow<LobbyPlayer>( r => true ) );
		Move( "Vertical", 1 );
		Move( "Vertical", -1 );

		// 申し込んで 1ラウンド: 両者の入力で
		ChallengeToBattle();
		ActorController myself = null, rival = null;
		foreach( GameObject go in GameObject.FindGameObjectsWithTag( "Player" ) ) {
			ActorController ac = go.GetComponent<ActorController>();
			if( ac.inputType == ActorInput.TYPE.USER ) myself = ac; else rival = ac;
		}
		// The joining side is user 2 and the room owner is user 1.
		Assert.Equal( 2, myself.userId );	// 入った側
		Assert.Equal( 1, rival.userId );
		Vector3 myPos = myself.transform.localPosition, rivalPos = rival.transform.localPosition;
		Input.SetAxis( "Vertical", 1 );
		Input.Hold( KeyCode.S );
		RunUntil( () => {
			// The rival's input is raised on every frame of the wait, so both actors move.
			PhotonRival.RaiseEvent( PhotonController.EVENT_INPUT, new ActorInput { vertical = 1, atkL = true } );
			return Sent( PhotonController.EVENT_BATTLE_STEP, ROUND_RESULT );
		}, 7000 );
		Input.Clear();
		Assert.NotEqual( myPos, myself.transform.localPosition );
		Assert.NotEqual( rivalPos, rival.transform.localPosition );
		Assert.True( PhotonRival.received.Exists( e => e.Key == PhotonController.EVENT_INPUT && ( (ActorInput)e.Value ).atkL ) );

		// 次のラウンドの最中に相手が落ちる
		PhotonRival.received.Clear();
		RunUntil( () => Sent( PhotonController.EVENT_BATTLE_STEP, WAIT_ENEMY ) );
		PhotonRival.RaiseEvent( PhotonController.EVENT_BATTLE_STEP, WAIT_ENEMY );
		RunUntil( () => Sent( PhotonController.EVENT_BATTLE_STEP, BATTLE ) );
		PhotonRival.Drop();
		Answer( "対戦相手がネットワークを切断しました" );
		// Both disconnect tests expect isDisconnectBattle to be set before the scene switches.
		Assert.True( CmnConfig.GetInstance().isDisconnectBattle );
		RunUntil( () => Application.loadedLevelName == "Switch" );
	}

	[Fact]
	public void OwnLineCutInBattleShowsTheDisconnectWindow()
	{
		Open();
		OpenSelect();
		ChallengeToBattle();
		PhotonRival.CutLocal();
		Answer( "ネットワークが切断されました" );
		Assert.True( CmnConfig.GetInstance().isDisconnectBattle );
		RunUntil( () => Application.loadedLevelName == "Switch" );
	}
}
