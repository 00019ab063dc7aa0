/*
 * Holds the barrier's hit points; TakeDamage subtracts damage and lets hp go below zero.
 */
using UnityEngine;

public class Barrier : MonoBehaviour{
	public float hp;
	public float width;
	public bool isRepairing;
	
	public void TakeDamage( float damage ){
		hp -= damage;
	}
}
