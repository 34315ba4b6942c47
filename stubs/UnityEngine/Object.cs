// A plain stand-in for the Unity engine, not Unity itself: objects, components and transforms,
// with only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;

		// A destroyed object compares equal to null, as the engine's do.
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		internal Object Copy() => (Object)MemberwiseClone();

		public static GameObject Instantiate(GameObject original) => Engine.Clone(original, null, null);
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
			=> Engine.Clone(original, position, parent);
		public static void Destroy(Object o) => Engine.Destroy(o);
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.Root.gameObject.kept = true;
		// The components of type T on the active objects of the scene.
		public static T[] FindObjectsOfType<T>() => Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, prefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// A prefab lives outside every scene: it gets no calls, survives loads, and Instantiate copies it.
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !destroyed && !transform.Root.gameObject.prefab;

		public void SetActive(bool value)
		{
			bool woke = value && !active;
			active = value;
			if (woke) Engine.Wake(this, true);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SendMessage(string method) => Engine.Send(this, method, null);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		// The object itself first, then its children depth first; inactive objects are skipped, disabled components are not.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
			=> transform.Tree(includeInactive).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
		public void SendMessage(string method) => gameObject.SendMessage(method);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform up;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}
		public Transform parent => up;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// The world position stays as it was.
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
			position = world;
		}

		internal Transform Root => up == null ? this : up.Root;

		internal IEnumerable<Transform> Tree(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeSelf) yield break;
			yield return this;
			foreach (var c in children.ToList())
				foreach (var t in c.Tree(includeInactive)) yield return t;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		// Turning it on calls OnEnable.
		public bool enabled {
			get => on;
			set {
				bool woke = value && !on;
				on = value;
				if (woke && this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Call(m, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		// Where print writes: standard error, as a log.
		public static System.IO.TextWriter log = Console.Error;

		public static void print(object message) => log.WriteLine(message);
	}
}
