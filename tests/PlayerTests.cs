/*
 * Drives the player through the level's joystick and HUD, and reads the animator's State integer
 * as PlayerControl.AnimState to see the movement and aim modes. Shooting tests get a zombie by
 * running into a spawn point. The pivot's height decides head or body, and a body hit takes 25 of
 * 100 health.
 */
using UnityEngine;
using Xunit;
using static PlayerControl.AnimState;

public class PlayerTests : SceneTest {
	[Fact]
	public void TheJoystickRunsThePlayerTurningRelativeToTheCamera(){
		var l = Play ();
		// With the camera turned 90 degrees and the stick pushed up, the player must run along +x.
		l.CameraRig.rotation = Quaternion.Euler (0, 90, 0);
		l.Joystick.FingerDown ();
		l.Joystick.Drag (0, 1);
		Engine.Run (3);
		Assert.Equal (Run, State (l));
		Near (new Vector3 (1, 0, 0), l.Player.transform.forward);
		// Releasing the stick must reach Idle within 0.5 seconds without drifting, and x past 5
		// shows the run covered ground.
		l.Joystick.FingerUp ();
		var stopped = l.Player.transform.position;
		Engine.Run (0.5f);
		Assert.Equal (Idle, State (l));
		Assert.True (stopped.x > 5);
		Near (stopped, l.Player.transform.position);
	}

	[Fact]
	public void AimingMovesOnlyAlongTheStrongerAxis(){
		var l = Play ();
		l.Hud.AimPressed ();
		l.Joystick.FingerDown ();
		// While aiming, the weaker z input is dropped: x passes 3.5 while z stays near 0.
		l.Joystick.Drag (0.8f, 0.3f);
		Engine.Run (1);
		Assert.Equal (Walk, State (l));
		Assert.True (l.Player.transform.position.x > 3.5f);
		Assert.True (Mathf.Abs (l.Player.transform.position.z) < 0.1f);
	}

	[Fact]
	public void AimTogglesTheAimViewAndTheFireButtonsAndWalksWhileRunning(){
		var l = Play ();
		l.Hud.AimPressed ();
		Assert.Equal (Aim, State (l));
		Assert.Equal (l.Follow.AimOffset, l.Camera.localPosition);
		Assert.True (l.FireButtons.activeSelf);
		l.Hud.AimPressed ();
		Assert.Equal (Idle, State (l));
		Assert.Equal (l.Follow.DefaultOffset, l.Camera.localPosition);
		Assert.False (l.FireButtons.activeSelf);

		Constants.IsTutorial = true;
		var tutorial = new GameObject ("Tutorial").AddComponent<Sniper3DGameplayTutorialManager> ();
		tutorial.AimHint = new GameObject ("AimHint");
		tutorial.NextHint = new GameObject ("NextHint");
		tutorial.NextHint.SetActive (false);
		l.Hud.AimPressed ();
		Assert.False (tutorial.AimHint.activeSelf);
		Assert.True (tutorial.NextHint.activeSelf);
		l.Hud.AimPressed ();

		// With a finger down, aiming walks and un-aiming runs again.
		l.Joystick.FingerDown ();
		l.Hud.AimPressed ();
		Assert.Equal (Walk, State (l));
		l.Hud.AimPressed ();
		Assert.Equal (Run, State (l));
	}

	[Fact]
	public void AHeadShotTakesDoubleDamageAndAKillCountsOnce(){
		var l = Play ();
		var zombie = RunIntoSpawnPoint (l);
		l.Hud.AimPressed ();
		l.Hud.FirePressed ();
		Assert.Single (l.Sound.played);
		Assert.True (l.Muzzle.activeSelf);
		Assert.True (zombie.GetComponent<Animator> ().GetBool ("Hit"));
		// Losing 50 of 100 health is twice a body hit's 25, and the shot counts as a head shot.
		Assert.Equal (50, zombie.GetComponent<EnemyScript> ().Health);
		Assert.Equal (1, Constants.HeadShots);
		Assert.True (l.HeadShotLabel.activeSelf);
		l.Hud.FireReleased ();
		Engine.Run (1.1f);
		Assert.False (l.Muzzle.activeSelf);
		Assert.False (l.HeadShotLabel.activeSelf);
		// The first shot takes the last 50 health and the second hits a dead zombie, yet the kill
		// counts once.
		l.Hud.FirePressed ();
		l.Hud.FirePressed ();
		Assert.True (zombie.GetComponent<Animator> ().GetBool ("Die"));
		Assert.Equal (1, Field (l.Spawner, "KilledEnemies").GetValue (l.Spawner));
	}

	[Fact]
	public void ABodyHitTakesOneBulletAndNothingIsHitWithoutAiming(){
		var l = Play ();
		var zombie = RunIntoSpawnPoint (l);
		l.Pivot.localPosition = new Vector3 (0, 1, 0);
		// Unaimed fire does no damage, although the ray already finds the zombie.
		l.Hud.FirePressed ();
		Assert.Equal (100, zombie.GetComponent<EnemyScript> ().Health);
		Assert.Same (zombie.GetComponent<Collider> (), l.Control.RayCastInterface ());
		l.Hud.AimPressed ();
		l.Hud.FirePressed ();
		Assert.Equal (75, zombie.GetComponent<EnemyScript> ().Health);
		Assert.Equal (0, Constants.HeadShots);
		l.Pivot.localPosition = new Vector3 (0, 1.8f, 0);
		Assert.Null (l.Control.RayCastInterface ());
	}
}
