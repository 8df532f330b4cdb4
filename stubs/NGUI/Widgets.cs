// Small working replacement for the NGUI widgets and helpers that the game calls (labels, sprites, textures, input, camera, HUD).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>While selected it takes the typed characters; a backspace takes one character off.</summary>
public class UIInput : MonoBehaviour
{
	public string text = string.Empty;
	public bool isSelected;

	void Update()
	{
		if( !isSelected ) {
			return;
		}
		foreach( char ch in Input.inputString ) {
			if( ch == '\b' ) {
				if( text.Length > 0 ) text = text.Substring( 0, text.Length - 1 );
			} else if( ch != '\r' ) {
				text += ch;
			}
		}
		if( Input.GetKeyDown( KeyCode.Backspace ) && Input.inputString.IndexOf( '\b' ) < 0 && text.Length > 0 ) {
			text = text.Substring( 0, text.Length - 1 );
		}
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The UICamera whose camera draws the layer.</summary>
	public static UICamera FindCameraForLayer( int layer )
	{
		foreach( UICamera cam in Object.FindObjectsOfType( typeof( UICamera ) ) ) {
			Camera c = cam.camera;
			if( c != null && ( c.cullingMask & ( 1 << layer ) ) != 0 ) return cam;
		}
		return null;
	}
}

/// <summary>Plain stand-in for NGUI's HUD example: holds the target it is given; no drawing, no following.</summary>
public class UnitHUD : MonoBehaviour
{
	public Transform target;
}

public class EventDelegate
{
	public delegate void Callback();
	Callback m_callback;
	public EventDelegate( Callback call ) { m_callback = call; }
	public static void Set( List<EventDelegate> list, Callback call )
	{
		list.Clear();
		list.Add( new EventDelegate( call ) );
	}
	public static void Execute( List<EventDelegate> list )
	{
		foreach( EventDelegate d in list.ToArray() ) d.m_callback();
	}
}

public static class NGUIText
{
	/// <summary>Keeps user text from being read as colour or style tags: "[" before such a tag becomes "[[]".</summary>
	public static string EscapeSymbols( string text )
	{
		return text == null ? null : Regex.Replace( text, @"\[(?=([0-9a-fA-F]{6}([0-9a-fA-F]{2})?|-|/?[bius]|/?su[bp]|/?url[^\]]*)\])", "[[]" );
	}
}
