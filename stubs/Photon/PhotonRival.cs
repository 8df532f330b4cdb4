// Plain in-process stand-in for the Photon cloud: the second player (another machine running the game), played by a test or the host's rival commands, and the cut of this machine's line.
using System.Collections;
using System.Collections.Generic;

public static class PhotonRival
{
	/// <summary>The events this process's player sent to the rival, in order.</summary>
	public static List<KeyValuePair<byte, object>> received = new List<KeyValuePair<byte, object>>();
	public static PhotonPlayer player { get; private set; }
	static Room s_room;

	/// <summary>A new cloud: no rooms, no rival, nothing queued.</summary>
	public static void Reset() {
		PhotonNetwork.Reset();
		PhotonHandler.Clear();
		received.Clear();
		player = null;
		s_room = null;
	}

	/// <summary>The rival opens a room for two with the properties name, comment and lv.</summary>
	public static void OpenRoom( string _roomName, string _name, string _comment, int _lv ) {
		SetPlayer( _name, _lv );
		Hashtable props = new Hashtable { { "name", _name }, { "comment", _comment }, { "lv", _lv } };
		PhotonHandler.Queue( delegate {
			s_room = new Room( _roomName, 2, props );
			PhotonNetwork.s_rooms.Add( s_room );
			Enter( s_room );
			PhotonNetwork.RoomListChanged();
		} );
	}

	/// <summary>The rival joins the room this process's player is in.</summary>
	public static void JoinLocalRoom( string _name, int _lv ) {
		SetPlayer( _name, _lv );
		PhotonHandler.Queue( delegate {
			Room r = PhotonNetwork.room;
			if( r == null || r.playerCount >= r.maxPlayers ) return;
			s_room = r;
			Enter( r );
			PhotonNetwork.RoomListChanged();
			PhotonHandler.Send( "OnPhotonPlayerConnected", player );
		} );
	}

	/// <summary>An event to this process's player, when both are in one room.</summary>
	public static void RaiseEvent( byte _code, object _content ) {
		PhotonHandler.Queue( delegate {
			if( s_room != null && s_room == PhotonNetwork.room && PhotonNetwork.OnEventCall != null ) {
				PhotonNetwork.OnEventCall( _code, _content, player.ID );
			}
		} );
	}

	/// <summary>The rival leaves its room.</summary>
	public static void Leave() {
		PhotonHandler.Queue( delegate {
			if( s_room == null ) return;
			Room r = s_room;
			s_room = null;
			PhotonNetwork.Remove( r, player );
			if( r == PhotonNetwork.room ) PhotonHandler.Send( "OnPhotonPlayerDisconnected", player );
			PhotonNetwork.RoomListChanged();
		} );
	}

	/// <summary>The rival's line drops: the cloud takes it out of its room.</summary>
	public static void Drop() {
		Leave();
	}

	/// <summary>This machine's line drops.</summary>
	public static void CutLocal() {
		PhotonHandler.Queue( PhotonNetwork.Disconnect );
	}

	static void SetPlayer( string _name, int _lv ) {
		player = new PhotonPlayer();
		player.SetCustomProperties( new Hashtable { { "name", _name }, { "lv", _lv } } );
	}

	static void Enter( Room r ) {
		r.m_players.Add( player );
		player.ID = ++r.m_lastId;
	}
}
