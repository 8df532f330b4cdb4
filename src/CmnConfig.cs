/*
 * Holds the game's global settings and per-battle state in static fields behind a MonoSingleton,
 * saves them to an encrypted ES2 file, and applies them to the screen, quality and sound systems.
 * On Awake it loads the save, or keeps the field defaults plus a fresh trophy list, and then
 * pushes the values out through SetSettings. On quit it writes everything back. Load and save use
 * the same key names, so the two lists must change together. The nested setting classes are plain
 * data holders whose field initializers are the defaults a new save starts from. GetGettingExp
 * reads the stored experience and the battle mode to price a finished battle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every backing field below is static, so the values are shared by whatever instance the singleton
/// returns and outlive any one instance; the instance properties only wrap them.
/// </summary>
public class CmnConfig : MonoSingleton<CmnConfig>
{
	/// <summary>
	/// Values start at 1 so that 0 (NO) means unset, MAX is a count sentinel one past EX, and DEF
	/// aliases EASY (1) rather than adding a new value.
	/// </summary>
	public enum DIFFICULTY
	{
		NO=0,
		EASY=1 ,
		NORMAL,
		HARD,
		EX,
		MAX	,
		DEF =EASY,
	};
	public enum QUALITY
	{
		NO=0,
		LOW=1,
		NORMAL,
		HIGH,
		FULL,
		MAX	,
	};
	/// <summary>
	/// Each value equals its row index in CmnConfigTbl's resolution table; GetResolution relies on
	/// this when it indexes by DEFAULT (value 5, the 1280x720 row).
	/// </summary>
	public enum RESOLUTION
	{
		NO=0,
		R640X480=1,
		R800X480,
		R800X600,
		R1024X768,
		R1280X720,
		R1280X768,
		R1366X768,
		R1400X1050,
		R1440X900,
		R1600X1200,
		R1680X1050,
		R1920X1080,
		R1920X1200,
		R2560X1440,
		R2560X1600,
		MAX	,
		DEFAULT = R1280X720,
	};

	/// <summary>
	/// The active mode drives GetGettingExp: REPLAY and DEMO grant no experience, and NETWORK uses
	/// its own, higher reward rows.
	/// </summary>
	public enum BATTLE_MODE
	{
		NO = 0,
		PRACTICE,	// 練習モード.
		TOURNAMENT,	// トーナメントモード.
		NETWORK,	// 対戦モード.
		REPLAY,		// リプレイ.
		DEMO,		// デモ.
		NORMAL,		// 通常.
		MAX
	};

	// バージョン.
	public static readonly string VERSION = "1.02";

	// プレイヤー最大数.
	public static readonly int PLAYER_MAX = 2;
	// 勝利ラウンド数.
	public static readonly int ROUND_MAX_DEF = 3;
	// レベルアップ必要経験値.
	public static readonly int LEVELUP_EXP = 100;
	// レベルの上限.
	public static readonly int LEVEL_MAX = 49;
	// 音量の最大値.
	public static readonly int SOUND_VOLUME_MAX = 10;
	// ローカルマルチ同時起動数.
	public static readonly int LOCAL_MODE_MAX = 5;
	// トーナメントマルチの戦闘回数の上限.
	public static readonly int TOURNAMENT_BATTLE_MAX = 5;
	// 戦闘時間上限(滅多に変更されない変数)
	public static readonly float BATTLE_TIME_MAX = 90;
	// プレイヤー名の長さ.
	public static readonly int PLAYER_NAME_MAX = 8;
	// プレイヤー名デフォルト.
	public static readonly string PLAYER_NAME_DEF = "NoName";
	// コメントの長さ.
	public static readonly int COMMENT_MAX = 30;
	// コメントデフォルト.
	public static readonly string COMMENT_DEF = "NoComment";

	// セーブデータのバージョン.
	static readonly string SAVEDATA_VERSION = "1.00";
	// セーブするファイル.
	static readonly string SAVEDATA_FILE = "IsSave.dat";
	// セーブするタグ.
	static readonly string SAVEDATA_TAG = SAVEDATA_FILE + "?tag=";
	// セーブする設定タグ.
	static readonly string SAVEDATA_TAG_SETTING = "?tag=mySetingsTag";

	// プレイヤーの初期設定.
	static PlayerSetting m_playerSetting = new PlayerSetting();
	public PlayerSetting playerSetting{get{return m_playerSetting;}set{m_playerSetting = value;}}
	// ゲームの初期設定.
	static GameSetting m_gameSetting = new GameSetting();
	public GameSetting gameSetting{get{return m_gameSetting;}set{m_gameSetting = value;}}
	// コントローラの初期設定.
	static ControllerSetting m_controllerSetting = new ControllerSetting();
	public ControllerSetting controllerSetting{get{return m_controllerSetting;}set{m_controllerSetting = value;}}
	// ビデオの初期設定.
	static VideoSetting m_videoSetting = new VideoSetting();
	public VideoSetting videoSetting{get{return m_videoSetting;}set{m_videoSetting = value;}}
	// サウンドの初期設定.
	static SoundSetting m_soundSetting = new SoundSetting();
	public SoundSetting soundSetting{get{return m_soundSetting;}set{m_soundSetting = value;}}
	// ポーズ中.
	static bool m_isPause = false;
	/// <summary>
	/// Setting the flag also freezes or resumes game time at once by writing Time.timeScale as 0 or
	/// 1. Update re-applies the same mapping every frame, so a timeScale written directly elsewhere
	/// is replaced on the next frame.
	/// </summary>
	public bool isPause{
		get{return m_isPause;}
		set{
			m_isPause = value;
			if(m_isPause){
				Time.timeScale = 0.0f;
			}else{
				Time.timeScale = 1.0f;
			}
		}
	}
	// 起動しているか.
	static bool m_isBoot = false;
	public bool isBoot{get{return m_isBoot;}set{m_isBoot = value;}}
	// リプレイ中.
	static bool m_isReplay = false;
	public bool isReplay{get{return m_isReplay;}set{m_isReplay = value;}}
	// ロビーログイン中.
	static bool m_isLoginLobby = false;
	public bool isLoginLobby{get{return m_isLoginLobby;}set{m_isLoginLobby = value;}}
	// 対戦モード.
	static BATTLE_MODE m_battleMode = BATTLE_MODE.NO;
	public BATTLE_MODE battleMode{get{return m_battleMode;}set{m_battleMode = value;}}
	
	// バトルのレコード.
	static BattleRecord m_battleRecord = new BattleRecord();
	/// <summary>
	/// The properties that follow read and write fields of whichever BattleRecord m_battleRecord
	/// holds, so assigning a new record resets all of them at once, for example battleResultNbWin
	/// back to 0.
	/// </summary>
	public BattleRecord battleRecord{get{return m_battleRecord;}set{m_battleRecord = value;}}
	// 自分の選択ボディ.
	public ActorSpec.TYPE actorTypeMyself{get{return m_battleRecord.actorTypeMyself;}set{m_battleRecord.actorTypeMyself = value;}}
	// 相手の選択ボディ.
	public ActorSpec.TYPE actorTypeEnemy{get{return m_battleRecord.actorTypeEnemy;}set{m_battleRecord.actorTypeEnemy = value;}}
	// 自分の操作ボディが決定したか.
	public bool isActorDecideMyself{get{return m_battleRecord.isActorDecideMyself;}set{m_battleRecord.isActorDecideMyself = value;}}
	// 相手の操作ボディが決定したか.
	public bool isActorDecideEnemy{get{return m_battleRecord.isActorDecideEnemy;}set{m_battleRecord.isActorDecideEnemy = value;}}
	// 対戦相手のプレイヤー名.
	public string playerNameEnemy{get{return m_battleRecord.playerNameEnemy;}set{m_battleRecord.playerNameEnemy = value;}}
	// 対戦相手のレベル.
	public int playerLvEnemy{get{return m_battleRecord.playerLvEnemy;}set{m_battleRecord.playerLvEnemy = value;}}
	// 今回のセット数.
	public int battleRoundMax{get{return m_battleRecord.battleRoundMax;}set{m_battleRecord.battleRoundMax = value;}}
	// バトル結果 勝数.
	public int battleResultNbWin{get{return m_battleRecord.battleResultNbWin;}set{m_battleRecord.battleResultNbWin = value;}}
	// バトル結果 戦闘数.
	public int battleResultNbBattle{get{return m_battleRecord.battleResultNbBattle;}set{m_battleRecord.battleResultNbBattle = value;}}

	// 切断して戦闘を終了させているのか.
	static bool m_isDisconnectBattle = false;
	public bool isDisconnectBattle{get{return m_isDisconnectBattle;}set{m_isDisconnectBattle = value;}}
	// 次のシーン名.
	static string m_switchSceneName = "Menu";
	public string switchSceneName{get{return m_switchSceneName;}set{m_switchSceneName = value;}}
	// 対戦Enemyの戦闘遷移ステップ.
	static int m_enemyBattleStep = 0;
	public int enemyBattleStep{get{return m_enemyBattleStep;}set{m_enemyBattleStep = value;}}
	// 接続するネットルーム.
	static string m_netRoomName = string.Empty;
	public string netRoomName{get{return m_netRoomName;}set{m_netRoomName = value;}}
	// 再生するリプレイファイル.
	static string m_replayFileName = string.Empty;
	public string replayFileName{get{return m_replayFileName;}set{m_replayFileName = value;}}
	
	/// <summary>
	/// プレイヤーセットアップ.
	/// </summary>
	public class PlayerSetting
	{
		/// <summary>
		/// These defaults are what a missing, tagless or version-mismatched save keeps, because
		/// LoadEs2 returns before overwriting any field in those cases.
		/// </summary>
		public string name = PLAYER_NAME_DEF;
		public string comment = COMMENT_DEF;
		public int id = -1;
		public string serial = string.Empty;
		
		public int nbLocalMode = 0;
		
		public int exp = 0;
        public int nbWin = 0;
		public int nbWinNet = 0;
		public int nbWinNetCont = 0;
		public int nbBattle = 0;
		public int nbBattleNet = 0;
		/// <summary>
		/// Left null by the initializer; InitData or LoadEs2 fills it, so it is only usable after
		/// Awake's Load has run.
		/// </summary>
		public List<bool> trophyList;
		
		/// <summary>
		/// Derived from exp on every read and 1-based: exp 0 gives level 1, and exp 250 gives
		/// 250/100+1 = 3. GetGettingExp uses the same division without the +1.
		/// </summary>
		public int level{
			get{
				return exp/LEVELUP_EXP+1;
			}
		}
	}
	// ゲームセットアップ.
	public class GameSetting
	{
		public int roundMax = ROUND_MAX_DEF;
		public DIFFICULTY difficulty = DIFFICULTY.EASY;
		public bool isSaveReplay = true;
	}
	// コントローラセットアップ.
	public class ControllerSetting
	{
		/// <summary>
		/// Each value is an index into CmnInput.jbTbl, so it must stay within 0–19. The defaults
		/// pick joystick buttons 0, 2, 4, 5, 1 and 7 for sp, vertical, atkLeft, atkRight, atkCenter
		/// and pause.
		/// </summary>
		public int sp = 0;
		public int vertical = 2;
		public int atkLeft = 4;
		public int atkRight = 5;
		public int atkCenter = 1;
		public int pause = 7;
	}
	/// ビデオセットアップ.
	public class VideoSetting
	{
		/// <summary>
		/// Stored as raw pixels rather than a RESOLUTION value, so the resolution property converts
		/// both ways through CmnConfigTbl.
		/// </summary>
		public int width;
		public int height;
		public bool isFullScreen;
		/// <summary>
		/// qualityLevel is an index into CmnConfigTbl.qualityTbl (0–4), not a Unity quality level.
		/// SetSettings translates it, and the default 3 maps to 3.
		/// </summary>
		public int qualityLevel;
		public bool isShowFps;
		public VideoSetting(){
			// Runs during static initialization of CmnConfig's m_videoSetting field and takes
			// 1280x720 from the table.
			var resolutionTbl = CmnConfigTbl.GetResolution(RESOLUTION.R1280X720);
			width = resolutionTbl.width;
			height = resolutionTbl.height;
			isFullScreen = false;
			qualityLevel = 3;
			isShowFps = false;
		}
		public RESOLUTION resolution{
			get{
				// A width/height pair with no table row reads back as R1280X720, not NO, so a
				// custom size is reported as the default.
				return CmnConfigTbl.GetResolutionType(width,height);
			}
			set{
				// GetResolution handles unknown types by returning the DEFAULT row.
				var resolutionTbl = CmnConfigTbl.GetResolution(value);
				width = resolutionTbl.width;
				height = resolutionTbl.height;
			}
		}
	}
	/// サウンドセットアップ.
	public class SoundSetting
	{
		/// <summary>
		/// Volumes are steps out of SOUND_VOLUME_MAX (10); SetSettings divides by it, so 6 becomes
		/// 0.6.
		/// </summary>
		public int bgmVolume = 6;
		public int seVolume = 8;
		public int voiceVolume = 8;
	}
	/// <summary>
	/// バトル記録.
	/// </summary>
	public class BattleRecord
	{
		/// <summary>
		/// BattleRecord is not part of the save file; only the static m_battleRecord instance holds
		/// it for the running session.
		/// </summary>
		public bool isWin;					// 勝利したか.
		public float timeMax;				// 残時間.
		public int stageNum;				// 出現したステージ番号.
		public SoundTbl.BGM bgmNum;			// 出現したバトルBGM.
		public ActorSpec.TYPE actorTypeMyself;		// 自身が選んだボディ.
		public ActorSpec.TYPE actorTypeEnemy;		// 対戦相手が選んだボディ.
		public int tournamentBattleNum;		// トーナメントの戦闘数.
		public bool isTournamentLose = false;	// トーナメントの敗北記録済みか.
		public float shieldMin = 1.0f;		// 最小シールド残量.
		public float timeMin = 100.0f;		// 最小タイム.
		public bool isTournamentPerfect = true;	// トーナメントがパーフェクトか.
		
		public bool isActorDecideMyself = false;		// デモ中に操作するボディが決定したか.
		public bool isActorDecideEnemy = false;		// デモ中に操作するボディが決定したか.
		public string playerNameEnemy = string.Empty;	// 対戦相手のプレイヤー名.
		public int playerLvEnemy = 0;		// 対戦相手のレベル.
		public int battleRoundMax = 0;		// 対戦モード戦のセット数.
		public int battleResultNbWin = 0;		// 今回の勝利数.
		public int battleResultNbBattle = 0;	// 今回の戦闘数.
	}
	
	// Use this for initialization
	void Awake () 
	{
		// The order matters. Loading must come before SetSettings so that the loaded size, quality
		// and volumes are the ones applied, and Load also creates the ES2 settings that Save later
		// requires.
		base.Awake();
		Load();
		SetSettings();
		
		// インスタンス.
		Singleton<CmnSpec>.GetInstance();
	}
	
	void Update () 
	{
		if(MonoSingleton<CmnConfig>.GetInstance().isPause){
			Time.timeScale = 0.0f;
		}else{
			Time.timeScale = 1.0f;
		}
	}

	void OnApplicationQuit()
	{
		// Saving before base.OnApplicationQuit writes the current static values on a normal exit.
		Save();
		base.OnApplicationQuit();
	}
	
	/// <summary>
	/// 設定を各種ドライバに反映する.
	/// </summary>.
	public void SetSettings()
	{
		// 解像度設定
		Screen.SetResolution(m_videoSetting.width,m_videoSetting.height,m_videoSetting.isFullScreen);
		
		// 画質設定.
		QualitySettings.SetQualityLevel(CmnConfigTbl.qualityTbl[m_videoSetting.qualityLevel]);
		
		// 音量設定
		float vol = (float)m_soundSetting.bgmVolume/SOUND_VOLUME_MAX;
		// Each volume is scaled to 0–1 by dividing by SOUND_VOLUME_MAX. The float cast avoids
		// integer division, which would give 0 for every value below 10 (bgm 6 becomes 0.6 instead
		// of 0).
		SoundManager.GetInstance().SetVolume(SoundTbl.VOL_BGM,vol);
		vol = (float)m_soundSetting.seVolume/SOUND_VOLUME_MAX;
		SoundManager.GetInstance().SetVolume(SoundTbl.VOL_SE,vol);
		vol = (float)m_soundSetting.voiceVolume/SOUND_VOLUME_MAX;
		SoundManager.GetInstance().SetVolume(SoundTbl.VOL_VOICE,vol);
		SoundManager.GetInstance().ResetSoundSourceVolumeAll();
		
		// Log 出力.
		Log.Info("Set QualitySetting.");
		Log.Info( "Resolution: " + Screen.width + "x" + Screen.height + " " + Screen.fullScreen );
	}
	
	// 経験値取得値の取得.
	public int GetGettingExp(bool _isWin)
	{
		// Replays and demos award nothing, so watching a recording cannot raise experience.
		if(m_battleMode == BATTLE_MODE.REPLAY || m_battleMode == BATTLE_MODE.DEMO){
			// リプレイ中.
			return 0;	
		}
		
		// レベル取得
		int lv = m_playerSetting.exp/LEVELUP_EXP;
		// lv is exp/100 without the +1 of PlayerSetting.level, so lv 4 is displayed level 5. Below
		// lv 5, every battle gives 30 whatever the result or mode, e.g. exp 499 gives lv 4 and 30.
		if(lv < 5){
			// 初期収束点.
			return 30;
		}
		if(lv < 10){
			if(_isWin){
				return 30;
			}else{
				return 10;
			}
		}
		// From lv 10 the reward depends on the mode. For example, exp 1250 gives lv 12, so a
		// NETWORK win earns 30 and a PRACTICE loss earns 5.
		if(lv < 20){
			if(m_battleMode == BATTLE_MODE.NETWORK){
				if(_isWin){
					return 30;
				}else{
					return 10;
				}
			}else{
				if(_isWin){
					return 10;
				}else{
					return 5;
				}
			}
		}
		if(lv < 30){
			if(m_battleMode == BATTLE_MODE.NETWORK){
				if(_isWin){
					return 20;
				}else{
					return 8;
				}
			}else{
				if(_isWin){
					return 5;
				}else{
					return 0;
				}
			}
		}
		// From lv 30, offline battles give nothing. Only NETWORK still pays: 10/5 here, then 5/0
		// at lv 40–44, then 2/0 until LEVEL_MAX.
		if(lv < 40){
			if(m_battleMode == BATTLE_MODE.NETWORK){
				if(_isWin){
					return 10;
				}else{
					return 5;
				}
			}else{
				return 0;
			}
		}
		if(lv < 45){
			if(m_battleMode == BATTLE_MODE.NETWORK){
				if(_isWin){
					return 5;
				}else{
					return 0;
				}
			}else{
				return 0;
			}
		}
		// Once exp/100 reaches LEVEL_MAX (49, that is exp 4900), control falls through to return
		// 0, so experience stops growing.
		if(lv < LEVEL_MAX){
			if(m_battleMode == BATTLE_MODE.NETWORK){
				if(_isWin){
					return 2;
				}else{
					return 0;
				}
			}else{
				return 0;
			}
		}
		
		// 経験値固定.
		return 0;		
	}
	
	// セーブデータロード.
	void Load()
	{
        // Es2 を使用 (高速ロードセーブ).
        LoadEs2();
	}
	// セーブデータセーブ.
	public void Save()
	{
        // Es2 を使用 (高速ロードセーブ).
        SaveEs2();
	}
	/// <summary>
	/// Builds the shared ES2Settings once, and the null check makes repeat calls no-ops. Every load
	/// and save call passes this object, so both sides use the same file, location and encryption
	/// settings.
	/// </summary>
	private void Es2Init()
	{
		if(m_es2Setting != null){
			return;
		}
		m_es2Setting = new ES2Settings( SAVEDATA_FILE + SAVEDATA_TAG_SETTING);	// ファイルを指定し、タグは固定ファイル内で共通に扱う.
		m_es2Setting.saveLocation = ES2Settings.SaveLocation.File;
		m_es2Setting.encrypt = true;
		m_es2Setting.encryptionPassword = "ENCRYPTION_PASSWORD";
	}

	/// <summary>
	/// Gives a fresh save its trophy list of 61 entries, all false. Nothing else is reset, so the
	/// other settings keep their current values, which are the field defaults at startup.
	/// </summary>
	void InitData()
	{
		// トロフィーリストの生成.
		m_playerSetting.trophyList = new List<bool>();
		for(int i = 0; i < 61; ++i){
			m_playerSetting.trophyList.Add(false);
		}
	}

    /// <summary>
    /// Null until Es2Init runs; SaveEs2 checks it and refuses to write before a load has set up the
    /// settings.
    /// </summary>
    private static ES2Settings m_es2Setting = null;

	/// <summary>
	/// Es2 を使用したロードセーブ.
	/// </summary>
    void LoadEs2()
    {
		Es2Init();

        // セーブデータの有無.
        if (!ES2.Exists( SAVEDATA_FILE) ){
            // 新規作成.
			InitData();
			Log.Info( "Can't find Save data." );
			return;
        }
		
		// セーブデータのタグ確認.
		if( !ES2.Exists( SAVEDATA_TAG + "SaveDataVersion") ){
			// 新規作成.
			InitData();
			Log.Info( "Can't find Save tag." );
			return;
		}
		// Reads the stored version string. Any difference from SAVEDATA_VERSION, such as a file
		// written as "0.99", leaves the file's contents unread and keeps defaults, so changing
		// SAVEDATA_VERSION makes every existing save be ignored.
		var version = ES2.Load<string>(SAVEDATA_TAG + "SaveDataVersion",m_es2Setting);
		if( SAVEDATA_VERSION.CompareTo(version) != 0){
			// 新規作成.
			InitData();
			Log.Info( "Save data version is not same." );
			return;
		}

		// プレイヤーセットアップ.
		m_playerSetting.name = ES2.Load<string>(SAVEDATA_TAG + "PlayerName",m_es2Setting);
		m_playerSetting.comment = ES2.Load<string>(SAVEDATA_TAG + "PlayerComment",m_es2Setting);
		m_playerSetting.id = ES2.Load<int>(SAVEDATA_TAG + "PlayerId",m_es2Setting);
		m_playerSetting.serial = ES2.Load<string>(SAVEDATA_TAG + "PlayerSerial",m_es2Setting);
		m_playerSetting.nbLocalMode = ES2.Load<int>(SAVEDATA_TAG + "PlayerNbLocalMode",m_es2Setting);
		m_playerSetting.exp = ES2.Load<int>(SAVEDATA_TAG + "PlayerExp",m_es2Setting);
		m_playerSetting.nbWin = ES2.Load<int>(SAVEDATA_TAG + "PlayerNbWin",m_es2Setting);
		m_playerSetting.nbWinNet = ES2.Load<int>(SAVEDATA_TAG + "PlayerNbWinNet",m_es2Setting);
		m_playerSetting.nbWinNetCont = ES2.Load<int>(SAVEDATA_TAG + "PlayerNbWinNetCont",m_es2Setting);
		m_playerSetting.nbBattle = ES2.Load<int>(SAVEDATA_TAG + "PlayerNbBattle",m_es2Setting);
		m_playerSetting.nbBattleNet = ES2.Load<int>(SAVEDATA_TAG + "PlayerNbBattleNet",m_es2Setting);
		// ゲームセットアップ.
		m_gameSetting.roundMax = ES2.Load<int>(SAVEDATA_TAG + "GameRoundMax",m_es2Setting);
		// Difficulty is stored as an int (see the cast in SaveEs2) and cast back to the enum here.
		m_gameSetting.difficulty = (DIFFICULTY)ES2.Load<int>(SAVEDATA_TAG + "GameDifficulty",m_es2Setting);
		m_gameSetting.isSaveReplay = ES2.Load<bool>(SAVEDATA_TAG + "GameIsSaveReplay",m_es2Setting);
		// コントローラセットアップ.
		m_controllerSetting.vertical = ES2.Load<int>(SAVEDATA_TAG + "ControllerVertical",m_es2Setting);
		m_controllerSetting.sp = ES2.Load<int>(SAVEDATA_TAG + "ControllerSp",m_es2Setting);
		m_controllerSetting.atkLeft = ES2.Load<int>(SAVEDATA_TAG + "ControllerAtkLeft",m_es2Setting);
		m_controllerSetting.atkRight = ES2.Load<int>(SAVEDATA_TAG + "ControllerAtkRight",m_es2Setting);
		m_controllerSetting.atkCenter = ES2.Load<int>(SAVEDATA_TAG + "ControllerAtkCenter",m_es2Setting);
		m_controllerSetting.pause = ES2.Load<int>(SAVEDATA_TAG + "ControllerPause",m_es2Setting);
		// ビデオセットアップ.
		m_videoSetting.width = ES2.Load<int>(SAVEDATA_TAG + "VideoWidth",m_es2Setting);
		m_videoSetting.height = ES2.Load<int>(SAVEDATA_TAG + "VideoHeight",m_es2Setting);
		m_videoSetting.isFullScreen = ES2.Load<bool>(SAVEDATA_TAG + "VideoIsFullScreen",m_es2Setting);
		m_videoSetting.qualityLevel = ES2.Load<int>(SAVEDATA_TAG + "VideoQualityLevel",m_es2Setting);
		m_videoSetting.isShowFps = ES2.Load<bool>(SAVEDATA_TAG + "VideoIsShowFps",m_es2Setting);

		// サウンドセットアップ.
		m_soundSetting.bgmVolume = ES2.Load<int>(SAVEDATA_TAG + "SoundBgmVolume",m_es2Setting);
		m_soundSetting.seVolume = ES2.Load<int>(SAVEDATA_TAG + "SoundSeVolume",m_es2Setting);
		m_soundSetting.voiceVolume = ES2.Load<int>(SAVEDATA_TAG + "SoundVoiceVolume",m_es2Setting);
		// トロフィーリストセットアップ.
		m_playerSetting.trophyList = ES2.LoadList<bool>(SAVEDATA_TAG + "PlayerTrophyList",m_es2Setting);
		
        // Log 出力.
		Log.Info("Loaded save data.(ES2)");
    }
	
	/// <summary>
	/// Es2 を使用したセーブ.
	/// </summary>
    void SaveEs2()
    {
		// Saving only works after LoadEs2 has run Es2Init, which Awake arranges. Without it, the
		// method logs an error and writes nothing.
		if(m_es2Setting == null){
			Log.Error("Don't init Es2.");
			return;
		}
		
		// セーブデータ バージョン.
		ES2.Save(SAVEDATA_VERSION,SAVEDATA_TAG + "SaveDataVersion",m_es2Setting);

		// プレイヤーセットアップ.
		ES2.Save(m_playerSetting.name,SAVEDATA_TAG + "PlayerName",m_es2Setting);
		ES2.Save(m_playerSetting.comment,SAVEDATA_TAG + "PlayerComment",m_es2Setting);
		ES2.Save(m_playerSetting.id,SAVEDATA_TAG + "PlayerId",m_es2Setting);
		ES2.Save(m_playerSetting.serial,SAVEDATA_TAG + "PlayerSerial",m_es2Setting);
		ES2.Save(m_playerSetting.nbLocalMode,SAVEDATA_TAG + "PlayerNbLocalMode",m_es2Setting);
		ES2.Save(m_playerSetting.exp,SAVEDATA_TAG + "PlayerExp",m_es2Setting);
		ES2.Save(m_playerSetting.nbWin,SAVEDATA_TAG + "PlayerNbWin",m_es2Setting);
		ES2.Save(m_playerSetting.nbWinNet,SAVEDATA_TAG + "PlayerNbWinNet",m_es2Setting);
		ES2.Save(m_playerSetting.nbWinNetCont,SAVEDATA_TAG + "PlayerNbWinNetCont",m_es2Setting);
		ES2.Save(m_playerSetting.nbBattle,SAVEDATA_TAG + "PlayerNbBattle",m_es2Setting);
		ES2.Save(m_playerSetting.nbBattleNet,SAVEDATA_TAG + "PlayerNbBattleNet",m_es2Setting);
		// ゲームセットアップ.
		ES2.Save(m_gameSetting.roundMax,SAVEDATA_TAG + "GameRoundMax",m_es2Setting);
		// Written as an int to match the int load in LoadEs2.
		ES2.Save((int)m_gameSetting.difficulty,SAVEDATA_TAG + "GameDifficulty",m_es2Setting);
		ES2.Save(m_gameSetting.isSaveReplay,SAVEDATA_TAG + "GameIsSaveReplay",m_es2Setting);
		// コントローラセットアップ.
		ES2.Save(m_controllerSetting.vertical,SAVEDATA_TAG + "ControllerVertical",m_es2Setting);
		ES2.Save(m_controllerSetting.sp,SAVEDATA_TAG + "ControllerSp",m_es2Setting);
		ES2.Save(m_controllerSetting.atkLeft,SAVEDATA_TAG + "ControllerAtkLeft",m_es2Setting);
		ES2.Save(m_controllerSetting.atkRight,SAVEDATA_TAG + "ControllerAtkRight",m_es2Setting);
		ES2.Save(m_controllerSetting.atkCenter,SAVEDATA_TAG + "ControllerAtkCenter",m_es2Setting);
		ES2.Save(m_controllerSetting.pause,SAVEDATA_TAG + "ControllerPause",m_es2Setting);
		// ビデオセットアップ.
		ES2.Save(m_videoSetting.width,SAVEDATA_TAG + "VideoWidth",m_es2Setting);
		ES2.Save(m_videoSetting.height,SAVEDATA_TAG + "VideoHeight",m_es2Setting);
		ES2.Save(m_videoSetting.isFullScreen,SAVEDATA_TAG + "VideoIsFullScreen",m_es2Setting);
		ES2.Save(m_videoSetting.qualityLevel,SAVEDATA_TAG + "VideoQualityLevel",m_es2Setting);
		ES2.Save(m_videoSetting.isShowFps,SAVEDATA_TAG + "VideoIsShowFps",m_es2Setting);

		// サウンドセットアップ.
		ES2.Save(m_soundSetting.bgmVolume,SAVEDATA_TAG + "SoundBgmVolume",m_es2Setting);
		ES2.Save(m_soundSetting.seVolume,SAVEDATA_TAG + "SoundSeVolume",m_es2Setting);
		ES2.Save(m_soundSetting.voiceVolume,SAVEDATA_TAG + "SoundVoiceVolume",m_es2Setting);
		// トロフィーリストセットアップ.
		ES2.Save(m_playerSetting.trophyList,SAVEDATA_TAG + "PlayerTrophyList",m_es2Setting);

        // Log 出力.
		Log.Info("Saved save data. (ES2)");
    }
}
