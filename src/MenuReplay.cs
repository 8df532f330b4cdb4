public class MenuReplay : MenuBase
{
	public bool isEnd { get { return false; } }
	public bool isReturn { get { return false; } }
}
