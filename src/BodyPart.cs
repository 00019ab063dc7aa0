using UnityEngine;

/// <summary>
/// A zombie's part, or its shield, that can be thrown off; a bleeding part leaves blood trails while
/// it flies.
/// </summary>
public class BodyPart : MonoBehaviour{
	public SpriteRenderer sr;
	
	ManagerGameplay mGameplay;
	Vector2 velocity;
	float spin;
	float yGround;
	bool isFlying;
	bool isBleeding;
	
	void Awake(){
		sr = GetComponent<SpriteRenderer>();
		
		GameObject g = GameObject.Find( "ManagerGameplay" );
		mGameplay = g.GetComponent<ManagerGameplay>();
	}
	
	/// <summary>
	/// Thrown at speed and angle, in degrees, under gravity, turning spin degrees a second, until it
	/// lands at yGround.
	/// </summary>
	public void OnFly( float speed, float angle, float spin, float yGround, bool isBleeding ){
		velocity = new Vector2( speed * Mathf.Cos( angle * Mathf.PI / 180f ), speed * Mathf.Sin( angle * Mathf.PI / 180f ) );
		this.spin = spin;
		this.yGround = yGround;
		this.isBleeding = isBleeding;
		isFlying = true;
	}
	
	void Update(){
		if( isFlying ){
			velocity.y -= 9.8f * Time.deltaTime;
			transform.position += new Vector3( velocity.x, velocity.y, 0f ) * Time.deltaTime;
			transform.eulerAngles += new Vector3( 0f, 0f, spin * Time.deltaTime );
			if( isBleeding ){
				mGameplay.GenerateTrail( transform.position, Mathf.Rad2Deg * Mathf.Atan2( velocity.y, velocity.x ) );
			}
			if( velocity.y < 0f && transform.position.y <= yGround ){
				transform.position = new Vector3( transform.position.x, yGround, transform.position.z );
				isFlying = false;
			}
		}
	}
}
