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
		player.m_goFrame = Sprite( go.transform, "Frame", "LobbyPlayerFrame" );
		player.m_goFrameEff = Sprite( go.transform, "FrameEff", "LobbyPlayerFrameEff" );
		player.m_goFrameEff.SetActive( false );
		player.m_name = Label( go.transform, "Name" );
		player.m_comment = Label( go.transform, "Comment" );
		return go;
	}

	private static GameObject Sprite( Transform _parent, string _name, string _spriteName )
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = _parent;
		go.AddComponent<UISprite>().spriteName = _spriteName;
		return go;
	}

	private static UILabel Label( Transform _parent, string _name )
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = _parent;
		return go.AddComponent<UILabel>();
	}
}
