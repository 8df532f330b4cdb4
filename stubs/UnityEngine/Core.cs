// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = string.Empty;
		internal bool m_isDestroyed;
		internal bool m_isDontDestroy;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static bool operator ==( Object a, Object b ) {
			bool an = ReferenceEquals( a, null ) || a.m_isDestroyed;
			bool bn = ReferenceEquals( b, null ) || b.m_isDestroyed;
			if( an || bn ) return an && bn;
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public static implicit operator bool( Object o ) { return o != null; }
		public override bool Equals( object o ) { return ReferenceEquals( this, o ); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy( Object obj ) { Engine.Destroy( obj ); }
		public static void DontDestroyOnLoad( Object obj ) {
			GameObject go = obj as GameObject ?? ( obj as Component )?.gameObject;
			if( go != null ) go.transform.root.gameObject.m_isDontDestroy = true;
		}
		public static Object Instantiate( Object original ) { return Engine.Clone( original ); }
		public static Object FindObjectOfType( Type type ) {
			Object[] all = FindObjectsOfType( type );
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType( Type type ) {
			List<Object> list = new List<Object>();
			foreach( GameObject go in Engine.s_objects ) {
				if( go.m_isDestroyed || !go.activeInHierarchy ) continue;
				if( type.IsAssignableFrom( typeof( GameObject ) ) ) list.Add( go );
				foreach( Component c in go.m_components ) {
					if( !c.m_isDestroyed && type.IsInstanceOfType( c ) ) list.Add( c );
				}
			}
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isTemplate;
		Transform m_transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this( "New Game Object" ) { }
		public GameObject( string _name ) {
			name = _name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add( m_transform );
			Engine.s_objects.Add( this );
		}
		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy {
			get {
				if( m_isTemplate || m_isDestroyed ) return false;
				for( Transform t = m_transform; t != null; t = t.parent ) {
					if( !t.gameObject.m_activeSelf ) return false;
				}
				return true;
			}
		}
		public void SetActive( bool value ) {
			if( m_activeSelf == value ) return;
			List<GameObject> tree = new List<GameObject>();
			m_transform.CollectTree( tree );
			List<bool> before = tree.ConvertAll( g => g.activeInHierarchy );
			m_activeSelf = value;
			for( int i = 0; i < tree.Count; i++ ) {
				bool after = tree[i].activeInHierarchy;
				if( before[i] == after ) continue;
				foreach( Component c in tree[i].m_components.ToArray() ) {
					if( after ) Engine.Activate( c ); else Engine.Deactivate( c );
				}
			}
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type ) {
			Component c = (Component)Activator.CreateInstance( type );
			c.m_gameObject = this;
			m_components.Add( c );
			if( activeInHierarchy && !Engine.s_isBuilding ) Engine.Activate( c );
			return c;
		}
		public T GetComponent<T>() where T : class { return GetComponent( typeof( T ) ) as T; }
		public Component GetComponent( Type type ) {
			foreach( Component c in m_components ) {
				if( !c.m_isDestroyed && type.IsInstanceOfType( c ) ) return c;
			}
			return null;
		}
		public T[] GetComponents<T>() where T : class {
			List<T> list = new List<T>();
			foreach( Component c in m_components ) {
				if( !c.m_isDestroyed && c is T ) list.Add( c as T );
			}
			return list.ToArray();
		}
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// options is ignored here, so a missing receiver passes silently, while Unity logs an
		/// error under RequireReceiver.
		/// </summary>
		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) {
			foreach( Component c in m_components.ToArray() ) {
				if( c is MonoBehaviour && !c.m_isDestroyed ) Engine.Invoke( c, methodName, value == null ? new object[0] : new object[] { value } );
			}
		}

		/// <summary>
		/// Only a whole name is matched, and the first active object in creation order is returned;
		/// Unity's GameObject.Find also accepts a hierarchy path such as "Parent/Child".
		/// </summary>
		public static GameObject Find( string _name ) {
			foreach( GameObject go in Engine.s_objects ) {
				if( go.name == _name && go.activeInHierarchy ) return go;
			}
			return null;
		}
		/// <summary>
		/// Any string is accepted, and a tag that no object carries gives an empty array; Unity
		/// throws for a tag that is not defined in its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag( string _tag ) {
			return Engine.s_objects.FindAll( go => go.tag == _tag && go.activeInHierarchy ).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_isAwake;
		internal bool m_isStarted;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return m_gameObject.GetComponents<T>(); }
		public Animation animation { get { return m_gameObject.animation; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) {
			m_gameObject.SendMessage( methodName, value, options );
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled {
			get { return m_enabled; }
			set {
				if( m_enabled == value ) return;
				bool active = m_gameObject != null && m_gameObject.activeInHierarchy && m_isAwake;
				m_enabled = value;
				if( !active ) return;
				if( value ) Engine.Invoke( this, "OnEnable" ); else Engine.Invoke( this, "OnDisable" );
			}
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal bool m_isDone;
		internal object m_wait;
		internal float m_waitUntil;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds( float seconds ) { m_seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine( IEnumerator routine ) { return Engine.StartCoroutine( this, routine ); }
		public void StopAllCoroutines() { foreach( Coroutine co in Engine.s_coroutines ) if( co.m_owner == this ) co.m_isDone = true; }
		public static void print( object message ) { Debug.Log( message ); }
	}

	public class Transform : Component
	{
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }
		public Transform parent {
			get { return m_parent; }
			// Local position, rotation and scale stay as they are, so the world placement follows
			// the new parent; Unity's parent setter instead changes the local values so that the
			// world position, rotation and scale stay the same.
			set {
				if( m_parent != null ) m_parent.m_children.Remove( this );
				m_parent = value;
				if( value != null ) value.m_children.Add( this );
			}
		}
		public Transform root { get { Transform t = this; while( t.m_parent != null ) t = t.m_parent; return t; } }
		public Transform Find( string path ) {
			Transform t = this;
			foreach( string part in path.Split( '/' ) ) {
				Transform next = null;
				foreach( Transform c in t.m_children ) {
					if( !c.m_isDestroyed && c.gameObject.name == part ) { next = c; break; }
				}
				if( next == null ) return null;
				t = next;
			}
			return t;
		}
		internal void CollectTree( List<GameObject> list ) {
			list.Add( gameObject );
			foreach( Transform c in m_children ) c.CollectTree( list );
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler( value ); }
		}
		public Quaternion rotation {
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = value; }	// 親のない物だけが回される
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale( m_parent.lossyScale, localScale ); } }
		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.TransformPoint( localPosition ); }
			set { localPosition = value; }	// 親のない物だけが動かされる
		}
		public Vector3 TransformPoint( Vector3 p ) { return position + rotation * Vector3.Scale( lossyScale, p ); }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void LookAt( Vector3 target ) {
			Vector3 d = target - position;
			if( d.sqrMagnitude > 1e-10f ) rotation = Quaternion.LookRotation( d );
		}
	}
}
