public class PhotonController : CmnBase
{
	public string connectionState { get { return string.Empty; } }
	public bool isJoinLobby { get { return false; } }
	public bool isLeaveRoom { get { return true; } }
	public bool isJoinRoom { get { return false; } }
	public bool isJoinSuccess { get { return false; } }
	public bool isJoinFailure { get { return false; } }
	public bool isChallengerComing { get { return false; } }
	public bool isDisconnected { get { return false; } }
	public bool isUpdateRoomList;
	public RoomInfo[] roomList { get { return new RoomInfo[0]; } }
	public bool isReady { get { return false; } }
	public bool isOwnDisconnected { get { return false; } }
	public bool isRivalDisconnected { get { return false; } }
	public void SetConnect() { }
	public void Reset() { }
	public void CreateRoom() { }
	public void JoinRoom( string _name ) { }
	public void JoinRandomRoom() { }
	public void LeaveRoom() { }
	public void SetRoomProp() { }
	public void SetDisconnect() { }
	public void SendCharaSelInfo( ActorSpec.TYPE _type, bool _isDecide ) { }
	public void SendBattleStep( int _step ) { }
}
