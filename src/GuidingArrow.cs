/*
 * Points the arrow at the level's DestinationPoint. If there is none, it hides the arrow, shows
 * the HUD progress bar and sets Constants.IS_DESTINATION_LEVEL false.
 */
using UnityEngine;
using System.Collections;

public class GuidingArrow : MonoBehaviour {
	private DestinationPoint _Destination;
	private Vector3 _Position;

	IEnumerator Start () {
		yield return new WaitForEndOfFrame ();
		_Destination = FindObjectOfType<DestinationPoint> ();
		if (_Destination == null) {
			gameObject.SetActive (false);
			FindObjectOfType<HudScript> ().ShowProgressBar (true);
			Constants.IS_DESTINATION_LEVEL = false;
		} else {
			// The target keeps the arrow's own height, so LookAt turns the arrow only about the
			// vertical axis.
			_Position = new Vector3(_Destination.transform.position.x, transform.position.y, _Destination.transform.position.z);
			Constants.IS_DESTINATION_LEVEL = true;
		}
	}
	
	void Update () {
		if (_Destination) {
			transform.LookAt (_Position, Vector3.up);
		}
	}
}
