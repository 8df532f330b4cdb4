using UnityEngine;

public static class EndingScene
{
	public static void Build()
	{
	}
}
