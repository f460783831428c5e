/*
 * Ends the level by showing EndScreen and disabling the first active PlayerControl.
 */
using UnityEngine;

public class Sniper3DEnemyHandler : MonoBehaviour {
	public GameObject EndScreen;

	public void GameOver(){
		EndScreen.SetActive (true);
		FindObjectOfType<PlayerControl> ().enabled = false;
	}
}
