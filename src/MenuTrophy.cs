public class MenuTrophy : MenuBase
{
	public bool isEnd { get { return false; } }
}
