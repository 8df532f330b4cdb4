using UnityEngine;

public class BattleCamera : CmnBase
{
	public enum MODE { BATTLE, RESULT, REPLAY_MIN, REPLAY_FRONT2, REPLAY_SIDE1, REPLAY_SIDE2, REPLAY_REAR, REPLAY_UP, REPLAY_WORLD }
	public MODE mode;
	public GameObject goMyself;
	public GameObject goEnemy;
	public float closedLength;
	public void SetStart() { }
}
