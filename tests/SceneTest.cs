/*
 * Base for the scene tests: the constructor resets the static scene and game constants, so tests
 * must not run in parallel. Helpers build and start a level, run into a spawn point, find zombies,
 * read the animator state, compare vectors within 0.01, reach private fields and capture console
 * output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's scene and the game's constants are static: each test starts them anew.
public abstract class SceneTest {
	protected SceneTest(){
		Engine.Reset ();
		Constants.Selected_Level = 1;
		Constants.IsTutorial = false;
		Constants.HeadShots = 0;
	}

	// The level built by the start, once its set-up has run.
	protected static Level Play(){
		var l = Level.Build ();
		Engine.Run (0.1f);
		return l;
	}

	protected static Zombie RunIntoSpawnPoint(Level l){
		l.Joystick.FingerDown ();
		l.Joystick.Drag (0, 1);
		// At most 250 frames of 0.02 seconds, five simulated seconds, stopping once a zombie
		// exists.
		for (int i = 0; i < 250 && Zombies ().Count == 0; i++) {
			Engine.Run (0.02f);
		}
		l.Joystick.FingerUp ();
		return Zombies ().Single ();
	}

	protected static List<Zombie> Zombies(){
		return Engine.Find<Zombie> ();
	}

	protected static PlayerControl.AnimState State(Level l){
		return (PlayerControl.AnimState)l.Control.playerAnimator.GetInteger ("State");
	}

	protected static void Near(Vector3 expected, Vector3 actual){
		Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	protected static FieldInfo Field(object o, string name){
		return o.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	protected static string Output(System.Action action){
		var old = System.Console.Out;
		var printed = new System.IO.StringWriter ();
		System.Console.SetOut (printed);
		try {
			action ();
		} finally {
			// Restoring in finally means a throwing action does not leave later output going to
			// the writer.
			System.Console.SetOut (old);
		}
		return printed.ToString ();
	}
}
