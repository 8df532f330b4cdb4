// Stand-in for the Unity engine's player loop: messages, frames, coroutines, destruction, level loading and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the Unity player does around the scripts. The host and tests drive it: Register*, Load, Frame, Reset.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Object> s_destroyQueue = new List<Object>();
		static List<KeyValuePair<string, AsyncOperation>> s_levelQueue = new List<KeyValuePair<string, AsyncOperation>>();
		static Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
		static Dictionary<string, Func<GameObject>> s_prefabs = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> s_templates = new Dictionary<string, GameObject>();
		static Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool s_isBuilding;

		/// <summary>Every line the game logs.</summary>
		public static event Action<string> onLog = Console.WriteLine;
		public static bool isQuit { get; private set; }

		public static void RegisterLevel( string name, Action build ) { s_levels[name] = build; }
		public static void RegisterPrefab( string path, Func<GameObject> build ) { s_prefabs[path] = build; }

		/// <summary>Destroys every object and clears all engine state, as a new run.</summary>
		public static void Reset() {
			foreach( GameObject go in s_objects ) {
				foreach( Component c in go.m_components ) c.m_isDestroyed = true;
				go.m_isDestroyed = true;
			}
			s_objects.Clear();
			s_coroutines.Clear();
			s_destroyQueue.Clear();
			s_levelQueue.Clear();
			s_templates.Clear();
			isQuit = false;
			Time.Reset();
			Input.Clear();
			Application.loadedLevelName = string.Empty;
		}

		/// <summary>Loads a level at once (the start of a run).</summary>
		public static void Load( string name ) {
			s_levelQueue.Add( new KeyValuePair<string, AsyncOperation>( "!" + name, null ) );
			LoadPending();
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Frame() {
			Time.Advance();
			foreach( Component c in AllBehaviours() ) {
				if( !c.m_isStarted && IsLive( c ) ) {
					c.m_isStarted = true;
					object r = Invoke( c, "Start" );
					if( r is IEnumerator ) StartCoroutine( (MonoBehaviour)c, (IEnumerator)r );
				}
			}
			foreach( Component c in AllBehaviours() ) {
				if( c.m_isStarted && IsLive( c ) ) Invoke( c, "Update" );
			}
			RunCoroutines();
			foreach( Component c in AllBehaviours() ) {
				if( c.m_isStarted && IsLive( c ) ) Invoke( c, "LateUpdate" );
			}
			foreach( Object o in s_destroyQueue.ToArray() ) DestroyNow( o );
			s_destroyQueue.Clear();
			LoadPending();
			Input.EndFrame();
		}

		public static void Log( string line ) { onLog( line ); }

		internal static void Quit() {
			foreach( Component c in AllBehaviours() ) Invoke( c, "OnApplicationQuit" );
			isQuit = true;
		}

		static List<Component> AllBehaviours() {
			List<Component> list = new List<Component>();
			foreach( GameObject go in s_objects.ToArray() ) {
				foreach( Component c in go.m_components ) {
					if( c is MonoBehaviour ) list.Add( c );
				}
			}
			return list;
		}
		static bool IsLive( Component c ) {
			return !c.m_isDestroyed && c.m_isAwake && ( (Behaviour)c ).enabled && c.gameObject.activeInHierarchy;
		}

		//---------------------------------------------------------------------
		// メッセージ
		internal static object Invoke( Component c, string method, params object[] args ) {
			Type type = c.GetType();
			var key = ( type, method, args.Length );
			MethodInfo mi;
			if( !s_methods.TryGetValue( key, out mi ) ) {
				for( Type t = type; t != null && mi == null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
					foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
						if( m.Name == method && m.GetParameters().Length == args.Length ) { mi = m; break; }
					}
				}
				s_methods[key] = mi;
			}
			if( mi == null ) return null;
			try {
				return mi.Invoke( c, args );
			} catch( TargetInvocationException e ) {
				Debug.LogError( e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + method + ")\n" + e.InnerException.StackTrace );
			}
			return null;
		}

		internal static void Activate( Component c ) {
			if( !( c is Behaviour ) || c.m_isDestroyed ) return;
			if( !c.m_isAwake ) {
				c.m_isAwake = true;
				Invoke( c, "Awake" );
			}
			if( ( (Behaviour)c ).enabled && !c.m_isDestroyed && c.gameObject.activeInHierarchy ) Invoke( c, "OnEnable" );
		}
		internal static void Deactivate( Component c ) {
			if( c is Behaviour && c.m_isAwake && ( (Behaviour)c ).enabled ) Invoke( c, "OnDisable" );
		}

		//---------------------------------------------------------------------
		// 破棄
		internal static void Destroy( Object obj ) {
			if( obj != null && !s_destroyQueue.Contains( obj ) ) s_destroyQueue.Add( obj );
		}
		internal static void DestroyNow( Object obj ) {
			if( obj == null ) return;
			GameObject go = obj as GameObject;
			if( go == null ) {
				Component c = (Component)obj;
				if( c.gameObject.activeInHierarchy ) Deactivate( c );
				if( c.m_isAwake ) Invoke( c, "OnDestroy" );
				c.m_isDestroyed = true;
				c.gameObject.m_components.Remove( c );
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			go.transform.CollectTree( tree );
			foreach( GameObject g in tree ) {
				bool active = g.activeInHierarchy;
				foreach( Component c in g.m_components.ToArray() ) {
					if( active ) Deactivate( c );
					if( c.m_isAwake ) Invoke( c, "OnDestroy" );
				}
			}
			foreach( GameObject g in tree ) {
				foreach( Component c in g.m_components ) c.m_isDestroyed = true;
				g.m_isDestroyed = true;
				s_objects.Remove( g );
			}
			go.transform.parent = null;
		}

		//---------------------------------------------------------------------
		// レベル
		internal static AsyncOperation QueueLevel( string name, bool additive ) {
			AsyncOperation ao = new AsyncOperation();
			s_levelQueue.Add( new KeyValuePair<string, AsyncOperation>( ( additive ? "+" : "!" ) + name, ao ) );
			return ao;
		}
		static void LoadPending() {
			while( s_levelQueue.Count > 0 ) {
				var req = s_levelQueue[0];
				s_levelQueue.RemoveAt( 0 );
				string name = req.Key.Substring( 1 );
				if( req.Key[0] == '!' ) {
					foreach( GameObject go in s_objects.ToArray() ) {
						if( go.transform.parent == null && !go.m_isDontDestroy && !go.m_isDestroyed ) DestroyNow( go );
					}
					Application.loadedLevelName = name;
				}
				Action build;
				// For a non-additive load the scene has already been cleared and loadedLevelName
				// set before this check, so an unknown name leaves an empty scene; Unity only logs
				// the error and keeps the current level.
				if( !s_levels.TryGetValue( name, out build ) ) {
					Debug.LogError( "Level '" + name + "' (or index) couldn't be loaded because it has not been added to the build settings." );
					continue;
				}
				Build( build );
				if( req.Value != null ) req.Value.isDone = true;
			}
		}
		static List<GameObject> Build( Action build ) {
			int from = s_objects.Count;
			bool was = s_isBuilding;
			s_isBuilding = true;
			try { build(); } finally { s_isBuilding = was; }
			List<GameObject> made = s_objects.GetRange( from, s_objects.Count - from );
			// While a level, prefab or clone is being built, AddComponent does not wake components
			// (s_isBuilding), so Awake and OnEnable run here only after the whole build has
			// finished; Unity calls Awake inside AddComponent itself on an active object.
			if( !was ) AwakeAll( made );
			return made;
		}
		static void AwakeAll( List<GameObject> made ) {
			foreach( GameObject go in made ) {
				if( !go.activeInHierarchy ) continue;
				foreach( Component c in go.m_components.ToArray() ) {
					if( !c.m_isAwake ) Activate( c );
				}
			}
		}

		internal static GameObject LoadPrefab( string path ) {
			GameObject go;
			if( s_templates.TryGetValue( path, out go ) ) return go;
			Func<GameObject> build;
			if( !s_prefabs.TryGetValue( path, out build ) ) return null;
			bool was = s_isBuilding;
			s_isBuilding = true;
			int from = s_objects.Count;
			try { go = build(); } finally { s_isBuilding = was; }
			foreach( GameObject g in s_objects.GetRange( from, s_objects.Count - from ) ) g.m_isTemplate = true;
			s_objects.RemoveRange( from, s_objects.Count - from );
			go.name = path.Substring( path.LastIndexOf( '/' ) + 1 );
			s_templates[path] = go;
			return go;
		}

		//---------------------------------------------------------------------
		// 複製: 公開フィールドを写し、複製内を指す参照は複製側へ付け替える
		internal static Object Clone( Object original ) {
			GameObject src = original as GameObject ?? ( (Component)original ).gameObject;
			List<GameObject> tree = new List<GameObject>();
			src.transform.CollectTree( tree );
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = s_isBuilding;
			s_isBuilding = true;
			int from = s_objects.Count;
			try {
				foreach( GameObject g in tree ) {
					GameObject n = new GameObject( g == src ? g.name + "(Clone)" : g.name );
					n.tag = g.tag;
					n.layer = g.layer;
					n.m_activeSelf = g.m_activeSelf;
					map[g] = n;
					map[g.transform] = n.transform;
					n.transform.localPosition = g.transform.localPosition;
					n.transform.localRotation = g.transform.localRotation;
					n.transform.localScale = g.transform.localScale;
					if( g != src ) n.transform.parent = (Transform)map[g.transform.parent];
					foreach( Component c in g.m_components ) {
						if( c is Transform ) continue;
						map[c] = n.AddComponent( c.GetType() );
					}
				}
				foreach( GameObject g in tree ) {
					foreach( Component c in g.m_components ) {
						if( !( c is Transform ) ) CopyFields( c, (Component)map[c], map );
					}
				}
			} finally { s_isBuilding = was; }
			if( !was ) AwakeAll( s_objects.GetRange( from, s_objects.Count - from ) );
			return map[original];
		}
		static void CopyFields( Component from, Component to, Dictionary<Object, Object> map ) {
			for( Type t = from.GetType(); t != typeof( Component ) && t != null; t = t.BaseType ) {
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					bool isStandIn = f.DeclaringType.Assembly.Equals( typeof( Engine ).Assembly );
					if( !isStandIn && ( f.IsInitOnly || !f.IsPublic || !IsSerialized( f.FieldType ) ) ) continue;
					f.SetValue( to, Remap( f.GetValue( from ), map ) );
				}
			}
		}
		// Unity が保存する型: 値型、文字列、Object、[Serializable] のクラス、それらの配列と List
		static bool IsSerialized( Type t ) {
			if( t.IsArray ) return IsSerialized( t.GetElementType() );
			if( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) ) return IsSerialized( t.GetGenericArguments()[0] );
			return t.IsValueType || t == typeof( string ) || typeof( Object ).IsAssignableFrom( t ) || t.GetCustomAttribute<SerializableAttribute>() != null;
		}
		static object Remap( object v, Dictionary<Object, Object> map ) {
			Object o = v as Object;
			if( !ReferenceEquals( o, null ) ) return map.ContainsKey( o ) ? map[o] : o;
			IList list = v as IList;
			if( list != null && ( v is Array || v.GetType().IsGenericType ) ) {
				IList copy = v is Array ? (IList)( (Array)v ).Clone() : (IList)Activator.CreateInstance( v.GetType(), list );
				for( int i = 0; i < copy.Count; i++ ) copy[i] = Remap( copy[i], map );
				return copy;
			}
			return v;
		}

		//---------------------------------------------------------------------
		// コルーチン
		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine ) {
			Coroutine co = new Coroutine { m_routine = routine, m_owner = owner };
			Step( co );
			// A coroutine started during Start or Update is stepped again by RunCoroutines later
			// in the same frame, so a yield of null resumes within that frame; Unity resumes it on
			// the next frame.
			if( !co.m_isDone ) s_coroutines.Add( co );
			return co;
		}
		static void Step( Coroutine co ) {
			bool more;
			try {
				more = co.m_routine.MoveNext();
			} catch( Exception e ) {
				Debug.LogError( e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace );
				more = false;
			}
			if( !more ) { co.m_isDone = true; return; }
			co.m_wait = co.m_routine.Current;
			if( co.m_wait is WaitForSeconds ) co.m_waitUntil = Time.time + ( (WaitForSeconds)co.m_wait ).m_seconds;
			if( co.m_wait is IEnumerator ) co.m_wait = StartCoroutine( co.m_owner, (IEnumerator)co.m_wait );
		}
		static void RunCoroutines() {
			foreach( Coroutine co in s_coroutines.ToArray() ) {
				if( co.m_isDone ) continue;
				if( co.m_owner == null || !co.m_owner.gameObject.activeInHierarchy ) { co.m_isDone = true; continue; }
				if( co.m_wait is WaitForSeconds && Time.time < co.m_waitUntil ) continue;
				if( co.m_wait is Coroutine && !( (Coroutine)co.m_wait ).m_isDone ) continue;
				if( co.m_wait is WWW && !( (WWW)co.m_wait ).isDone ) continue;
				Step( co );
			}
			s_coroutines.RemoveAll( c => c.m_isDone );
		}
	}
}
