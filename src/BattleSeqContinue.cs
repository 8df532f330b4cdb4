/// <summary>
/// コンティニュー: 負けたあと RETRY / END を選ぶ
/// </summary>
public class BattleSeqContinue : BattleSeqSelect
{
	public enum MENU { RETRY, END, MAX }

	public MENU menu
	{
		get { return (MENU)m_cursor; }
	}
}
