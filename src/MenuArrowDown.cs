//=============================================================================
/// <summary>
/// Class Name : MenuArrowDown
/// </summary>
//=============================================================================
public class MenuArrowDown : MenuBase
{
	#region members
	private TweenPosition m_anim;
	/// <summary>
	/// Chooses which leg SetNextAnim builds; it is not reset on enable, so the phase carries over.
	/// </summary>
	private bool m_isDown = true;
	#endregion
	/// <summary>
	/// The arrow moves between these two local y values.
	/// </summary>
	private readonly float POS_UP = -210.0f;
	private readonly float POS_DOWN = -200.0f;
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// OnEnable
	/// </summary>
	//-------------------------------------------------------------------------
	void OnEnable()
	{
		// Each enable starts a new tween leg, replacing the previous tween.
		SetNextAnim();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Start
	/// </summary>
	//-------------------------------------------------------------------------
	void Start()
	{
		// Start runs SetNextAnim again, replacing the tween built in OnEnable and flipping the leg
		// once more.
		OnEnable();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// SetNextAnim
	/// </summary>
	//-------------------------------------------------------------------------
	void SetNextAnim()
	{
		// The 0.5 second leg runs from POS_UP to POS_DOWN, and the 0.2 second leg runs back.
		if( m_isDown ) {
			// アップして.
			SetTweenPosition( gameObject, ref m_anim, new UnityEngine.Vector3( 0.0f, POS_UP, 0.0f ), new UnityEngine.Vector3( 0.0f, POS_DOWN, 0.0f ), 0.5f, UITweener.Method.EaseOut );
		}
		else {
			// ダウンして.
			SetTweenPosition( gameObject, ref m_anim, new UnityEngine.Vector3( 0.0f, POS_DOWN, 0.0f ), new UnityEngine.Vector3( 0.0f, POS_UP, 0.0f ), 0.2f, UITweener.Method.EaseOut );
		}
		// Each finished leg starts the other, looping as long as the object stays enabled.
		EventDelegate.Set( m_anim.onFinished, SetNextAnim );
		// Flips the flag so the next call builds the opposite leg.
		m_isDown = m_isDown == false;
	}
	#endregion
	#region coroutine
	#endregion
}
