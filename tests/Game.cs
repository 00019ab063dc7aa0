using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Builds SceneGameplay as the program does, with PlayerPrefs in a file of the tests' own, and runs
/// frames, draws and clicks as the program does.
/// </summary>
static class Game{
	public static ManagerGameplay Start( params string[] savedPrefs ){
		string file = Path.Combine( Path.GetTempPath(), "zombie-tests-PlayerPrefs.txt" );
		File.WriteAllLines( file, savedPrefs );
		PlayerPrefs.path = file;
		UnityEngine.Random.InitState( 7 );
		PlayerLoop.Register( "SceneGameplay", SceneGameplay.Build );
		PlayerLoop.Load( "SceneGameplay" );
		ManagerGameplay g = Manager();
		// The program starts its clock at 0, where the first day starts; these tests share one clock.
		g.t0Day = Time.time;
		return g;
	}
	
	public static ManagerGameplay Manager(){
		return GameObject.Find( "ManagerGameplay" ).GetComponent<ManagerGameplay>();
	}
	
	public static void Wait( float seconds ){
		for( int i = (int)System.Math.Round( seconds / PlayerLoop.frameLength ); i > 0; i-- ){
			PlayerLoop.Step();
		}
	}
	
	public static bool Shows( string what ){
		return GUI.frame.Any( f => f.what.Contains( what ) );
	}
	
	// Clicks the middle of the control drawn last frame whose record holds what.
	public static void Click( string what ){
		Rect r = GUI.frame.First( f => f.what.Contains( what ) ).rect;
		PlayerLoop.click = new Vector2( r.x + r.width / 2f, r.y + r.height / 2f );
		PlayerLoop.Step();
	}
	
	public static int Count( string name ){
		return PlayerLoop.scene.Count( o => o.name == name );
	}
	
	// A still zombie of zombiePrefs[kind] on the field.
	public static Zombie Place( ManagerGameplay g, int kind, float x, float y ){
		Zombie z = ( (Transform)Object.Instantiate( g.zombiePrefs[kind] ) ).GetComponent<Zombie>();
		z.transform.position = new Vector3( x, y, 0f );
		g.zombieList.Add( z );
		return z;
	}
}
