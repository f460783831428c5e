using UnityEngine;

public class MouseLook : MonoBehaviour {
	// The damage of one bullet of the gun in hand.
	public float MBulletDamage;
	public GameObject Muzzle;

	public void EnableMuzzle(bool flag){
		Muzzle.SetActive (flag);
	}
}
