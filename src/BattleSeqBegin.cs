public class BattleSeqBegin : CmnBase
{
	public int roundNum;
	public bool isFinish { get { return true; } }
	public void SetBegin() { }
}
