using UnityEngine;

public class BattleIndLockOn : CmnBase
{
	public Transform trMyself;
	public Transform trEnemy;
	public float closedLength;
}
