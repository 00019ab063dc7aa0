// Stand-in for the Unity engine: vectors, colours, rects, rays and the math the game uses.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		
		public Vector2( float x, float y ){
			this.x = x;
			this.y = y;
		}
		
		public static Vector2 operator +( Vector2 a, Vector2 b ){ return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ){ return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator *( Vector2 a, float d ){ return new Vector2( a.x * d, a.y * d ); }
		public static implicit operator Vector2( Vector3 v ){ return new Vector2( v.x, v.y ); }
		public static implicit operator Vector3( Vector2 v ){ return new Vector3( v.x, v.y, 0f ); }
		
		public static Vector2 Lerp( Vector2 a, Vector2 b, float t ){
			return new Vector2( Mathf.Lerp( a.x, b.x, t ), Mathf.Lerp( a.y, b.y, t ) );
		}
		
		public static float Distance( Vector2 a, Vector2 b ){
			return (float)Math.Sqrt( ( a.x - b.x ) * ( a.x - b.x ) + ( a.y - b.y ) * ( a.y - b.y ) );
		}
	}
	
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3( float x, float y, float z ){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator +( Vector3 a, Vector3 b ){ return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ){ return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ){ return new Vector3( a.x * d, a.y * d, a.z * d ); }
	}
	
	public struct Color
	{
		public float r, g, b, a;
		
		public Color( float r, float g, float b ) : this( r, g, b, 1f ){
		}
		
		public Color( float r, float g, float b, float a ){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static Color white { get { return new Color( 1f, 1f, 1f ); } }
		
		public static Color Lerp( Color from, Color to, float t ){
			return new Color( Mathf.Lerp( from.r, to.r, t ), Mathf.Lerp( from.g, to.g, t ), Mathf.Lerp( from.b, to.b, t ), Mathf.Lerp( from.a, to.a, t ) );
		}
	}
	
	public struct Rect
	{
		public float x, y, width, height;
		
		public Rect( float x, float y, float width, float height ){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		
		public bool Contains( Vector2 point ){
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
	
	public struct Ray
	{
		public Vector3 origin, direction;
		
		public Ray( Vector3 origin, Vector3 direction ){
			this.origin = origin;
			this.direction = direction;
		}
	}
	
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 57.29578f;
		
		public static float Sin( float f ){ return (float)Math.Sin( f ); }
		public static float Cos( float f ){ return (float)Math.Cos( f ); }
		public static float Atan2( float y, float x ){ return (float)Math.Atan2( y, x ); }
		public static float Abs( float f ){ return Math.Abs( f ); }
		
		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static float Lerp( float a, float b, float t ){
			return a + ( b - a ) * Math.Clamp( t, 0f, 1f );
		}
	}
	
	public static class Random
	{
		static System.Random generator = new System.Random();
		
		/// <summary>
		/// Seeding gives System.Random's sequence, so a seed here yields different numbers from the
		/// same seed in Unity, whose generator is its own.
		/// </summary>
		public static void InitState( int seed ){
			generator = new System.Random( seed );
		}
		
		/// <summary>
		/// Both ends can come out.
		/// </summary>
		public static float Range( float min, float max ){
			return min + ( max - min ) * (float)( generator.Next() / ( int.MaxValue - 1.0 ) );
		}
		
		/// <summary>
		/// The top is left out.
		/// </summary>
		public static int Range( int min, int max ){
			return max > min ? generator.Next( min, max ) : min;
		}
	}
}
