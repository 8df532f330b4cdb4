// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Resources, Debug, SystemInfo, WWW, assets and components without a renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public const float FRAME = 1.0f / 60.0f;
		public static float timeScale = 1.0f;
		/// <summary>
		/// Each frame lasts a fixed sixtieth of a second scaled by timeScale, whereas Unity
		/// measures the real time between frames.
		/// </summary>
		public static float deltaTime { get { return FRAME * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// realtimeSinceStartup also moves by that fixed step, not by wall-clock time as in Unity.
		/// </summary>
		internal static void Advance() { frameCount++; realtimeSinceStartup += FRAME; time += deltaTime; }
		internal static void Reset() { frameCount = 0; realtimeSinceStartup = 0; time = 0; timeScale = 1; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
	}

	/// <summary>
	/// This frame's input, set by the host or a test: Press (one frame), Hold/Release, SetAxis, Type.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
		static Dictionary<string, float> s_axes = new Dictionary<string, float>();
		public static string inputString { get; private set; } = string.Empty;

		public static void Press( KeyCode key ) { s_down.Add( key ); s_pressed.Add( key ); }
		public static void Hold( KeyCode key ) { if( s_held.Add( key ) ) s_down.Add( key ); }
		public static void Release( KeyCode key ) { s_held.Remove( key ); }
		public static void SetAxis( string axis, float value ) { s_axes[axis] = value; }
		public static void Type( string text ) {
			inputString += text;
			foreach( char ch in text ) {
				if( ch == '\n' ) Press( KeyCode.Return );
				else if( ch == '\b' ) Press( KeyCode.Backspace );
			}
		}
		internal static void EndFrame() { s_down.Clear(); s_pressed.Clear(); inputString = string.Empty; }
		public static void Clear() { EndFrame(); s_held.Clear(); s_axes.Clear(); }

		/// <summary>Unity's key names ("a", "0", "[0]", "backspace", "up", ...) or a KeyCode name.</summary>
		public static KeyCode ToKeyCode( string name ) {
			KeyCode k;
			if( name.Length == 1 && char.IsLetter( name[0] ) ) return KeyCode.A + ( char.ToLowerInvariant( name[0] ) - 'a' );
			if( name.Length == 1 && char.IsDigit( name[0] ) ) return KeyCode.Alpha0 + ( name[0] - '0' );
			if( name.Length == 3 && name[0] == '[' && char.IsDigit( name[1] ) ) return KeyCode.Keypad0 + ( name[1] - '0' );
			switch( name.ToLowerInvariant() ) {
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			if( Enum.TryParse( name, true, out k ) ) return k;
			throw new ArgumentException( "Input Key named: " + name + " is unknown" );
		}
		public static bool GetKey( KeyCode key ) { return s_held.Contains( key ) || s_pressed.Contains( key ); }
		public static bool GetKeyDown( KeyCode key ) { return s_down.Contains( key ); }
		public static bool GetKeyDown( string name ) { return GetKeyDown( ToKeyCode( name ) ); }
		public static bool anyKey { get { return s_held.Count > 0 || s_pressed.Count > 0; } }
		public static bool anyKeyDown { get { return s_down.Count > 0; } }
		// 矢印キーは既定の入力設定と同じく軸を動かす
		public static float GetAxisRaw( string axis ) {
			float v;
			// An axis never set reads as 0 here, whereas Unity throws an ArgumentException for an
			// axis that is not defined in the input settings.
			s_axes.TryGetValue( axis, out v );
			if( axis == "Horizontal" ) v += ( GetKey( KeyCode.RightArrow ) ? 1 : 0 ) - ( GetKey( KeyCode.LeftArrow ) ? 1 : 0 );
			if( axis == "Vertical" ) v += ( GetKey( KeyCode.UpArrow ) ? 1 : 0 ) - ( GetKey( KeyCode.DownArrow ) ? 1 : 0 );
			return Mathf.Clamp( v, -1, 1 );
		}
		/// <summary>
		/// No smoothing is applied, so this matches GetAxisRaw, whereas Unity's GetAxis eases
		/// toward the raw value over several frames.
		/// </summary>
		public static float GetAxis( string axis ) { return GetAxisRaw( axis ); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size starts at a fixed 1280 by 720 and changes only through SetResolution.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static void SetResolution( int w, int h, bool full ) { width = w; height = h; fullScreen = full; }
	}

	public static class LayerMask
	{
		/// <summary>
		/// Only layers 0 and 5 have names here; Unity's other built-in layers, such as Water on
		/// layer 4, give an empty string in this stub.
		/// </summary>
		public static string LayerToName( int layer ) { return layer == 0 ? "Default" : ( layer == 5 ? "UI" : string.Empty ); }
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel( int level ) { }	// 描画がないので何もしない
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		/// <summary>Setting: PERSISTENT_DATA_PATH (environment) points the save folder elsewhere.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable( "PERSISTENT_DATA_PATH" );
				if( string.IsNullOrEmpty( path ) ) path = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "GameData" );
				Directory.CreateDirectory( path );
				return path;
			}
		}
		public static void LoadLevel( string name ) { Engine.QueueLevel( name, false ); }
		public static void LoadLevelAdditive( string name ) { Engine.QueueLevel( name, true ); }
		public static AsyncOperation LoadLevelAdditiveAsync( string name ) { return Engine.QueueLevel( name, true ); }
		public static void Quit() { Engine.Quit(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A registered prefab gives its template; art is missing, so anything else is a blank asset named after its path.</summary>
		public static Object Load( string path ) {
			GameObject go = Engine.LoadPrefab( path );
			if( go != null ) return go;
			if( path.StartsWith( "Sound" ) ) return new AudioClip { name = path };
			if( path.Contains( "CubeMap" ) ) return new Cubemap { name = path };
			if( path.StartsWith( "Texture" ) ) return new Texture2D { name = path };
			return null;
		}
		public static Object Load( string path, Type type ) {
			Object o = Engine.LoadPrefab( path );
			if( o != null ) return o;
			if( typeof( AudioClip ).IsAssignableFrom( type ) ) return new AudioClip { name = path };
			if( typeof( Cubemap ).IsAssignableFrom( type ) ) return new Cubemap { name = path };
			if( typeof( Texture ).IsAssignableFrom( type ) ) return new Texture2D { name = path };
			return Load( path );
		}
		public static T Load<T>( string path ) where T : Object { return Load( path, typeof( T ) ) as T; }
	}

	public static class Debug
	{
		/// <summary>
		/// This is always false, whereas Unity returns true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log( object message ) { Engine.Log( message == null ? "Null" : message.ToString() ); }
		public static void LogWarning( object message ) { Engine.Log( "Warning: " + message ); }
		/// <summary>
		/// The context object is ignored, whereas Unity uses it to highlight the object that the
		/// message refers to.
		/// </summary>
		public static void LogWarning( object message, Object context ) { LogWarning( message ); }
		public static void LogError( object message ) { Engine.Log( "Error: " + message ); }
		/// <summary>
		/// Nothing is drawn, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay( Vector3 start, Vector3 dir ) { }
	}

	public static class SystemInfo
	{
		/// <summary>A stable id of this machine.</summary>
		public static string deviceUniqueIdentifier {
			get {
				string id = File.Exists( "/etc/machine-id" ) ? File.ReadAllText( "/etc/machine-id" ).Trim() : Environment.MachineName;
				byte[] hash = System.Security.Cryptography.SHA1.HashData( Encoding.UTF8.GetBytes( id ) );
				return Convert.ToHexString( hash ).ToLowerInvariant();
			}
		}
	}

	public class WWWForm
	{
		List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField( string fieldName, string value ) { m_fields.Add( new KeyValuePair<string, string>( fieldName, value ?? string.Empty ) ); }
		public void AddField( string fieldName, int value ) { AddField( fieldName, value.ToString() ); }
		internal List<KeyValuePair<string, string>> fields { get { return m_fields; } }
	}

	/// <summary>
	/// A real HTTP request, done before the coroutine resumes. Setting: GAME_SERVER=host:port (environment) replaces the address of every request.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds( 10 ) };
		public string error { get; private set; }
		public string text { get; private set; } = string.Empty;
		public bool isDone { get { return true; } }
		public void Dispose() { }	// 応答は受け取り済みで、放すものは無い

		public WWW( string _url, WWWForm form ) {
			string server = Environment.GetEnvironmentVariable( "GAME_SERVER" );
			Uri uri = new Uri( _url );
			if( !string.IsNullOrEmpty( server ) ) uri = new Uri( uri.Scheme + "://" + server + uri.PathAndQuery );
			else {
				error = "Couldn't resolve host name";	// 固定アドレスへは繋がない
				return;
			}
			try {
				HttpResponseMessage res = s_client.PostAsync( uri, new FormUrlEncodedContent( form.fields ) ).Result;
				text = res.Content.ReadAsStringAsync().Result;
				if( !res.IsSuccessStatusCode ) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			} catch( Exception e ) {
				error = "Couldn't connect to server";
				Debug.Log( "WWW " + uri + ": " + ( e.InnerException ?? e ).Message );
			}
		}
	}

	// 素材の代わり（空のアセット）
	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Cubemap : Texture { }
	public class AnimationClip : Object { }

	/// <summary>No clip data exists: Play makes isPlaying true until the next frame.</summary>
	public class Animation : Behaviour
	{
		public List<string> m_clipNames = new List<string>();
		int m_playFrame = -1;
		public void AddClip( AnimationClip clip, string newName ) { m_clipNames.Add( newName ); }
		public bool Play() { return Play( m_clipNames.Count > 0 ? m_clipNames[0] : string.Empty ); }
		public bool Play( string _name ) {
			if( _name.Length > 0 && !m_clipNames.Contains( _name ) ) {
				Debug.LogWarning( "The animation state " + _name + " could not be played because it couldn't be found!" );
				return false;
			}
			m_playFrame = Time.frameCount;
			return true;
		}
		public void Stop() { m_playFrame = -1; }
		public bool isPlaying { get { return m_playFrame == Time.frameCount; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		bool m_isPlaying;
		int m_playFrame = -1;
		public void Play() { m_isPlaying = true; m_playFrame = Time.frameCount; }
		public void Stop() { m_isPlaying = false; }
		public void Pause() { m_isPlaying = false; }
		/// <summary>
		/// The clip and volume are ignored, and isPlaying is left unchanged.
		/// </summary>
		public void PlayOneShot( AudioClip _clip, float _volume = 1.0f ) { }
		// 空のクリップ: ループ以外は次のフレームで終わる
		public bool isPlaying { get { return m_isPlaying && ( loop || m_playFrame == Time.frameCount ); } }
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>A ray test against the object's box: its transform's position and scale.</summary>
		public bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance ) {
			hitInfo = new RaycastHit();
			Vector3 c = transform.position, h = transform.lossyScale * 0.5f;
			float tmin = 0, tmax = maxDistance;
			for( int i = 0; i < 3; i++ ) {
				float o = ray.origin[i], d = ray.direction[i];
				if( Math.Abs( d ) < 1e-8f ) {
					if( o < c[i] - Math.Abs( h[i] ) || o > c[i] + Math.Abs( h[i] ) ) return false;
					continue;
				}
				float t1 = ( c[i] - Math.Abs( h[i] ) - o ) / d, t2 = ( c[i] + Math.Abs( h[i] ) - o ) / d;
				tmin = Math.Max( tmin, Math.Min( t1, t2 ) );
				tmax = Math.Min( tmax, Math.Max( t1, t2 ) );
				if( tmin > tmax ) return false;
			}
			hitInfo.distance = tmin;
			hitInfo.point = ray.GetPoint( tmin );
			hitInfo.collider = this;
			return true;
		}
	}
	public class BoxCollider : Collider { }

	[AttributeUsage( AttributeTargets.Class )] public class AddComponentMenu : Attribute { public AddComponentMenu( string menuName ) { } }
}
