using UnityEngine;

/// <summary>
/// Grows from scaleOriginal to scaleFinal over tLength, then deactivates itself so the pool can
/// reuse it.
/// </summary>
public class BloodTrail : MonoBehaviour{
	public float tLength;
	public float scaleOriginal;
	public float scaleFinal;
	
	float t0;
	
	public void Initialize( Vector3 p, float angle ){
		transform.position = p;
		transform.eulerAngles = new Vector3( 0f, 0f, angle );
		t0 = Time.time;
	}
	
	void Update(){
		float k = ( Time.time - t0 ) / tLength;
		float scale = Mathf.Lerp( scaleOriginal, scaleFinal, k );
		transform.localScale = new Vector3( scale, scale, 1f );
		if( k >= 1f ){
			gameObject.SetActive( false );
		}
	}
}
