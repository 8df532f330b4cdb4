/*
 * Builds one chat row: a LobbyMessageLog object with three empty labels, Name, Message and Time,
 * each stored in its field.
 */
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
		log.m_name = SceneParts.Label( go.transform, "Name", string.Empty );
		log.m_message = SceneParts.Label( go.transform, "Message", string.Empty );
		log.m_time = SceneParts.Label( go.transform, "Time", string.Empty );
		return go;
	}
}
