/*
 * Awards trophies at the end of a battle and shows them one at a time. On enable, SetTrophyList
 * repeatedly asks GetGetting for the highest-priority trophy whose flag is still false. It records
 * that trophy and sets its flag in the player setting from CmnConfig, so the next call moves on.
 * If nothing is earned, the object disables itself at once. Otherwise Update cycles each collected
 * trophy through OPEN, WAIT and CLOSE: entering OPEN calls SetTrophy, WAIT lasts until END_TIME
 * passes or decide is pressed, and after CLOSE the index advances until the list is used up and
 * the object deactivates, making isFinish true.
 */
using UnityEngine;
using System.Collections.Generic;


public class BattleSeqTrophy : CmnBase
{
	private enum STEP {
		NO,

		OPEN,
		WAIT,
		CLOSE,
		END,
		MAX,
	};

	private readonly float END_TIME = 5.0f;
	private readonly float CLOSE_TIME = 0.2f;

	public Animation m_iconAnim = null;
	public Animation m_baseAnim = null;
	public string m_iconOpenAnimName;
	public string m_iconCloseAnimName;
	public string m_baseOpenAnimName;
	public string m_baseCloseAnimName;
	public UISprite m_title = null;
	public UISprite m_info = null;

	private STEP m_step = STEP.NO;
	private STEP m_stepHis = STEP.NO;
	private float m_stepTime = 0.0f;
	/// <summary>
	/// Index into m_trophyList of the trophy being shown; SetTrophy reads it and the CLOSE step
	/// advances it.
	/// </summary>
	private int m_showNum = 0;
	private List<MenuTrophyTbl.TYPE> m_trophyList = null;

	public bool isFinish
	{
		get { return m_step == STEP.END; }
	}


	void OnEnable()
	{
		SetTrophyList();

		// With no trophies the step jumps to END and the object deactivates, so a caller polling
		// isFinish goes on without any window appearing.
		if( m_trophyList.Count == 0 )
		{
			m_step = STEP.END;
			gameObject.SetActive( false );
			return;
		}

		m_step = STEP.OPEN;
		m_stepTime = 0.0f;
		m_showNum = 0;
	}


	void Update()
	{
		// When CLOSE loops back to OPEN, m_stepHis still holds CLOSE, so this block runs again and
		// loads the next trophy.
		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			m_stepTime = 0.0f;

			switch( m_step )
			{
			case STEP.OPEN:
				// The else branch ends the sequence if OPEN is entered with the index already past
				// the end of the list.
				if( m_showNum < m_trophyList.Count )
				{
					SetTrophy();
				}
				else
				{
					m_step = STEP.END;
				}
				break;
			case STEP.WAIT:
				break;
			case STEP.CLOSE:
				break;
			case STEP.END:
				break;
			}
		}


		switch( m_step )
		{
		case STEP.OPEN:
			// Only the base animation is polled, so the icon animation does not hold up the move
			// to WAIT.
			if( !m_baseAnim.isPlaying )
			{
				m_step = STEP.WAIT;
			}
			break;

		case STEP.WAIT:
			if( m_stepTime > END_TIME ||
				CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
			{
				m_step = STEP.CLOSE;
				m_iconAnim.Play( m_iconCloseAnimName );
				m_baseAnim.Play( m_baseCloseAnimName );
			}
			break;
		
		case STEP.CLOSE:
			// Both conditions are needed: the base close animation must have stopped and more than
			// CLOSE_TIME (0.2 s) must have passed since entering CLOSE.
			if( !m_baseAnim.isPlaying &&
				m_stepTime > CLOSE_TIME )
			{
				// Example with two trophies: after the first closes, m_showNum becomes 1, and 1 <
				// 2, so OPEN shows the second; after it closes, m_showNum is 2 and the sequence
				// ends.
				m_showNum++;

				if( m_showNum < m_trophyList.Count )
				{
					m_step = STEP.OPEN;
				}
				else
				{
					m_step = STEP.END;
					gameObject.SetActive( false );
				}
			}
			break;
		}


		m_stepTime += GetDeltaTime();
	}


