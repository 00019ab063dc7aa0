using UnityEngine;

/// <summary>
/// A splash placed at a point and turned to an angle; BloodDrop and MetalSplash are placed the same way.
/// </summary>
public class BloodShoot : MonoBehaviour{
	public void Initialize( Vector3 p, float angle ){
		transform.position = p;
		transform.eulerAngles = new Vector3( 0f, 0f, angle );
	}
}
