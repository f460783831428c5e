/*
 * Builds one level's scene in code and returns a Level that keeps the pieces, so the caller can
 * drive the joystick and HUD and read the results. Build calls Engine.Reset, then creates objects
 * through Add, puts colliders on them with Box and wires each script's fields to the objects it
 * uses, for example PlayerControl to the joystick, camera pivot and follow script. The two zombie
 * prefabs are built as ordinary objects and then moved into Resources, out of the running scene.
 * The controls, the camera follow and three HUD items start disabled or inactive.
 */
using UnityEngine;

// One level's scene as the editor's scene and prefabs hold it.
public class Level {
	public GameObject PlayerSetup, Player, Destination, EndScreen, Arrow, FireButtons, ProgressBar, HeadShotLabel, Muzzle;
	public PlayerControl Control;
	public CNJoystick Joystick;
	public Transform CameraRig, Pivot, Camera, Maps;
	public CameraFollowExample Follow;
	public HUD Hud;
	public AudioSource Sound;
	public EnemySpawner Spawner;
	public PlayerSpecifications Start;
	public BoxCollider[] SpawnPoints;

	/// <summary>
	/// With the default arguments this gives a root object at the origin; with active false the
	/// object, and every child added under it, stays out of searches and the frame loop until
	/// SetActive(true).
	/// </summary>
	static GameObject Add(string name, Transform parent = null, Vector3 localPosition = default(Vector3), string tag = "Untagged", bool active = true){
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent;
		// Set after the parent, because assigning the parent keeps the world pose and rewrites
		// localPosition; if it were set before, the value would end up as a world position.
		// Example: Head at (0, 1.8, 0) under a zombie sits 1.8 above it.
		g.transform.localPosition = localPosition;
		// Likewise replaces the rotation that the parent assignment computed, so the child turns
		// with its parent: Player under the yawed PlayerSetup faces world +x.
		g.transform.localRotation = Quaternion.identity;
		// Comes last because the parent decides activeInHierarchy; with only a Transform attached,
		// no script gets OnEnable or OnDisable here.
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// center is an offset from the object's position: center (0, 1, 0) with size (1, 2, 1) on an
	/// object at the origin spans y 0 to 2. Physics.Raycast hits only solid boxes (trigger false);
	/// trigger boxes report overlaps through OnTriggerEnter and OnTriggerExit.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger){
		var box = g.AddComponent<BoxCollider> ();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Adds a child of the spawner named after the enemy, whose EnemySpecifications carries the
	/// given values unchanged; Build makes one call per enemy type.
	/// </summary>
	static void Spec(Transform spawner, EnemySpawner.Enemy enemy, float damage, float speed, float walkToRun){
		var spec = Add (enemy.ToString (), spawner).AddComponent<EnemySpecifications> ();
		spec._Enemy = enemy;
		spec._Damage = damage;
		spec._Speed = speed;
		spec._WalkToRunTransition = walkToRun;
	}

	/// <summary>
	/// The solid body box spans y 0 to 1.6, and the Head box, centred at 1.8 with height 0.4, spans
	/// 1.6 to 2.0. The two do not overlap, so a shot at head height hits the object tagged Head.
	/// </summary>
	static void ZombiePrefab(EnemySpawner.Enemy enemy){
		var zombie = Add (enemy.ToString (), tag: "Zombie");
		Box (zombie, new Vector3 (0, 0.8f, 0), new Vector3 (1, 1.6f, 1), false);
		zombie.AddComponent<Zombie> ();
		zombie.AddComponent<EnemyScript> ().Health = 100;
		zombie.AddComponent<Animator> ();
		Box (Add ("Head", zombie.transform, new Vector3 (0, 1.8f, 0), "Head"), Vector3.zero, new Vector3 (0.5f, 0.4f, 0.5f), false);
		// This must come after every component and child is added. Register stores the prefab
		// under "Enemies/" plus its mapped path and takes its whole hierarchy, Head included, out
		// of the running scene, so it appears only once something instantiates it.
		Resources.Register ("Enemies/" + EnemySpawner.EnemyPrefabPathMapping [enemy], zombie);
	}

	/// <summary>
	/// The trigger box runs from y 0 to 4 and 3 units each way in x and z around the point; the
	/// point at (0, 0, 10) covers z 7 to 13.
	/// </summary>
	static BoxCollider SpawnPoint(Transform points, Vector3 position){
		var point = Add ("SpawnPoint", points, position);
		point.AddComponent<SpawnPoints> ();
		return Box (point, new Vector3 (0, 2, 0), new Vector3 (6, 4, 6), true);
	}

	public static Level Build(){
		// Runs first: it clears the scene, resources and clock, so objects from an earlier Build
		// do not keep running.
		Engine.Reset ();
		var l = new Level ();
		l.PlayerSetup = Add ("PlayerSetup", null, new Vector3 (5, 0, -20), "PlayerSetup");
		// Yaw 90 turns forward from +z to +x; with Player at local zero, the player stands at (5,
		// 0, -20) facing +x.
		l.PlayerSetup.transform.rotation = Quaternion.Euler (0, 90, 0);
		l.Player = Add ("Player", l.PlayerSetup.transform, tag: "Player");
		Box (l.Player, new Vector3 (0, 1, 0), new Vector3 (1, 2, 1), false);
		l.Muzzle = Add ("MuzzleFlash", l.Player.transform, new Vector3 (0.3f, 1.4f, 0.8f), active: false);
		l.Joystick = Add ("Joystick").AddComponent<CNJoystick> ();

		l.CameraRig = Add ("CameraRig").transform;
		l.Follow = l.CameraRig.gameObject.AddComponent<CameraFollowExample> ();
		// Disabled, so the frame loop neither starts nor updates it, and the rig stays where it is
		// until it is enabled.
		l.Follow.enabled = false;
		l.Pivot = Add ("Pivot", l.CameraRig, new Vector3 (0, 1.8f, 0)).transform;
		var look = l.Pivot.gameObject.AddComponent<MouseLook> ();
		look.MBulletDamage = 25;
		look.Muzzle = l.Muzzle;
		l.Camera = Add ("Main Camera", l.Pivot, new Vector3 (0.5f, 0, -3), "MainCamera").transform;
		l.Camera.gameObject.AddComponent<Camera> ();
		l.Follow.Target = l.Player.transform;
		l.Follow.CameraTransform = l.Camera;
		// Copies the camera's starting local position (0.5, 0, -3) so that defaultView puts it
		// back there; AimOffset moves it to 0.4 right and 1 back.
		l.Follow.DefaultOffset = l.Camera.localPosition;
		l.Follow.AimOffset = new Vector3 (0.4f, 0, -1);

		l.Control = l.Player.AddComponent<PlayerControl> ();
		// Disabled like the follow script, so its Start and Update wait until it is enabled; Main
		// prints this flag.
		l.Control.enabled = false;
		l.Control.MovementJoystick = l.Joystick;
		// The Animator sits on a child Model; Program reads the player's state from its "State"
		// integer.
		l.Control.playerAnimator = Add ("Model", l.Player.transform).AddComponent<Animator> ();
		l.Control.cameraPivot = l.Pivot;
		l.Control.cam = l.Follow;

		var hud = Add ("HUD");
		// These three start inactive under the active HUD, so at first only the HUD's own scripts
		// run.
		l.FireButtons = Add ("FireButtons", hud.transform, active: false);
		l.ProgressBar = Add ("ProgressBar", hud.transform, active: false);
		l.HeadShotLabel = Add ("HeadShot", hud.transform, active: false);
		l.Hud = hud.AddComponent<HUD> ();
		l.Hud.player = l.Control;
		l.Hud.FireItems = l.FireButtons;
		var hudScript = hud.AddComponent<HudScript> ();
		hudScript.ProgressBar = l.ProgressBar;
		hudScript.HeadShotLabel = l.HeadShotLabel;

		var sounds = Add ("SoundManager");
		// The AudioSource must be on this same object, because the sound manager looks it up with
		// GetComponent.
		l.Sound = sounds.AddComponent<AudioSource> ();
		// Index 0 matches ManagedSounds.GUN_FIRE, the enum's only value.
		sounds.AddComponent<AlienSniperSoundManager> ().Clips = new [] { new AudioClip { name = "GunFire" } };

		var spawner = Add ("EnemySpawner");
		l.Spawner = spawner.AddComponent<EnemySpawner> ();
		l.Spawner._GameMode = EnemySpawner.GameMode.Destination;
		// Its transform is at the world origin, because the spawner has no offset.
		l.Start = Add ("PlayerSpecifications", spawner.transform).AddComponent<PlayerSpecifications> ();
		Spec (spawner.transform, EnemySpawner.Enemy.MaleZombie, 10, 2, 5);
		Spec (spawner.transform, EnemySpawner.Enemy.FemaleZombie, 15, 3, 4);
		ZombiePrefab (EnemySpawner.Enemy.MaleZombie);
		ZombiePrefab (EnemySpawner.Enemy.FemaleZombie);
		var points = Add ("SpawnPoints", tag: "SpawnPoints");
		// The player's box starts at x 4.5 to 5.5 and z -20.5 to -19.5, outside both trigger
		// boxes, so no spawn point is entered during the first frames.
		l.SpawnPoints = new [] { SpawnPoint (points.transform, new Vector3 (0, 0, 10)), SpawnPoint (points.transform, new Vector3 (-20, 0, 0)) };

		l.Destination = Add ("Destination", null, new Vector3 (0, 0, 30));
		l.Destination.AddComponent<DestinationPoint> ();
		// This trigger spans x -2 to 2, y 0 to 2 and z 28 to 32 around (0, 0, 30).
		Box (l.Destination, new Vector3 (0, 1, 0), new Vector3 (4, 2, 4), true);
		l.Arrow = Add ("GuidingArrow", null, new Vector3 (10, 3, 0));
		l.Arrow.AddComponent<GuidingArrow> ();
		var handler = Add ("EnemyHandler");
		l.EndScreen = Add ("EndScreen", handler.transform, active: false);
		handler.AddComponent<Sniper3DEnemyHandler> ().EndScreen = l.EndScreen;

		l.Maps = Add ("Maps").transform;
		l.Maps.gameObject.AddComponent<HunterGirl3DLevelManager> ();
		// Both maps start inactive; Main prints whether Level-0 is active after the first frames.
		Add ("Level-0", l.Maps, active: false);
		Add ("Level-1", l.Maps, active: false);
		return l;
	}
}
