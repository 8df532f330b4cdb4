public class MenuReplay : MenuBase
{
	public UILabel m_labelList;
	public bool isEnd { get { return false; } }
	public bool isReturn { get { return false; } }
}
