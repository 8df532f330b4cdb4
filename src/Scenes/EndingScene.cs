/*
 * Builds EndingMain with six hidden roll sprites, each with an EndingRollOut clip, and a hidden
 * challenge label with its own clip, all stored on EndingController.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ending シーン: EndingController、流れるロールとチャレンジの告知
/// </summary>
public static class EndingScene
{
	static readonly int ROLL_NUM = 6;

	public static void Build()
	{
		GameObject goMain = new GameObject( "EndingMain" );
		EndingController ec = goMain.AddComponent<EndingController>();
		ec.m_rollAnimList = new List<Animation>();
		for( int i=0; i<ROLL_NUM; i++ ) {
			Animation roll = SceneParts.Anim( goMain.transform, "Roll" + i, "EndingRollOut" );
			// Sprite numbers are one-based: Roll0 shows EndingRoll1, Roll5 shows EndingRoll6.
			roll.gameObject.AddComponent<UISprite>().spriteName = "EndingRoll" + ( i + 1 );
			roll.gameObject.SetActive( false );
			ec.m_rollAnimList.Add( roll );
		}
		ec.m_challengeAnim = SceneParts.Anim( goMain.transform, "Challenge", "EndingChallengeOut" );
		ec.m_challengeAnim.gameObject.AddComponent<UILabel>().text = "CHALLENGE A HARDER DIFFICULTY";
		ec.m_challengeAnim.gameObject.SetActive( false );
	}
}
