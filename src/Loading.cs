/*
 * OnActivate shows the sign, which is built hidden, by enabling its SpriteRenderer.
 */
using UnityEngine;

public class Loading : MonoBehaviour{
	public void OnActivate(){
		GetComponent<SpriteRenderer>().enabled = true;
	}
}