	void SetTrophy()
	{
		Assert( m_showNum < m_trophyList.Count, "ShowNum Error" );
		// The type's integer value indexes MenuTrophyTbl's title and info sprite-name tables,
		// which run in parallel.
		int type = (int)m_trophyList[m_showNum];

		m_title.spriteName = MenuTrophyTbl.titleTbl[type];
		m_info.spriteName = MenuTrophyTbl.infoTbl[type];

		m_iconAnim.Play( m_iconOpenAnimName );
		m_baseAnim.Play( m_baseOpenAnimName );

		SoundManager.GetInstance().PlaySe( "se_battle_result_trophy" );
	}


	void SetTrophyList()
	{
		// The list is rebuilt on every enable, so trophies from an earlier showing are not
		// repeated.
		m_trophyList = new List<MenuTrophyTbl.TYPE>();

		MenuTrophyTbl.TYPE getting = GetGetting();
		// GetGetting returns TYPE.Max when nothing is left to award, which ends the loop.
		while( getting != MenuTrophyTbl.TYPE.Max )
		{
			m_trophyList.Add( getting );

			// 種類数を超えても終わらなければ無限ループ
			if( m_trophyList.Count > (int)MenuTrophyTbl.TYPE.Max )
			{
				Log.Error( "Trophy GetType Error. :" + getting );
				getting = MenuTrophyTbl.TYPE.Max;
			}
			else
			{
				// GetTypeで取れるトロフィは仮で貰った事にして次を探す
				CmnConfig cfg = CmnConfig.GetInstance();
				CmnConfig.PlayerSetting player = cfg.playerSetting;
				// GetGetting reads these same flags, so setting this one makes its next call skip
				// this trophy.
				player.trophyList[(int)getting] = true;

				getting = GetGetting();
			}
		}
	}


