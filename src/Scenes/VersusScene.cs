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
		vs.m_texBg.mainTexture = Resources.Load<Texture>( "Textures/Versus/VsBg" );
		vs.m_goRoot = Child( goMain.transform, "Root" );
		Transform root = vs.m_goRoot.transform;
		vs.m_texMyself = Tex( root, "Myself", "VsTexMyselfClose" );
		vs.m_texEnemy = Tex( root, "Enemy", "VsTexEnemyClose" );
		vs.m_mainAnim = Anim( root, "Main", "VsMainClose" );
		vs.m_mainVsAnim = Anim( vs.m_mainAnim.transform, "Vs", "VsMainVsClose" );
		vs.m_mainVsAnim.gameObject.AddComponent<UILabel>().text = "VS";
		vs.m_infoMyselfAnim = Anim( root, "InfoMyself", "VsInfoMyselfClose" );
		vs.m_infoMyselfName = Child( vs.m_infoMyselfAnim.transform, "Name" ).AddComponent<UISprite>();
		vs.m_infoMyselfIs = Child( vs.m_infoMyselfAnim.transform, "Is" ).AddComponent<UISprite>();
		vs.m_infoEnemyAnim = Anim( root, "InfoEnemy", "VsInfoEnemyClose" );
		vs.m_infoEnemyName = Child( vs.m_infoEnemyAnim.transform, "Name" ).AddComponent<UISprite>();
		vs.m_infoEnemyIs = Child( vs.m_infoEnemyAnim.transform, "Is" ).AddComponent<UISprite>();
	}

	static UITexture Tex( Transform _parent, string _name, string _clip )
	{
		Animation anim = Anim( _parent, _name, _clip );
		return anim.gameObject.AddComponent<UITexture>();
	}

	static Animation Anim( Transform _parent, string _name, string _clip )
	{
		Animation anim = Child( _parent, _name ).AddComponent<Animation>();
		anim.AddClip( new AnimationClip(), _clip );
		return anim;
	}

	static GameObject Child( Transform _parent, string _name )
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = _parent;
		return go;
	}
}
