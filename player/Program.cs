using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start, in the engine player's place: builds SceneGameplay and reads commands from standard
/// input, one a line: "wait SECONDS" runs that much game time; "click X Y" clicks that GUI point on
/// the next frame. It prints, with the game time, each GUI label or button as it appears, each ad
/// event and each level load. PlayerPrefs are kept in PlayerPrefs.txt in the working folder.
/// </summary>
public static class Program{
	static HashSet<string> shown = new HashSet<string>();
	
	public static void Main(){
		PlayerPrefs.path = "PlayerPrefs.txt";
		WP8CallBack.OnCreateAd += adUnit => Print( "ad: create" );
		WP8CallBack.OnHideAd += adUnit => Print( "ad: hide" );
		PlayerLoop.Register( "SceneGameplay", () => {
			Print( "load SceneGameplay" );
			SceneGameplay.Build();
		} );
		PlayerLoop.Load( "SceneGameplay" );
		
		string line;
		while( ( line = Console.ReadLine() ) != null ){
			string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			float[] numbers = new float[words.Length];
			bool isValid = words.Length > 1;
			for( int i = 1; i < words.Length; i++ ){
				isValid &= float.TryParse( words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i] );
			}
			if( isValid && words[0] == "wait" && words.Length == 2 ){
				for( int i = (int)Math.Round( numbers[1] / PlayerLoop.frameLength ); i > 0; i-- ){
					Frame();
				}
			}
			else if( isValid && words[0] == "click" && words.Length == 3 ){
				PlayerLoop.click = new Vector2( numbers[1], numbers[2] );
				Frame();
			}
			else if( words.Length > 0 ){
				Console.Error.WriteLine( "unknown command: " + line + " (wait SECONDS, or click X Y)" );
			}
		}
	}
	
	static void Frame(){
		PlayerLoop.Step();
		HashSet<string> now = new HashSet<string>();
		foreach( ( string what, Rect rect ) in GUI.frame ){
			if( now.Add( what ) && !shown.Contains( what ) ){
				Print( what + ( what.StartsWith( "button" ) ? string.Format( CultureInfo.InvariantCulture, " at {0:0},{1:0} {2:0}x{3:0}", rect.x, rect.y, rect.width, rect.height ) : string.Empty ) );
			}
		}
		shown = now;
	}
	
	static void Print( string text ){
		Console.WriteLine( string.Format( CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.time, text ) );
	}
}
