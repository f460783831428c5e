using UnityEngine;

// Keeps the camera rig with the player; the camera sits at one offset or the other inside it.
public class CameraFollowExample : MonoBehaviour {
	public Transform Target;
	public Transform CameraTransform;
	public Vector3 DefaultOffset;
	public Vector3 AimOffset;

	void Update () {
		transform.position = Target.position;
	}

	public void AimView(){
		CameraTransform.localPosition = AimOffset;
	}

	public void defaultView(){
		CameraTransform.localPosition = DefaultOffset;
	}
}
