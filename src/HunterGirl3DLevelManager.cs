using UnityEngine;

public class HunterGirl3DLevelManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Child maps are named from zero, so selected level 1 opens "Level-0".
		var Map = transform.FindChild(string.Format ("Level-{0}", Constants.Selected_Level-1));
		Map.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
