/*
 * Extension lookups that report a missing component or child through Log.Error but still return
 * the null result, so the caller decides how to carry on.
 */
using UnityEngine;

/// <summary>
/// 見つからなければエラーを出す取得関数
/// </summary>
public static class CmnExtensions
{
	public static T GetSafeComponent<T>( this GameObject _go ) where T : Component
	{
		T component = _go.GetComponent<T>();
		if( component == null ) {
			Log.Error( "Expected to find component of type " + typeof( T ) + " but found none on " + _go.name );
		}
		return component;
	}

	/// <summary>
	/// Goes through the GameObject overload, so both overloads log the same message.
	/// </summary>
	public static T GetSafeComponent<T>( this Transform _tr ) where T : Component
	{
		return _tr.gameObject.GetSafeComponent<T>();
	}

	public static Transform SafeFind( this Transform _tr, string _name )
	{
		Transform child = _tr.Find( _name );
		if( child == null ) {
			Log.Error( "Expected to find child " + _name + " but found none under " + _tr.name );
		}
		return child;
	}
}
