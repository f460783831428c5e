/*
 * Shows or hides the progress bar on request, and shows the head-shot label for one second per
 * ShowHeadShot call.
 */
using UnityEngine;
using System.Collections;

public class HudScript : MonoBehaviour {
	public GameObject ProgressBar;
	public GameObject HeadShotLabel;

	public void ShowProgressBar(bool show){
		ProgressBar.SetActive (show);
	}

	public void ShowHeadShot(){
		StartCoroutine (FlashHeadShot ());
	}

	IEnumerator FlashHeadShot(){
		HeadShotLabel.SetActive (true);
		yield return new WaitForSeconds (1f);
		HeadShotLabel.SetActive (false);
	}
}
