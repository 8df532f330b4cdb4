/*
 * Places the camera in each LateUpdate, after the actors have moved that frame, using both actors'
 * positions. A flat unit direction from myself to enemy and a side vector to its right give
 * offsets chosen by mode. The camera then looks at the mode's target.
 */
using UnityEngine;

/// <summary>
/// 対戦のカメラ：2機の位置からモード毎に置く
/// </summary>
public class BattleCamera : CmnBase
{
	public enum MODE { BATTLE, RESULT, REPLAY_MIN, REPLAY_FRONT2, REPLAY_SIDE1, REPLAY_SIDE2, REPLAY_REAR, REPLAY_UP, REPLAY_WORLD }
	public MODE mode;
	public GameObject goMyself;
	public GameObject goEnemy;
	public float closedLength;

	/// <summary>
	/// 対戦の開始位置へ
	/// </summary>
	public void SetStart() {
		mode = MODE.BATTLE;
		SetPosition();
	}

	void LateUpdate() {
		SetPosition();
	}

	void SetPosition() {
		if( goMyself == null || goEnemy == null ) {
			return;
		}
		Vector3 myself = goMyself.transform.position;
		Vector3 enemy = goEnemy.transform.position;
		Vector3 center = ( myself + enemy ) * 0.5f;
		Vector3 dir = enemy - myself;
		dir.y = 0;
		// Actors at the same flat spot would give a zero vector, so my facing is used instead.
		dir = ( dir.sqrMagnitude > 0 ) ? dir.normalized : goMyself.transform.forward;
		Vector3 side = Vector3.Cross( Vector3.up, dir );
		Vector3 target = enemy;
		Vector3 pos;
		switch( mode ) {
			case MODE.BATTLE:
				// 自分の後ろから相手を見る。近いときは寄る
				float back = ( Vector3.Distance( myself, enemy ) < closedLength ) ? 4.0f : 6.0f;
				// Within closedLength the camera sits 4 behind me instead of 6, and always 2
				// above.
				pos = myself - dir * back + Vector3.up * 2.0f;
				break;
			case MODE.RESULT:
				pos = myself + goMyself.transform.forward * 5.0f + Vector3.up * 1.5f;
				target = myself;
				break;
			case MODE.REPLAY_MIN:
				pos = myself - dir * 3.0f + side * 1.5f + Vector3.up * 1.0f;
				break;
			case MODE.REPLAY_FRONT2:
				pos = enemy + dir * 6.0f + Vector3.up * 2.0f;
				target = myself;
				break;
			case MODE.REPLAY_SIDE1:
				pos = center + side * 15.0f + Vector3.up * 2.0f;
				target = center;
				break;
			case MODE.REPLAY_SIDE2:
				pos = center - side * 15.0f + Vector3.up * 2.0f;
				target = center;
				break;
			case MODE.REPLAY_REAR:
				pos = enemy + dir * 6.0f - side * 3.0f + Vector3.up * 3.0f;
				target = center;
				break;
			case MODE.REPLAY_UP:
				// The slight offset keeps the view from pointing straight down, where LookAt's
				// world-up roll is undefined.
				pos = center + Vector3.up * 30.0f - dir * 0.1f;
				target = center;
				break;
			// REPLAY_WORLD and any other mode use a fixed world position.
			default:
				pos = new Vector3( 0, 30.0f, -40.0f );
				target = center;
				break;
		}
		transform.position = pos;
		transform.LookAt( target );
	}
}
