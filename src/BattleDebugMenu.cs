public class BattleDebugMenu : MenuBase
{
	public bool isDecide { get { return false; } }
	public int cursor;
	public bool isDemo;
	public bool isMock;
}
