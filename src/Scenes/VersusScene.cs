using UnityEngine;

public static class VersusScene
{
	public static void Build()
	{
	}
}
