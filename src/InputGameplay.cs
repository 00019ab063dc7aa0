/*
 * Plain input state, including a link to the fire button.
 */
using UnityEngine;

public class InputGameplay : MonoBehaviour{
	public bool isInControl;
	public ButtonFire buttonFire;
	public int numArtyCall;
}
