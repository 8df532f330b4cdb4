public class MenuTitle : MenuBase
{
	public bool isEnd { get { return false; } }
}
