/*
 * OnActivate makes the object active again after the scene built it inactive.
 */
using UnityEngine;

public class Finger2 : MonoBehaviour{
	public void OnActivate(){
		gameObject.SetActive( true );
	}
}
