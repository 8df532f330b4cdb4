public class BattleSeqContinue : MenuBase
{
	public enum MENU { RETRY, END, MAX }
	public MENU menu;
	public bool isFinish { get { return false; } }
}
