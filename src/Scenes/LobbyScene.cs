using UnityEngine;

public static class LobbyScene
{
	public static void Build()
	{
	}
}
