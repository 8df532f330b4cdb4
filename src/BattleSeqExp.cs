public class BattleSeqExp : CmnBase
{
	public int nowExp;
	public int afterExp;
	public bool isFinish { get { return true; } }
}
