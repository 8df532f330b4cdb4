using UnityEngine;

public static class RaycastTestScene
{
	public static void Build()
	{
	}
}
