/*
 * Stats for one gun choice; BunkerMe.OnEquipGun copies them onto the Gun.
 */
using UnityEngine;

public class ThumbGun : MonoBehaviour{
	public float damage;
	public int magSize;
}
