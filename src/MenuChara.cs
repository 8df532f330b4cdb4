/*
 * Slides and fades a menu character picture between an offset position and its placed position
 * using the MenuBase tween helpers. SetTex loads the picture and leaves the object inactive until
 * SetShow runs.
 */
using UnityEngine;

public class MenuChara : MenuBase
{
	public UITexture m_tex;
	
	/// <summary>
	/// Local position the picture slides in from when showing and slides to when hiding. Awake
	/// records the scene placement as the shown position.
	/// </summary>
	private Vector3 HIDE_POS = new Vector3( 740, 0, 0 );
	private float ANIM_TIME = 0.3f;
	
	private Vector3		m_showPos;
	
	private bool		m_isShow;
	
	private TweenAlpha		m_alphaAnim;
	private TweenPosition	m_posAnim;
	
	void Awake()
	{
		m_showPos = transform.localPosition;
	}
	
	public void SetTex( string _texName )
	{
		m_tex.mainTexture = Resources.Load<Texture>( "Textures/Menu/" + _texName );
		gameObject.SetActive( false );
	}
	
	public void SetShow()
	{
		gameObject.SetActive( true );
		SetTweenAlpha( gameObject, ref m_alphaAnim, 0, 1, ANIM_TIME, UITweener.Method.EaseOut );
		SetTweenPosition( gameObject, ref m_posAnim, HIDE_POS, m_showPos, ANIM_TIME, UITweener.Method.EaseOut );
		
		m_isShow = true;
	}
	
	public void SetHide()
	{
		// Hiding only proceeds after a show, so calling it on a never-shown picture starts no
		// tweens.
		if( !m_isShow )
		{
			return;
		}
		
		SetTweenAlpha( gameObject, ref m_alphaAnim, 1, 0, ANIM_TIME, UITweener.Method.EaseOut );
		SetTweenPosition( gameObject, ref m_posAnim, HIDE_POS, ANIM_TIME, UITweener.Method.EaseOut );
		
		m_isShow = false;
	}
}
