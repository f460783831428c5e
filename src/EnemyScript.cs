using UnityEngine;

public class EnemyScript : MonoBehaviour {
	public delegate void EnemyKilled();
	public static event EnemyKilled OnEnemyKilled;

	public float Health = 100;

	// Only the hit that brings the health to zero kills; later hits do nothing.
	public void setDamage(float damage, Vector3 fromPosition){
		if (Health <= 0) {
			return;
		}
		Health -= damage;
		if (Health <= 0) {
			GetComponent<Animator> ().SetTrigger ("Die");
			if (OnEnemyKilled != null) {
				OnEnemyKilled ();
			}
		}
	}
}
