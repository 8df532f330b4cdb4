// Plain in-process stand-in for the Photon cloud (PUN 1.x names): rooms as listed in the lobby, and players.
using System.Collections;
using System.Collections.Generic;

public class RoomInfo
{
	internal List<PhotonPlayer> m_players = new List<PhotonPlayer>();
	internal int m_lastId;
	public string name { get; internal set; }
	public Hashtable customProperties { get; private set; }
	public int maxPlayers { get; internal set; }
	public int playerCount { get { return m_players.Count; } }

	internal RoomInfo( string _name, int _maxPlayers, Hashtable _props ) {
		name = _name;
		maxPlayers = _maxPlayers;
		customProperties = _props == null ? new Hashtable() : (Hashtable)_props.Clone();
	}
}

public class Room : RoomInfo
{
	internal Room( string _name, int _maxPlayers, Hashtable _props ) : base( _name, _maxPlayers, _props ) { }

	/// <summary>Merged at once; the lobby sees the change on the next frame.</summary>
	public void SetCustomProperties( Hashtable propertiesToSet ) {
		foreach( DictionaryEntry e in propertiesToSet ) customProperties[e.Key] = e.Value;
		PhotonHandler.Queue( PhotonNetwork.RoomListChanged );
	}
}

public class PhotonPlayer
{
	public int ID { get; internal set; }
	public Hashtable customProperties { get; private set; } = new Hashtable();

	public void SetCustomProperties( Hashtable propertiesToSet ) {
		foreach( DictionaryEntry e in propertiesToSet ) customProperties[e.Key] = e.Value;
	}
}
