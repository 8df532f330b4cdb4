/*
 * Lookup tables that convert between CmnConfig.RESOLUTION values and pixel sizes, plus the mapping
 * from the stored quality index to the level passed to QualitySettings. Both resolution lookups
 * scan the table linearly and fall back to 1280x720 when nothing matches.
 */
using UnityEngine;

public class CmnConfigTbl : CmnBase
{
	public class Resolution
	{
		public int width;
		public int height;
		public CmnConfig.RESOLUTION type;
		
		public Resolution(int _width, int _height, CmnConfig.RESOLUTION _type ){
			width = _width;
			height = _height;
			type = _type;
		}
	}
	// 解像度変換テーブル.
	private static readonly Resolution[] RESOLUTION_TBL = 
	{
		new Resolution(  0,    0,	CmnConfig.RESOLUTION.NO),
		new Resolution(640,  480,	CmnConfig.RESOLUTION.R640X480),
		new Resolution(800,  480,	CmnConfig.RESOLUTION.R800X480),
		new Resolution(800,  600,	CmnConfig.RESOLUTION.R800X600),
		new Resolution(1024, 768,	CmnConfig.RESOLUTION.R1024X768),
		new Resolution(1280, 720,	CmnConfig.RESOLUTION.R1280X720),
		new Resolution(1280, 768,	CmnConfig.RESOLUTION.R1280X768),
		new Resolution(1366, 768,	CmnConfig.RESOLUTION.R1366X768),
		new Resolution(1400, 1050,	CmnConfig.RESOLUTION.R1400X1050),
		new Resolution(1440, 900,	CmnConfig.RESOLUTION.R1440X900),
		new Resolution(1600, 1200,	CmnConfig.RESOLUTION.R1600X1200),
		new Resolution(1680, 1050,	CmnConfig.RESOLUTION.R1680X1050),
		new Resolution(1920, 1080,	CmnConfig.RESOLUTION.R1920X1080),
		new Resolution(1920, 1200,	CmnConfig.RESOLUTION.R1920X1200),
		new Resolution(2560, 1440,	CmnConfig.RESOLUTION.R2560X1440),
		new Resolution(2560, 1600,	CmnConfig.RESOLUTION.R2560X1600),
	};

	// 画質変換テーブル.
	public static int[] qualityTbl = 
	{
		0,
		0,
		2,
		3,
		4,
	};

	/// <summary>
	/// Needs an exact match on both dimensions. For example, 1366x768 returns R1366X768, while
	/// 1366x769 falls through to the default.
	/// </summary>
	public static CmnConfig.RESOLUTION GetResolutionType(int _width, int _height)
	{
		for(int i = 0; i < RESOLUTION_TBL.Length; ++i){
			if(RESOLUTION_TBL[i].width == _width && RESOLUTION_TBL[i].height == _height){
				return RESOLUTION_TBL[i].type;
			}
		}
		// デフォルト.
		return CmnConfig.RESOLUTION.R1280X720;	
	}
	/// <summary>
	/// The fallback indexes by DEFAULT's numeric value (5). This finds the right row only because
	/// each row sits at the index of its own type.
	/// </summary>
	public static Resolution GetResolution(CmnConfig.RESOLUTION _type)
	{
		for(int i = 0; i < RESOLUTION_TBL.Length; ++i){
			if(RESOLUTION_TBL[i].type == _type){
				return RESOLUTION_TBL[i];
			}
		}
		// デフォルト.
		return RESOLUTION_TBL[(int)CmnConfig.RESOLUTION.DEFAULT];
	}
}
