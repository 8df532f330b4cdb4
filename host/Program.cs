using System;
using UnityEngine;

/// <summary>
/// The start: Unity's part. Registers the layouts, loads the scene and runs frames on the commands read from stdin.
/// </summary>
public static class Program
{
	public static int Main( string[] args )
	{
		SceneLayouts.Register();
		Engine.Load( args.Length > 0 ? args[0] : "Menu" );
		string line;
		while( !Engine.isQuit && ( line = Console.ReadLine() ) != null ) {
			line = line.Trim();
			int sp = line.IndexOf( ' ' );
			string cmd = sp < 0 ? line : line.Substring( 0, sp );
			string arg = sp < 0 ? string.Empty : line.Substring( sp + 1 );
			try {
				switch( cmd ) {
					case "key": Input.Press( Input.ToKeyCode( arg ) ); Engine.Frame(); break;
					case "hold": Input.Hold( Input.ToKeyCode( arg ) ); break;
					case "release": Input.Release( Input.ToKeyCode( arg ) ); break;
					case "axis": {
						string[] a = arg.Split( ' ' );
						Input.SetAxis( a[0], float.Parse( a[1], System.Globalization.CultureInfo.InvariantCulture ) );
						break;
					}
					case "type": Input.Type( arg.Replace( "\\n", "\n" ) ); Engine.Frame(); break;
					case "wait": {
						int n = arg.Length > 0 ? int.Parse( arg ) : 1;
						for( int i = 0; i < n && !Engine.isQuit; i++ ) Engine.Frame();
						break;
					}
					case "screen": PrintScreen(); break;
					case "quit": return 0;
					case "": break;
					default: Console.WriteLine( "? " + line ); break;
				}
			} catch( ArgumentException e ) {
				Console.WriteLine( "? " + e.Message );
			}
		}
		return 0;
	}

	/// <summary>What is visible: active labels, sprites and textures.</summary>
	static void PrintScreen()
	{
		Console.WriteLine( "--- screen (" + Application.loadedLevelName + ", frame " + Time.frameCount + ")" );
		foreach( UIWidget w in UnityEngine.Object.FindObjectsOfType( typeof( UIWidget ) ) ) {
			if( !w.enabled || w.alpha <= 0.0f ) continue;
			if( w is UILabel && ( (UILabel)w ).text.Length > 0 ) Console.WriteLine( "label   " + w.name + ": " + ( (UILabel)w ).text );
			if( w is UISprite && ( (UISprite)w ).spriteName.Length > 0 ) Console.WriteLine( "sprite  " + w.name + ": " + ( (UISprite)w ).spriteName + " at " + w.transform.localPosition );
			if( w is UITexture && ( (UITexture)w ).mainTexture != null ) Console.WriteLine( "texture " + w.name + ": " + ( (UITexture)w ).mainTexture.name );
		}
		Console.WriteLine( "---" );
	}
}
