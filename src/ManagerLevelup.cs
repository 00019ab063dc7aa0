using UnityEngine;

public class ManagerLevelup : MonoBehaviour{
	public AudioSource audioBG;
	public Transform labelPref;
	public StartGameplay startGP;
	
	/// <summary>
	/// A new texture with each pixel's r, g and b times factor and its alpha kept: the pressed look
	/// of a button.
	/// </summary>
	public static Texture2D DarkenImage( Texture2D image, float factor ){
		Color[] pixels = image.GetPixels();
		for( int i = 0; i < pixels.Length; i++ ){
			pixels[i] = new Color( pixels[i].r * factor, pixels[i].g * factor, pixels[i].b * factor, pixels[i].a );
		}
		Texture2D darkened = new Texture2D( image.width, image.height );
		darkened.SetPixels( pixels );
		darkened.Apply();
		return darkened;
	}
}
