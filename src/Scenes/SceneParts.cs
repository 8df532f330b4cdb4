/*
 * Builds scene objects in code: each helper makes a named GameObject under a parent through Child
 * and adds one component to it. Anim registers an empty AnimationClip under each given name, so
 * the names exist for code that plays them.
 */
using UnityEngine;

/// <summary>
/// 配置の部品: 子オブジェクト、ラベル、スプライト、アニメーション
/// </summary>
public static class SceneParts
{
	public static GameObject Child( Transform _parent, string _name )
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = _parent;
		return go;
	}

	public static UILabel Label( Transform _parent, string _name, string _text )
	{
		UILabel label = Child( _parent, _name ).AddComponent<UILabel>();
		label.text = _text;
		return label;
	}

	public static UISprite Sprite( Transform _parent, string _name, string _spriteName )
	{
		UISprite sprite = Child( _parent, _name ).AddComponent<UISprite>();
		sprite.spriteName = _spriteName;
		return sprite;
	}

	// コードが再生するクリップ名を持つアニメーション
	public static Animation Anim( Transform _parent, string _name, params string[] _clips )
	{
		Animation anim = Child( _parent, _name ).AddComponent<Animation>();
		foreach( string clip in _clips ) {
			anim.AddClip( new AnimationClip(), clip );
		}
		return anim;
	}
}
