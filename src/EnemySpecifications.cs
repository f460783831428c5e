using UnityEngine;

public class EnemySpecifications : MonoBehaviour {

	public EnemySpawner.Enemy _Enemy;
	public float _Damage;
	public float _Speed;
	public float _WalkToRunTransition;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
