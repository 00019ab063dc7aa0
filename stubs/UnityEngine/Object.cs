// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Two different destroyed objects also compare equal in this stub, unlike Unity, where a pair
	/// of objects that are not null compare by reference.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		
		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==( Object a, Object b ){
			return ReferenceEquals( a, b ) || ( a is null || a.destroyed ) && ( b is null || b.destroyed );
		}
		
		public static bool operator !=( Object a, Object b ){
			return !( a == b );
		}
		
		/// <summary>
		/// Copies the GameObject of the original with its children and components. References into the
		/// original hierarchy are pointed at their copies and lists are copied; then the copies wake.
		/// </summary>
		public static Object Instantiate( Object original ){
			GameObject root = original is Component c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			Collect( root, copies );
			foreach( Object copy in copies.Values ){
				Remap( copy, copies );
			}
			GameObject rootCopy = (GameObject)copies[root];
			rootCopy.name += "(Clone)";
			rootCopy.transform.parentT = null;
			rootCopy.transform.position = root.transform.position;
			List<GameObject> objects = copies.Values.OfType<GameObject>().ToList();
			PlayerLoop.scene.AddRange( objects );
			foreach( GameObject g in objects ){
				foreach( Component component in g.components.ToList() ){
					// Awake goes to the copies' components even on inactive objects, unlike Unity,
					// which waits until an object is active.
					PlayerLoop.Send( component, "Awake" );
				}
			}
			return copies[original];
		}
		
		static void Collect( GameObject g, Dictionary<Object, Object> copies ){
			// Every field is copied, private ones too, and arrays stay shared with the original,
			// unlike Unity, which copies only serialized fields and gives the copy its own arrays.
			copies[g] = (Object)g.MemberwiseClone();
			foreach( Component component in g.components ){
				copies[component] = component.Clone();
			}
			foreach( Transform child in g.transform.children ){
				Collect( child.gameObject, copies );
			}
		}
		
		static void Remap( object o, Dictionary<Object, Object> copies ){
			for( Type t = o.GetType(); t != typeof( object ); t = t.BaseType ){
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ){
					object value = f.GetValue( o );
					if( value is Object v && copies.TryGetValue( v, out Object copy ) ){
						f.SetValue( o, copy );
					}
					else if( value is IList list && !( value is Array ) ){
						IList listCopy = (IList)Activator.CreateInstance( value.GetType() );
						foreach( object e in list ){
							listCopy.Add( e is Object eo && copies.TryGetValue( eo, out Object ec ) ? ec : e );
						}
						f.SetValue( o, listCopy );
					}
				}
			}
		}
		
		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy( Object obj ){
			PlayerLoop.destroyQueue.Add( obj );
		}
	}
	
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;
		
		public GameObject( string name ){
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.scene.Add( this );
		}
		
		public bool activeSelf { get { return active; } }
		
		internal bool activeInHierarchy { get { return active && ( transform.parentT is null || transform.parentT.gameObject.activeInHierarchy ); } }
		
		public void SetActive( bool value ){
			active = value;
		}
		
		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add( component );
			return component;
		}
		
		/// <summary>
		/// Scene objects only: prefabs are not found.
		/// </summary>
		public static GameObject Find( string name ){
			// Inactive objects are found too, unlike Unity, which finds only active ones.
			return PlayerLoop.scene.FirstOrDefault( g => g.name == name );
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		
		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
		
		internal virtual Component Clone(){
			return (Component)MemberwiseClone();
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
		internal bool started;
		
		public void Invoke( string methodName, float time ){
			InvokeRepeating( methodName, time, 0f );
		}
		
		public void InvokeRepeating( string methodName, float time, float repeatRate ){
			PlayerLoop.invokes.Add( new PlayerLoop.Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate } );
		}
	}
	
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3( 1f, 1f, 1f );
		
		/// <summary>
		/// World position: children follow their parent.
		/// </summary>
		public Vector3 position {
			// Only the parent's position counts, unlike Unity, where the parent's rotation and
			// scale also move children.
			get { return parentT is null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT is null ? value : value - parentT.position; }
		}
		
		/// <summary>
		/// A new parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				parentT?.children.Remove( this );
				parentT = value;
				value?.children.Add( this );
				position = p;
			}
		}
		
		public Transform GetChild( int index ){
			return children[index];
		}
		
		public void Translate( Vector3 translation ){
			position += translation;
		}
	}
}
