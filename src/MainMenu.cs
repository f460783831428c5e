using UnityEngine;

public class MainMenu : MonoBehaviour {
	// Set while a dialog is over the menu.
	public bool IgnoreInput = false;

	public void SetIgnoreInput(bool ignore){
		IgnoreInput = ignore;
	}
}
