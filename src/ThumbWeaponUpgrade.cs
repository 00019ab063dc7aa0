/*
 * Keeps the ThumbGun transforms; the scene fills in ten, and index 0 is equipped first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThumbWeaponUpgrade : MonoBehaviour{
	public List<Transform> thumbsSec;
}
