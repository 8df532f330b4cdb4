/// <summary>
/// メインメニューの項目ごとのサブメニュー（メインカーソルの順）
/// </summary>
public class MenuSubTbl
{
	public enum ARENA { TOURNAMENT, PRACTICE, MAX }
	public enum STAND { REPLAY, DEMO, MAX }

	/// <summary>
	/// One sub menu, held as parallel arrays of item sprites and info sprites.
	/// </summary>
	public class Sub
	{
		public string[] sprNames;	// 項目のスプライト名
		public string[] infoNames;	// 項目の説明のスプライト名
		public int max;

		public Sub( string[] _sprNames, string[] _infoNames )
		{
			sprNames = _sprNames;
			infoNames = _infoNames;
			// The item count comes from sprNames; infoNames is read with the same cursor, so it
			// must be at least as long.
			max = _sprNames.Length;
		}
	}

	// MenuMainMenu.MENU の順、サブメニューの無い項目は max 0
	public static readonly Sub[] subMenuTbl = {
		new Sub( new string[]{ "MenuSubTournament", "MenuSubPractice" },
			new string[]{ "MenuInfoTournament", "MenuInfoPractice" } ),
		new Sub( new string[]{ "MenuSubReplay", "MenuSubDemo" },
			new string[]{ "MenuInfoReplay", "MenuInfoDemo" } ),
		new Sub( MenuOptTbl.modeSprNames, MenuOptTbl.modeInfoNames ),
		new Sub( new string[0], new string[0] ),
		new Sub( new string[0], new string[0] ),
		new Sub( new string[0], new string[0] ),
	};
}
