using UnityEngine;

/// <summary>
/// A coin that hops out of a dead zombie; rect, in world units, is where a touch collects it.
/// </summary>
public class GoldDrop : MonoBehaviour{
	public int amount;
	public float originalSize;
	public float t0;
	public Rect rect;
	public bool isCollected;
	
	Vector3 pGround;
	float hopHeight;
	float scaleFinal;
	float appearLength;
	
	public void OnAppear( float height, float scale, float length ){
		t0 = Time.time;
		pGround = transform.position;
		hopHeight = height;
		scaleFinal = scale;
		appearLength = length;
		Update();
	}
	
	void Update(){
		// Hops up height and back while it grows to its full size.
		float k = Mathf.Lerp( 0f, 1f, ( Time.time - t0 ) / appearLength );
		transform.position = pGround + new Vector3( 0f, hopHeight * Mathf.Sin( k * Mathf.PI ), 0f );
		float size = k * scaleFinal * originalSize;
		transform.localScale = new Vector3( size, size, 1f );
		rect = new Rect( transform.position.x - originalSize * 0.5f, transform.position.y - originalSize * 0.5f, originalSize, originalSize );
	}
	
	public void OnCollection(){
		isCollected = true;
		Destroy( gameObject );
	}
}