	// 取るトロフィの種類を決める
	MenuTrophyTbl.TYPE GetGetting()
	{
		// Checks rules in a fixed priority order: tournament clear, tournament perfect, player
		// level, network results, shield left, time left and battle time. It returns the first
		// trophy whose condition holds and whose flag is false, or TYPE.Max. Example: a level-35
		// player with no level trophies and no earlier rule met gets PlayerLv30, then PlayerLv20,
		// 10, 5 and 2 on later calls.
		CmnConfig cfg = CmnConfig.GetInstance();
		CmnConfig.PlayerSetting player = cfg.playerSetting;
		CmnConfig.BattleRecord rec = cfg.battleRecord;


		// デモ・リプレイでは取れない
		if( cfg.battleMode == CmnConfig.BATTLE_MODE.DEMO ||
			cfg.battleMode == CmnConfig.BATTLE_MODE.REPLAY )
		{
			// Returning Max here leaves the trophy list empty, so the screen closes as soon as it
			// is enabled.
			return MenuTrophyTbl.TYPE.Max;
		}


		// トーナメントのとき
		if( cfg.battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT &&
			rec.tournamentBattleNum == CmnConfig.TOURNAMENT_BATTLE_MAX )
		{
			// 勝利をとる
			if( rec.isWin )
			{
				// Tournament trophies apply only when tournamentBattleNum equals
				// TOURNAMENT_BATTLE_MAX. The per-difficulty tables are indexed by the player's
				// actor type, and a difficulty not listed falls through.
				switch( cfg.gameSetting.difficulty )
				{
				case CmnConfig.DIFFICULTY.NORMAL:
					if( !player.trophyList[(int)MenuTrophyTbl.tournamentNorm[(int)cfg.actorTypeMyself]] ) {
						return MenuTrophyTbl.tournamentNorm[(int)cfg.actorTypeMyself];
					}
					break;
				case CmnConfig.DIFFICULTY.HARD:
					if( !player.trophyList[(int)MenuTrophyTbl.tournamentHard[(int)cfg.actorTypeMyself]] ) {
						return MenuTrophyTbl.tournamentHard[(int)cfg.actorTypeMyself];
					}
					break;
				case CmnConfig.DIFFICULTY.EX:
					if( !player.trophyList[(int)MenuTrophyTbl.tournamentEx[(int)cfg.actorTypeMyself]] ) {
						return MenuTrophyTbl.tournamentEx[(int)cfg.actorTypeMyself];
					}
					break;
				}
			}

			// 全勝したらパーフェクト
			if( rec.isTournamentPerfect )
			{
				// Reached once the clear trophy is flagged, so a perfect run yields the clear
				// trophy and then the perfect trophy on successive calls.
				switch( cfg.gameSetting.difficulty )
				{
				case CmnConfig.DIFFICULTY.NORMAL:
					if( !player.trophyList[(int)MenuTrophyTbl.TYPE.PerfectNorm] ) {
						return MenuTrophyTbl.TYPE.PerfectNorm;
					}
					break;
				case CmnConfig.DIFFICULTY.HARD:
					if( !player.trophyList[(int)MenuTrophyTbl.TYPE.PerfectHard] ) {
						return MenuTrophyTbl.TYPE.PerfectHard;
					}
					break;
				case CmnConfig.DIFFICULTY.EX:
					if( !player.trophyList[(int)MenuTrophyTbl.TYPE.PerfectEx] ) {
						return MenuTrophyTbl.TYPE.PerfectEx;
					}
					break;
				}
			}
		}


		// プレイヤーレベルアップ
		if( player.level >= 50 &&
			!player.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv50] )
		{
			// Levels are checked from highest to lowest, so the highest unclaimed threshold comes
			// first.
			return MenuTrophyTbl.TYPE.PlayerLv50;
		}
		if( player.level >= 30 &&
			!player.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv30] )
		{
			return MenuTrophyTbl.TYPE.PlayerLv30;
		}
		if( player.level >= 20 &&
			!player.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv20] )
		{
			return MenuTrophyTbl.TYPE.PlayerLv20;
		}
		if( player.level >= 10 &&
			!player.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv10] )
		{
			return MenuTrophyTbl.TYPE.PlayerLv10;
		}
		if( player.level >= 5 &&
			!player.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv5] )
		{
			return MenuTrophyTbl.TYPE.PlayerLv5;
		}
		if( player.level >= 2 &&
			!player.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv2] )
		{
			return MenuTrophyTbl.TYPE.PlayerLv2;
		}


		// ネット対戦
		if( cfg.battleMode == CmnConfig.BATTLE_MODE.NETWORK )
		{
			// NetLogin is returned for any network battle, won or lost, until its flag is set.
			if( !player.trophyList[(int)MenuTrophyTbl.TYPE.NetLogin] )
			{
				return MenuTrophyTbl.TYPE.NetLogin;
			}

			// Higher counts come first: with 12 net wins and neither trophy flagged, NetWin10 is
			// returned before NetWin5.
			if( player.nbWinNet >= 10 &&
				!player.trophyList[(int)MenuTrophyTbl.TYPE.NetWin10] )
			{
				return MenuTrophyTbl.TYPE.NetWin10;
			}
			if( player.nbWinNet >= 5 &&
				!player.trophyList[(int)MenuTrophyTbl.TYPE.NetWin5] )
			{
				return MenuTrophyTbl.TYPE.NetWin5;
			}
			if( player.nbWinNetCont >= 5 &&
				!player.trophyList[(int)MenuTrophyTbl.TYPE.NetCont5] )
			{
				return MenuTrophyTbl.TYPE.NetCont5;
			}
			if( player.nbWinNetCont >= 3 &&
				!player.trophyList[(int)MenuTrophyTbl.TYPE.NetCont3] )
			{
				return MenuTrophyTbl.TYPE.NetCont3;
			}

			if( rec.isWin )
			{
				// netWin is indexed by the player's actor type; the named per-actor and matchup
				// trophies below follow only once it is flagged.
				if( !player.trophyList[(int)MenuTrophyTbl.netWin[(int)cfg.actorTypeMyself]] )
				{
					return MenuTrophyTbl.netWin[(int)cfg.actorTypeMyself];
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.BYAKUSHIKI &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetIchika] )
				{
					return MenuTrophyTbl.TYPE.NetIchika;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.AKATSUBAKI &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetHouki] )
				{
					return MenuTrophyTbl.TYPE.NetHouki;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.BLUE_TEARS &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetCecilia] )
				{
					return MenuTrophyTbl.TYPE.NetCecilia;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.SHENLONG &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetLingyin] )
				{
					return MenuTrophyTbl.TYPE.NetLingyin;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.REVIVE &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetCharlotte] )
				{
					return MenuTrophyTbl.TYPE.NetCharlotte;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.REGEN &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetLaura] )
				{
					return MenuTrophyTbl.TYPE.NetLaura;
				}

				if( cfg.actorTypeMyself == ActorSpec.TYPE.AKATSUBAKI &&
					cfg.actorTypeEnemy == ActorSpec.TYPE.SHENLONG &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetHoukiLingyin] )
				{
					return MenuTrophyTbl.TYPE.NetHoukiLingyin;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.BLUE_TEARS &&
					cfg.actorTypeEnemy == ActorSpec.TYPE.BYAKUSHIKI &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetCeciliaIchika] )
				{
					return MenuTrophyTbl.TYPE.NetCeciliaIchika;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.SHENLONG &&
					cfg.actorTypeEnemy == ActorSpec.TYPE.AKATSUBAKI &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetLingyinHouki] )
				{
					return MenuTrophyTbl.TYPE.NetLingyinHouki;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.REVIVE &&
					cfg.actorTypeEnemy == ActorSpec.TYPE.REGEN &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetCharlotteLaura] )
				{
					return MenuTrophyTbl.TYPE.NetCharlotteLaura;
				}
				if( cfg.actorTypeMyself == ActorSpec.TYPE.BYAKUSHIKI &&
					cfg.actorTypeEnemy == ActorSpec.TYPE.REGEN &&
					!player.trophyList[(int)MenuTrophyTbl.TYPE.NetIchikaLaura] )
				{
					return MenuTrophyTbl.TYPE.NetIchikaLaura;
				}
			}

			// Example: a level-10 player beating a level-13 opponent earns NetLv3Up; losing to a
			// level-7 opponent earns NetLv3Down.
			if( rec.isWin &&
				cfg.playerLvEnemy >= player.level + 3 &&
				!player.trophyList[(int)MenuTrophyTbl.TYPE.NetLv3Up] )
			{
				return MenuTrophyTbl.TYPE.NetLv3Up;
			}
			if( !rec.isWin &&
				cfg.playerLvEnemy <= player.level - 3 &&
				!player.trophyList[(int)MenuTrophyTbl.TYPE.NetLv3Down] )
			{
				return MenuTrophyTbl.TYPE.NetLv3Down;
			}
		}


		// シールド残り
		if( rec.shieldMin < 0.05f && !player.trophyList[(int)MenuTrophyTbl.TYPE.Shield5] )
		{
			return MenuTrophyTbl.TYPE.Shield5;
		}
		// Tightest bound first: a shieldMin of 0.03 returns Shield5, then Shield10 on the next
		// call.
		if( rec.shieldMin < 0.1f && !player.trophyList[(int)MenuTrophyTbl.TYPE.Shield10] )
		{
			return MenuTrophyTbl.TYPE.Shield10;
		}


		// 時間切れでの残り時間
		if( rec.timeMin < 5.0f && !player.trophyList[(int)MenuTrophyTbl.TYPE.TimeLimit5] )
		{
			return MenuTrophyTbl.TYPE.TimeLimit5;
		}
		// Same order for time left: a timeMin of 4 returns TimeLimit5, then TimeLimit10.
		if( rec.timeMin < 10.0f && !player.trophyList[(int)MenuTrophyTbl.TYPE.TimeLimit10] )
		{
			return MenuTrophyTbl.TYPE.TimeLimit10;
		}


		// タイム
		if( rec.timeMax > CmnConfig.BATTLE_TIME_MAX - 30.0f && !player.trophyList[(int)MenuTrophyTbl.TYPE.TimeMin30] )
		{
			return MenuTrophyTbl.TYPE.TimeMin30;
		}
		// A timeMax above BATTLE_TIME_MAX minus 15 also exceeds BATTLE_TIME_MAX minus 30, so it
		// yields TimeMin30 and then TimeMin15.
		if( rec.timeMax > CmnConfig.BATTLE_TIME_MAX - 15.0f && !player.trophyList[(int)MenuTrophyTbl.TYPE.TimeMin15] )
		{
			return MenuTrophyTbl.TYPE.TimeMin15;
		}


		// ムリ
		return MenuTrophyTbl.TYPE.Max;
	}
}
