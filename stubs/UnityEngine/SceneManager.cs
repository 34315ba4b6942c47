// A plain stand-in for the Unity engine, not Unity itself: scene loading from builders that the
// host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// Scenes are not files: the host registers a builder for each name.
	public static class SceneManager
	{
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active = "", pending;

		public static void Register(string name, Action build) => builders[name] = build;
		// Takes effect after the current frame.
		public static void LoadScene(string name) => pending = name;
		public static Scene GetActiveScene() => new Scene { name = active };

		internal static void Reset() => active = pending = null;

		// Every object not kept by DontDestroyOnLoad goes, then the named scene is built.
		internal static void Apply()
		{
			if (pending == null) return;
			foreach (var g in Engine.objects.Where(g => g.transform.parent == null && !g.kept && !g.prefab).ToList())
				Object.Destroy(g);
			active = pending;
			pending = null;
			builders[active]();
		}
	}
}
