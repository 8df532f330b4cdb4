/*
 * Thin wrappers that send info and error messages to Unity's Debug log.
 */
using UnityEngine;

/// <summary>
/// ログ出力
/// </summary>
public static class Log
{
	public static void Info( object _msg )
	{
		Debug.Log( _msg );
	}

	public static void Error( object _msg )
	{
		Debug.LogError( _msg );
	}
}
