// Stands in for the Unity engine: the running scene, its frame loop, coroutines, physics and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The engine's part, played by the start: Run advances the scene frame by frame.
	public static class Engine
	{
		const float Step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
			public bool endOfFrame;
		}

		internal static List<T> Find<T>()
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		// Unloads the scene, as loading another one does.
		public static void Reset()
		{
			foreach (var b in Find<Behaviour>().Where(b => b.enabled)) b.Call("OnDisable");
			foreach (var b in Find<Behaviour>()) b.Call("OnDestroy");
			scene.Clear();
			routines.Clear();
			touching.Clear();
			Resources.assets.Clear();
			frame = 0;
			Time.time = 0;
			Application.platform = RuntimePlatform.LinuxEditor;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Step)); i++) Frame();
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = Step;
			Time.time += Step;
			Each(b => !b.started, b =>
			{
				b.started = true;
				var routine = b.Call("Start") as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			});
			Each(b => b.started, b => b.Call("FixedUpdate"));
			Triggers();
			Each(b => b.started, b => b.Call("Update"));
			foreach (var r in routines.ToList())
			{
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.endOfFrame || (r.until > 0 ? Time.time >= r.until : r.frame < frame))
				{
					routines.Remove(r);
					Resume(r);
				}
			}
		}

		static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> call)
		{
			foreach (var b in Find<MonoBehaviour>())
				if (b.enabled && b.gameObject.activeInHierarchy && which(b)) call(b);
		}

		// Runs the coroutine up to its next yield.
		internal static void Resume(Routine r)
		{
			if (!r.body.MoveNext()) return;
			var wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.endOfFrame = r.body.Current is WaitForEndOfFrame;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			routines.Add(r);
		}

		// A trigger that starts or stops overlapping another collider tells both objects.
		static void Triggers()
		{
			var boxes = Find<BoxCollider>();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && Enumerable.Range(0, 3).All(k => boxes[i].min[k] < boxes[j].max[k] && boxes[j].min[k] < boxes[i].max[k]))
						now.Add((boxes[i], boxes[j]));
			foreach (var p in now.Except(touching)) Tell(p, "OnTriggerEnter");
			foreach (var p in touching.Except(now)) Tell(p, "OnTriggerExit");
			touching = now;
		}

		static void Tell((BoxCollider, BoxCollider) pair, string message)
		{
			if (pair.Item1.gameObject.activeInHierarchy) pair.Item1.gameObject.SendMessage(message, pair.Item2);
			if (pair.Item2.gameObject.activeInHierarchy) pair.Item2.gameObject.SendMessage(message, pair.Item1);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Physics
	{
		// The nearest collider that the ray enters within maxDistance. As the game's physics settings
		// have it, triggers are left out of queries, and so is a collider the ray starts inside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			var d = direction.normalized;
			float best = maxDistance;
			foreach (var box in Engine.Find<BoxCollider>().Where(b => !b.isTrigger))
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float t1 = (box.min[i] - origin[i]) / d[i], t2 = (box.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= best)
				{
					best = near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}

		// The start registers each prefab under its path; a prefab is not in the running scene.
		public static void Register(string path, GameObject prefab)
		{
			assets[path] = prefab;
			var parts = prefab.Hierarchy().ToList();
			Engine.scene.RemoveAll(parts.Contains);
		}
	}
}
