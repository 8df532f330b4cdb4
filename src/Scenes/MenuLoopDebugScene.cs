using UnityEngine;

public static class MenuLoopDebugScene
{
	public static void Build()
	{
	}
}
