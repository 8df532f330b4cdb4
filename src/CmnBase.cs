/*
 * Base component class supplying shared helpers: error logging for failed conditions, guarded
 * destruction, a clamped frame delta and per-frame damping of values.
 */
using UnityEngine;


public class CmnBase : MonoBehaviour
{
	// ゲーム中は Debug.LogErrorではなく
	// 本関数でチェックを行うと
	// ▼ここをクリックすると以下のソースを開く
	// っという親切仕様になる
	protected static void Assert( bool _isCond, string _msg )
	{
		if( !_isCond ) {
			Log.Error( _msg );
		}
	}


	protected static void SafeDestroy<T>( ref T _obj ) where T : MonoBehaviour
	{
		if( _obj != null ) {
			Destroy( _obj );
			_obj = null;
		}
	}


	protected static float GetDeltaTime()
	{
		const float MAX_DELTA_TIME = 1.0f;

		float deltaTime = Time.deltaTime;
		// A long frame counts as at most one second, so step timers and damping never advance by
		// more than that per frame.
		if( deltaTime > MAX_DELTA_TIME ) {
			deltaTime = MAX_DELTA_TIME;
		}
		return deltaTime;
	}
	protected static void CalcResistValue( ref float _val, float _rate, float _min = 0.01f )
	{
		float resist = _val * _rate * GetDeltaTime();

		// A value smaller in magnitude than _min snaps to zero. Otherwise each frame removes
		// _val*_rate*delta; for example, 2.0 at rate 0.5 over 0.1 s drops by 0.1 to 1.9.
		if( Mathf.Abs(_min) > Mathf.Abs(_val) ) {
			_val = 0.0f;
		}
		else {
			_val -= resist;
		}
	}
	protected static void CalcResistValue( ref Vector3 _val, float _rate, float _min = 0.01f )
	{
		CalcResistValue( ref _val.x, _rate, _min );
		CalcResistValue( ref _val.y, _rate, _min );
		CalcResistValue( ref _val.z, _rate, _min );
	}

}
