/*
 * Aiming hides the aim hint and shows the next hint.
 */
using UnityEngine;

public class Sniper3DGameplayTutorialManager : MonoBehaviour {
	public GameObject AimHint;
	public GameObject NextHint;

	public void Aim(){
		AimHint.SetActive (false);
		NextHint.SetActive (true);
	}
}
