using UnityEngine;

public class ActorController : CmnBase
{
	public int userId;
	public ActorInput.TYPE inputType;
	public ActorSpec.TYPE actorType;
	public int winNum;
	public ActorController enemyController;
	public ActorState enemyState;
	public Texture cubemap;
	public Vector3 beginPosition;
	public Vector3 beginRotation;
	public ActorInput input = new ActorInput();	// この フレームの入力
	public bool isDead { get { return false; } }
	public float shieldRate { get { return 1.0f; } }
	public void SetReady( ActorSpec.TYPE _type ) { actorType = _type; }
	public void SetReset() { }
	public void SetBegin() { }
	public void SetSleep() { }
	public void SetWin() { }
	public void Exec() { }
	public void ResetInput() { }
	public void SetReplay( ActorInput _frame ) { }
}
