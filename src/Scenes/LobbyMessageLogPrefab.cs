using UnityEngine;

/// <summary>
/// チャットの一行のプレハブ "LobbyMessageLog"（名前、発言、時刻）
/// </summary>
public static class LobbyMessageLogPrefab
{
	public static GameObject Build()
	{
		GameObject go = new GameObject( "LobbyMessageLog" );
		LobbyMessageLog log = go.AddComponent<LobbyMessageLog>();
		log.m_name = Label( go.transform, "Name" );
		log.m_message = Label( go.transform, "Message" );
		log.m_time = Label( go.transform, "Time" );
		return go;
	}

	private static UILabel Label( Transform _parent, string _name )
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = _parent;
		return go.AddComponent<UILabel>();
	}
}
