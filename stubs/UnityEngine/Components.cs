// Stand-in for the Unity engine: the components the game uses. Nothing is drawn or heard here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		
		public void Play(){
			isPlaying = true;
		}
		
		public void Stop(){
			isPlaying = false;
		}
	}
	
	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}
	
	public class AnimationState
	{
		public float speed = 1f;
		public int layer;
	}
	
	/// <summary>
	/// The clips by name; each copy of an object gets its own states.
	/// </summary>
	public class Animation : Behaviour, IEnumerable<AnimationState>
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		
		public AnimationState this[string name] { get { return states[name]; } }
		
		public void AddClip( string name ){
			states[name] = new AnimationState();
		}
		
		// Nothing is drawn: playing only asks for a clip that exists.
		public void Play( string name ){
			_ = this[name];
		}
		
		public IEnumerator<AnimationState> GetEnumerator(){
			return states.Values.GetEnumerator();
		}
		
		IEnumerator IEnumerable.GetEnumerator(){
			return GetEnumerator();
		}
		
		internal override Component Clone(){
			Animation copy = (Animation)base.Clone();
			copy.states = states.ToDictionary( s => s.Key, s => new AnimationState { speed = s.Value.speed, layer = s.Value.layer } );
			return copy;
		}
	}
	
	/// <summary>
	/// Orthographic, looking along +z: a 16:9 screen shows x from -8.9 to 8.9 at size 5.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		
		public static Camera main { get { return PlayerLoop.scene.Select( g => g.GetComponent<Camera>() ).FirstOrDefault( c => c != null ); } }
		
		public Vector3 WorldToScreenPoint( Vector3 position ){
			Vector3 d = position - transform.position;
			return new Vector3( ( d.x / HalfWidth() + 1f ) * 0.5f * Screen.width, ( d.y / orthographicSize + 1f ) * 0.5f * Screen.height, d.z );
		}
		
		public Ray ScreenPointToRay( Vector3 position ){
			Vector3 d = new Vector3( ( position.x / Screen.width * 2f - 1f ) * HalfWidth(), ( position.y / Screen.height * 2f - 1f ) * orthographicSize, 0f );
			return new Ray( transform.position + d, new Vector3( 0f, 0f, 1f ) );
		}
		
		float HalfWidth(){
			return orthographicSize * Screen.width / Screen.height;
		}
	}
}
