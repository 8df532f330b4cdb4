/*
 * Shows the startup logo. On enable, the logo fades in over one second above an opaque background,
 * and after a key press past 0.3 s, or after 4 s, both fade out. When the background fade
 * finishes, the tweens are destroyed and the object deactivates itself. isEnd then turns true,
 * which MenuController polls to move to the title.
 */
using UnityEngine;

public class MenuLogo : MenuBase
{
	private GameObject		m_goLogo;
	private GameObject		m_goBg;
	
	private TweenAlpha		m_logoAnim;
	private TweenAlpha		m_bgAnim;
	
	private readonly float		MIN_TIME = 0.3f;
	private readonly float		END_TIME = 4;
	
	
	private bool		m_isDecide = false;
	
	private bool m_isEnd = false;
	public bool isEnd
	{
		get { return m_isEnd; }
	}
	
	private void Awake()
	{
		m_goLogo = transform.SafeFind( "Logo" ).gameObject;
		m_goBg = transform.SafeFind( "Bg" ).gameObject;
		
		m_goLogo.SetActive( false );
		m_goBg.SetActive( false );
	}
	
	private void OnEnable()
	{
		OnEnableBase();
		
		m_goLogo.SetActive( true );
		m_goBg.SetActive( true );
		SetTweenAlpha( m_goLogo, ref m_logoAnim, 0, 1, 1, UITweener.Method.EaseIn );
		SetTweenAlpha( m_goBg, ref m_bgAnim, 1, 1, 1, UITweener.Method.EaseIn );
		
		m_isEnd = false;
		m_isDecide = false;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
		UpdateBase();
		
		// && binds tighter than ||, so a key counts only after MIN_TIME, while END_TIME ends the
		// logo regardless. m_isDecide makes the fade-out start once.
		if( Input.anyKeyDown && time > MIN_TIME || time > END_TIME )
		{
			if( !m_isDecide )
			{
				SetEnd();
				m_isDecide = true;
			}
		}
	}
	
	private void SetEnd()
	{
		SetTweenAlpha( m_goLogo, ref m_logoAnim, 1, 0, 0.8f, UITweener.Method.EaseIn );
		SetTweenAlpha( m_goBg, ref m_bgAnim, 1, 0, 1f, UITweener.Method.EaseIn );
		// The slower background fade ends last, so its finish callback runs after both tweens are
		// done.
		EventDelegate.Set( m_bgAnim.onFinished, onFinishTween );
	}
	
	public void onFinishTween()
	{
		CmnBase.SafeDestroy<TweenAlpha>( ref m_logoAnim );
		CmnBase.SafeDestroy<TweenAlpha>( ref m_bgAnim );
		gameObject.SetActive( false );
		
		m_isEnd = true;
	}
}
