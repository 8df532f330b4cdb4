// Plain in-process stand-in for the Photon cloud (PUN 1.x names): only what the game calls.
using System.Collections;

public class RoomInfo
{
	public string name = string.Empty;
	public Hashtable customProperties = new Hashtable();
	public int playerCount;
}

public class Room : RoomInfo
{
}

public static class PhotonNetwork
{
	public static bool connected;
	public static Room room;
}
