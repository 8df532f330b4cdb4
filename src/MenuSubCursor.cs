/*
 * One sub-menu item, placed at a row offset from the centre row with 60 units per row downward.
 * SetOpen places it invisible and schedules a fade-in, which Update starts once real time passes
 * the scheduled moment. SetMove cancels any pending fade-in and tweens both position and alpha
 * between two rows.
 */
using UnityEngine;

/// <summary>
/// サブメニューの一項目: 行の位置に置かれ、移動はトゥイーン
/// </summary>
public class MenuSubCursor : MenuBase
{
	public UISprite			m_sprite;

	private TweenPosition	m_posAnim;
	private TweenAlpha		m_alphaAnim;

	private bool			m_isWait;		// 開く待ち
	private float			m_openTime;
	private float			m_alpha;

	private readonly float	LOC_HEIGHT = 60.0f;
	private readonly float	OPEN_TIME = 0.2f;
	private readonly float	MOVE_TIME = 0.15f;
	private readonly int	LOC_SHOW_MAX = 3;

	private void Update()
	{
		// realtimeSinceStartup keeps the delay running even when Time.timeScale is 0.
		if( m_isWait && Time.realtimeSinceStartup >= m_openTime )
		{
			m_isWait = false;
			SetTweenAlpha( gameObject, ref m_alphaAnim, 0, m_alpha, OPEN_TIME, UITweener.Method.EaseOut );
		}
	}

	public void SetOpen( string _sprName, int _locY, bool _isActive, float _delay )
	{
		m_sprite.spriteName = _sprName;
		m_sprite.alpha = 0;
		transform.localPosition = GetPos( _locY );
		m_alpha = GetAlpha( _locY, _isActive );
		m_openTime = Time.realtimeSinceStartup + _delay;
		m_isWait = true;
	}

	public void SetMove( string _sprName, int _locFrom, int _locTo, bool _isActive )
	{
		m_isWait = false;
		m_sprite.spriteName = _sprName;
		m_alpha = GetAlpha( _locTo, _isActive );
		SetTweenPosition( gameObject, ref m_posAnim, GetPos( _locFrom ), GetPos( _locTo ), MOVE_TIME, UITweener.Method.EaseOut );
		// The start alpha treats the source row as active only when it was the centre row 0.
		SetTweenAlpha( gameObject, ref m_alphaAnim, GetAlpha( _locFrom, _locFrom == 0 ), m_alpha, MOVE_TIME, UITweener.Method.EaseOut );
	}

	private Vector3 GetPos( int _locY )
	{
		return new Vector3( 0, -_locY * LOC_HEIGHT, 0 );
	}

	// 選択中は濃く、離れた行は薄く、範囲外は消す
	private float GetAlpha( int _locY, bool _isActive )
	{
		if( _isActive )
		{
			return 1.0f;
		}
		// With LOC_SHOW_MAX 3, inactive rows -3..3 show at 0.5 and farther rows at 0.
		if( Mathf.Abs( _locY ) > LOC_SHOW_MAX )
		{
			return 0.0f;
		}
		return 0.5f;
	}
}
