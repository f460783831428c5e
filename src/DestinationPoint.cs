using UnityEngine;

public class DestinationPoint : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only an object tagged Player ends the level here, and it assumes one Sniper3DEnemyHandler
	/// exists in the scene.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Player"))
		{
			FindObjectOfType<Sniper3DEnemyHandler>().GameOver();
		}
	}
}
