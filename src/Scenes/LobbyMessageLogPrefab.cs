using UnityEngine;

public static class LobbyMessageLogPrefab
{
	public static GameObject Build()
	{
		return new GameObject();
	}
}
