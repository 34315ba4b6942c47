// A plain stand-in for the Unity engine, not Unity itself: the frame loop that calls the scripts,
// a plain 2D physics step, Instantiate's copy and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static HashSet<(CapsuleCollider2D, CapsuleCollider2D)> touching = new HashSet<(CapsuleCollider2D, CapsuleCollider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Empties the world: no object, no scene, the time at 0 and every pad let go.
		public static void Reset()
		{
			objects.Clear();
			touching.Clear();
			SceneManager.Reset();
			Input.Reset();
			Time.frames = 0;
		}

		internal static List<GameObject> Live() => objects.Where(g => g.InScene && g.activeInHierarchy).ToList();

		static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Step();
		}

		// One frame: a pending scene load, Awake and OnEnable for what came alive, Start once, then
		// FixedUpdate, the physics step and Update.
		public static void Step()
		{
			SceneManager.Apply();
			foreach (var g in Live()) Wake(g, false);
			var all = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in all)
				if (Running(b) && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in all)
				if (Running(b) && b.started) Call(b, "FixedUpdate");
			Physics();
			foreach (var b in all)
				if (Running(b) && b.started) Call(b, "Update");
			Input.EndFrame();
			Time.frames++;
		}

		// Awake the first time, then OnEnable; with tree, again for each active child, as when an object is made active.
		internal static void Wake(GameObject g, bool tree)
		{
			if (!g.InScene || !g.activeInHierarchy) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) {
				if (b.awoken && !tree) continue;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled && !b.destroyed) Call(b, "OnEnable");
			}
			if (tree)
				foreach (var c in g.transform.children.ToList()) Wake(c.gameObject, true);
		}

		// A message method is found by name, private ones too; what it throws is logged and the frame goes on.
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || b.destroyed) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Send(GameObject g, string name, object arg)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, name, arg);
		}

		// A Dynamic body's velocity grows by force / mass x step, less its drag, and carries it; a
		// Static one stays put. Two enabled colliders that begin to touch tell both.
		static void Physics()
		{
			float dt = Time.deltaTime;
			var live = Live().SelectMany(g => g.components).ToList();
			foreach (var rb in live.OfType<Rigidbody2D>().Where(r => r.bodyType == RigidbodyType2D.Dynamic)) {
				rb.velocity = (rb.velocity + rb.force * (dt / rb.mass)) / (1 + rb.drag * dt);
				rb.force = new Vector2(0, 0);
				rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
			}
			var cols = live.OfType<CapsuleCollider2D>().Where(c => c.enabled).ToList();
			var now = new HashSet<(CapsuleCollider2D, CapsuleCollider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (Vector2.Distance(cols[i].transform.position, cols[j].transform.position) < cols[i].radius + cols[j].radius)
						now.Add((cols[i], cols[j]));
			foreach (var (a, b) in now.Except(touching).ToList()) {
				Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
				Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
			}
			touching = now;
		}

		// Copies the whole hierarchy into the scene: references inside it point into the copy, and
		// no list or dictionary is shared with the original.
		internal static GameObject Clone(GameObject original, Vector3? position, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			var gos = original.transform.Tree(true).Select(t => t.gameObject).ToList();
			foreach (var g in gos) {
				map[g] = g.Copy();
				foreach (var c in g.components) map[c] = c.Copy();
			}
			foreach (var o in map.Values.ToList()) {
				for (var t = o.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(o, Dup(f.GetValue(o), map));
				if (o is MonoBehaviour m) m.awoken = m.started = false;
			}
			var root = (GameObject)map[original];
			root.prefab = root.kept = false;
			root.transform.localPosition = original.transform.position;
			root.transform.up = null;
			root.transform.SetParent(parent);
			if (position.HasValue) root.transform.position = position.Value;
			foreach (var g in gos) objects.Add((GameObject)map[g]);
			Wake(root, true);
			return root;
		}

		static object Dup(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a) {
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Dup(c.GetValue(i), map), i);
				return c;
			}
			if (v is IList l) {
				var c = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) c.Add(Dup(e, map));
				return c;
			}
			if (v is IDictionary d) {
				var c = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in d) c[e.Key] = Dup(e.Value, map);
				return c;
			}
			return v;
		}

		internal static void Destroy(Object o)
		{
			if (o is GameObject g) {
				foreach (var t in g.transform.Tree(true).ToList()) {
					objects.Remove(t.gameObject);
					t.gameObject.destroyed = true;
					foreach (var c in t.gameObject.components) c.destroyed = true;
				}
				g.transform.parent?.children.Remove(g.transform);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
	}
}
