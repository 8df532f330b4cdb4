using UnityEngine;

public static class ActorBasePrefab
{
	public static GameObject Build()
	{
		return new GameObject();
	}
}
