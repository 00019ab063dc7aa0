// Stand-in for the Unity engine: the player loop that the host drives, its clock, screen and level loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

// The tests count scene objects by name.
[assembly: InternalsVisibleTo( "tests" )]

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
	
	public static class Screen
	{
		public static int width { get; set; } = 1366;
		public static int height { get; set; } = 768;
	}
	
	public static class Application
	{
		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel( string name ){
			PlayerLoop.levelToLoad = name;
		}
	}
	
	/// <summary>
	/// What the engine's player does for the host: loads scenes that the host builds in code and steps
	/// frames of 0.02 s. Messages are found by name, on active objects and enabled behaviours.
	/// </summary>
	public static class PlayerLoop
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}
		
		public const float frameLength = 0.02f;
		// The host's click, in GUI points, for the next frame; the GUI.Button under it uses it up.
		public static Vector2? click;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string levelToLoad;
		static int frames;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		
		public static void Register( string sceneName, Action build ){
			builders[sceneName] = build;
		}
		
		/// <summary>
		/// Destroys every scene object, builds the scene, then wakes and starts its components.
		/// </summary>
		public static void Load( string sceneName ){
			foreach( GameObject g in scene.ToList() ){
				DestroyNow( g );
			}
			invokes.Clear();
			destroyQueue.Clear();
			levelToLoad = null;
			builders[sceneName]();
			foreach( Component c in Components() ){
				Send( c, "Awake" );
			}
			StartNew();
		}
		
		/// <summary>
		/// Takes an object that the host built out of the scene: a prefab gets no messages and is not found.
		/// </summary>
		public static void Prefab( GameObject root ){
			scene.Remove( root );
			foreach( Transform child in root.transform.children ){
				Prefab( child.gameObject );
			}
		}
		
		public static void Step(){
			frames++;
			Time.time = frames * frameLength;
			Time.deltaTime = frameLength;
			StartNew();
			Send( "FixedUpdate" );
			Send( "Update" );
			foreach( Call call in invokes.ToList() ){
				if( call.target == null ){
					invokes.Remove( call );
				}
				else if( call.due <= Time.time ){
					if( call.rate > 0f ){
						call.due += call.rate;
					}
					else{
						invokes.Remove( call );
					}
					Send( call.target, call.method );
				}
			}
			GUI.frame.Clear();
			Send( "OnGUI" );
			click = null;
			foreach( Object o in destroyQueue.ToList() ){
				DestroyNow( o );
			}
			destroyQueue.Clear();
			if( levelToLoad != null ){
				Load( levelToLoad );
			}
		}
		
		internal static void Send( Component c, string message ){
			if( !methods.TryGetValue( ( c.GetType(), message ), out MethodInfo m ) ){
				m = c.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
				methods[( c.GetType(), message )] = m;
			}
			m?.Invoke( c, BindingFlags.DoNotWrapExceptions, null, null, null );
		}
		
		static void Send( string message ){
			foreach( Component c in Components() ){
				if( IsLive( c ) ){
					Send( c, message );
				}
			}
		}
		
		static void StartNew(){
			foreach( Component c in Components() ){
				if( c is MonoBehaviour mb && !mb.started && IsLive( c ) ){
					mb.started = true;
					Send( c, "Start" );
				}
			}
		}
		
		static bool IsLive( Component c ){
			return !c.destroyed && c.gameObject.activeInHierarchy && ( !( c is Behaviour b ) || b.enabled );
		}
		
		static List<Component> Components(){
			return scene.SelectMany( g => g.components ).ToList();
		}
		
		static void DestroyNow( Object o ){
			if( o is null || o.destroyed ){
				return;
			}
			o.destroyed = true;
			if( o is GameObject g ){
				foreach( Transform child in g.transform.children.ToList() ){
					DestroyNow( child.gameObject );
				}
				foreach( Component c in g.components ){
					c.destroyed = true;
				}
				g.transform.parentT?.children.Remove( g.transform );
				scene.Remove( g );
			}
			else if( o is Component c ){
				c.gameObject.components.Remove( c );
			}
		}
	}
}
