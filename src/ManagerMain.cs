/*
 * Holds only the loading sign, which SceneGameplay creates hidden.
 */
using UnityEngine;

public class ManagerMain : MonoBehaviour{
	public Transform loadingSign;
}
