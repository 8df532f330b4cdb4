using UnityEngine;

public static class MenuSubCursorPrefab
{
	public static GameObject Build()
	{
		return new GameObject();
	}
}
