/*
 * Drives the game from stdin. It registers the layouts and loads the scene named by the first
 * argument, or Menu. Each line is then split into a command word and the rest. Only key, type and
 * wait advance frames; hold, release and axis just change input for the next frame. Frame sends
 * the rival's held input before the engine steps, then echoes back any battle-step events that
 * arrived during that step. The rival commands keep their state in the two static fields, so a
 * chara choice or a held input lasts across lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: Unity's part. Registers the layouts, loads the scene and runs frames on the commands read from stdin.
/// The `rival` commands play the second player, another machine running the game, through the Photon stand-in.
/// </summary>
public static class Program
{
	/// <summary>
	/// Default body for the rival; decide sends this type if no chara line came before it.
	/// </summary>
	static ActorSpec.TYPE s_rivalType = ActorSpec.TYPE.BYAKUSHIKI;
	static ActorInput s_rivalInput;		// sent each frame once set

	public static int Main( string[] args )
	{
		SceneLayouts.Register();
		Engine.Load( args.Length > 0 ? args[0] : "Menu" );
		string line;
		while( !Engine.isQuit && ( line = Console.ReadLine() ) != null ) {
			line = line.Trim();
			// Split at the first space only: "axis Horizontal 0.5" gives cmd axis and arg
			// "Horizontal 0.5".
			int sp = line.IndexOf( ' ' );
			string cmd = sp < 0 ? line : line.Substring( 0, sp );
			string arg = sp < 0 ? string.Empty : line.Substring( sp + 1 );
			try {
				switch( cmd ) {
					case "key": Input.Press( Input.ToKeyCode( arg ) ); Frame(); break;
					case "hold": Input.Hold( Input.ToKeyCode( arg ) ); break;
					case "release": Input.Release( Input.ToKeyCode( arg ) ); break;
					case "axis": {
						string[] a = arg.Split( ' ' );
						// Invariant culture makes "0.5" parse the same whatever the machine's
						// locale.
						Input.SetAxis( a[0], float.Parse( a[1], System.Globalization.CultureInfo.InvariantCulture ) );
						break;
					}
					// The two characters backslash and n become a real newline, since a line read
					// from stdin can't hold one.
					case "type": Input.Type( arg.Replace( "\\n", "\n" ) ); Frame(); break;
					case "wait": {
						// No count means one frame; the loop stops early once the engine quits.
						int n = arg.Length > 0 ? int.Parse( arg ) : 1;
						for( int i = 0; i < n && !Engine.isQuit; i++ ) Frame();
						break;
					}
					case "screen": PrintScreen(); break;
					// At most four parts, so the last argument may hold spaces: "rival open abc 2
					// x y" gives open, abc, 2 and "x y".
					case "rival": Rival( arg.Split( new char[] { ' ' }, 4 ) ); break;
					case "cut": PhotonRival.CutLocal(); break;
					case "quit": Application.Quit(); break;
					case "": break;
					default: Console.WriteLine( "? " + line ); break;
				}
			} catch( ArgumentException e ) {
				// Unknown rival subcommands or hold names, and body names Enum.Parse can't match,
				// throw ArgumentException; the message is printed and the next line is read.
				Console.WriteLine( "? " + e.Message );
			}
		}
		// Input ended before a quit command, so quit here to let the engine shut down.
		if( !Engine.isQuit ) Application.Quit();
		return 0;
	}

	/// <summary>One frame. The rival sends its input, and answers each battle step with the same step, as its copy of the game reaches it.</summary>
	static void Frame()
	{
		// A clone is passed, so later hold or release lines change only s_rivalInput and not the
		// object already raised.
		if( s_rivalInput != null ) PhotonRival.RaiseEvent( PhotonController.EVENT_INPUT, s_rivalInput.Clone() );
		Engine.Frame();
		foreach( KeyValuePair<byte, object> e in PhotonRival.received ) {
			if( e.Key == PhotonController.EVENT_BATTLE_STEP ) PhotonRival.RaiseEvent( e.Key, e.Value );
		}
		PhotonRival.received.Clear();
	}

	static void Rival( string[] _a )
	{
		switch( _a[0] ) {
			// The room name is the second part with room- in front; the optional fourth part
			// defaults to an empty string.
			case "open": PhotonRival.OpenRoom( "room-" + _a[1], _a[1], _a.Length > 3 ? _a[3] : string.Empty, int.Parse( _a[2] ) ); break;
			case "join": PhotonRival.JoinLocalRoom( _a[1], int.Parse( _a[2] ) ); break;
			case "chara":
				s_rivalType = (ActorSpec.TYPE)Enum.Parse( typeof( ActorSpec.TYPE ), _a[1], true );
				// false marks a pending choice; decide sends the same type with true.
				PhotonRival.RaiseEvent( PhotonController.EVENT_CHARA_SEL, new object[] { (int)s_rivalType, false } );
				break;
			case "decide": PhotonRival.RaiseEvent( PhotonController.EVENT_CHARA_SEL, new object[] { (int)s_rivalType, true } ); break;
			case "hold": Hold( _a[1] ); break;
			// Resets to a neutral input rather than null, so the rival keeps sending idle frames.
			case "release": s_rivalInput = new ActorInput(); break;
			case "leave": PhotonRival.Leave(); break;
			case "drop": PhotonRival.Drop(); break;
			default: throw new ArgumentException( "rival " + _a[0] );
		}
	}

	/// <summary>up/down move, left/right turn; rise, sp, atkL, atkR, atkC are the buttons.</summary>
	static void Hold( string _name )
	{
		// Holds add up on one input: hold up then hold left gives vertical 1 and horizontal -1
		// until rival release.
		if( s_rivalInput == null ) s_rivalInput = new ActorInput();
		switch( _name ) {
			case "up": s_rivalInput.vertical = 1; break;
			case "down": s_rivalInput.vertical = -1; break;
			case "left": s_rivalInput.horizontal = -1; break;
			case "right": s_rivalInput.horizontal = 1; break;
			case "rise": s_rivalInput.rise = true; break;
			case "sp": s_rivalInput.sp = true; break;
			case "atkL": s_rivalInput.atkL = true; break;
			case "atkR": s_rivalInput.atkR = true; break;
			case "atkC": s_rivalInput.atkC = true; break;
			default: throw new ArgumentException( "rival hold " + _name );
		}
	}

	/// <summary>What is visible: the actors, active labels, sprites and textures.</summary>
	static void PrintScreen()
	{
		Console.WriteLine( "--- screen (" + Application.loadedLevelName + ", frame " + Time.frameCount + ")" );
		foreach( ActorController ac in UnityEngine.Object.FindObjectsOfType( typeof( ActorController ) ) ) {
			Console.WriteLine( "actor   " + ac.userId + " (" + ac.inputType + ") at " + ac.transform.position );
		}
		foreach( UIWidget w in UnityEngine.Object.FindObjectsOfType( typeof( UIWidget ) ) ) {
			// Disabled or fully transparent widgets are skipped. A widget prints only when it has
			// text, a sprite name or a texture.
			if( !w.enabled || w.alpha <= 0.0f ) continue;
			if( w is UILabel && ( (UILabel)w ).text.Length > 0 ) Console.WriteLine( "label   " + w.name + ": " + ( (UILabel)w ).text );
			if( w is UISprite && ( (UISprite)w ).spriteName.Length > 0 ) Console.WriteLine( "sprite  " + w.name + ": " + ( (UISprite)w ).spriteName + " at " + w.transform.localPosition );
			if( w is UITexture && ( (UITexture)w ).mainTexture != null ) Console.WriteLine( "texture " + w.name + ": " + ( (UITexture)w ).mainTexture.name );
		}
		Console.WriteLine( "---" );
	}
}
