public class MenuOption : MenuBase
{
	public MenuOptTbl.MODE mode;
	public bool isEnd { get { return false; } }
}
