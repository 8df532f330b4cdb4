using UnityEngine;

public class BattleOptCompass : CmnBase
{
	public Transform trMyself;
	public Transform trEnemy;
	public float closedLength;
}
