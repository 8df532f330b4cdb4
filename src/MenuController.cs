/*
 * Drives the title and main menu scene as a step machine polled in Update. When the step changes,
 * one-time entry work runs, such as activating a panel and setting the background title. The
 * per-step branch then waits for that panel's isEnd flag and picks the next step. The install
 * check and the CmnConfig boot and replay flags decide whether the scene starts at the logo, the
 * main menu or the replay list. Choices that leave the scene set CmnConfig.battleMode and load
 * Battle, or quit, only after the background reports isEnd.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class MenuController : MenuBase
{
	public MenuLogo			m_logo;
	public MenuTitle		m_title;
	public MenuMainMenu		m_mainMenu;
	public MenuBg			m_menuBg;
	
	public MenuOption		m_menuOption;
	public MenuTrophy		m_menuTrophy;
	public MenuReplay		m_menuReplay;
	
	/// <summary>
	/// m_stepHis holds the step whose entry work has already run. Starting it at MAX makes the
	/// first Update run the INIT entry.
	/// </summary>
	private STEP			m_step;
	private int				m_stepCt;
	/// <summary>
	/// m_stepTimer is seconds since the current step began, measured with realtimeSinceStartup so
	/// it ignores time scale. m_stepCt counts Update frames spent in the step.
	/// </summary>
	private float			m_stepTimer;
	private float			m_stepStartTime;
	private STEP			m_stepHis = STEP.MAX;
	
	
	/// <summary>
	/// Resets to INIT and hides each sub panel, so a panel only appears when its step's entry code
	/// activates it.
	/// </summary>
	private void OnEnable()
	{
		m_step = STEP.INIT;
		m_stepCt = 0;
		m_stepTimer = Time.realtimeSinceStartup;
		m_stepStartTime = m_stepTimer;
		
		m_logo.gameObject.SetActive( false );
		m_title.gameObject.SetActive( false );
		m_mainMenu.gameObject.SetActive( false );
		m_menuOption.gameObject.SetActive( false );
		m_menuTrophy.gameObject.SetActive( false );
		m_menuReplay.gameObject.SetActive( false );
	}
	
	private void Start()
	{
		MonoSingleton<CmnConfig>.GetInstance();
		SoundManager.GetInstance().PreLoad( SoundTbl.TYPE.MENU );
	}
	
	private void Update()
	{
		// Entry block that runs once per step change: it resets the frame count and start time,
		// then performs the new step's setup.
		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			m_stepCt = 0;
			m_stepStartTime = Time.realtimeSinceStartup;
			
			switch( m_step )
			{
				case STEP.INIT:
					break;
					
				case STEP.LOGO:
					Log.Info( "UniqueId: " + SystemInfo.deviceUniqueIdentifier );
					
					PlayTitleCall();	
					m_logo.gameObject.SetActive( true );
					break;
					
				case STEP.TITLE:
					m_title.gameObject.SetActive( true );
					break;
					
				case STEP.MENU:
					if( !SoundManager.GetInstance().isPlayingBgm )
					{
						SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MENU );
					}
					
					m_mainMenu.gameObject.SetActive( true );
					m_mainMenu.SetBegin();
					
					m_menuBg.gameObject.SetActive( true );
					m_menuBg.SetTitle( "MenuBgTitleMainMenu" );
					break;
				
				case STEP.OPTION:
					// The option mode is the sub menu cursor index cast directly, so the cursor
					// order must match MenuOptTbl.MODE.
					m_menuOption.mode = ( MenuOptTbl.MODE )m_mainMenu.subMenuCursor;
					m_menuOption.gameObject.SetActive( true );
					m_menuBg.SetTitle( "MenuBgTitleOption" );
					break;
				
				case STEP.TROPHY:
					m_menuBg.HideInfo();
					m_menuTrophy.gameObject.SetActive( true );
					m_menuBg.SetTitle( "MenuBgTitleTrophy" );
					break;
				
				case STEP.REPLAY:
					// REPLAY can follow INIT directly when returning from a replay, before MENU
					// has started the background, so the background is begun here if needed.
					if( !m_menuBg.isBegin )
					{
						m_menuBg.gameObject.SetActive( true );
						m_menuBg.SetBegin();
					}
					m_menuBg.HideInfo();
					m_menuReplay.gameObject.SetActive( true );
					m_menuBg.SetTitle( "MenuBgTitleReplay" );
					break;
					
				case STEP.BATTLE:
				case STEP.QUIT:
					break;
			}
		}
		
		// Example: a step entered at 10.0 s and reached here at 11.2 s gives m_stepTimer 1.2.
		m_stepTimer = Time.realtimeSinceStartup - m_stepStartTime;
		m_stepCt++;
		
		switch( m_step )
		{
			case STEP.INIT:
				// Without a detected install, INIT stays put and shows a message window. The
				// isOpen check keeps it from reopening each frame, and the return skips the rest
				// of Update.
				if( !GetIsInstalled() )
				{
					if( !MonoSingleton<CmnWindow>.GetInstance().isOpen )
					{
						MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.MESSAGE, "IS Versus Colors がインストールされていません。" );
					}
					return;
				}
				
				// INIT ends only once sounds are ready and more than one second has passed. A
				// session that already passed the title goes to MENU, or to REPLAY with the main
				// cursor on STAND; clearing isReplay makes that jump happen once.
				if( SoundManager.GetInstance().isReady && m_stepTimer > 1 )
				{
					if( MonoSingleton<CmnConfig>.GetInstance().isBoot )
					{
						if( MonoSingleton<CmnConfig>.GetInstance().isReplay )
						{
							m_step = STEP.REPLAY;
							m_mainMenu.mainMenuCursor = (int)MenuMainMenu.MENU.STAND;
							MonoSingleton<CmnConfig>.GetInstance().isReplay = false;
						}
						else
						{
							m_step = STEP.MENU;
						}
						SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MENU );
					}
					else
					{
						m_step = STEP.LOGO;
					}
				}
				break;
			
			case STEP.LOGO:
				if( m_logo.isEnd )
				{
					m_step = STEP.TITLE;
				}
				break;
			
			case STEP.TITLE:
				// On the fifth frame of TITLE the main theme starts, unless some BGM is already
				// playing.
				if( m_stepCt == 5 && !SoundManager.GetInstance().isPlayingBgm )
				{
					SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MAIN_THEME );
				}
				
				if( m_title.isEnd )
				{
					// Setting isBoot makes later entries into this scene skip the logo and title.
					MonoSingleton<CmnConfig>.GetInstance().isBoot = true;
					m_step = STEP.MENU;
					
					SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MENU );
				}
				break;
			
			case STEP.MENU:
				if( m_mainMenu.isEnd )
				{
					SetMainMenuNext();
				}
				break;
			
			case STEP.BATTLE:
				if( m_menuBg.isEnd )
				{
					// Stores a fresh battle record, then moves to END, which has no branch, so
					// nothing more runs while Battle loads.
					MonoSingleton<CmnConfig>.GetInstance().battleRecord = new CmnConfig.BattleRecord();
					
					m_step = STEP.END;
					print( "Go Main" );
					Application.LoadLevel( "Battle" );
				}
				break;
			
			case STEP.OPTION:
				if( m_menuOption.isEnd )
				{
					m_step = STEP.MENU;
					m_menuOption.gameObject.SetActive( false );
				}
				break;
				
			case STEP.TROPHY:
				if( m_menuTrophy.isEnd )
				{
					m_menuBg.ShowInfo();
					m_step = STEP.MENU;
					m_menuTrophy.gameObject.SetActive( false );
				}
				break;
				
			case STEP.REPLAY:
				if( m_menuReplay.isEnd )
				{
					// isReturn means the player backed out to the menu. Otherwise a replay was
					// picked, and BATTLE waits for the background to close.
					if( m_menuReplay.isReturn )
					{
						m_menuBg.ShowInfo();
						m_step = STEP.MENU;
					}
					else
					{
						m_menuBg.SetEnd();
						MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.REPLAY;
						m_step = STEP.BATTLE;
					}
					m_menuReplay.gameObject.SetActive( false );
				}
				break;
			
			case STEP.QUIT:
				if( m_menuBg.isEnd )
				{
					m_step = STEP.END;
					print( "Quit" );
					Application.Quit();
				}
				break;
		}
	}
	
	/// <summary>
	/// Maps the main and sub cursor positions to the next step. Choices that leave the scene call
	/// m_menuBg.SetEnd so BATTLE or QUIT can wait on its isEnd. Options, trophies and the replay
	/// list keep the background. A sub cursor value with no matching case leaves m_step at MENU.
	/// </summary>
	private void SetMainMenuNext()
	{
		switch( ( MenuMainMenu.MENU )m_mainMenu.mainMenuCursor )
		{
			case MenuMainMenu.MENU.ACTIVE:
				switch( ( MenuSubTbl.ARENA )m_mainMenu.subMenuCursor )
				{
					case MenuSubTbl.ARENA.TOURNAMENT:
						m_menuBg.SetEnd();
						MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.TOURNAMENT;
						MonoSingleton<CmnConfig>.GetInstance().battleRecord = new CmnConfig.BattleRecord();
						m_step = STEP.BATTLE;
						break;
					case MenuSubTbl.ARENA.PRACTICE:
						m_menuBg.SetEnd();
						MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
						m_step = STEP.BATTLE;
						break;
				}
				break;
			
			case MenuMainMenu.MENU.STAND:
				switch( ( MenuSubTbl.STAND )m_mainMenu.subMenuCursor )
				{
					case MenuSubTbl.STAND.REPLAY:
						MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.REPLAY;
						m_step = STEP.REPLAY;
						break;
					case MenuSubTbl.STAND.DEMO:
						m_menuBg.SetEnd();
						MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.DEMO;
						m_step = STEP.BATTLE;
						break;
				}
				break;
			
			case MenuMainMenu.MENU.OPTION:
				m_step = STEP.OPTION;
				break;
			
			case MenuMainMenu.MENU.LOBBY:
				m_menuBg.SetEnd();
				MonoSingleton<CmnConfig>.GetInstance().battleMode = CmnConfig.BATTLE_MODE.NETWORK;
				m_step = STEP.BATTLE;
				break;
			
			case MenuMainMenu.MENU.TROPHY:
				m_step = STEP.TROPHY;
				break;
			
			case MenuMainMenu.MENU.EXIT:
				m_menuBg.SetEnd();
				m_step = STEP.QUIT;
				break;
		}
	}
	
	private void PlayTitleCall()
	{
		// Integer Random.Range excludes its upper bound, so the voice comes from types 1 to MAX-1
		// and never from type 0.
		int charaId = UnityEngine.Random.Range( 1, (int)ActorSpec.TYPE.MAX );
		SoundManager.GetInstance().PlayVoice( ( ActorSpec.TYPE )charaId, SoundTbl.VOICE_TYPE.TITLE, 0 );
	}
	
	/// <summary>
	/// Windows Installer call that returns the installation state of the product with the given
	/// product code.
	/// </summary>
	[DllImport("msi", EntryPoint="MsiQueryProductState")]
	public static extern int MsiQueryProductState( string szProduct );
	
	private static readonly string		g_sPorductCode = "{73FCE33F-799A-4C60-8DAB-B7719D826B85}";
	/// <summary>
	/// Windows Installer state value meaning the product is installed for the current user.
	/// </summary>
	private static readonly int 		INSTALLSTATE_DEFAULT = 5;	
	
	private bool GetIsInstalled()
	{
		// Development builds skip the installer query and count as installed.
		if( Debug.isDebugBuild )
		{
			return true;
		}
		
		if( MsiQueryProductState( g_sPorductCode ) == INSTALLSTATE_DEFAULT )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// MAX serves only as the initial value of m_stepHis. END has no branch and stops all step
	/// handling.
	/// </summary>
	private enum STEP
	{
		INIT,
		LOGO,
		TITLE,
		MENU,
		BATTLE,
		
		OPTION,
		TROPHY,
		REPLAY,
		
		QUIT,
		
		END,
		MAX,
	};
}
