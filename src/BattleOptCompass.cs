/*
 * Each frame turns the arrow by the signed yaw from my facing to the enemy, -180 to 180 degrees;
 * closedLength isn't read here.
 */
using UnityEngine;

/// <summary>
/// コンパス：矢印を相手の方向へ回す
/// </summary>
public class BattleOptCompass : CmnBase
{
	public Transform trMyself;
	public Transform trEnemy;
	public float closedLength;

	public UISprite m_sprArrow;		// 矢印

	void Update() {
		if( trMyself == null || trEnemy == null ) {
			return;
		}
		Vector3 dir = trEnemy.position - trMyself.position;
		float angle = Mathf.DeltaAngle( trMyself.eulerAngles.y, Mathf.Atan2( dir.x, dir.z ) * Mathf.Rad2Deg );
		// 画面上は右回りが負
		m_sprArrow.transform.localEulerAngles = new Vector3( 0, 0, -angle );
	}
}
