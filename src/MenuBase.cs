/*
 * Base for menu components that provides timing since enable, asset-readiness tracking,
 * stick-driven cursor movement with hold-to-repeat, and helpers that rebuild NGUI tweens.
 * Subclasses call OnEnableBase from OnEnable and UpdateBase from Update. SetRequest hands over
 * asset callbacks, and UpdateBase polls them until all are ready, then drops the list so isRequest
 * turns false and isReady true. UpdateMenu moves a cursor passed by reference, with wrap-around,
 * through updateJoystickKey and the two press tests, which share the repeat timestamps. Each
 * SetTween helper destroys the tween held in the given reference before adding a new one.
 */
using System.Collections.Generic;
using UnityEngine;

//=============================================================================
/// <summary>
/// Class Name : MenuBase
/// </summary>
//=============================================================================
public class MenuBase : CmnBase
{
	#region members
	private bool			m_isReady;
	/// <summary>
	/// Seconds between repeated presses while a direction is held.
	/// </summary>
	private float m_repeatTimeSetting = 0.2f;
	/// <summary>
	/// Raw axis value a push must exceed to count as a press.
	/// </summary>
	private float m_arrowMargin = 0.7f;
	private List<AssetCallBackBase>	m_cbList;
	private float			m_time;
	private float			m_beginTime;
	/// <summary>
	/// Real time of the last reported up press; 0 means up is not being held.
	/// </summary>
	private float m_upRepeatTime;
	/// <summary>
	/// Real time of the last reported down press; 0 means down is not being held.
	/// </summary>
	private float m_downRepeatTime;
	/// <summary>
	/// When set, up lowers the cursor index and down raises it.
	/// </summary>
	private bool			m_isRev;
	private string m_axis = "Vertical";

	#endregion

