/*
 * Builds the level and plays one session through joystick and HUD calls, advancing the engine
 * between steps. It runs forward until a zombie exists, aims, and fires until the zombie's health
 * reaches zero or ten shots pass. It then aims again and runs until the end screen shows, and each
 * stage prints positions and states to the console.
 */
using UnityEngine;

// The engine's part: loads the level, runs the frame loop and plays what a player does.
public static class Program {
	/// <summary>
	/// Reads the Model Animator's "State" integer; a value that was never set reads 0.
	/// </summary>
	static PlayerControl.AnimState State(Level l){
		return (PlayerControl.AnimState)l.Control.playerAnimator.GetInteger ("State");
	}

	// Ten seconds at most.
	static void RunUntil(System.Func<bool> shown){
		// The check comes before each frame, so nothing runs when shown is already true; 500
		// frames of 0.02 s make the ten seconds.
		for (int i = 0; i < 500 && !shown (); i++) {
			Engine.Run (0.02f);
		}
	}

	public static void Main(){
		var l = Level.Build ();
		// Five frames; the first one calls Start on every enabled script.
		Engine.Run (0.1f);
		System.Console.WriteLine ("Level {0}, map Level-0 open: {1}; player at {2}, destination level: {3}, controls on: {4}",
			Constants.Selected_Level, l.Maps.FindChild ("Level-0").gameObject.activeSelf, l.Player.transform.position, Constants.IS_DESTINATION_LEVEL, l.Control.enabled);

		l.Joystick.FingerDown ();
		l.Joystick.Drag (0, 1);
		// Object's implicit bool turns the search result into false while no Zombie is active.
		RunUntil (() => Object.FindObjectOfType<Zombie> ());
		l.Joystick.FingerUp ();
		var zombie = Object.FindObjectOfType<Zombie> ();
		System.Console.WriteLine ("Ran to {0}, now {1}: a zombie appeared at {2}", l.Player.transform.position, State (l), zombie.transform.position);

		l.Hud.AimPressed ();
		Engine.Run (0.1f);
		System.Console.WriteLine ("Aim pressed: {0}, fire buttons shown: {1}", State (l), l.FireButtons.activeSelf);

		var health = zombie.GetComponent<EnemyScript> ();
		for (int shot = 0; shot < 10 && health.Health > 0; shot++) {
			l.Hud.FirePressed ();
			Engine.Run (0.1f);
			l.Hud.FireReleased ();
			// Each shot spans 0.4 s, or 20 frames.
			Engine.Run (0.3f);
			System.Console.WriteLine ("Fire: zombie health {0}, head shots {1}, dead: {2}", health.Health, Constants.HeadShots, zombie.GetComponent<Animator> ().GetBool ("Die"));
		}

		l.Hud.AimPressed ();
		l.Joystick.FingerDown ();
		l.Joystick.Drag (0, 1);
		RunUntil (() => l.EndScreen.activeSelf);
		System.Console.WriteLine ("Ran to {0}: level over: {1}, controls on: {2}", l.Player.transform.position, l.EndScreen.activeSelf, l.Control.enabled);
	}
}
