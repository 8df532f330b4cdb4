// Plain in-process stand-in for the Photon cloud (PUN 1.x names): the local player's connection, lobby, rooms and events.
using System.Collections;
using System.Collections.Generic;

public enum PeerState { Disconnected, Connecting, JoinedLobby, Joining, Joined, Leaving }

public delegate void EventCallback( byte eventCode, object content, int senderId );

public class RaiseEventOptions { }

/// <summary>
/// One process is one player. Every request is answered on the next frame by PhotonHandler, with the callbacks sent to the MonoBehaviours.
/// </summary>
public static class PhotonNetwork
{
	internal static List<Room> s_rooms = new List<Room>();
	static PhotonPlayer s_player = new PhotonPlayer();

	public static EventCallback OnEventCall;
	public static PeerState connectionStateDetailed { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer player { get { return s_player; } }
	public static bool connected { get { return connectionStateDetailed >= PeerState.JoinedLobby; } }
	public static bool insideLobby { get { return connectionStateDetailed == PeerState.JoinedLobby; } }
	public static bool isMasterClient { get { return room != null && room.m_players[0] == s_player; } }
	public static PhotonPlayer[] otherPlayers {
		get { return room == null ? new PhotonPlayer[0] : room.m_players.FindAll( p => p != s_player ).ToArray(); }
	}

	public static bool ConnectUsingSettings( string gameVersion ) {
		if( connectionStateDetailed != PeerState.Disconnected ) return false;
		connectionStateDetailed = PeerState.Connecting;
		PhotonHandler.Queue( delegate {
			if( connectionStateDetailed != PeerState.Connecting ) return;
			connectionStateDetailed = PeerState.JoinedLobby;
			PhotonHandler.Send( "OnJoinedLobby" );
			PhotonHandler.Send( "OnReceivedRoomListUpdate" );
		} );
		return true;
	}

	/// <summary>Rooms that still have a place.</summary>
	public static RoomInfo[] GetRoomList() {
		return s_rooms.FindAll( r => r.playerCount < r.maxPlayers ).ToArray();
	}

	/// <summary>A null name gets a unique one, as the cloud gives.</summary>
	public static void CreateRoom( string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby ) {
		// isVisible, isOpen and propsToListInLobby are ignored here, so the room is always listed
		// and open to joiners; in PUN they hide or close the room and choose which properties the
		// lobby lists.
		connectionStateDetailed = PeerState.Joining;
		string name = roomName ?? System.Guid.NewGuid().ToString();
		PhotonHandler.Queue( delegate {
			if( connectionStateDetailed != PeerState.Joining ) return;
			Room r = new Room( name, maxPlayers, customRoomProperties );
			s_rooms.Add( r );
			Enter( r );
			PhotonHandler.Send( "OnJoinedRoom" );
		} );
	}

	public static void JoinRoom( string roomName ) {
		connectionStateDetailed = PeerState.Joining;
		PhotonHandler.Queue( delegate {
			if( connectionStateDetailed != PeerState.Joining ) return;
			Room r = Find( roomName );
			if( r == null || r.playerCount >= r.maxPlayers ) {
				connectionStateDetailed = PeerState.JoinedLobby;
				PhotonHandler.Send( "OnPhotonJoinRoomFailed" );
				return;
			}
			Enter( r );
			PhotonHandler.Send( "OnJoinedRoom" );
		} );
	}

	public static void JoinRandomRoom() {
		connectionStateDetailed = PeerState.Joining;
		PhotonHandler.Queue( delegate {
			if( connectionStateDetailed != PeerState.Joining ) return;
			RoomInfo[] list = GetRoomList();
			if( list.Length == 0 ) {
				connectionStateDetailed = PeerState.JoinedLobby;
				PhotonHandler.Send( "OnPhotonRandomJoinFailed" );
				return;
			}
			Enter( (Room)list[0] );
			PhotonHandler.Send( "OnJoinedRoom" );
		} );
	}

	public static void LeaveRoom() {
		if( room == null ) return;
		connectionStateDetailed = PeerState.Leaving;
		PhotonHandler.Queue( delegate {
			if( connectionStateDetailed != PeerState.Leaving ) return;
			Exit();
			connectionStateDetailed = PeerState.JoinedLobby;
			PhotonHandler.Send( "OnLeftRoom" );
			PhotonHandler.Send( "OnJoinedLobby" );
			PhotonHandler.Send( "OnReceivedRoomListUpdate" );
		} );
	}

	/// <summary>The line is closed at once; the callback follows on the next frame.</summary>
	public static void Disconnect() {
		if( connectionStateDetailed == PeerState.Disconnected ) return;
		Exit();
		connectionStateDetailed = PeerState.Disconnected;
		PhotonHandler.Queue( delegate { PhotonHandler.Send( "OnDisconnectedFromPhoton" ); } );
	}

	/// <summary>To the other players of the room; false outside a room.</summary>
	public static bool RaiseEvent( byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options ) {
		// sendReliable and options are ignored, and the event reaches the rival whenever it shares
		// the room; in PUN they set reliability and receivers, and PUN also refuses event codes of
		// 200 and above.
		if( room == null ) return false;
		if( room.m_players.Contains( PhotonRival.player ) ) PhotonRival.received.Add( new KeyValuePair<byte, object>( eventCode, eventContent ) );
		return true;
	}

	//---------------------------------------------------------------------
	// クラウド側
	internal static Room Find( string name ) { return s_rooms.Find( r => r.name == name ); }

	static void Enter( Room r ) {
		r.m_players.Add( s_player );
		s_player.ID = ++r.m_lastId;
		room = r;
		connectionStateDetailed = PeerState.Joined;
	}

	static void Exit() {
		if( room != null ) Remove( room, s_player );
		room = null;
	}

	internal static void Remove( Room r, PhotonPlayer p ) {
		r.m_players.Remove( p );
		if( r.m_players.Count == 0 ) s_rooms.Remove( r );
	}

	/// <summary>The lobby's list changed: a player in the lobby is told.</summary>
	internal static void RoomListChanged() {
		if( insideLobby ) PhotonHandler.Send( "OnReceivedRoomListUpdate" );
	}

	internal static void Reset() {
		s_rooms.Clear();
		s_player = new PhotonPlayer();
		room = null;
		connectionStateDetailed = PeerState.Disconnected;
		OnEventCall = null;
	}
}
