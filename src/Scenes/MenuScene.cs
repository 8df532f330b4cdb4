/*
 * Builds every menu screen as a child of the MenuController object, each assigned to a controller
 * field. Rows are placed with local Sprite and Label helpers that set only the y offset. The
 * background is built before the main menu because the main menu keeps a reference to it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Menu シーン: ロゴ、タイトル（シリアル登録）、メインメニュー、背景、オプション、トロフィー、リプレイ
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Vertical step between rows: row i sits at y = -60i, so the sixth row lands at -300.
	/// </summary>
	private static readonly float ROW_HEIGHT = 60.0f;

	public static void Build()
	{
		// 先に作る: OnEnable で各画面を隠す
		MenuController ctrl = new GameObject( "MenuController" ).AddComponent<MenuController>();
		// Every screen below is a child of the controller's object.
		Transform root = ctrl.transform;

		// ロゴ
		ctrl.m_logo = SceneParts.Child( root, "MenuLogo" ).AddComponent<MenuLogo>();
		Sprite( ctrl.m_logo.transform, "Logo", "MenuLogo", 0 );
		Sprite( ctrl.m_logo.transform, "Bg", "MenuLogoBg", 0 );

		// タイトルとシリアル登録
		ctrl.m_title = SceneParts.Child( root, "MenuTitle" ).AddComponent<MenuTitle>();
		Sprite( ctrl.m_title.transform, "TitleLogo", "MenuTitleLogo", 0 );
		// PressKey sits 200 units below the title logo.
		ctrl.m_title.m_goPressKey = Sprite( ctrl.m_title.transform, "PressKey", "MenuTitlePressKey", -200 ).gameObject;
		MenuInputSerial serial = SceneParts.Child( ctrl.m_title.transform, "MenuInputSerial" ).AddComponent<MenuInputSerial>();
		ctrl.m_title.m_inputSerial = serial;
		serial.m_goFrame = Sprite( serial.transform, "Frame", "MenuSerialFrame", 0 ).gameObject;
		Animation anim = serial.m_goFrame.AddComponent<Animation>();
		anim.AddClip( new AnimationClip(), "MenuFrameScaleYOpen" );
		anim.AddClip( new AnimationClip(), "MenuFrameScaleYClose" );
		serial.m_labelList = new List<UILabel>();
		for( int i = 0; i < 4; i++ )
		{
			serial.m_labelList.Add( Label( serial.m_goFrame.transform, "Serial" + i, 0 ) );
			// x = -225 + 150i gives -225, -75, 75 and 225, four slots centred on the frame.
			serial.m_labelList[i].transform.localPosition = new Vector3( -225 + i * 150, 0, 0 );
		}
		// Btn and Connect share the same spot, 80 below the serial row.
		serial.m_goBtn = Sprite( serial.m_goFrame.transform, "Btn", "MenuSerialBtn", -80 ).gameObject;
		serial.m_goConnect = Sprite( serial.m_goFrame.transform, "Connect", "MenuSerialConnect", -80 ).gameObject;
		// The frame is hidden only after its children are added, so the whole serial entry starts
		// hidden.
		serial.m_goFrame.SetActive( false );

		// 背景
		ctrl.m_menuBg = BuildBg( root );

		// メインメニュー
		MenuMainMenu mainMenu = SceneParts.Child( root, "MenuMainMenu" ).AddComponent<MenuMainMenu>();
		ctrl.m_mainMenu = mainMenu;
		// Copies the background built above; BuildBg has to run before this line or the copy would
		// be null.
		mainMenu.m_menuBg = ctrl.m_menuBg;
		string[] items = { "MenuMainActive", "MenuMainStand", "MenuMainOption", "MenuMainLobby", "MenuMainTrophy", "MenuMainExit" };
		for( int i = 0; i < items.Length; i++ )
		{
			// Six items placed from y 0 down to -300 in array order.
			Sprite( mainMenu.transform, "Item" + i, items[i], -i * ROW_HEIGHT );
		}
		mainMenu.m_goCursor = Sprite( mainMenu.transform, "Cursor", "MenuMainCursor", 0 ).gameObject;
		mainMenu.m_trSubRoot = SceneParts.Child( mainMenu.transform, "SubRoot" ).transform;
		// SubRoot sits 300 to the right; the arrows below are its children and move with it.
		mainMenu.m_trSubRoot.localPosition = new Vector3( 300, 0, 0 );
		mainMenu.m_subCursorPrefab = (GameObject)Resources.Load( "Prefabs/Menu/MenuSubCursor" );
		mainMenu.m_goArrowUp = Sprite( mainMenu.m_trSubRoot, "ArrowUp", "MenuArrowUp", 0 ).gameObject;
		mainMenu.m_goArrowUp.AddComponent<MenuArrowUp>();
		mainMenu.m_goArrowUp.SetActive( false );
		mainMenu.m_goArrowDown = Sprite( mainMenu.m_trSubRoot, "ArrowDown", "MenuArrowDown", 0 ).gameObject;
		mainMenu.m_goArrowDown.AddComponent<MenuArrowDown>();
		mainMenu.m_goArrowDown.SetActive( false );

		// オプション
		ctrl.m_menuOption = SceneParts.Child( root, "MenuOption" ).AddComponent<MenuOption>();
		ctrl.m_menuOption.m_labelList = new List<UILabel>();
		// One row per MenuOptTbl.CONTROLLER value below MAX.
		for( int i = 0; i < (int)MenuOptTbl.CONTROLLER.MAX; i++ )
		{
			ctrl.m_menuOption.m_labelList.Add( Label( ctrl.m_menuOption.transform, "Row" + i, -i * ROW_HEIGHT ) );
		}

		// トロフィー
		MenuTrophy trophy = SceneParts.Child( root, "MenuTrophy" ).AddComponent<MenuTrophy>();
		ctrl.m_menuTrophy = trophy;
		trophy.m_titleList = new List<UISprite>();
		trophy.m_iconList = new List<UISprite>();
		// Six trophy rows; each title and icon share a y and start with no sprite name.
		for( int i = 0; i < 6; i++ )
		{
			trophy.m_titleList.Add( Sprite( trophy.transform, "Title" + i, string.Empty, -i * ROW_HEIGHT ) );
			trophy.m_iconList.Add( Sprite( trophy.transform, "Icon" + i, string.Empty, -i * ROW_HEIGHT ) );
		}
		trophy.m_goCursor = Sprite( trophy.transform, "Cursor", "TrophyCursor", 0 ).gameObject;
		// Info sits at -400, below the last row at -300.
		trophy.m_info = Sprite( trophy.transform, "Info", string.Empty, -400 );

		// リプレイ
		ctrl.m_menuReplay = SceneParts.Child( root, "MenuReplay" ).AddComponent<MenuReplay>();
		// A single label named List is stored as the replay list.
		ctrl.m_menuReplay.m_labelList = Label( ctrl.m_menuReplay.transform, "List", 0 );
	}

	/// <summary>
	/// The background's Root carries a MenuBgClose clip and starts hidden, with the chara, icon and
	/// two info blocks under it.
	/// </summary>
	private static MenuBg BuildBg( Transform _parent )
	{
		MenuBg bg = SceneParts.Child( _parent, "MenuBg" ).AddComponent<MenuBg>();
		bg.m_goRoot = SceneParts.Child( bg.transform, "Root" );
		bg.m_goRoot.AddComponent<Animation>().AddClip( new AnimationClip(), "MenuBgClose" );
		bg.m_goRoot.SetActive( false );

		bg.m_chara = SceneParts.Child( bg.m_goRoot.transform, "Chara" ).AddComponent<MenuChara>();
		bg.m_chara.m_tex = bg.m_chara.gameObject.AddComponent<UITexture>();
		bg.m_iconTex = SceneParts.Child( bg.m_goRoot.transform, "Icon" ).AddComponent<UITexture>();
		bg.m_menuInfo = Info( bg.m_goRoot.transform, "Info" );
		bg.m_menuTitle = Info( bg.m_goRoot.transform, "Title" );
		return bg;
	}

	/// <summary>
	/// Adds a MenuInfo with Show and Hide sprites, both at y 0 with no sprite name.
	/// </summary>
	private static MenuInfo Info( Transform _parent, string _name )
	{
		MenuInfo info = SceneParts.Child( _parent, _name ).AddComponent<MenuInfo>();
		info.m_showTex = Sprite( info.transform, "Show", string.Empty, 0 );
		info.m_hideTex = Sprite( info.transform, "Hide", string.Empty, 0 );
		return info;
	}

	/// <summary>
	/// Places the sprite at (0, _y, 0) locally; x and z are always reset to zero.
	/// </summary>
	private static UISprite Sprite( Transform _parent, string _name, string _sprName, float _y )
	{
		UISprite sprite = SceneParts.Sprite( _parent, _name, _sprName );
		sprite.transform.localPosition = new Vector3( 0, _y, 0 );
		return sprite;
	}

	/// <summary>
	/// Same as Sprite, but for an empty label.
	/// </summary>
	private static UILabel Label( Transform _parent, string _name, float _y )
	{
		UILabel label = SceneParts.Label( _parent, _name, string.Empty );
		label.transform.localPosition = new Vector3( 0, _y, 0 );
		return label;
	}
}
