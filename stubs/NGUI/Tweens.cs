// Small working replacement for NGUI's tweens: from -> to over duration on their object, onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1.0f;
	public bool steeperCurves;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float m_factor;

	public float tweenFactor { get { return m_factor; } }

	public void ResetToBeginning()
	{
		m_factor = 0.0f;
		Apply( Sample( 0.0f ) );
	}

	// NGUI の既定どおりタイムスケールを無視する
	void Update()
	{
		m_factor += duration > 0.0f ? Time.FRAME / duration : 1.0f;
		if( style == Style.Once && m_factor >= 1.0f ) {
			m_factor = 1.0f;
			Apply( Sample( 1.0f ) );
			enabled = false;
			EventDelegate.Execute( onFinished );
			return;
		}
		float f = m_factor % 1.0f;
		if( style == Style.PingPong && ( (int)m_factor & 1 ) == 1 ) f = 1.0f - f;
		Apply( Sample( f ) );
	}

	float Sample( float f )
	{
		switch( method ) {
			case Method.EaseIn:
				f = 1.0f - Mathf.Sin( 0.5f * Mathf.PI * ( 1.0f - f ) );
				if( steeperCurves ) f *= f;
				break;
			case Method.EaseOut:
				f = Mathf.Sin( 0.5f * Mathf.PI * f );
				if( steeperCurves ) f = 1.0f - ( 1.0f - f ) * ( 1.0f - f );
				break;
			case Method.EaseInOut:
				f = f - Mathf.Sin( f * 2.0f * Mathf.PI ) / ( 2.0f * Mathf.PI );
				break;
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
