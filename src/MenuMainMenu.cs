public class MenuMainMenu : MenuBase
{
	public enum MENU { ACTIVE, STAND, OPTION, LOBBY, TROPHY, EXIT, MAX }
	public int mainMenuCursor;
	public int subMenuCursor;
	public bool isEnd { get { return false; } }
	public void SetBegin() { }
}
