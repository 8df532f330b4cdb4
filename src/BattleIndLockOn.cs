/*
 * Each frame shows the marker only while the two transforms are within closedLength, inclusive;
 * with either one unset, the marker keeps its last state.
 */
using UnityEngine;

/// <summary>
/// ロックオンマーカー：相手が closedLength 以内なら出す
/// </summary>
public class BattleIndLockOn : CmnBase
{
	public Transform trMyself;
	public Transform trEnemy;
	public float closedLength;

	public UISprite m_sprMarker;	// マーカー

	void Update() {
		if( trMyself == null || trEnemy == null ) {
			return;
		}
		m_sprMarker.gameObject.SetActive( Vector3.Distance( trMyself.position, trEnemy.position ) <= closedLength );
	}
}
