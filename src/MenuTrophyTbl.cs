/*
 * Trophy table. TYPE numbers each trophy and is also its index into the save data's trophy list.
 * Per-character arrays map a character type to its trophy, and two sprite-name tables are
 * generated from the enum member names, so sprites must be named after the members.
 */
using System;

/// <summary>
/// トロフィーの表
/// </summary>
public class MenuTrophyTbl
{
	// トロフィーの種類（セーブデータのトロフィーリストの添字、61 個以内）
	public enum TYPE
	{
		// トーナメント制覇（機体別）
		TournamentNormIchika = 0,
		TournamentNormHouki,
		TournamentNormCecilia,
		TournamentNormLingyin,
		TournamentNormCharlotte,
		TournamentNormLaura,
		TournamentHardIchika,
		TournamentHardHouki,
		TournamentHardCecilia,
		TournamentHardLingyin,
		TournamentHardCharlotte,
		TournamentHardLaura,
		TournamentExIchika,
		TournamentExHouki,
		TournamentExCecilia,
		TournamentExLingyin,
		TournamentExCharlotte,
		TournamentExLaura,
		// パーフェクト
		PerfectNorm,
		PerfectHard,
		PerfectEx,
		// 残り時間・シールド
		TimeLimit5,
		TimeLimit10,
		TimeMin15,
		TimeMin30,
		Shield5,
		Shield10,
		// レベル
		PlayerLv2,
		PlayerLv5,
		PlayerLv10,
		PlayerLv20,
		PlayerLv30,
		PlayerLv50,
		// ネットワーク
		NetLogin,
		NetWin5,
		NetWin10,
		NetCont3,
		NetCont5,
		NetLv3Up,
		NetLv3Down,
		NetWinIchika,
		NetWinHouki,
		NetWinCecilia,
		NetWinLingyin,
		NetWinCharlotte,
		NetWinLaura,
		NetIchika,
		NetHouki,
		NetCecilia,
		NetLingyin,
		NetCharlotte,
		NetLaura,
		NetIchikaLaura,
		NetHoukiLingyin,
		NetCeciliaIchika,
		NetLingyinHouki,
		NetCharlotteLaura,
		/// <summary>
		/// Count of trophies, 57. It is also placed at index 0 of the per-character arrays, where
		/// no trophy exists.
		/// </summary>
		Max,
	}

	// 機体別（ActorSpec.TYPE の順、NO は無し）
	public static readonly TYPE[] tournamentNorm = {
		TYPE.Max, TYPE.TournamentNormIchika, TYPE.TournamentNormHouki, TYPE.TournamentNormCecilia,
		TYPE.TournamentNormLingyin, TYPE.TournamentNormCharlotte, TYPE.TournamentNormLaura,
	};
	/// <summary>
	/// As in tournamentNorm, index 0 is for NO and holds TYPE.Max rather than a real trophy.
	/// </summary>
	public static readonly TYPE[] tournamentHard = {
		TYPE.Max, TYPE.TournamentHardIchika, TYPE.TournamentHardHouki, TYPE.TournamentHardCecilia,
		TYPE.TournamentHardLingyin, TYPE.TournamentHardCharlotte, TYPE.TournamentHardLaura,
	};
	public static readonly TYPE[] tournamentEx = {
		TYPE.Max, TYPE.TournamentExIchika, TYPE.TournamentExHouki, TYPE.TournamentExCecilia,
		TYPE.TournamentExLingyin, TYPE.TournamentExCharlotte, TYPE.TournamentExLaura,
	};
	public static readonly TYPE[] netWin = {
		TYPE.Max, TYPE.NetWinIchika, TYPE.NetWinHouki, TYPE.NetWinCecilia,
		TYPE.NetWinLingyin, TYPE.NetWinCharlotte, TYPE.NetWinLaura,
	};

	// スプライト名（TYPE の順）
	public static readonly string[] titleTbl = GetSpriteNames( "TrophyTitle" );
	/// <summary>
	/// Both tables have TYPE.Max entries in TYPE order.
	/// </summary>
	public static readonly string[] infoTbl = GetSpriteNames( "TrophyInfo" );

	static string[] GetSpriteNames( string _head )
	{
		string[] names = new string[(int)TYPE.Max];
		for( int i = 0; i < names.Length; ++i ) {
			// Enum ToString gives the member name, so "TrophyTitle" plus PerfectNorm becomes
			// "TrophyTitlePerfectNorm"; renaming a member changes the sprite it needs.
			names[i] = _head + (TYPE)i;
		}
		return names;
	}
}
