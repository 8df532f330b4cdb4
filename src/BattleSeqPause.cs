/// <summary>
/// ポーズメニュー: RESUME / END（ポーズボタンはそのまま再開）
/// </summary>
public class BattleSeqPause : BattleSeqSelect
{
	public enum MENU { RESUME, END, MAX }

	public MENU menu
	{
		get { return (MENU)m_cursor; }
	}


	/// <summary>
	/// The pause button counts as decide and forces RESUME, whatever the cursor shows; otherwise
	/// the base decide check applies.
	/// </summary>
	protected override bool IsDecide()
	{
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.PAUSE ) )
		{
			m_cursor = (int)MENU.RESUME;
			return true;
		}
		return base.IsDecide();
	}
}
