/*
 * Tests the shared message window and the sound manager. Label reads a UI label's text by object
 * name and returns null when that object is absent. CaptureLog subscribes to Engine.onLog only
 * while an action runs, and removes the handler in finally even if the action throws. The window
 * test walks each mode in turn, checking which keys close it and what isOk reports afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CommonTests : TestGame
{
	static string Label( string _name )
	{
		GameObject go = GameObject.Find( _name );
		return go != null ? go.GetComponent<UILabel>().text : null;
	}

	static List<string> CaptureLog( Action _action )
	{
		List<string> lines = new List<string>();
		// The handler is kept in a variable so the same delegate instance is removed afterwards.
		Action<string> handler = lines.Add;
		Engine.onLog += handler;
		try {
			_action();
		} finally {
			Engine.onLog -= handler;
		}
		return lines;
	}

	// 決定キーでウィンドウを開く画面
	class Opener : MonoBehaviour
	{
		/// <summary>
		/// The window opens from inside Update on the frame the decide button goes down, and the
		/// component then destroys itself so it opens only once. The test uses it to check that
		/// this same press does not also answer the window.
		/// </summary>
		void Update()
		{
			if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) ) {
				CmnWindow.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, "確認" );
				Destroy( this );
			}
		}
	}

	[Fact]
	public void WindowModesCloseOnTheirKeysWithTheirAnswers()
	{
		CmnWindow window = CmnWindow.GetInstance();

		// MESSAGE: キーでは閉じない
		window.Open( CmnWindow.MODE.MESSAGE, "一行目[br]二行目" );
		Frames( 1 );
		// The [br] marker in the text becomes a newline.
		Assert.Equal( "一行目\n二行目", Label( "CmnWindowText" ) );
		Assert.Null( Label( "CmnWindowSelect" ) );
		Press( KeyCode.Return );
		Press( KeyCode.Escape );
		Assert.True( window.isOpen );
		window.Close();
		Assert.False( window.isOpen );
		Assert.Null( Label( "CmnWindowText" ) );

		// CONFIRMATION: 開いたフレームの決定は無視、キャンセルでは閉じない
		new GameObject( "Opener" ).AddComponent<Opener>();
		Press( KeyCode.Return );
		Assert.True( window.isOpen );
		Press( KeyCode.Escape );
		Assert.True( window.isOpen );
		Press( KeyCode.Return );
		Assert.False( window.isOpen );
		Assert.True( window.isOk );

		// SELECT: はいで決定 / キャンセル / いいえへ移って決定
		window.Open( CmnWindow.MODE.SELECT, "よろしいですか？" );
		Frames( 1 );
		Assert.Equal( "> はい   いいえ", Label( "CmnWindowSelect" ) );
		Press( KeyCode.Return );
		Assert.False( window.isOpen );
		Assert.True( window.isOk );
		window.Open( CmnWindow.MODE.SELECT, "よろしいですか？" );
		Press( KeyCode.Escape );
		Assert.False( window.isOpen );
		Assert.False( window.isOk );
		window.Open( CmnWindow.MODE.SELECT, "よろしいですか？" );
		Frames( 1 );
		Input.SetAxis( "Horizontal", 1 );
		Frames( 2 );
		Input.SetAxis( "Horizontal", 0 );
		// The > marker has moved to the second choice.
		Assert.Equal( "  はい > いいえ", Label( "CmnWindowSelect" ) );
		Press( KeyCode.Return );
		Assert.False( window.isOpen );
		Assert.False( window.isOk );

		// CANCEL: 決定では閉じない、キャンセルか Close() で閉じる
		window.Open( CmnWindow.MODE.CANCEL, "待っています" );
		Press( KeyCode.Return );
		Assert.True( window.isOpen );
		Press( KeyCode.Escape );
		Assert.False( window.isOpen );
		Assert.False( window.isOk );
		window.Open( CmnWindow.MODE.CANCEL, "待っています" );
		Frames( 1 );
		window.Close();
		Assert.False( window.isOpen );
	}

	[Fact]
	public void SeVoiceTypePlaysTheCharactersSe()
	{
		SoundTbl.Chara chara = SoundTbl.CHARA_TBL[(int)ActorSpec.TYPE.SHENLONG];
		// The SE_DASH voice type must log exactly one SE line, carrying the character's seDash
		// entry.
		List<string> lines = CaptureLog( () => SoundManager.GetInstance().PlayVoice( ActorSpec.TYPE.SHENLONG, SoundTbl.VOICE_TYPE.SE_DASH, 0 ) );
		Assert.Equal( new[] { "Sound: SE " + chara.seDash }, lines );
	}

	[Fact]
	public void BgmPlaysItsIntroThenTheLoop()
	{
		SoundManager sound = SoundManager.GetInstance();
		SoundTbl.Bgm bgm = SoundTbl.BGM_TBL[(int)SoundTbl.BGM.MENU];
		List<string> lines = CaptureLog( () => {
			sound.PlayBgm( SoundTbl.BGM.MENU );
			// The frame count is introTime times 60, truncated, plus 2. An introTime of 1.5 steps
			// 92 frames.
			Frames( (int)( bgm.introTime * 60 ) + 2 );
		} );
		Assert.Equal( new[] { "Sound: BGM " + bgm.intro, "Sound: BGM " + bgm.name }, lines.FindAll( l => l.StartsWith( "Sound: BGM" ) ) );
		Assert.True( sound.isPlayingBgm );
		sound.StopBgm();
		Assert.False( sound.isPlayingBgm );
	}
}
