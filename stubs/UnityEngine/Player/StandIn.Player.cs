// Stand-in for what the player and the device give the game: the host side of resources, scenes, the screen and the app.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>What Resources.Load returns for the path (cleared by Reset).</summary>
		public static void Resource(string path, Object asset) => Resources.registered[path] = asset;
		/// <summary>The builder of the game's one scene, which SceneManager.LoadScene runs as a scene build (cleared by Reset).</summary>
		public static void Scene(Action build) => SceneManager.builder = build;
		/// <summary>The screen's size in pixels (1920x1080 after Reset).</summary>
		public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
		/// <summary>The URLs the game opened through Application.OpenURL, in order.</summary>
		public static IReadOnlyList<string> OpenedURLs => Application.opened;
		/// <summary>Whether the game called Application.Quit.</summary>
		public static bool QuitCalled => Application.quit;
	}
}
