// Stand-in for the Unity engine's math types (Vector3, Quaternion, Color, Mathf, Random, Ray).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float _x, float _y, float _z ) { x = _x; y = _y; z = _z; }
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public float this[int i] {
			// Any index other than 0 or 1 gives z in this stub, whereas Unity's Vector3 indexer
			// throws for an index outside 0 to 2.
			get { return i == 0 ? x : ( i == 1 ? y : z ); }
		}
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt( sqrMagnitude ); } }
		public Vector3 normalized {
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public override string ToString() { return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ", " + z.ToString( "F1" ) + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float _x, float _y, float _z, float _w ) { x = _x; y = _y; z = _z; w = _w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }
		public static Quaternion AngleAxis( float angle, Vector3 axis ) {
			axis = axis.normalized;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin( h );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos( h ) );
		}
		// Unity の回転順: Z, X, Y
		public static Quaternion Euler( float ex, float ey, float ez ) {
			return AngleAxis( ey, Vector3.up ) * AngleAxis( ex, Vector3.right ) * AngleAxis( ez, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }
		public static Quaternion operator *( Quaternion a, Quaternion b ) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}
		public static Vector3 operator *( Quaternion q, Vector3 v ) {
			Quaternion r = q * new Quaternion( v.x, v.y, v.z, 0 ) * Inverse( q );
			return new Vector3( r.x, r.y, r.z );
		}
		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }
		public static Quaternion LookRotation( Vector3 forward ) {
			forward = forward.normalized;
			// A zero vector gives identity here without logging, whereas Unity also logs that the
			// viewing vector is zero.
			if( forward.sqrMagnitude < 1e-10f ) return identity;
			float yaw = (float)( Math.Atan2( forward.x, forward.z ) * Mathf.Rad2Deg );
			float pitch = (float)( -Math.Asin( Mathf.Clamp( forward.y, -1, 1 ) ) * Mathf.Rad2Deg );
			return Euler( pitch, yaw, 0 );
		}
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * ( y * z - w * x ), m02 = 2 * ( x * z + w * y ), m22 = 1 - 2 * ( x * x + y * y );
				float m10 = 2 * ( x * y + w * z ), m11 = 1 - 2 * ( x * x + z * z );
				float ex = (float)Math.Asin( Mathf.Clamp( -m12, -1, 1 ) ) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2( m02, m22 ) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2( m10, m11 ) * Mathf.Rad2Deg;
				return new Vector3( Mathf.Repeat( ex, 360 ), Mathf.Repeat( ey, 360 ), Mathf.Repeat( ez, 360 ) );
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float _r, float _g, float _b, float _a ) { r = _r; g = _g; b = _b; a = _a; }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static int Abs( int i ) { return Math.Abs( i ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static int Max( int a, int b ) { return Math.Max( a, b ); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2( y, x ); }
		public static int FloorToInt( float f ) { return (int)Math.Floor( f ); }
		public static int CeilToInt( float f ) { return (int)Math.Ceiling( f ); }
		public static float Floor( float f ) { return (float)Math.Floor( f ); }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : ( v > max ? max : v ); }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : ( v > max ? max : v ); }
		public static float Clamp01( float v ) { return Clamp( v, 0, 1 ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float Repeat( float t, float length ) { return Clamp( t - Floor( t / length ) * length, 0, length ); }
		public static float DeltaAngle( float cur, float target ) {
			float d = Repeat( target - cur, 360 );
			return d > 180 ? d - 360 : d;
		}
	}

	public static class Random
	{
		/// <summary>
		/// The generator always starts from seed 0, so every run repeats the same sequence unless
		/// seed is set, whereas Unity seeds its generator differently on each start.
		/// </summary>
		static System.Random s_rand = new System.Random( 0 );
		public static int seed { set { s_rand = new System.Random( value ); } }
		// 上限は含まない
		public static int Range( int min, int max ) { return max <= min ? min : s_rand.Next( min, max ); }
		/// <summary>
		/// NextDouble never returns 1, whereas Unity's Random.value can return both 0 and 1.
		/// </summary>
		public static float value { get { return (float)s_rand.NextDouble(); } }
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 m_direction;
		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
		public Vector3 GetPoint( float d ) { return origin + m_direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}
}
