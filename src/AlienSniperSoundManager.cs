using UnityEngine;

public class AlienSniperSoundManager : MonoBehaviour {
	public enum ManagedSounds {
		GUN_FIRE
	}

	// One clip for each of ManagedSounds, in its order.
	public AudioClip[] Clips;

	public void PlaySound(ManagedSounds sound){
		GetComponent<AudioSource> ().PlayOneShot (Clips [(int)sound]);
	}
}
