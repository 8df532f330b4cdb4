/*
 * Builds one opponent row: a LobbyPlayer with Frame and FrameEff sprites and empty Name and
 * Comment labels, each assigned to its field.
 */
using UnityEngine;

/// <summary>
/// 対戦相手の一行のプレハブ "LobbyPlayerFrame"（枠、選択中の枠、名前、コメント）
/// </summary>
public static class LobbyPlayerFramePrefab
{
	public static GameObject Build()
	{
		GameObject go = new GameObject( "LobbyPlayerFrame" );
		LobbyPlayer player = go.AddComponent<LobbyPlayer>();
		player.m_goFrame = SceneParts.Sprite( go.transform, "Frame", "LobbyPlayerFrame" ).gameObject;
		player.m_goFrameEff = SceneParts.Sprite( go.transform, "FrameEff", "LobbyPlayerFrameEff" ).gameObject;
		// Only the plain frame shows at first; FrameEff starts hidden.
		player.m_goFrameEff.SetActive( false );
		player.m_name = SceneParts.Label( go.transform, "Name", string.Empty );
		player.m_comment = SceneParts.Label( go.transform, "Comment", string.Empty );
		return go;
	}
}
