using UnityEngine;

public class SpawnPoints : MonoBehaviour {

	// The player entering this point's trigger queues an enemy here; leaving before it spawns
	// hands the spec back.
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player")) {
			FindObjectOfType<EnemySpawner> ().AddPoint (GetComponent<Collider> ());
		}
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag("Player")) {
			FindObjectOfType<EnemySpawner> ().RemovePoint (GetComponent<Collider> ());
		}
	}
}
