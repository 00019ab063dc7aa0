/*
 * Holds bunker objects and grenade timing. OnEquipGun copies a ThumbGun's damage and magSize onto
 * gun's Gun component, which must already exist.
 */
using UnityEngine;

public class BunkerMe : MonoBehaviour{
	public Transform thumbCoin;
	public Transform gun;
	public Transform thumbWeaponUpgrade;
	public float t0Grenade;
	public float intervalGrenade;
	public bool isReloadingGrenade;
	
	public void OnEquipGun( ThumbGun thumb ){
		Gun g = gun.GetComponent<Gun>();
		g.damage = thumb.damage;
		g.magSize = thumb.magSize;
	}
}
