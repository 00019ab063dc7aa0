using UnityEngine;

/// <summary>
/// Base of the panels and labels that slide and fade: Update moves pCurrent and currentColor from
/// their first to their last values over their lengths, counted from t0Anim.
/// </summary>
public class AnimatedObject : MonoBehaviour{
	public bool isMoving;
	public Vector2 pCurrent;
	public bool isColorChanging;
	public Color currentColor;
	public float t0Anim;
	
	Vector2 pFrom, pTo;
	float moveLength;
	bool isEasingOut;
	Color colorFrom, colorTo;
	float colorLength;
	
	public virtual void Start(){
	}
	
	public virtual void Update(){
		if( isMoving ){
			float k = Mathf.Lerp( 0f, 1f, ( Time.time - t0Anim ) / moveLength );
			// Easing out: the move slows toward its end.
			pCurrent = Vector2.Lerp( pFrom, pTo, isEasingOut ? Mathf.Sin( k * Mathf.PI / 2f ) : k );
			isMoving = k < 1f;
		}
		if( isColorChanging ){
			currentColor = Color.Lerp( colorFrom, colorTo, ( Time.time - t0Anim ) / colorLength );
			isColorChanging = Time.time - t0Anim < colorLength;
		}
	}
	
	public void StartMoving( Vector2 from, Vector2 to, float length, bool easeOut ){
		pFrom = from;
		pTo = to;
		pCurrent = from;
		moveLength = length;
		isEasingOut = easeOut;
		isMoving = true;
		t0Anim = Time.time;
	}
	
	public void StartColorChange( Color from, Color to, float length ){
		colorFrom = from;
		colorTo = to;
		currentColor = from;
		colorLength = length;
		isColorChanging = true;
		t0Anim = Time.time;
	}
}
