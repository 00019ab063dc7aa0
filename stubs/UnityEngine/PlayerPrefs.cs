// Stand-in for the Unity engine: PlayerPrefs kept as key=value lines in a text file that the host names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		
		/// <summary>
		/// Setting the file reads back what it holds.
		/// </summary>
		public static string path {
			get { return file; }
			set {
				file = value;
				values.Clear();
				if( File.Exists( file ) ){
					foreach( string[] pair in File.ReadAllLines( file ).Select( l => l.Split( '=', 2 ) ).Where( p => p.Length == 2 ) ){
						values[pair[0]] = pair[1];
					}
				}
			}
		}
		
		public static int GetInt( string key, int defaultValue ){
			return values.TryGetValue( key, out string v ) && int.TryParse( v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i ) ? i : defaultValue;
		}
		
		public static float GetFloat( string key, float defaultValue ){
			return values.TryGetValue( key, out string v ) && float.TryParse( v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f ) ? f : defaultValue;
		}
		
		public static void SetInt( string key, int value ){
			Set( key, value.ToString( CultureInfo.InvariantCulture ) );
		}
		
		public static void SetFloat( string key, float value ){
			Set( key, value.ToString( CultureInfo.InvariantCulture ) );
		}
		
		public static void DeleteAll(){
			values.Clear();
			Save();
		}
		
		static void Set( string key, string value ){
			values[key] = value;
			// Writes the file on every change, unlike Unity, which keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			Save();
		}
		
		static void Save(){
			if( file != null ){
				File.WriteAllLines( file, values.Select( p => p.Key + "=" + p.Value ) );
			}
		}
	}
}
