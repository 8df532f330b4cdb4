/*
 * Wraps PhotonNetwork for the lobby and a two-player match. Public methods send requests: connect,
 * create, join, leave, disconnect, and send the character choice and battle step. Photon's
 * callbacks answer by setting flags and the room list, which callers poll through the properties.
 * Custom events carry the rival's character choice and battle step into CmnConfig and queue the
 * rival's per-frame inputs. Once actors exist, LateUpdate sends this player's input every frame
 * and feeds queued rival inputs one per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Photon の接続管理：ロビー（接続、ルームの一覧、作成、入室、退室）と、対戦中の相手とのやり取り
/// </summary>
public class PhotonController : CmnBase
{
	public const byte EVENT_CHARA_SEL = 1;		// キャラ選択情報 object[]{ (int)type, decided }
	public const byte EVENT_BATTLE_STEP = 2;	// 戦闘ステップ int
	public const byte EVENT_INPUT = 3;			// 1フレームの入力 ActorInput

	/// <summary>
	/// Room capacity and the isReady test both use this count of two.
	/// </summary>
	private readonly int ROOM_PLAYER_MAX = 2;		// 対戦は二人

	private bool m_isConnect = false;				// 接続を要求した
	private bool m_isJoinLobby = false;
	private bool m_isJoinSuccess = false;
	private bool m_isJoinFailure = false;
	private bool m_isChallengerComing = false;
	private bool m_isDisconnected = false;
	private bool m_isRivalDisconnected = false;
	/// <summary>
	/// Starts empty, so roomList is not null before the first list update.
	/// </summary>
	private RoomInfo[] m_roomList = new RoomInfo[0];

	private ActorController m_actorMyself;		// 自分の機体
	private ActorController m_actorRival;		// 相手の機体（入力は相手から）
	private ActorInput m_inputMyself;				// 自分の機体がこのフレームに使う入力
	private List<ActorInput> m_rivalInputList = new List<ActorInput>();

	public bool isUpdateRoomList;					// ルーム一覧が更新された（受け取った側が下げる）

	public string connectionState { get { return PhotonNetwork.connectionStateDetailed.ToString(); } }
	public bool isJoinLobby { get { return m_isJoinLobby; } }
	/// <summary>
	/// Leaving counts as done once the state is back to JoinedLobby.
	/// </summary>
	public bool isLeaveRoom { get { return PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby; } }
	public bool isJoinRoom { get { return PhotonNetwork.connectionStateDetailed == PeerState.Joined; } }
	public bool isJoinSuccess { get { return m_isJoinSuccess; } }
	public bool isJoinFailure { get { return m_isJoinFailure; } }
	public bool isChallengerComing { get { return m_isChallengerComing; } }
	public bool isDisconnected { get { return m_isDisconnected; } }
	public RoomInfo[] roomList { get { return m_roomList; } }
	/// <summary>
	/// True only while a room exists and holds exactly two players.
	/// </summary>
	public bool isReady { get { return PhotonNetwork.room != null && PhotonNetwork.room.playerCount == ROOM_PLAYER_MAX; } }
	public bool isOwnDisconnected { get { return m_isDisconnected; } }
	public bool isRivalDisconnected { get { return m_isRivalDisconnected; } }

	void OnEnable()
	{
		// Events are handled only while this component is enabled.
		PhotonNetwork.OnEventCall += OnEvent;
	}

	void OnDisable()
	{
		PhotonNetwork.OnEventCall -= OnEvent;
	}

	/// <summary>
	/// 入力の送受信：自分の入力を送り、届いた相手の入力を1フレームに一つずつ相手の機体へ
	/// </summary>
	void LateUpdate()
	{
		if( m_actorMyself == null ) {
			return;
		}
		// ResetInput は入力を作り直すので、前のフレームに持った入力が このフレームの Exec で埋まった入力
		if( m_inputMyself != null ) {
			// Sent unreliably (third argument false). The first frame with an actor has nothing
			// stored yet, so it sends nothing.
			PhotonNetwork.RaiseEvent( EVENT_INPUT, m_inputMyself.Clone(), false, null );
		}
		m_inputMyself = m_actorMyself.input;
		// At most one rival input is consumed per frame, so a burst of arrivals is spread over
		// later frames; with an empty queue the rival's input is left as it was.
		if( m_rivalInputList.Count > 0 ) {
			m_actorRival.input = m_rivalInputList[0];
			m_rivalInputList.RemoveAt( 0 );
		}
	}

	public void SetConnect()
	{
		m_isConnect = true;
		m_isDisconnected = false;
		// Name and level are set as player properties so the rival can read them in SetEnemy.
		PhotonNetwork.player.SetCustomProperties( new Hashtable() {
			{ "name", CmnConfig.GetInstance().playerSetting.name },
			{ "lv", CmnConfig.GetInstance().playerSetting.level },
		} );
		PhotonNetwork.ConnectUsingSettings( CmnConfig.VERSION );
	}

	/// <summary>
	/// 選択に戻る時：前の入室の失敗と挑戦者を忘れる
	/// </summary>
	public void Reset()
	{
		m_isJoinFailure = false;
		m_isChallengerComing = false;
		m_isRivalDisconnected = false;
	}

	public void CreateRoom()
	{
		// A null name leaves naming to the server. The room has two slots and carries the name,
		// comment and level properties.
		PhotonNetwork.CreateRoom( null, true, true, ROOM_PLAYER_MAX, GetRoomProp(), null );
	}

	public void JoinRoom( string _name )
	{
		PhotonNetwork.JoinRoom( _name );
	}

	public void JoinRandomRoom()
	{
		PhotonNetwork.JoinRandomRoom();
	}

	public void LeaveRoom()
	{
		PhotonNetwork.LeaveRoom();
	}

	/// <summary>
	/// 自分のルームの名前、コメント、レベルを更新（作成中なら CreateRoom が渡している）
	/// </summary>
	public void SetRoomProp()
	{
		// Only the master client writes room properties; on other clients this does nothing.
		if( PhotonNetwork.isMasterClient ) {
			PhotonNetwork.room.SetCustomProperties( GetRoomProp() );
		}
	}

	public void SetDisconnect()
	{
		PhotonNetwork.Disconnect();
	}

	/// <summary>
	/// 両者が決定した時に両者の機体を作る（VERSUS の SetPlayerList より前）
	/// </summary>
	public void SendCharaSelInfo( ActorSpec.TYPE _type, bool _isDecide )
	{
		PhotonNetwork.RaiseEvent( EVENT_CHARA_SEL, new object[] { (int)_type, _isDecide }, true, null );
		// Actors are made only when this call carries a decision, the rival's decision has already
		// arrived through OnEvent, and a room exists.
		if( _isDecide && CmnConfig.GetInstance().isActorDecideEnemy && PhotonNetwork.room != null ) {
			SetActors();
		}
	}

	public void SendBattleStep( int _step )
	{
		// Sent reliably, unlike per-frame input.
		PhotonNetwork.RaiseEvent( EVENT_BATTLE_STEP, _step, true, null );
	}

	private Hashtable GetRoomProp()
	{
		CmnConfig.PlayerSetting setting = CmnConfig.GetInstance().playerSetting;
		return new Hashtable() {
			{ "name", setting.name },
			{ "comment", setting.comment },
			{ "lv", setting.level },
		};
	}

	/// <summary>
	/// userId はルームを作った側が 1、入った側が 2（両者で同じ並び）
	/// </summary>
	private void SetActors()
	{
		// Once actors exist, later calls keep them.
		if( m_actorMyself != null ) {
			return;
		}
		int userId = PhotonNetwork.isMasterClient ? 1 : 2;
		m_actorMyself = CreateActor( userId, ActorInput.TYPE.USER );
		// 3 - userId gives the other side's id, 2 for 1 and 1 for 2. The rival's actor uses input
		// type NO and is fed from the queue in LateUpdate.
		m_actorRival = CreateActor( 3 - userId, ActorInput.TYPE.NO );
		// Drops rival inputs that arrived before the actors existed.
		m_rivalInputList.Clear();
	}

	private ActorController CreateActor( int _userId, ActorInput.TYPE _type )
	{
		GameObject prefabBase = (GameObject)Resources.Load( "Prefabs/Actors/ActorBasePrefab" );
		GameObject goBase = (GameObject)Instantiate( prefabBase );
		ActorController ac = goBase.GetSafeComponent<ActorController>();
		ac.userId = _userId;
		ac.inputType = _type;
		return ac;
	}

	/// <summary>
	/// 相手の名前とレベル（プレイヤーのプロパティ）
	/// </summary>
	private void SetEnemy( PhotonPlayer _player )
	{
		// Reads the name and lv properties that SetConnect sets on each player.
		CmnConfig.GetInstance().playerNameEnemy = (string)_player.customProperties["name"];
		CmnConfig.GetInstance().playerLvEnemy = (int)_player.customProperties["lv"];
	}

	//-------------------------------------------------------------------------
	// Photon のコールバック

	void OnJoinedLobby()
	{
		m_isJoinLobby = true;
	}

	void OnReceivedRoomListUpdate()
	{
		m_roomList = PhotonNetwork.GetRoomList();
		isUpdateRoomList = true;
	}

	void OnJoinedRoom()
	{
		m_isJoinSuccess = true;
		// Joining a room resets the rival's battle step to 0.
		CmnConfig.GetInstance().enemyBattleStep = 0;
		// 相手のルームに入った
		if( PhotonNetwork.otherPlayers.Length > 0 ) {
			SetEnemy( PhotonNetwork.otherPlayers[0] );
		}
	}

	void OnPhotonJoinRoomFailed()
	{
		m_isJoinFailure = true;
	}

	void OnPhotonRandomJoinFailed()
	{
		m_isJoinFailure = true;
	}

	void OnLeftRoom()
	{
		m_isJoinSuccess = false;
	}

	void OnPhotonPlayerConnected( PhotonPlayer _player )
	{
		SetEnemy( _player );
		// A player arriving in our room is the challenger; their name and level are stored first.
		m_isChallengerComing = true;
	}

	void OnPhotonPlayerDisconnected( PhotonPlayer _player )
	{
		m_isRivalDisconnected = true;
	}

	void OnDisconnectedFromPhoton()
	{
		// A disconnect before any SetConnect, while m_isConnect is false, is not reported.
		if( m_isConnect ) {
			m_isDisconnected = true;
			m_isJoinSuccess = false;
		}
	}

	void OnEvent( byte _code, object _content, int _senderId )
	{
		switch( _code ) {
			case EVENT_CHARA_SEL:
				{
					object[] info = (object[])_content;
					// Unpacks the object[] from SendCharaSelInfo: the type as int, then the
					// decided flag.
					CmnConfig.GetInstance().actorTypeEnemy = (ActorSpec.TYPE)(int)info[0];
					CmnConfig.GetInstance().isActorDecideEnemy = (bool)info[1];
				}
				break;
			case EVENT_BATTLE_STEP:
				CmnConfig.GetInstance().enemyBattleStep = (int)_content;
				break;
			case EVENT_INPUT:
				// Queued in arrival order for LateUpdate to apply one per frame.
				m_rivalInputList.Add( (ActorInput)_content );
				break;
		}
	}
}
