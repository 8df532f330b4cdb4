/*
 * Builds one sub-menu item: a UISprite and a MenuSubCursor whose m_sprite points to it.
 */
using UnityEngine;

/// <summary>
/// サブメニューの一項目のプレハブ
/// </summary>
public static class MenuSubCursorPrefab
{
	public static GameObject Build()
	{
		GameObject go = new GameObject( "MenuSubCursor" );
		UISprite sprite = go.AddComponent<UISprite>();
		go.AddComponent<MenuSubCursor>().m_sprite = sprite;
		return go;
	}
}
