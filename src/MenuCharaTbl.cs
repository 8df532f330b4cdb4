/*
 * Static table that pairs each menu character's main picture resource name with its logo resource
 * name. A character's index is its position in the array.
 */
using UnityEngine;

public class MenuCharaTbl
{
	public class Data
	{
		public string		tex;
		public string		logo;
		
		public Data( string _tex, string _logo )
		{
			tex = _tex;
			logo = _logo;
		}
	}
	
	public static readonly Data[] Tbl = new Data[]
	{
		new Data( 
			"CharaMainIchika", "CharaLogoIchika"
		),
		new Data( 
			"CharaMainHouki", "CharaLogoHouki"
		),
		new Data( 
			"CharaMainCecilia", "CharaLogoCecilia"
		),
		new Data( 
			"CharaMainLingyin", "CharaLogoLingyin"
		),
		new Data( 
			"CharaMainCharlotte", "CharaLogoCharlotte"
		),
		new Data( 
			"CharaMainLaura", "CharaLogoLaura"
		),
	};
}
