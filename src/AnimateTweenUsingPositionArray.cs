/*
 * Slides the object's local position to one of Positions over Duration seconds in a coroutine,
 * after an optional delay; instant skips the sliding.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour {
	public Vector3[] Positions;
	public float Duration = 0.3f;

	public void MoveToPosition(int index, bool instant = false, float delay = 0f){
		StartCoroutine (Move (Positions [index], instant, delay));
	}

	IEnumerator Move(Vector3 target, bool instant, float delay){
		if (delay > 0) {
			yield return new WaitForSeconds (delay);
		}
		var start = transform.localPosition;
		for (float t = 0; !instant && t < Duration; t += Time.deltaTime) {
			transform.localPosition = Vector3.Lerp (start, target, t / Duration);
			yield return null;
		}
		// Snaps exactly onto target, because the last interpolated step stops short of t equal to
		// Duration.
		transform.localPosition = target;
	}
}
