using UnityEngine;

/// <summary>
/// RaycastTest シーン: 光線（z=-8 から前へ 10）の上に箱のコライダーを持つ RaycastTest
/// </summary>
public static class RaycastTestScene
{
	public static void Build()
	{
		GameObject go = new GameObject( "RaycastTest" );
		go.AddComponent<BoxCollider>();
		go.AddComponent<RaycastTest>();
	}
}
