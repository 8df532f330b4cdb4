using UnityEngine;

/// <summary>
/// Switch シーン: 次のシーンへの中継
/// </summary>
public static class SwitchScene
{
	public static void Build()
	{
		new GameObject( "SwitchController" ).AddComponent<SwitchController>();
	}
}
