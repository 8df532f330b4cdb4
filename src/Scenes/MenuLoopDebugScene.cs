/*
 * Creates MenuLoopDebug with a SubRoot child and gives it the MenuSubCursor template loaded by its
 * registered path.
 */
using UnityEngine;

/// <summary>
/// MenuLoopDebug シーン: サブメニューのループ表示の確認
/// </summary>
public static class MenuLoopDebugScene
{
	public static void Build()
	{
		MenuLoopDebug debug = new GameObject( "MenuLoopDebug" ).AddComponent<MenuLoopDebug>();
		debug.m_trSubRoot = new GameObject( "SubRoot" ).transform;
		debug.m_trSubRoot.parent = debug.transform;
		debug.m_subCursorPrefab = (GameObject)Resources.Load( "Prefabs/Menu/MenuSubCursor" );
	}
}
