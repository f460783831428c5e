/*
 * Sets up a level's enemy flow: Start moves the PlayerSetup object to the child
 * PlayerSpecifications pose, subscribes to kill events, loads one prefab per enemy kind, then
 * starts SpawningRoutine and enables camera follow and player control. AddPoint and RemovePoint
 * fill two collider maps, one with pending specs for fresh instances and one with pooled objects
 * to reactivate. SpawningRoutine drains those maps one entry at a time. The counters
 * SpawnedEnemies and KilledEnemies keep the number alive under MaxSpawn, and RecycleGameObject
 * feeds the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Hands spawn-point colliders a queued enemy spec or a recycled zombie, then instantiates or
/// reactivates them one at a time, keeping no more than MaxSpawn alive.
/// </summary>
public class EnemySpawner : MonoBehaviour {
	public const string PLAYER_SETUP_TAG = "PlayerSetup";
	public const string SPAWN_POINTS_TAG = "SpawnPoints";

	private SpawnPoints[] spawnPoints;
	public GameMode _GameMode; 
	private IList<EnemySpecifications> enemies;
	/// <summary>
	/// SpawnedEnemies minus KilledEnemies is the alive count checked against MaxSpawn; e.g. 5
	/// spawned and 2 killed gives 3, so with MaxSpawn 3 nothing spawns until a kill or a recycle.
	/// </summary>
	private int SpawnedEnemies = 0;
	/// <summary>
	/// Set once in Start; SpawningRoutine stops when KilledEnemies reaches it, except in
	/// Destination mode.
	/// </summary>
	private int TotalEnemies = 0;
	private int KilledEnemies = 0;
	public int MaxSpawn = 3;
	public float SpawnInterval = 5.0f;
	private float SpawnStopWatch = 0.0f;
	public IDictionary<Enemy, GameObject> EnemyPrefabMapping = new Dictionary<Enemy, GameObject>();
	/// <summary>
	/// Resource names under the "Enemies/" folder; a kind missing here makes the lookup in Start
	/// throw.
	/// </summary>
	public static IDictionary<Enemy, string> EnemyPrefabPathMapping = new Dictionary<Enemy, string>(){
		{Enemy.MaleZombie, "MaleZombiePrefab"},
		{Enemy.FemaleZombie, "FemaleZombie"},
		{Enemy.FatZombie, "FatZombie"},
		{Enemy.MaleZombie1, "MaleZombiePrefab-1"}
	};
	
	/// <summary>
	/// Colliders waiting for a fresh instance, each with the spec it will use; SpawningRoutine
	/// takes whichever entry the dictionary enumerates first.
	/// </summary>
	private IDictionary<Collider,EnemySpecifications> ColliderMapping= new Dictionary<Collider,EnemySpecifications>();
	private IDictionary<Collider,GameObject> RecycledMapping= new Dictionary<Collider,GameObject>();
	private IDictionary<EnemySpecifications,GameObject> GameObjectMapping = new Dictionary<EnemySpecifications,GameObject>();
	
	/// <summary>
	/// Pool filled by RecycleGameObject; AddPoint takes from the end, so the last recycled object
	/// is reused first.
	/// </summary>
	private IList<GameObject> Recycled = new List<GameObject>();

	public enum Enemy{
		MaleZombie,
		FemaleZombie,
		FatZombie,
		MaleZombie1
	}
	public enum GameMode{
		Kill,
		Destination,
		Protection,
		Freeway
	}
	// Use this for initialization
	IEnumerator Start () {
		// The spawner's child PlayerSpecifications marks the start pose copied onto the
		// PlayerSetup-tagged object.
		var playerSpecifications = GetComponentInChildren<PlayerSpecifications>();
		var playerSetup = GameObject.FindWithTag(PLAYER_SETUP_TAG);
		playerSetup.transform.position = playerSpecifications.transform.position;
		playerSetup.transform.rotation = playerSpecifications.transform.rotation;

		// The event is static, so OnDestroy removes this handler again.
		EnemyScript.OnEnemyKilled += OnEnemyKilled;

		spawnPoints = GameObject.FindGameObjectWithTag (SPAWN_POINTS_TAG).GetComponentsInChildren<SpawnPoints> ();

		// Child order becomes queue order for AddPoint outside Destination mode.
		enemies = GetComponentsInChildren<EnemySpecifications> ().ToList<EnemySpecifications> ();
		foreach(var enemy in enemies){
			// A prefab is loaded for every spec, but only the first one per kind is stored; later
			// specs of that kind share it.
			var enemyPrefab = Resources.Load("Enemies/"+EnemyPrefabPathMapping[enemy._Enemy]) as GameObject;
			if(!EnemyPrefabMapping.ContainsKey(enemy._Enemy)){
				EnemyPrefabMapping.Add(enemy._Enemy, enemyPrefab);
			}
		}
		// Counted before AddPoint removes any spec from the queue.
		TotalEnemies = enemies.Count;
		StartCoroutine ("SpawningRoutine");
		// Camera follow and player control are enabled only at the end of the frame, after the
		// player pose above has been set.
		yield return new WaitForEndOfFrame ();
		FindObjectOfType<CameraFollowExample> ().enabled = true;
		FindObjectOfType<PlayerControl> ().enabled = true;
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// While specs remain, or in Destination mode, the collider gets a spec; otherwise it gets a
	/// pooled object. Dictionary.Add throws if the collider already has a pending spec.
	/// </summary>
	public void AddPoint(Collider collider){

		if(enemies.Count > 0 || _GameMode == GameMode.Destination){
			EnemySpecifications enemy = null;

			if(_GameMode == GameMode.Destination){
				// Destination levels pick a spec without removing it, so they can spawn without
				// end. With an int upper bound Range excludes the maximum.
				enemy = enemies.ElementAt(UnityEngine.Random.Range(0, enemies.Count));
			}else{
				// FIFO: with queue [A, B, C], A is mapped and [B, C] remain; RemovePoint puts an
				// unspawned spec back at the end.
				enemy = enemies.First ();
				enemies.Remove (enemy);
			}
			
			ColliderMapping.Add(collider, enemy);
		}else if(Recycled.Count > 0 || _GameMode == GameMode.Destination){
			// A collider that already holds a pooled object keeps it, and no second object is
			// taken.
			if(!RecycledMapping.ContainsKey(collider)){
				var gameObject = Recycled.ElementAt (Recycled.Count - 1);
				Recycled.RemoveAt(Recycled.Count-1);
				RecycledMapping.Add(collider, gameObject);
			}
		}
	}
	
	/// <summary>
	/// A spec whose collider was left before spawning goes back to the end of the queue, if it was taken out.
	/// </summary>
	public void RemovePoint(Collider collider){
		// Only pending spec mappings are undone here; a pooled object mapped to this collider
		// stays mapped.
		if(ColliderMapping.ContainsKey(collider)){
			if(_GameMode != GameMode.Destination) enemies.Add(ColliderMapping[collider]);
			ColliderMapping.Remove(collider);
		}
	}
	
	IEnumerator SpawningRoutine(){
		// Constants.IsTutorial is checked on each pass, so the routine ends as soon as it turns
		// true.
		while ((KilledEnemies < TotalEnemies || _GameMode == GameMode.Destination) && !Constants.IsTutorial) {
			// Fresh specs are spawned before pooled objects; both wait while the alive count is at
			// MaxSpawn.
			if(ColliderMapping.Count > 0 && (SpawnedEnemies - KilledEnemies) < MaxSpawn){
				var map = ColliderMapping.ElementAt (0);
				Collider key = map.Key;
				var enemy = map.Value;
				
				// The position comes from the collider and the rotation from the spec's own
				// transform.
				GameObject enemyObject = Instantiate (EnemyPrefabMapping[enemy._Enemy], key.transform.position, enemy.transform.rotation) as GameObject;
				
				var zombie = enemyObject.GetComponent<Zombie> ();
				
				// The entry is removed before the wait below, so the same collider cannot spawn
				// twice.
				ColliderMapping.Remove (key);
				
				zombie.Damage = enemy._Damage;
				zombie.Speed = enemy._Speed;
				zombie.WalkToRunTransitionOn = enemy._WalkToRunTransition;
				
				SpawnedEnemies++;
				// After a spawn the loop waits SpawnInterval plus the 0.1 s below, 5.1 s with the
				// defaults.
				yield return new WaitForSeconds (SpawnInterval);
			}else if(RecycledMapping.Count > 0 && (SpawnedEnemies - KilledEnemies) < MaxSpawn){
				var map = RecycledMapping.ElementAt (0);
				Collider key = map.Key;
				GameObject enemy = map.Value;

				RecycledMapping.Remove (key);
				// The object is reactivated before it is moved; it keeps the rotation and state it
				// had when it was pooled.
				enemy.SetActive (true);
				enemy.transform.position = key.transform.position;
				
				SpawnedEnemies++;
				yield return new WaitForSeconds (SpawnInterval);
			}
			
			// When nothing could spawn, the maps are polled again every 0.1 s.
			yield return new WaitForSeconds (.1f);
		}
	}
	
	/// <summary>
	/// Lowering SpawnedEnemies frees a MaxSpawn slot without counting a kill, so the loop's end
	/// condition does not change.
	/// </summary>
	public void RecycleGameObject(GameObject zombie){
		zombie.SetActive (false);
		Recycled.Add (zombie);
		SpawnedEnemies--;
	}

	void OnEnemyKilled(){
		// Every raise of the static event counts, whichever spawned object sent it.
		KilledEnemies++;
	}

	void OnDestroy () {
		EnemyScript.OnEnemyKilled -= OnEnemyKilled;
	}
}
