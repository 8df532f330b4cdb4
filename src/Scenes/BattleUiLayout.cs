/*
 * Builds the battle camera and three UI widgets, each as a new object under the given parent, with
 * its sprites and labels made as children by AddChild. Each builder fills the widget's fields
 * itself and returns the component for BattleScene to store.
 */
using UnityEngine;

/// <summary>
/// 対戦画面の部品（カメラ、フロントエンド、コンパス、ロックオン）の配置
/// </summary>
public static class BattleUiLayout
{
	private static readonly int WIN_MARK_MAX = 3;		// 勝ち数の印（5ラウンドで3勝）

	public static BattleCamera BuildCamera( Transform _parent )
	{
		GameObject go = new GameObject( "BattleCamera" );
		go.transform.parent = _parent;
		// The MainCamera tag lets Camera.main find this camera.
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go.AddComponent<BattleCamera>();
	}

	public static BattleFrontend BuildFrontend( Transform _parent )
	{
		GameObject go = new GameObject( "BattleFrontend" );
		go.transform.parent = _parent;
		BattleFrontend frontend = go.AddComponent<BattleFrontend>();
		frontend.m_labelTime = AddChild<UILabel>( go, "Time" );
		// Two sprites, TimeNum10 first and TimeNum1 second, kept in that array order.
		frontend.m_sprTime = new UISprite[] { AddChild<UISprite>( go, "TimeNum10" ), AddChild<UISprite>( go, "TimeNum1" ) };
		frontend.m_labelShieldMyself = AddChild<UILabel>( go, "ShieldMyself" );
		frontend.m_labelShieldEnemy = AddChild<UILabel>( go, "ShieldEnemy" );
		// Both arrays hold WIN_MARK_MAX slots, filled in the loop as WinMyself0..2 and
		// WinEnemy0..2.
		frontend.m_sprWinMyself = new UISprite[ WIN_MARK_MAX ];
		frontend.m_sprWinEnemy = new UISprite[ WIN_MARK_MAX ];
		for( int ii=0; ii<WIN_MARK_MAX; ii++ ) {
			frontend.m_sprWinMyself[ ii ] = AddChild<UISprite>( go, "WinMyself" + ii );
			frontend.m_sprWinEnemy[ ii ] = AddChild<UISprite>( go, "WinEnemy" + ii );
		}
		return frontend;
	}

	public static BattleOptCompass BuildCompass( Transform _parent )
	{
		GameObject go = new GameObject( "BattleOptCompass" );
		go.transform.parent = _parent;
		BattleOptCompass compass = go.AddComponent<BattleOptCompass>();
		compass.m_sprArrow = AddChild<UISprite>( go, "Arrow" );
		// Compass and lock-on set their sprite names here; the frontend sprites get none.
		compass.m_sprArrow.spriteName = "BattleCompassArrow";
		return compass;
	}

	public static BattleIndLockOn BuildLockOn( Transform _parent )
	{
		GameObject go = new GameObject( "BattleIndLockOn" );
		go.transform.parent = _parent;
		BattleIndLockOn lockOn = go.AddComponent<BattleIndLockOn>();
		lockOn.m_sprMarker = AddChild<UISprite>( go, "Marker" );
		lockOn.m_sprMarker.spriteName = "BattleLockOn";
		return lockOn;
	}

	/// <summary>
	/// Creates a named child under _parent and returns the one component added to it.
	/// </summary>
	private static T AddChild<T>( GameObject _parent, string _name ) where T : Component
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = _parent.transform;
		return go.AddComponent<T>();
	}
}
