/*
 * Runs the online lobby screen as a per-frame state machine: a version check over HTTP, optional
 * name entry, connecting through PhotonController, then a selection phase where the player moves a
 * cursor among chat input, comment, player list, room toggle, random match and exit. Update runs a
 * step's entry action once when m_step changes, then polls the current step for its exit
 * condition, so steps hand over only by assigning m_step. Dialogs go through the shared CmnWindow,
 * and waiting steps advance when it closes. SetBegin must run first, since Update does nothing
 * until it finds the PhotonController; CmnConfig carries player and opponent data between lobby
 * and battle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LobbyController : CmnBase
{
    /// <summary>
    /// Found in SetBegin on the BattleController object; while it is null, Update returns at once.
    /// </summary>
    private PhotonController m_photonController;

    public LobbyNameEntry m_nameEntry;
    public LobbyMessageList m_message;
    public LobbyPlayerList m_player;
    public LobbyInput m_inputMessage;
    public UILabel m_playerName;
    public UILabel m_playerLv;
    public UILabel m_playerRecord;
    public LobbyInput m_comment;
    public GameObject m_goPlayerListCover;
    /// <summary>
    /// Indexed by CURSOR values, so the list order must match the enum from INPUT to EXIT; the
    /// PERMISSION entry's isOn also mirrors isJoinRoom.
    /// </summary>
    public List<LobbyBtn> m_cursorList;

    /// <summary>
    /// NO restarts the flow at VER_CHECK; BATTLE and END wait here until the owner reads isBattle
    /// or isEnd.
    /// </summary>
    enum STEP
    {
        NO,
        VER_CHECK,
        NEED_VER_UP,
        NAME_ENTRY,
        CONNECT,
        OPEN,
        SELECT,
        CONF,
        ERR_RANDOM,
        LEAVE_ROOM,
        JOIN_ROOM,
        CONF_BATTLE,
        BATTLE,
        FAILURE,
        DISCONNECT,
        CANT_CONNECT,
        CANT_CONNECT_PHOTON,
        CLOSE,
        END,
        MAX,
    }

    /// <summary>
    /// Values double as indices into m_cursorList and CURSOR_TBL; MAX means no button is
    /// highlighted yet.
    /// </summary>
    enum CURSOR
    {
        INPUT = 0,
        COMMENT,
        PLAYER_LIST,
        PERMISSION,
        RANDOM,
        EXIT,
        MAX,
    }

    /// <summary>
    /// One navigation row: the item the cursor moves to from a given item for each stick direction.
    /// </summary>
    class Cursor
    {
        public CURSOR up;
        public CURSOR down;
        public CURSOR right;
        public CURSOR left;
        public Cursor( CURSOR _up, CURSOR _down, CURSOR _right, CURSOR _left )
        {
            up = _up;
            down = _down;
            right = _right;
            left = _left;
        }
    }

    private STEP m_step = STEP.NO;
    /// <summary>
    /// Compared with m_step each frame so a step's entry action runs only once; m_stepTime counts
    /// seconds since that entry.
    /// </summary>
    private STEP m_stepHis = STEP.NO;
    private float m_stepTime = 0f;
    /// <summary>
    /// Delay CLOSE waits before END; it stays zero, so CLOSE ends on the frame after entry, once
    /// m_stepTime has grown past zero.
    /// </summary>
    private float m_endTime = 0f;

    private CURSOR m_cursor = CURSOR.MAX;
    /// <summary>
    /// Tracks the highlighted button so UpdateSelect moves the highlight and plays the select sound
    /// only when the cursor changes.
    /// </summary>
    private CURSOR m_cursorHis = CURSOR.MAX;
    /// <summary>
    /// Counts down from CURSOR_TIME after each cursor change; while positive, stick input is
    /// ignored.
    /// </summary>
    private float m_cursorTime = 0f;

    /// <summary>
    /// Room to join after confirmation; an empty name means a random match.
    /// </summary>
    private string m_joinRoomName = string.Empty;

    /// <summary>
    /// Endpoint that RequestVerCheck posts the client version to.
    /// </summary>
    private readonly string VERCHECK_SERVER_URL = "http://203.0.113.10:8080/ISAuthServer/system/systemVersionGetter";

    /// <summary>
    /// Written by the RequestVerCheck coroutine and read by the VER_CHECK step to choose the next
    /// step.
    /// </summary>
    private bool m_isRequesting = false;
    private float m_responseTime;
    /// <summary>
    /// Seconds allowed for the version check reply and for the Photon connection.
    /// </summary>
    private readonly float TIME_OUT = 30f;
    private bool m_isServerError = false;
    private bool m_isNeedVerUp = false;

    /// <summary>
    /// Rows follow CURSOR order, each giving up, down, right, left. From INPUT, up wraps to
    /// PERMISSION and right goes to PLAYER_LIST; from RANDOM, right goes to EXIT and left to
    /// PERMISSION.
    /// </summary>
    private readonly Cursor[] CURSOR_TBL = new Cursor[]
    {
        new Cursor( CURSOR.PERMISSION, CURSOR.COMMENT, CURSOR.PLAYER_LIST, CURSOR.PLAYER_LIST ),
        new Cursor( CURSOR.INPUT, CURSOR.PERMISSION, CURSOR.PLAYER_LIST, CURSOR.PLAYER_LIST ),
        new Cursor( CURSOR.PLAYER_LIST, CURSOR.PLAYER_LIST, CURSOR.INPUT, CURSOR.INPUT ),
        new Cursor( CURSOR.COMMENT, CURSOR.INPUT, CURSOR.RANDOM, CURSOR.PLAYER_LIST ),
        new Cursor( CURSOR.COMMENT, CURSOR.INPUT, CURSOR.EXIT, CURSOR.PERMISSION ),
        new Cursor( CURSOR.COMMENT, CURSOR.INPUT, CURSOR.PERMISSION, CURSOR.RANDOM ),
    };

    private readonly float CURSOR_TIME = 0.2f;
    /// <summary>
    /// Stick deflection beyond plus or minus 0.8 counts as a direction; anything smaller leaves the
    /// cursor where it is.
    /// </summary>
    private readonly float INPUT_RATE = 0.8f;

    public bool isEnd
    {
        get { return m_step == STEP.END; }
    }

    public bool isBattle
    {
        get { return m_step == STEP.BATTLE; }
    }

    /// <summary>
    /// Activates the lobby and binds it to the PhotonController. If the last battle had a known
    /// opponent level and did not end in a disconnect, the result is posted to chat first. The
    /// opponent fields are then cleared, so reopening the lobby without a new battle posts nothing.
    /// </summary>
    public void SetBegin()
    {
        gameObject.SetActive( true );

        GameObject go = GameObject.Find( "BattleController" );

        m_photonController = go.GetSafeComponent<PhotonController>();

        Assert( m_photonController != null, "Can't find PhotonController" );

        if( CmnConfig.GetInstance().playerLvEnemy > 0 && CmnConfig.GetInstance().isDisconnectBattle == false )
        {
            // 対戦結果送信
            SendBattleResultStr();
        }

        CmnConfig.GetInstance().isDisconnectBattle = false;
        CmnConfig.GetInstance().playerNameEnemy = string.Empty;
        CmnConfig.GetInstance().playerLvEnemy = 0;
    }

    public void SetDestroy()
    {
        UnityEngine.Object.Destroy( gameObject );
    }

    /// <summary>
    /// Hides name entry and the player-list cover, and blanks the profile labels until SetOpen
    /// fills them.
    /// </summary>
    void Awake()
    {
        m_nameEntry.gameObject.SetActive( false );
        m_goPlayerListCover.SetActive( false );

        m_playerName.text = string.Empty;
        m_playerLv.text = string.Empty;
        m_playerRecord.text = string.Empty;
    }

    /// <summary>
    /// Each activation restarts from NO, which moves to VER_CHECK on the next Update, so the
    /// version check repeats every time the lobby is shown.
    /// </summary>
    void OnEnable()
    {
        m_step = STEP.NO;
    }

    void Update()
    {
        // 手動でProゲーム終了時に実行される可能性
        if (m_photonController == null)
        {
            return;
        }

        // Entry actions run on the first Update after m_step changes, before that step's polling
        // below; m_stepTime restarts at zero here.
        if (m_stepHis != m_step)
        {
            m_stepHis = m_step;
            m_stepTime = 0f;

            switch (m_step)
            {
                case STEP.VER_CHECK:
                    StartCoroutine(RequestVerCheck());
                    break;
                case STEP.NEED_VER_UP:
                    CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, "新しいバージョンがリリースされています\nサポートページからバージョンアップしてください\n\nhttp://www.game-support.example/");
                    break;
                case STEP.NAME_ENTRY:
                    m_nameEntry.gameObject.SetActive(true);
                    break;
                case STEP.CONNECT:
                    m_photonController.SetConnect();
                    break;
                case STEP.OPEN:
                    {
                        SetOpen();
                        // Starting item; UpdateSelect highlights it when it differs from
                        // m_cursorHis.
                        m_cursor = CURSOR.INPUT; // 初期カーソル
                    }
                    break;
                case STEP.SELECT:
                    {
                        // Runs on every return to SELECT, including after CONF, ERR_RANDOM and
                        // FAILURE.
                        m_photonController.Reset();
                    }
                    break;
                case STEP.CONF:
                    {
                        string str;

                        // An empty name comes from the RANDOM button; otherwise the dialog names
                        // m_player's selected rival.
                        if( m_joinRoomName.Length == 0 )
                        {
                            str = "ランダムで対戦を申し込みますか？";
                        }
                        else
                        {
                            str = m_player.rivalName;
                            str += "さんに、対戦を申し込みますか？";
                        }

                        CmnWindow.GetInstance().Open(CmnWindow.MODE.SELECT, str);
                    }
                    break;
                case STEP.ERR_RANDOM:
                    {
                        string str = "対戦相手が見つかりません";

                        CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, str);
                    }
                    break;
                case STEP.LEAVE_ROOM:
                    m_photonController.LeaveRoom();
                    break;
                case STEP.JOIN_ROOM:
                    {
                        // Same rule as the confirmation: empty means a random room, otherwise the
                        // rival's room chosen in SELECT.
                        if( m_joinRoomName.Length == 0 )
                        {
                            m_photonController.JoinRandomRoom();
                        }
                        else
                        {
                            m_photonController.JoinRoom( m_joinRoomName );
                        }
                    }
                    break;
                case STEP.CONF_BATTLE:
                    {
                        string str = CmnConfig.GetInstance().playerNameEnemy + "さん(Lv" + CmnConfig.GetInstance().playerLvEnemy + ")から対戦を挑まれました";

                        CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, str);
                    }
                    break;
                case STEP.BATTLE:
                    {
                    }
                    break;
                case STEP.FAILURE:
                    {
                        string str = "マッチングに失敗しました";

                        CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, str);
                    }
                    break;
                case STEP.DISCONNECT:
                    {

                        string str = "サーバーとの接続が切断されました";

                        CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, str);

                        // Marks the battle as disconnected so the next SetBegin skips posting a
                        // result.
                        CmnConfig.GetInstance().isDisconnectBattle = true;
                    }
                    break;
                case STEP.CANT_CONNECT:
                    {
                        CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, "ロビーサーバーに接続することができません");
                    }
                    break;
                case STEP.CANT_CONNECT_PHOTON:
                    {
                        CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, "マッチングサーバーに接続することができません");
                    }
                    break;
                case STEP.CLOSE:
                    {
                        SetClose();
                    }
                    break;
            }
        }

        // Each step waits for its exit condition and assigns the next step; the new step's entry
        // action runs on the following frame.
        switch ( m_step )
        {
            case STEP.NO:
                m_step = STEP.VER_CHECK;                
                break;

            case STEP.VER_CHECK:
                // StartCoroutine runs RequestVerCheck up to its first yield, so m_isRequesting is
                // already true when this first runs. After the reply, the checks apply in priority
                // order: server error, required update, default name needing entry, then connect.
                if (!m_isRequesting)
                {
                    if (m_isServerError)
                    {
                        m_step = STEP.CANT_CONNECT;
                    }
                    else if (m_isNeedVerUp)
                    {
                        m_step = STEP.NEED_VER_UP;
                    }
                    else if (CmnConfig.GetInstance().playerSetting.name.CompareTo(CmnConfig.PLAYER_NAME_DEF) == 0)
                    {
                        m_step = STEP.NAME_ENTRY;
                    }
                    else
                    {
                        m_step = STEP.CONNECT;
                    }
                }

                // The coroutine resets m_responseTime when it sends and when it replies, so this
                // measures how long the request has been outstanding; past 30 seconds the lobby
                // reports it cannot connect.
                m_responseTime += GetDeltaTime();
                if (m_responseTime > TIME_OUT)
                {
                    m_step = STEP.CANT_CONNECT;
                }
                break;

            case STEP.NEED_VER_UP:
                // Dismissing the update notice ends the lobby.
                if (!CmnWindow.GetInstance().isOpen)
                {
                    m_step = STEP.END;
                }
                break;

            case STEP.NAME_ENTRY:
                if (m_nameEntry.isEnd)
                {
                    m_step = STEP.CONNECT;
                    m_nameEntry.gameObject.SetActive(false);
                }
                break;

            case STEP.CONNECT:
                // The first connection posts a login announcement; isLoginLobby stops repeats on
                // later reopenings until EXIT clears it.
                if (PhotonNetwork.connected)
                {
                    m_step = STEP.OPEN;

                    if (CmnConfig.GetInstance().isLoginLobby == false)
                    {
                        // ログイン情報送信
                        string str = LobbyMessageParser.LOGIN_MESSAGE;
                        str += CmnConfig.GetInstance().playerSetting.name + "さん(Lv" + CmnConfig.GetInstance().playerSetting.level + ")がログインしました";

                        m_inputMessage.SendStr(str);

                        CmnConfig.GetInstance().isLoginLobby = true;
                    }                    
                }


                // m_stepTime restarts on entering CONNECT, so the 30 second limit covers only the
                // connection attempt.
                if (m_stepTime > TIME_OUT)
                {
                    m_step = STEP.CANT_CONNECT_PHOTON;
                }
                break;

            case STEP.OPEN:
                // Input is accepted only after the controller reports that the lobby was joined.
                if (m_photonController.isJoinLobby)
                {
                    m_step = STEP.SELECT;
                }
                break;

            case STEP.SELECT:
                {
                    UpdateSelect();
                }
                break;

            case STEP.CONF:
                if (!CmnWindow.GetInstance().isOpen)
                {
                    // Joins only if the dialog was accepted and the controller reports
                    // isLeaveRoom; a cancel or any other state returns to SELECT.
                    if (CmnWindow.GetInstance().isOk && m_photonController.isLeaveRoom)
                    {
                        m_step = STEP.JOIN_ROOM;
                    }
                    else
                    {
                        m_step = STEP.SELECT;
                    }
                }
                break;

            case STEP.ERR_RANDOM:
                if (!CmnWindow.GetInstance().isOpen)
                {
                    m_step = STEP.SELECT;
                }
                break;
            
            case STEP.LEAVE_ROOM:
                if (m_photonController.isLeaveRoom)
                {
                    m_step = STEP.JOIN_ROOM;
                }
                break;

            case STEP.JOIN_ROOM:
                // Stays here until the join either succeeds and hands over to the battle, or
                // fails.
                if (m_photonController.isJoinSuccess)
                {
                    m_step = STEP.BATTLE;
                }
                else if( m_photonController.isJoinFailure )
                {
                    m_step = STEP.FAILURE;
                }
                break;

            case STEP.CONF_BATTLE:
                if (!CmnWindow.GetInstance().isOpen)
                {
                    // The match announcement goes out only after the challenge notice is
                    // dismissed.
                    SendBattleBeginStr();
                    m_step = STEP.BATTLE;
                }
                break;

            case STEP.BATTLE:
                break;

            case STEP.FAILURE:
                if (!CmnWindow.GetInstance().isOpen)
                {
                    if( m_photonController.isLeaveRoom )
                    {
                        // ルーム作成に失敗してもLeaveRoomした後にJoinロビーして
                        // ロビーリストの更新をしなければ再度ルームリストに登録してもらえない
                        m_photonController.CreateRoom();
                    }
                    // Returns to SELECT whether or not a room was created again.
                    m_step = STEP.SELECT;
                }
                break;

            case STEP.DISCONNECT:
                if (!CmnWindow.GetInstance().isOpen)
                {
                    m_step = STEP.CLOSE;
                }

                break;
            case STEP.CANT_CONNECT:
            case STEP.CANT_CONNECT_PHOTON:
                if (!CmnWindow.GetInstance().isOpen)
                {
                    m_step = STEP.END;
                }
                break;

            case STEP.CLOSE:
                if (m_stepTime > m_endTime)
                {
                    m_step = STEP.END;
                }
                break;

            case STEP.END:
                break;
        }

		
        // Added after polling, so a step's first poll sees zero elapsed time.
        m_stepTime += GetDeltaTime();

        // A lost connection overrides every step except CLOSE and END, BATTLE included.
        if (m_step != STEP.CLOSE && m_step != STEP.END)
        {
            if (m_photonController.isDisconnected)
            {
                m_step = STEP.DISCONNECT;
            }
        }

        // This check runs last, so when it matches it takes precedence over any step set earlier
        // in the same frame.
        if( m_step != STEP.BATTLE )
        {
            // 対戦が開始しているのにチャレンジャー情報が入ってくるということは、
            // 対戦が終了して切断した時の挑戦があった状態

            // マスタークライアントが切断してMasterClient情報が無いときの処理
            if (m_photonController.isJoinSuccess && m_photonController.isChallengerComing && CmnConfig.GetInstance().playerLvEnemy > 0)
            {
                m_step = STEP.CONF_BATTLE;
            }
        }
    }

    /// <summary>
    /// Fills the profile panel from saved settings; for example, 12 battles and 7 wins show as
    /// "12戦7勝". It also preloads the comment box with the saved comment.
    /// </summary>
    private void SetOpen()
    {
        m_playerName.text = CmnConfig.GetInstance().playerSetting.name;

        int lv = CmnConfig.GetInstance().playerSetting.level;

        m_playerLv.text = "Lv " + lv;
        m_playerRecord.text = CmnConfig.GetInstance().playerSetting.nbBattle +
                              "戦" +
                              CmnConfig.GetInstance().playerSetting.nbWin +
                              "勝";

        m_comment.str = CmnConfig.GetInstance().playerSetting.comment;
    }

    private void SetClose()
    {

    }

    /// <summary>
    /// Runs every frame in SELECT. It updates the highlight, reads the stick, acts on the decide
    /// button for the current item, takes any new room list, and keeps the PERMISSION toggle and
    /// the player-list cover in step with isJoinRoom.
    /// </summary>
    private void UpdateSelect()
    {
        // The highlight follows m_cursor one frame late: the old button is cleared, the new one
        // set, and the move delay restarted.
        if (m_cursor != m_cursorHis)
        {
            // The MAX check covers the first call, when no button had been highlighted.
            if( m_cursor < CURSOR.MAX )
            {
                m_cursorList[(int)m_cursor].isAct = true;
            }
            if( m_cursorHis < CURSOR.MAX )
            {
                m_cursorList[(int)m_cursorHis].isAct = false;
            }

            m_cursorHis = m_cursor;

            m_cursorTime = CURSOR_TIME;

            SoundManager.GetInstance().PlaySe("se_menu_select_01");
        }

        // Read after the highlight update, so a move made now is shown on the next frame.
        m_cursor = GetCursor();

        if (m_cursorTime > 0f)
        {
            m_cursorTime -= GetDeltaTime();
        }

        if ( CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE) )
        {
            switch (m_cursor)
            {
                case CURSOR.PLAYER_LIST:
                    {
                        // The selected rival's room is kept for the JOIN_ROOM step.
                        m_joinRoomName = m_player.rival.room;

                        m_step = STEP.CONF;

                        SoundManager.GetInstance().PlaySe("se_menu_enter_02");
                    }
                    break;

                case CURSOR.PERMISSION:
                    {
                        // Creates a room when isLeaveRoom is set or leaves one when isJoinRoom is
                        // set, then calls SetRoomProp either way.
                        if( m_photonController.isLeaveRoom )
                        {
                            m_photonController.CreateRoom();
                        }
                        else if( m_photonController.isJoinRoom )
                        {
                            m_photonController.LeaveRoom();
                        }

                        m_photonController.SetRoomProp();

                        Log.Info("ConnectState :" + m_photonController.connectionState);

                        SoundManager.GetInstance().PlaySe("se_menu_select_02" );
                    }
                    break;

                case CURSOR.RANDOM:
                    {
                        // With no rivals listed, a random request shows the not-found message
                        // instead of a confirmation.
                        if (m_player.nbRival > 0)
                        {
                            m_joinRoomName = string.Empty;

                            m_step = STEP.CONF;
                        }
                        else
                        {
                            m_step = STEP.ERR_RANDOM;
                        }
                        SoundManager.GetInstance().PlaySe("se_menu_enter_02");
                    }
                    break;

                case CURSOR.COMMENT:
                    {
                        // Only a changed comment is published through SetRoomProp; an unchanged
                        // one plays the cancel sound.
                        if( m_comment.isChange )
                        {
                            m_photonController.SetRoomProp();
                            m_comment.isChange = false;
                            SoundManager.GetInstance().PlaySe( "se_menu_select_02" );
                        }
                        else
                        {
                            SoundManager.GetInstance().PlaySe( "se_menu_cansel_02" );
                        }
                    }
                    break;

                case CURSOR.EXIT:
                    {
                        // ログアウト情報送信
                        string str = LobbyMessageParser.LOGOUT_MESSAGE;
                        str += CmnConfig.GetInstance().playerSetting.name + "さん(Lv" + CmnConfig.GetInstance().playerSetting.level + ")がログアウトしました";

                        m_inputMessage.SendStr(str);

                        // Cleared so the next connection posts a login message again.
                        CmnConfig.GetInstance().isLoginLobby = false;

                        m_step = STEP.CLOSE;
                        SoundManager.GetInstance().PlaySe("se_menu_enter_02");
                    }
                    break;

                default:
                    break;
            }
        }

        // The flag is cleared after copying, so each room list update is taken once.
        if (m_photonController.isUpdateRoomList)
        {
            m_player.roomList = m_photonController.roomList;

            m_photonController.isUpdateRoomList = false;
        }

        m_player.UpdateSelect();

        m_cursorList[(int)CURSOR.PERMISSION].isOn = m_photonController.isJoinRoom;

        m_goPlayerListCover.SetActive( m_photonController.isJoinRoom );

        // While in a room, the cursor is moved off the covered player list, and a list that still
        // shows rivals is emptied.
        if( m_photonController.isJoinRoom )
        {
            if( m_cursor == CURSOR.PLAYER_LIST )
            {
                m_cursor = CURSOR.PERMISSION;
            }

            if( m_player != null )
            {
                if ( m_player.nbRival > 0 )
                {
                    m_player.roomList = new RoomInfo[0];
                }
            }
        }
    }

    /// <summary>
    /// Keeps the current item while either text box is being edited, while the move delay runs, or
    /// while the current button reports isInput. Otherwise one stick direction past INPUT_RATE
    /// picks the neighbour from CURSOR_TBL, with horizontal checked before vertical.
    /// </summary>
    private CURSOR GetCursor()
    {
        if( m_inputMessage.isInput || m_comment.isInput )
        {
            return m_cursor;
        }

        if (m_cursorTime > 0f)
        {
            return m_cursor;
        }
        
        if (m_cursorList[(int)m_cursor].isInput)
        {
            return m_cursor;
        }

        CURSOR cursor = m_cursor;

        if ( Input.GetAxis("Horizontal") > INPUT_RATE )
        {
            cursor = CURSOR_TBL[(int)m_cursor].right;
        }
        else if (Input.GetAxis("Horizontal") < -INPUT_RATE)
        {
            cursor = CURSOR_TBL[(int)m_cursor].left;
        }
        else if (Input.GetAxis("Vertical") > INPUT_RATE)
        {
            cursor = CURSOR_TBL[(int)m_cursor].up;
        }
        else if (Input.GetAxis("Vertical") < -INPUT_RATE)
        {
            cursor = CURSOR_TBL[(int)m_cursor].down;
        }

        // PLAYER_LIST is unreachable while in a room or with no rivals. The move is cancelled, and
        // a cursor already there is pushed to PERMISSION; for example, right from INPUT would give
        // PLAYER_LIST, so the cursor stays on INPUT.
        if( m_photonController.isJoinRoom || m_player.nbRival == 0 )
        {
            if( cursor == CURSOR.PLAYER_LIST )
            {
                if (m_cursor == CURSOR.PLAYER_LIST)
                {
                    m_cursor = CURSOR.PERMISSION;
                }

                cursor = m_cursor;
            }
        }

        return cursor;
    }

    /// <summary>
    /// Clears both result flags before posting, so a repeat check starts fresh. A transport error
    /// sets m_isServerError; otherwise CheckVersion decides whether an update is needed.
    /// </summary>
    IEnumerator RequestVerCheck()
    {
        Log.Info("Request VersionCheck Server");

        m_isRequesting = true;
        m_responseTime = 0f;

        m_isServerError = false;
        m_isNeedVerUp = false;

        WWWForm form = new WWWForm();

        form.AddField("pkvr", CmnConfig.VERSION);
        
        WWW www = new WWW(VERCHECK_SERVER_URL, form);

        yield return www;

        m_isRequesting = false;
        m_responseTime = 0f;

        if (string.IsNullOrEmpty(www.error) == false)
        {
            Log.Info("ServerError: " + www.error);
            m_isServerError = true;
        }
        else
        {
		    m_isNeedVerUp = CheckVersion(www.text);
        }		
    }	

    /// <summary>
    /// The reply only has to contain the client's version string somewhere; any reply without it,
    /// including an empty one, asks for an update.
    /// </summary>
    private bool CheckVersion( string _log )
	{
		Log.Info("CheckVersion: " + _log);
		if( _log.Contains( CmnConfig.VERSION ) )
		{
			return false;
		}
		
		return true;
	}

    /// <summary>
    /// Builds the battle-start chat line behind the parser's marker, opponent first and this player
    /// second, then sends it through the chat input.
    /// </summary>
    private void SendBattleBeginStr()
    {
        string str = LobbyMessageParser.BATTLE_BEGIN_MESSAGE;
        str += CmnConfig.GetInstance().playerNameEnemy + "さん(Lv";
        str += CmnConfig.GetInstance().playerLvEnemy.ToString();
        str += ") 対 ";
        str += CmnConfig.GetInstance().playerSetting.name + "さん(Lv";
        str += CmnConfig.GetInstance().playerSetting.level;
        str += ")";
        str += "の対戦が開始されました";

        m_inputMessage.SendStr(str);
    }

    /// <summary>
    /// Posts only when nbWinNetCont is above zero. If every battle was won, for example 3 of 3, it
    /// reports a clean win; with 3 battles and 2 wins the text ends "に2勝1敗で勝利しました".
    /// </summary>
    private void SendBattleResultStr()
    {
        CmnConfig config = CmnConfig.GetInstance();

        string str = LobbyMessageParser.BATTLE_RESULT_MESSAGE;
        
        if (CmnConfig.GetInstance().playerSetting.nbWinNetCont > 0)
        {
            // 自分の連戦数が０でなければ名前を入れた方が良い

            str += CmnConfig.GetInstance().playerSetting.name + "さん(Lv";
            str += CmnConfig.GetInstance().playerSetting.level;
            str += ")が";

            // 敵が切断していなければ連戦数が現在戦ってる相手の敵名前
            // 相手が切断してたら終了情報を受信した時に記録試合が敵の名前

            str += CmnConfig.GetInstance().playerNameEnemy + "さん(Lv";
            str += CmnConfig.GetInstance().playerLvEnemy.ToString();
            str += ")";

            if (config.battleResultNbBattle == config.battleResultNbWin)
            {
                str += "に完勝しました";
            }
            else
            {
                str += "に" + config.battleResultNbWin.ToString() + "勝";
                str += (config.battleResultNbBattle - config.battleResultNbWin).ToString() + "敗";
                str += "で勝利しました";
            }

            m_inputMessage.SendStr(str);
        }
    }
}
