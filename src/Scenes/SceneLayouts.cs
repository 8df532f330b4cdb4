/*
 * Maps level names and prefab paths to Build methods by handing each pair to Engine; Register
 * itself builds nothing.
 */
using UnityEngine;

/// <summary>
/// シーンとプレハブの配置を名前で登録する（Unity のシーンファイルの代わり）
/// </summary>
public static class SceneLayouts
{
	public static void Register()
	{
		// Level names are the keys; each maps to a static Build that takes no arguments.
		Engine.RegisterLevel( "Switch", SwitchScene.Build );
		Engine.RegisterLevel( "Menu", MenuScene.Build );
		Engine.RegisterLevel( "MenuLoopDebug", MenuLoopDebugScene.Build );
		Engine.RegisterLevel( "Battle", BattleScene.Build );
		Engine.RegisterLevel( "CharaSelect", CharaSelectScene.Build );
		Engine.RegisterLevel( "Versus", VersusScene.Build );
		Engine.RegisterLevel( "Ending", EndingScene.Build );
		Engine.RegisterLevel( "Lobby", LobbyScene.Build );
		Engine.RegisterLevel( "RaycastTest", RaycastTestScene.Build );
		Engine.RegisterLevel( "AddUnitHUD", AddUnitHUDScene.Build );
		// Each stage in BattleTbl.stageTbl registers its scene name to the same StageScene.Build.
		foreach( BattleTbl.Stage stage in BattleTbl.stageTbl ) {
			Engine.RegisterLevel( stage.scene, StageScene.Build );
		}

		// These paths match the strings that LobbyScene, MenuScene and MenuLoopDebugScene pass to
		// Resources.Load.
		Engine.RegisterPrefab( "Prefabs/Actors/ActorBasePrefab", ActorBasePrefab.Build );
		Engine.RegisterPrefab( "Prefabs/Menu/MenuSubCursor", MenuSubCursorPrefab.Build );
		Engine.RegisterPrefab( "Prefabs/Lobby/LobbyMessageLog", LobbyMessageLogPrefab.Build );
		Engine.RegisterPrefab( "Prefabs/Lobby/LobbyPlayerFrame", LobbyPlayerFramePrefab.Build );
	}
}