	#region const
	#endregion
	#region public
	#region property
	public bool	isReady
	{
		get {
			return m_isReady;
		}
	}
	public bool isRequest
	{
		get {
			return m_cbList != null;
		}
	}
	/// <summary>
	/// Seconds since OnEnableBase, refreshed only by UpdateBase.
	/// </summary>
	public float time
	{
		get {
			return m_time;
		}
	}
	public float repeatTimeSetting
	{
		set {
			m_repeatTimeSetting = value;
		}
	}
	#endregion
	public void SetHorizontal()
	{
		m_axis = "Horizontal";
	}
	public void SetReverse( bool _isRev )
	{
		m_isRev = _isRev;
	}
	#endregion
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// Call from OnEnable()
	/// </summary>
	//-------------------------------------------------------------------------
	protected void OnEnableBase()
	{
		// Uses unscaled real time, so time is unaffected by Time.timeScale.
		m_beginTime = Time.realtimeSinceStartup;
		m_isReady = false;
		m_cbList = null;
		m_upRepeatTime = 0.0f;
		m_downRepeatTime = 0.0f;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Call from Update()
	/// </summary>
	//-------------------------------------------------------------------------
	protected void UpdateBase()
	{
		// Time since OnEnableBase.
		m_time = Time.realtimeSinceStartup - m_beginTime;
		
		// Any callback not yet ready keeps isReady false; an empty list counts as ready on the
		// first check.
		if( m_isReady == false && m_cbList != null ) {
			m_isReady = true;
			int i;
			for( i = 0; i < m_cbList.Count; i++ ) {
				if( m_cbList[i].isReady == false ) {
					m_isReady = false;
				}
			}
			if( m_isReady ) {
				m_cbList = null;
			}
		}
	}
	/// <summary>
	/// Expects _menuMax of at least 1; out-of-range moves wrap to the other end.
	/// </summary>
	protected void UpdateMenu( ref int _cursor, int _menuMax )
	{
		// Runs first so a released direction clears its timestamp before the press tests read it.
		updateJoystickKey();
		// Reversed: up lowers the index. Normal: with 4 items and the cursor at 3, up gives 4,
		// which wraps to 0.
		if( m_isRev ) {
			if( getPressJoystickKeyUp() ) {
				_cursor--;
			}
			if( _cursor < 0 ) {
				_cursor = _menuMax - 1;
			}
			if( getPressJoystickKeyDown() ) {
				_cursor++;
			}
			if( _cursor >= _menuMax ) {
				_cursor = 0;
			}
		} else {
			if( getPressJoystickKeyUp() ) {
				_cursor++;
			}
			if( _cursor >= _menuMax ) {
				_cursor = 0;
			}
			if( getPressJoystickKeyDown() ) {
				_cursor--;
			}
			if( _cursor < 0 ) {
				_cursor = _menuMax - 1;
			}
		}
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the request.
	/// </summary>
	//-------------------------------------------------------------------------
	protected void SetRequest( List<AssetCallBackBase> _cbList )
	{
		m_cbList = _cbList;
		m_isReady = false;
	}
	/// <summary>
	/// An axis back within the margin zeroes that direction's timestamp, so the next push counts as
	/// a fresh press.
	/// </summary>
	protected void updateJoystickKey()
	{
		float axis = Input.GetAxisRaw( m_axis );
		if( axis <= m_arrowMargin ) {
			m_upRepeatTime = 0.0f;
		}
		if( axis >= -m_arrowMargin ) {
			m_downRepeatTime = 0.0f;
		}
	}
	protected bool getPressJoystickKeyUp()
	{
		float axis = Input.GetAxisRaw( m_axis );
		// Once held, it reports true again each time more than m_repeatTimeSetting seconds pass:
		// with 0.2, a held push gives one press at once and then roughly one every 0.2 seconds.
		if( m_upRepeatTime > 0.0f && Time.realtimeSinceStartup - m_upRepeatTime > m_repeatTimeSetting ) {
			m_upRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		if( axis > m_arrowMargin && m_upRepeatTime == 0.0f ) {
			m_upRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		return false;
	}
	protected bool getPressJoystickKeyDown()
	{
		float axis = Input.GetAxisRaw( m_axis );
		// Mirror of the up test for pushes below the negative margin.
		if( m_downRepeatTime > 0.0f && Time.realtimeSinceStartup - m_downRepeatTime > m_repeatTimeSetting ) {
			m_downRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		if( axis < -m_arrowMargin && m_downRepeatTime == 0.0f ) {
			m_downRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		return false;
	}
	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the TweenAlpha.
	/// </summary>
	//-------------------------------------------------------------------------
	protected void SetTweenAlpha( GameObject _go, ref TweenAlpha _anim,
	float _from, float _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		// SafeDestroy removes the tween held by the reference, so repeated calls leave only the
		// new one tracked there.
		SafeDestroy<TweenAlpha>( ref _anim );
		_anim = _go.AddComponent<TweenAlpha>();
		_anim.from = _from;
		_anim.to = _to;
		_anim.duration = _time;
		// Plays once, and ResetToBeginning starts it from _from.
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the TweenRotation.
	/// </summary>
	//-------------------------------------------------------------------------
	protected void SetTweenRotation( GameObject _go, ref TweenRotation _anim,
	float _from, float _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		SafeDestroy<TweenRotation>( ref _anim );
		_anim = _go.AddComponent<TweenRotation>();
		// Rotates about z only, from and to the given angles.
		_anim.from = new Vector3( 0.0f, 0.0f, _from );
		_anim.to = new Vector3( 0.0f, 0.0f, _to );
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the TweenPosition.
	/// </summary>
	//-------------------------------------------------------------------------
	protected void SetTweenPosition( GameObject _go, ref TweenPosition _anim,
	Vector3 _from, Vector3 _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		SafeDestroy<TweenPosition>( ref _anim );
		_anim = _go.AddComponent<TweenPosition>();
		_anim.from = _from;
		_anim.to = _to;
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}
	protected void SetTweenPosition( GameObject _go, ref TweenPosition _anim,
	Vector3 _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		// Tweens from the object's current local position.
		SetTweenPosition( _go, ref _anim, _go.transform.localPosition, _to, _time, _method );
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the TweenScale.
	/// </summary>
	//-------------------------------------------------------------------------
	protected void SetTweenScale( GameObject _go, ref TweenScale _anim,
	Vector3 _from, Vector3 _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		SafeDestroy<TweenScale>( ref _anim );
		_anim = _go.AddComponent<TweenScale>();
		_anim.from = _from;
		_anim.to = _to;
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}
	protected void SetTweenScale( GameObject _go, ref TweenScale _anim,
	float _from, float _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		// Expands single values to uniform scale on all three axes.
		SetTweenScale( _go, ref _anim,
			new Vector3( _from, _from, _from ),
			new Vector3( _to, _to, _to ),
			_time, _method
		);
	}
	protected void SetTweenScale( GameObject _go, ref TweenScale _anim,
	float _to,
	float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn )
	{
		// Starts from the current x scale, applied to every axis.
		SetTweenScale( _go, ref _anim, _go.transform.localScale.x, _to, _time, _method
		);
	}
	#endregion
	#region coroutine
	#endregion
}
