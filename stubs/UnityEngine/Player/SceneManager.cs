// Stand-in for UnityEngine.SceneManagement.SceneManager: a load replaces the scene's objects with the host's build
// of the game's one scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static Action builder;
		static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();

		/// <summary>As in Unity the load is not immediate: it happens in the frame, after Update and coroutines.</summary>
		public static void LoadScene(string sceneName) => Queue(sceneName, null);

		internal static AsyncOperation Queue(string name, AsyncOperation op)
		{
			if (builder == null)
			{
				Debug.LogError($"Scene '{name}' couldn't be loaded: it is not in the build settings.");
				return null;
			}
			pending.Add((name, op));
			return op;
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, then runs the scene's builder.</summary>
		internal static void LoadPending()
		{
			while (pending.Count > 0)
			{
				var (name, op) = pending[0];
				pending.RemoveAt(0);
				foreach (GameObject g in Engine.gameObjects.ToArray())
					if (g.transform.parentT == null && !g.keepOnLoad) Engine.DestroyNow(g);
				Engine.Load(builder);
				if (op != null) op.isDone = true;
			}
		}

		internal static void Reset() { builder = null; pending.Clear(); }
	}
}
