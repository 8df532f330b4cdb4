/*
 * Creates a "Stage" object with a StageController and gives it a child "Shield" object as
 * m_goShield.
 */
using UnityEngine;

/// <summary>
/// ステージのシーン（七つ共通）: StageController とそのシールド
/// </summary>
public static class StageScene
{
	public static void Build()
	{
		GameObject go = new GameObject( "Stage" );
		StageController stage = go.AddComponent<StageController>();
		stage.m_goShield = new GameObject( "Shield" );
		stage.m_goShield.transform.parent = go.transform;
	}
}
