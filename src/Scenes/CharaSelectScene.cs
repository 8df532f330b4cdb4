using UnityEngine;

public static class CharaSelectScene
{
	public static void Build()
	{
	}
}
