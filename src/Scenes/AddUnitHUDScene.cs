using UnityEngine;

public static class AddUnitHUDScene
{
	public static void Build()
	{
	}
}
