/*
 * Crossfades an info sprite: Set moves the current sprite name to a second widget and fades it out
 * while the new one fades in over 0.3 s. Show and Hide fade the current sprite only from a nearly
 * hidden or nearly full alpha.
 */
using UnityEngine;

public class MenuInfo : MenuBase
{
	public UISprite		m_showTex;
	public UISprite		m_hideTex;
	
	private TweenAlpha		m_showAnim;
	private TweenAlpha		m_hideAnim;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	}
	
	public void Set( string _sprName )
	{
		m_hideTex.spriteName = m_showTex.spriteName;
		m_showTex.spriteName = _sprName;
		// The outgoing fade starts from the shown sprite's current alpha, so a half-finished fade
		// carries on without a jump.
		SetTweenAlpha( m_hideTex.gameObject, ref m_hideAnim, m_showTex.color.a, 0, 0.3f, UITweener.Method.Linear );
		SetTweenAlpha( m_showTex.gameObject, ref m_showAnim, 0, 1, 0.3f, UITweener.Method.Linear );
	}
	
	public void Show()
	{
		if( m_showTex.alpha < 0.1f )
		{
			SetTweenAlpha( m_showTex.gameObject, ref m_showAnim, 0, 1, 0.3f, UITweener.Method.Linear );
		}
	}

	public void Hide()
	{
		if( m_showTex.alpha > 0.99f )
		{
			SetTweenAlpha( m_showTex.gameObject, ref m_showAnim, 1, 0, 0.3f, UITweener.Method.Linear );
		}
	}
}
