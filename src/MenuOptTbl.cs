/// <summary>
/// オプションの表（モードごとの設定項目）
/// </summary>
public class MenuOptTbl
{
	/// <summary>
	/// MODE values index modeSprNames, modeInfoNames and itemNames. Each mode's item enum gives the
	/// row order, and its MAX equals the length of that mode's itemNames row.
	/// </summary>
	public enum MODE { GAME, CONTROLLER, VIDEO, SOUND, MAX }

	public enum GAME { ROUND, DIFFICULTY, SAVE_REPLAY, MAX }
	public enum CONTROLLER { VERTICAL, SP, ATK_L, ATK_R, ATK_C, PAUSE, MAX }
	public enum VIDEO { RESOLUTION, FULL_SCREEN, QUALITY, FPS, MAX }
	public enum SOUND { BGM, SE, VOICE, MAX }

	// ラウンド数の範囲.
	public static readonly int ROUND_MIN = 1;
	/// <summary>
	/// MenuOption clamps the ROUND row to this 1..5 range.
	/// </summary>
	public static readonly int ROUND_MAX = 5;

	// サブメニュー（MODE の順）
	public static readonly string[] modeSprNames = { "MenuSubGame", "MenuSubController", "MenuSubVideo", "MenuSubSound" };
	/// <summary>
	/// MenuSubTbl builds the OPTION sub menu from these two arrays, so each needs one entry per
	/// mode.
	/// </summary>
	public static readonly string[] modeInfoNames = { "MenuInfoGame", "MenuInfoController", "MenuInfoVideo", "MenuInfoSound" };

	// 項目名（MODE の順、各モードの列挙の順）
	public static readonly string[][] itemNames = {
		new string[]{ "ラウンド数", "難易度", "リプレイ保存" },
		new string[]{ "上下移動", "小", "左", "右", "中", "ポーズ" },
		new string[]{ "解像度", "フルスクリーン", "画質", "FPS表示" },
		new string[]{ "BGM", "SE", "ボイス" },
	};
}
