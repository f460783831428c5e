/*
 * Checks the level built by Level.Build: player set-up, the spawner's specs, spawn limits and Kill
 * mode, the map per selected level, the arrow or progress bar, and the end screen. Each test
 * changes objects or calls spawner methods, then advances simulated time with Engine.Run so
 * per-frame code runs before the asserts. Private spawner state is read by reflection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
	[Fact]
	public void SetUpPlacesThePlayerLoadsEnemiesAndSwitchesControlsOn(){
		var l = Level.Build ();
		l.Start.transform.position = new Vector3 (3, 0, 4);
		Engine.Run (0.02f);
		Near (l.Start.transform.position, l.PlayerSetup.transform.position);
		Near (Vector3.forward, l.PlayerSetup.transform.forward);
		Assert.Equal (2, l.Spawner.EnemyPrefabMapping.Count);
		Assert.Same (Resources.Load ("Enemies/FemaleZombie"), l.Spawner.EnemyPrefabMapping [EnemySpawner.Enemy.FemaleZombie]);
		Assert.True (l.Follow.enabled && l.Control.enabled);
	}

	[Fact]
	public void RunningIntoASpawnPointSpawnsASpecThere(){
		var l = Play ();
		var zombie = RunIntoSpawnPoint (l);
		Near (l.SpawnPoints [0].transform.position, zombie.transform.position);
		// The zombie must carry one of two (Damage, Speed, WalkToRunTransitionOn) specs, and
		// either may be drawn.
		Assert.Contains ((zombie.Damage, zombie.Speed, zombie.WalkToRunTransitionOn), new [] { (10f, 2f, 5f), (15f, 3f, 4f) });
	}

	[Fact]
	public void NoMoreThanMaxSpawnAreAlive(){
		var l = Play ();
		// With at most one alive, two points give one zombie until 100 damage kills it and frees
		// the slot.
		l.Spawner.MaxSpawn = 1;
		l.Spawner.SpawnInterval = 0;
		l.Spawner.AddPoint (l.SpawnPoints [0]);
		l.Spawner.AddPoint (l.SpawnPoints [1]);
		Engine.Run (1);
		Assert.Single (Zombies ());
		Zombies () [0].GetComponent<EnemyScript> ().setDamage (100, Vector3.zero);
		Engine.Run (1);
		Assert.Equal (2, Zombies ().Count);
	}

	[Fact]
	public void LeavingBeforeTheSpawnPutsTheSpecLast(){
		var l = Play ();
		l.Spawner.AddPoint (l.SpawnPoints [0]);
		l.Spawner.RemovePoint (l.SpawnPoints [0]);
		Assert.Equal (2, ((dynamic)Field (l.Spawner, "enemies").GetValue (l.Spawner)).Count);
		// In Kill mode the spec of a cancelled spawn moves to the back, so the next spawn gets the
		// 15-damage spec.
		l.Spawner._GameMode = EnemySpawner.GameMode.Kill;
		l.Spawner.AddPoint (l.SpawnPoints [0]);
		l.Spawner.RemovePoint (l.SpawnPoints [0]);
		l.Spawner.AddPoint (l.SpawnPoints [1]);
		Engine.Run (1);
		Assert.Equal (15, Zombies ().Single ().Damage);
	}

	[Fact]
	public void DestinationLevelsPickEverySpecWithoutEnd(){
		var l = Play ();
		l.Spawner.MaxSpawn = 100;
		l.Spawner.SpawnInterval = 0;
		// Thirty spawns 0.2 seconds apart must all succeed and between them use both damage
		// values.
		for (int i = 0; i < 30; i++) {
			l.Spawner.AddPoint (l.SpawnPoints [0]);
			Engine.Run (0.2f);
		}
		Assert.Equal (30, Zombies ().Count);
		Assert.Equal (new [] { 10f, 15f }, Zombies ().Select (z => z.Damage).Distinct ().OrderBy (d => d));
	}

	[Fact]
	public void KillLevelsBringBackRecycledZombiesUntilEverySpecIsKilled(){
		// The first level is checked last: kills in the second level must not reach its count.
		var old = Play ();
		var l = Play ();
		l.Spawner._GameMode = EnemySpawner.GameMode.Kill;
		l.Spawner.SpawnInterval = 0;
		l.Spawner.AddPoint (l.SpawnPoints [0]);
		l.Spawner.AddPoint (l.SpawnPoints [1]);
		Engine.Run (0.5f);
		var zombie = Zombies () [0];
		// Recycling deactivates the zombie, and the next spawn reuses that same object at the
		// second point.
		l.Spawner.RecycleGameObject (zombie.gameObject);
		Assert.False (zombie.gameObject.activeSelf);
		l.Spawner.AddPoint (l.SpawnPoints [1]);
		Engine.Run (0.5f);
		Near (l.SpawnPoints [1].transform.position, zombie.transform.position);

		// Once every spawned spec is killed, a recycled zombie is not brought back.
		foreach (var z in Zombies ()) {
			z.GetComponent<EnemyScript> ().setDamage (100, Vector3.zero);
		}
		Engine.Run (0.5f);
		l.Spawner.RecycleGameObject (zombie.gameObject);
		l.Spawner.AddPoint (l.SpawnPoints [0]);
		Engine.Run (0.5f);
		Assert.False (zombie.gameObject.activeSelf);
		Assert.Equal (0, Field (old.Spawner, "KilledEnemies").GetValue (old.Spawner));
	}

	[Fact]
	public void TheSelectedLevelOpensItsMap(){
		// Level 2 opens map child Level-1, so the maps count from 0.
		Constants.Selected_Level = 2;
		var l = Play ();
		Assert.True (l.Maps.FindChild ("Level-1").gameObject.activeSelf);
		Assert.False (l.Maps.FindChild ("Level-0").gameObject.activeSelf);
	}

	[Fact]
	public void TheArrowTurnsToTheDestinationOrGivesWayToTheProgressBar(){
		var l = Play ();
		var toDestination = l.Destination.transform.position - l.Arrow.transform.position;
		Near (new Vector3 (toDestination.x, 0, toDestination.z).normalized, l.Arrow.transform.forward);
		Assert.True (Constants.IS_DESTINATION_LEVEL);
		Assert.False (l.ProgressBar.activeSelf);

		l = Level.Build ();
		// Without an active destination the arrow hides and the progress bar shows.
		l.Destination.SetActive (false);
		Engine.Run (0.1f);
		Assert.False (l.Arrow.activeSelf);
		Assert.True (l.ProgressBar.activeSelf);
		Assert.False (Constants.IS_DESTINATION_LEVEL);
	}

	[Fact]
	public void OnlyThePlayerReachingTheDestinationEndsTheLevel(){
		var l = Play ();
		// A crate's collider at the destination must not end the level.
		var crate = new GameObject ("Crate");
		crate.AddComponent<BoxCollider> ();
		crate.transform.position = l.Destination.transform.position;
		Engine.Run (0.1f);
		Assert.False (l.EndScreen.activeSelf);
		l.Player.transform.position = l.Destination.transform.position;
		Engine.Run (0.1f);
		Assert.True (l.EndScreen.activeSelf);
		Assert.False (l.Control.enabled);
	}
}
