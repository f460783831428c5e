// Stands in for the Unity engine: the scene's objects and components, only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null converts to false here; in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		public static T FindObjectOfType<T>() where T : Object { return Engine.Find<T>().FirstOrDefault(); }

		// Copies public and [SerializeField] fields; references into the copied hierarchy point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			// Only a GameObject can be copied here; Unity also instantiates a component, together
			// with its object.
			var copy = Copy((GameObject)original, null, map);
			foreach (var pair in map.Where(p => p.Key is Component))
			{
				for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						{
							object value = f.GetValue(pair.Key), mapped;
							f.SetValue(pair.Value, value != null && map.TryGetValue(value, out mapped) ? mapped : value);
						}
				if (pair.Key is Behaviour) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			map[original] = copy;
			// Copies are attached without OnEnable, unlike Unity, where the scripts of an active
			// instantiated object get Awake and OnEnable at once.
			foreach (var c in original.components) map[c] = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Attach(new Transform());
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; internal set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components[0]; } }

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = Attach(new T());
			var b = c as Behaviour;
			// Only OnEnable is called here, and this engine never calls Awake; Unity calls Awake
			// first on an active object.
			if (b != null && activeInHierarchy) b.Call("OnEnable");
			return c;
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Hierarchy()));
		}

		public void SetActive(bool value)
		{
			var wasActive = Hierarchy().Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			foreach (var g in Hierarchy().Where(g => wasActive.Contains(g) != g.activeInHierarchy).ToList())
				foreach (var b in g.components.OfType<Behaviour>().Where(b => b.enabled).ToList())
					b.Call(value ? "OnEnable" : "OnDisable");
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray(); }

		public T GetComponentInParent<T>()
		{
			var t = transform;
			while (t.parent != null && t.GetComponent<T>() == null) t = t.parent;
			return t.GetComponent<T>();
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		// Calls the method, private ones too, on each of the object's scripts, as UI buttons do.
		public void SendMessage(string methodName, object value = null)
		{
			// When no script has the method, nothing happens here, unlike Unity, whose default
			// RequireReceiver option logs an error.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public enum Space { World }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Keeps the world pose, as setting the parent does in the engine.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var p = position;
				var r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
		/// <summary>
		/// worldUp is ignored here, unlike Unity, which uses it as the up hint; this always keeps
		/// world y up, with no roll.
		/// </summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position); }
		/// <summary>
		/// Matches only direct children by exact name; Unity also accepts a path such as "A/B".
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
			}
		}

		internal object Call(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs even on an inactive object, up to its first yield; Unity refuses with an error
		/// there.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, body = routine }); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Call(methodName)); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	// An axis-aligned box around its transform.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Find<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> parameters = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { int v; parameters.TryGetValue(name, out v); return v; }
		/// <summary>
		/// The trigger stays set here, so GetBool keeps reporting it; in Unity a transition that
		/// consumes a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = 1; }
		public bool GetBool(string name) { return GetInteger(name) != 0; }
	}

	public class AudioClip : Object { }

	// There is no sound device: playing a clip only records it.
	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class CharacterController : Collider { }
}
