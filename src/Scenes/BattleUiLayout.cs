using UnityEngine;

/// <summary>
/// 対戦画面の部品（カメラ、フロントエンド、コンパス、ロックオン）の配置
/// </summary>
public static class BattleUiLayout
{
	public static BattleCamera BuildCamera( Transform _parent )
	{
		GameObject go = new GameObject( "BattleCamera" );
		go.transform.parent = _parent;
		return go.AddComponent<BattleCamera>();
	}

	public static BattleFrontend BuildFrontend( Transform _parent )
	{
		GameObject go = new GameObject( "BattleFrontend" );
		go.transform.parent = _parent;
		return go.AddComponent<BattleFrontend>();
	}

	public static BattleOptCompass BuildCompass( Transform _parent )
	{
		GameObject go = new GameObject( "BattleOptCompass" );
		go.transform.parent = _parent;
		return go.AddComponent<BattleOptCompass>();
	}

	public static BattleIndLockOn BuildLockOn( Transform _parent )
	{
		GameObject go = new GameObject( "BattleIndLockOn" );
		go.transform.parent = _parent;
		return go.AddComponent<BattleIndLockOn>();
	}
}
