/*
 * Stores zombie stats; OnHit sets the Animator's Hit trigger.
 */
using UnityEngine;

public class Zombie : MonoBehaviour {
	public float Damage;
	public float Speed;
	public float WalkToRunTransitionOn;

	public void OnHit(){
		GetComponent<Animator> ().SetTrigger ("Hit");
	}
}
