using UnityEngine;

public class Bullet : MonoBehaviour{
	/// <summary>
	/// Stretches the tracer from its position to end.
	/// </summary>
	public void SetLength( Vector3 end ){
		Vector3 d = end - transform.position;
		transform.localScale = new Vector3( Vector2.Distance( transform.position, end ), transform.localScale.y, 1f );
		transform.eulerAngles = new Vector3( 0f, 0f, Mathf.Rad2Deg * Mathf.Atan2( d.y, d.x ) );
	}
}
