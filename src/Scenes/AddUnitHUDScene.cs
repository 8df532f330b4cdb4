/*
 * Sets up a camera that draws only the HUD layer, a hidden UnitHUD template labelled HUD on that
 * layer, and a Unit that holds the template.
 */
using UnityEngine;

/// <summary>
/// AddUnitHUD シーン: HUD の層（UI）を映す UICamera、HUD の雛形（UnitHUD）、それを付ける目標
/// </summary>
public static class AddUnitHUDScene
{
	static readonly int HUD_LAYER = 5;

	public static void Build()
	{
		GameObject goCam = new GameObject( "UICamera" );
		goCam.layer = HUD_LAYER;
		// Mask 1 << 5 = 32 draws only layer 5 objects, which is why the template also uses
		// HUD_LAYER.
		goCam.AddComponent<Camera>().cullingMask = 1 << HUD_LAYER;
		goCam.AddComponent<UICamera>();

		// 雛形は隠れた入れ物の中に置く（プレハブの代わり。複製は入れ物の外に出る）
		GameObject goPrefabs = new GameObject( "Prefabs" );
		goPrefabs.SetActive( false );
		GameObject goHud = new GameObject( "UnitHUD" );
		goHud.layer = HUD_LAYER;
		goHud.transform.parent = goPrefabs.transform;
		goHud.AddComponent<UnitHUD>();
		goHud.AddComponent<UILabel>().text = "HUD";

		GameObject goUnit = new GameObject( "Unit" );
		goUnit.AddComponent<AddUnitHUD>().prefab = goHud;
	}
}
