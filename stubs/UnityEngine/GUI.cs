// Stand-in for the Unity engine: immediate-mode GUI calls, recorded for the host, and the textures they show.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		MiddleLeft,
		MiddleRight
	}
	
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}
	
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public Font font;
		public bool wordWrap;
	}
	
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		// What OnGUI drew this frame, for the host to print: the control, its texture and text, and its rect.
		public static readonly List<(string what, Rect rect)> frame = new List<(string, Rect)>();
		
		public static void Label( Rect position, string text, GUIStyle style ){
			Record( "label", position, text, style.normal.background );
		}
		
		/// <summary>
		/// True when the host's click lies in the rect; the click is used up.
		/// </summary>
		public static bool Button( Rect position, string text, GUIStyle style ){
			Record( "button", position, text, style.normal.background );
			if( PlayerLoop.click is Vector2 click && position.Contains( click ) ){
				PlayerLoop.click = null;
				return true;
			}
			return false;
		}
		
		public static void DrawTexture( Rect position, Texture image ){
			Record( "texture", position, string.Empty, image );
		}
		
		static void Record( string control, Rect position, string text, Texture texture ){
			frame.Add( ( control + " " + texture?.name + " \"" + text.Replace( "\n", "\\n" ).Replace( "\r", "\\r" ) + "\"", position ) );
		}
	}
	
	public class Font : Object
	{
	}
	
	public class Texture : Object
	{
		public int width, height;
	}
	
	/// <summary>
	/// A blank texture: its pixels are what SetPixels last gave it.
	/// </summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		
		public Texture2D( int width, int height ){
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		
		public Color[] GetPixels(){
			return (Color[])pixels.Clone();
		}
		
		public void SetPixels( Color[] colors ){
			pixels = (Color[])colors.Clone();
		}
		
		// There is no graphics card to upload to.
		public void Apply(){
		}
	}
	
	public static class Resources
	{
		/// <summary>
		/// A blank Texture2D of the PNG's size when Resources/path.png lies beside the program, else null.
		/// </summary>
		public static Object Load( string path ){
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", path + ".png" );
			if( !File.Exists( file ) ){
				return null;
			}
			byte[] png = File.ReadAllBytes( file );
			Texture2D texture = new Texture2D( BinaryPrimitives.ReadInt32BigEndian( png.AsSpan( 16 ) ), BinaryPrimitives.ReadInt32BigEndian( png.AsSpan( 20 ) ) );
			texture.name = path;
			return texture;
		}
	}
}
