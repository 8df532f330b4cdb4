public class BattleFrontend : CmnBase
{
	public int remainTime;
	public BattleSeqResult.RESULT result;
	public ActorState myselfState;
	public ActorState enemyState;
	public void SetWinNum( int _myself, int _enemy, int _max ) { }
	public void Reset() { }
}
