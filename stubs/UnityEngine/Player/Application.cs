// Stand-in for UnityEngine's player: Application (a player, not the editor; OpenURL and Quit recorded for
// the host), Screen, the script attributes, and the Android bridge (there is no Java VM here).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		internal static readonly List<string> opened = new List<string>();
		internal static bool quit;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool runInBackground { get; set; }
		public static void OpenURL(string url) => opened.Add(url);
		public static void Quit() => quit = true;
		/// <summary>Loads the scene as SceneManager.LoadScene does; done once it is loaded (null for an unknown scene).</summary>
		public static AsyncOperation LoadLevelAsync(string levelName) => SceneManager.Queue(levelName, new AsyncOperation());

		[ModuleInitializer]
		internal static void Init()
		{
			Engine.endHooks.Add(SceneManager.LoadPending);
			Engine.resets.Add(() =>
			{
				opened.Clear();
				quit = runInBackground = false;
				Screen.width = 1920;
				Screen.height = 1080;
				Resources.Reset();
				SceneManager.Reset();
			});
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) {} }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>A reference to a Java object. With no Java VM the calls reach nothing: an object result is
	/// an empty reference, any other result its default.</summary>
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args) => Nothing<T>();
		public void Call(string methodName, params object[] args) {}
		public T GetStatic<T>(string fieldName) => Nothing<T>();
		public void Dispose() {}
		static T Nothing<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default;
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) {}
	}
}
