/*
 * Builds the battle scene in one pass: a BattleController object, then the UI parts, each stored
 * in a controller field. Sequence screens come from Seq, which creates them inactive. Their
 * labels, banners and animated parts are built as children before the screen is handed over.
 * Camera, frontend, compass and lock-on come from BattleUiLayout, and a separate Replay object
 * ends the build. The controller only receives references here; how it uses them is in its own
 * code.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle シーン: BattleController と、その演出・画面部品・リプレイ・デバッグメニュー
/// </summary>
public static class BattleScene
{
	public static void Build()
	{
		GameObject goMain = new GameObject( "BattleController" );
		BattleController bc = goMain.AddComponent<BattleController>();
		// The network component shares the controller's object rather than getting its own.
		bc.m_photonController = goMain.AddComponent<PhotonController>();
		bc.m_goDebug = new GameObject( "Debug" );

		// Sequences, curtain, frontend, compass and lock-on hang under this root; the camera and
		// replay stay at the top level.
		Transform ui = new GameObject( "BattleUI" ).transform;
		bc.m_debugMenu = BuildDebugMenu( ui );
		bc.m_seqBegin = BuildBegin( ui );
		bc.m_seqPause = Seq<BattleSeqPause>( ui, "BattleSeqPause" );
		// Two labels, Menu0 and Menu1, line up with the two menu strings set next.
		bc.m_seqPause.m_labelList = Labels( bc.m_seqPause.transform, "Menu", 2 );
		bc.m_seqPause.m_menuText = new string[] { "RESUME", "END" };
		bc.m_seqResult = BuildResult( ui );
		bc.m_seqTotalResult = BuildTotalResult( ui );
		bc.m_seqExp = Seq<BattleSeqExp>( ui, "BattleSeqExp" );
		bc.m_seqExp.m_labelExp = SceneParts.Label( bc.m_seqExp.transform, "Exp", string.Empty );
		bc.m_seqExp.m_labelLevel = SceneParts.Label( bc.m_seqExp.transform, "Level", string.Empty );
		bc.m_seqTrophy = BuildTrophy( ui );
		bc.m_seqContinue = Seq<BattleSeqContinue>( ui, "BattleSeqContinue" );
		bc.m_seqContinue.m_labelList = Labels( bc.m_seqContinue.transform, "Menu", 2 );
		bc.m_seqContinue.m_menuText = new string[] { "RETRY", "END" };
		// This title label has no field; it only sits under the continue screen.
		SceneParts.Label( bc.m_seqContinue.transform, "Title", "CONTINUE?" );

		// Unlike the sequences, the curtain is not deactivated here; only its object is kept.
		bc.m_goCurtain = SceneParts.Anim( ui, "Curtain", "BattleCurtainFadeIn" ).gameObject;

		// A null parent leaves the camera at the scene root, outside BattleUI.
		bc.m_camera = BattleUiLayout.BuildCamera( null );
		bc.m_tonemapping = bc.m_camera.gameObject.AddComponent<Tonemapping>();
		bc.m_frontend = BattleUiLayout.BuildFrontend( ui );
		bc.m_compass = BattleUiLayout.BuildCompass( ui );
		bc.m_indLockOn = BattleUiLayout.BuildLockOn( ui );

		bc.m_replay = new GameObject( "Replay" ).AddComponent<BattleReplay>();
	}

	static BattleDebugMenu BuildDebugMenu( Transform _parent )
	{
		BattleDebugMenu menu = Seq<BattleDebugMenu>( _parent, "BattleDebugMenu" );
		SceneParts.Label( menu.transform, "Title", "BATTLE DEBUG MENU" );
		menu.m_labelList = Labels( menu.transform, "Mode", 4 );
		menu.m_labelDemo = SceneParts.Label( menu.transform, "Demo", string.Empty );
		menu.m_labelMock = SceneParts.Label( menu.transform, "Mock", string.Empty );
		return menu;
	}

	static BattleSeqBegin BuildBegin( Transform _parent )
	{
		BattleSeqBegin seq = Seq<BattleSeqBegin>( _parent, "BattleSeqBegin" );
		// The round sprite and m_goRound both refer to the same Round child.
		seq.m_sprRound = SceneParts.Child( seq.transform, "Round" ).AddComponent<UISprite>();
		seq.m_goRound = seq.m_sprRound.gameObject;
		seq.m_goStart = SceneParts.Label( seq.transform, "Start", "START" ).gameObject;
		// START begins hidden; the Round sprite is left active.
		seq.m_goStart.SetActive( false );
		return seq;
	}

	static BattleSeqResult BuildResult( Transform _parent )
	{
		BattleSeqResult seq = Seq<BattleSeqResult>( _parent, "BattleSeqResult" );
		// Each banner gets its own clip name and is hidden inside Banner.
		seq.m_goEmpty = Banner( seq.transform, "Empty", "BattleSeqEmpty", "EMPTY" );
		seq.m_goTimeUp = Banner( seq.transform, "TimeUp", "BattleSeqTimeUp", "TIME UP" );
		seq.m_windowList = new List<BattleSeqResultWindow>();
		// One window per outcome, added to m_windowList in Win, Lose, Draw order, so index 0 is
		// Win.
		foreach( string name in new string[] { "Win", "Lose", "Draw" } ) {
			GameObject go = SceneParts.Child( seq.transform, "Window" + name );
			go.SetActive( false );
			BattleSeqResultWindow win = go.AddComponent<BattleSeqResultWindow>();
			win.m_frameOpenAnimName = "BattleResultFrameOpen";
			win.m_frameCloseAnimName = "BattleResultFrameClose";
			win.m_textOpenAnimName = "BattleResultTextOpen";
			win.m_textCloseAnimName = "BattleResultTextClose";
			// For Lose this gives the sprite names BattleResultLose and BattleResultLoseTimeUp.
			win.m_compSprName = "BattleResult" + name;
			win.m_timeUpSprName = "BattleResult" + name + "TimeUp";
			// The Frame and Text children each get the open and close clip names set just above.
			win.m_frameAnim = SceneParts.Anim( go.transform, "Frame", win.m_frameOpenAnimName, win.m_frameCloseAnimName );
			win.m_textAnim = SceneParts.Anim( go.transform, "Text", win.m_textOpenAnimName, win.m_textCloseAnimName );
			win.m_sprText = win.m_textAnim.gameObject.AddComponent<UISprite>();
			// The text sprite starts on the normal result image, not the time-up one.
			win.m_sprText.spriteName = win.m_compSprName;
			seq.m_windowList.Add( win );
		}
		return seq;
	}

	static BattleSeqTotalResult BuildTotalResult( Transform _parent )
	{
		BattleSeqTotalResult seq = Seq<BattleSeqTotalResult>( _parent, "BattleSeqTotalResult" );
		seq.m_openFrameAnimName = "BattleTotalFrameOpen";
		seq.m_closeFrameAnimName = "BattleTotalFrameClose";
		seq.m_openStrAnimName = "BattleTotalStrOpen";
		seq.m_closeStrAnimName = "BattleTotalStrClose";
		seq.m_goWin = SceneParts.Label( seq.transform, "Win", "YOU WIN" ).gameObject;
		// Win and Lose each get their own Frame and Str children, reusing the same four clip
		// names.
		seq.m_winFrameAnim = SceneParts.Anim( seq.m_goWin.transform, "Frame", seq.m_openFrameAnimName, seq.m_closeFrameAnimName );
		seq.m_winStrAnim = SceneParts.Anim( seq.m_goWin.transform, "Str", seq.m_openStrAnimName, seq.m_closeStrAnimName );
		seq.m_goLose = SceneParts.Label( seq.transform, "Lose", "YOU LOSE" ).gameObject;
		seq.m_loseFrameAnim = SceneParts.Anim( seq.m_goLose.transform, "Frame", seq.m_openFrameAnimName, seq.m_closeFrameAnimName );
		seq.m_loseStrAnim = SceneParts.Anim( seq.m_goLose.transform, "Str", seq.m_openStrAnimName, seq.m_closeStrAnimName );
		return seq;
	}

	static BattleSeqTrophy BuildTrophy( Transform _parent )
	{
		BattleSeqTrophy seq = Seq<BattleSeqTrophy>( _parent, "BattleSeqTrophy" );
		seq.m_iconOpenAnimName = "BattleTrophyIconOpen";
		seq.m_iconCloseAnimName = "BattleTrophyIconClose";
		seq.m_baseOpenAnimName = "BattleTrophyBaseOpen";
		seq.m_baseCloseAnimName = "BattleTrophyBaseClose";
		seq.m_iconAnim = SceneParts.Anim( seq.transform, "Icon", seq.m_iconOpenAnimName, seq.m_iconCloseAnimName );
		seq.m_baseAnim = SceneParts.Anim( seq.transform, "Base", seq.m_baseOpenAnimName, seq.m_baseCloseAnimName );
		// Title and Info sit under Base, so they follow the base animation.
		seq.m_title = SceneParts.Child( seq.m_baseAnim.transform, "Title" ).AddComponent<UISprite>();
		seq.m_info = SceneParts.Child( seq.m_baseAnim.transform, "Info" ).AddComponent<UISprite>();
		return seq;
	}

	//-------------------------------------------------------------------------

	// 演出は隠れた状態で置き、BattleController が出す
	static T Seq<T>( Transform _parent, string _name ) where T : Component
	{
		GameObject go = SceneParts.Child( _parent, _name );
		// Deactivating before AddComponent holds back the component's Awake and OnEnable until the
		// object is first activated.
		go.SetActive( false );
		return go.AddComponent<T>();
	}

	// 出ると自分で隠れる帯（時間切れ・シールド切れ）
	static GameObject Banner( Transform _parent, string _name, string _clip, string _text )
	{
		GameObject go = SceneParts.Label( _parent, _name, _text ).gameObject;
		go.SetActive( false );
		// The clip is empty; only its name, passed in per banner, is registered.
		go.AddComponent<Animation>().AddClip( new AnimationClip(), _clip );
		go.AddComponent<AnimationController>();
		return go;
	}

	static List<UILabel> Labels( Transform _parent, string _name, int _num )
	{
		List<UILabel> list = new List<UILabel>();
		// Names are _name plus the index, e.g. Mode0 to Mode3 for the debug menu's four labels.
		for( int i=0; i<_num; i++ ) {
			list.Add( SceneParts.Label( _parent, _name + i, string.Empty ) );
		}
		return list;
	}
}
