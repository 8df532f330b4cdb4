/*
 * Builds the Versus scene hierarchy in code and wires each created part into a VersusController
 * field. The background sits directly under VersusMain; the two textures, the "VS" animation and
 * each side's info animation, with its Name and Is sprites, sit under Root. Each animated part
 * gets one empty clip named after its close animation.
 */
using UnityEngine;

/// <summary>
/// Versus シーン: "VersusMain"（背景、両者の絵と名前、閉じるアニメーション）
/// </summary>
public static class VersusScene
{
	public static void Build()
	{
		GameObject goMain = new GameObject( "VersusMain" );
		VersusController vs = goMain.AddComponent<VersusController>();
		vs.m_texBg = Tex( goMain.transform, "Bg", "VsBgClose" );
		// Only the background gets a texture here; the Myself and Enemy textures are left empty.
		vs.m_texBg.mainTexture = Resources.Load<Texture>( "Textures/Versus/VsBg" );
		vs.m_goRoot = SceneParts.Child( goMain.transform, "Root" );
		Transform root = vs.m_goRoot.transform;
		vs.m_texMyself = Tex( root, "Myself", "VsTexMyselfClose" );
		vs.m_texEnemy = Tex( root, "Enemy", "VsTexEnemyClose" );
		vs.m_mainAnim = SceneParts.Anim( root, "Main", "VsMainClose" );
		vs.m_mainVsAnim = SceneParts.Anim( vs.m_mainAnim.transform, "Vs", "VsMainVsClose" );
		vs.m_mainVsAnim.gameObject.AddComponent<UILabel>().text = "VS";
		vs.m_infoMyselfAnim = SceneParts.Anim( root, "InfoMyself", "VsInfoMyselfClose" );
		vs.m_infoMyselfName = SceneParts.Child( vs.m_infoMyselfAnim.transform, "Name" ).AddComponent<UISprite>();
		vs.m_infoMyselfIs = SceneParts.Child( vs.m_infoMyselfAnim.transform, "Is" ).AddComponent<UISprite>();
		vs.m_infoEnemyAnim = SceneParts.Anim( root, "InfoEnemy", "VsInfoEnemyClose" );
		vs.m_infoEnemyName = SceneParts.Child( vs.m_infoEnemyAnim.transform, "Name" ).AddComponent<UISprite>();
		vs.m_infoEnemyIs = SceneParts.Child( vs.m_infoEnemyAnim.transform, "Is" ).AddComponent<UISprite>();
	}

	/// <summary>
	/// Makes an animated object with one named clip and adds a UITexture to that same object.
	/// </summary>
	static UITexture Tex( Transform _parent, string _name, string _clip )
	{
		Animation anim = SceneParts.Anim( _parent, _name, _clip );
		return anim.gameObject.AddComponent<UITexture>();
	}
}
