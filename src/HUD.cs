/*
 * Routes HUD buttons to PlayerControl. Aim toggles aiming and the visibility of FireItems, fire
 * plays the gun sound, shows the muzzle and fires, and release hides the muzzle.
 */
using System.Collections;
using UnityEngine;

public class HUD : MonoBehaviour {
	public PlayerControl player;
	public GameObject FireItems;
	private AlienSniperSoundManager _SoundManager;

	public void AimPressed(){
		player.Aim ();
		if(FireItems.activeSelf){
			FireItems.SetActive(false);
		}else{
			FireItems.SetActive(true);
		}
	}

	IEnumerator Start () {
		yield return new WaitForEndOfFrame ();
		_SoundManager = FindObjectOfType<AlienSniperSoundManager> ();
	}

	public void FirePressed(){
		_SoundManager.PlaySound (AlienSniperSoundManager.ManagedSounds.GUN_FIRE);
		player.EnableMuzzle (true);
		player.Fire ();
	}

	public void FireReleased(){
		player.EnableMuzzle (false);
	}
}
