/*
 * Holds static battle lookup data: two sprite-name prefixes and a stage table pairing each scene
 * name with its cubemap name.
 */
using UnityEngine;

public class BattleTbl
{
	public static readonly string fontNumSprHead = "BattleFontNum";
	public static readonly string fontRoundSprHead = "BattleBeginFont";


	public class Stage
	{
		public string scene;
		public string cubemap;

		public Stage( string _scene, string _cubemap )
		{
			scene = _scene;
			cubemap = _cubemap;
		}
	}


	/// <summary>
	/// Scene and cubemap names need not match, as the fourth entry shows.
	/// </summary>
	public static readonly Stage[] stageTbl = {
		new Stage( "stage1_sun",	"stage1_sun_cubemap" ),
		new Stage( "stage2_orange",	"stage2_orange_cubemap" ),
		new Stage( "stage3_cloud",	"stage3_cloud_cubemap" ),
		new Stage( "stage4_blue2",	"stage4_blue_cubemap" ),
		new Stage( "stage5_red",	"stage5_red_cubemap" ),
		new Stage( "stage6_gray",	"stage6_gray_cubemap" ),
		new Stage( "stage7_night",	"stage7_night_cubemap" ),
	};
}
