using UnityEngine;

public class HunterGirl3DPosition : MonoBehaviour {
	public	Vector3 Position, Rotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
