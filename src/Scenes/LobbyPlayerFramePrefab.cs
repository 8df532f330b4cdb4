using UnityEngine;

public static class LobbyPlayerFramePrefab
{
	public static GameObject Build()
	{
		return new GameObject();
	}
}
