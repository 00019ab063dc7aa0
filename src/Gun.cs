/*
 * Holds the equipped gun's stats, which BunkerMe.OnEquipGun sets from a ThumbGun.
 */
using UnityEngine;

public class Gun : MonoBehaviour{
	public bool isReloadingMag;
	public int magSize;
	public float damage;
}
