public class BattleSeqPause : MenuBase
{
	public enum MENU { RESUME, END, MAX }
	public MENU menu;
	public bool isFinish { get { return false; } }
}
