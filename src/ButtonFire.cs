/*
 * Initialize sets numRounds to the magazine size it is given.
 */
using UnityEngine;

public class ButtonFire : MonoBehaviour{
	public int numRounds;
	
	public void Initialize( int magSize ){
		numRounds = magSize;
	}
}
