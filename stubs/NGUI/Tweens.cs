// Small working replacement for NGUI's tweens: from -> to over duration on their object, onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// NGUI also has EaseInOut, BounceIn and BounceOut, and its Style also has Loop and PingPong;
	/// here only these exist, so every tween plays once and then stops.
	/// </summary>
	public enum Method { Linear, EaseIn, EaseOut }
	public enum Style { Once }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1.0f;
	public bool steeperCurves;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float m_factor;

	public void ResetToBeginning()
	{
		m_factor = 0.0f;
		Apply( Sample( 0.0f ) );
	}

	// NGUI の既定どおりタイムスケールを無視する
	void Update()
	{
		m_factor += duration > 0.0f ? Time.FRAME / duration : 1.0f;
		if( m_factor < 1.0f ) {
			Apply( Sample( m_factor ) );
			return;
		}
		m_factor = 1.0f;
		Apply( Sample( 1.0f ) );
		enabled = false;
		EventDelegate.Execute( onFinished );
	}

	// 緩急: 二乗（steeperCurves は三乗）で始めを遅く、または終わりを遅く
	float Sample( float f )
	{
		float power = steeperCurves ? 3.0f : 2.0f;
		switch( method ) {
			case Method.EaseIn:
				return (float)System.Math.Pow( f, power );
			case Method.EaseOut:
				return 1.0f - (float)System.Math.Pow( 1.0f - f, power );
		}
		return f;
	}

	protected abstract void Apply( float f );
}

public class TweenAlpha : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;
	protected override void Apply( float f )
	{
		foreach( UIWidget w in GetComponents<UIWidget>() ) w.alpha = Mathf.Lerp( from, to, f );
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply( float f ) { transform.localPosition = from + ( to - from ) * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply( float f ) { transform.localEulerAngles = from + ( to - from ) * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void Apply( float f ) { transform.localScale = from + ( to - from ) * f; }
}
