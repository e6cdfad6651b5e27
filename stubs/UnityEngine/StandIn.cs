// The host side of the engine stand-in: what Unity itself would do around the game's scripts.
// Used by the example and the tests only; no game code calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Destroys everything and puts the clock, random seed, prefs, input, log and every library stand-in back to the start.</summary>
		public static void Reset() => Engine.Reset();

		public static void Frames(int count = 1) { for (int i = 0; i < count; i++) Engine.Frame(); }
		public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / Engine.Step));
		/// <summary>An animation event of a state's clip: the function it calls, that many seconds into the state.</summary>
		public static void ClipEvent(Animator animator, string state, float at, string function) => animator.events[state] = (at, function);

		/// <summary>Builds scene objects: Awake and OnEnable run once the build has set their fields, as when Unity loads a scene.</summary>
		public static void Load(Action build) => Engine.Load(build);

		/// <summary>Builds a prefab: an object outside the scene, with no lifecycle, for Instantiate or Resources.Load.</summary>
		public static GameObject Asset(string name, params Type[] components)
		{
			Engine.assetDepth++;
			try
			{
				var go = new GameObject(name);
				foreach (Type t in components) go.AddComponent(t);
				return go;
			}
			finally { Engine.assetDepth--; }
		}

		/// <summary>A key press: down in the next frame, held until Release.</summary>
		public static void Press(KeyCode key) => Input.Queue(key.ToString(), true);
		public static void Release(KeyCode key) => Input.Queue(key.ToString(), false);
		/// <summary>A tap: down in the next frame, up in the one after.</summary>
		public static void Tap(KeyCode key) { Press(key); Frames(1); Release(key); }
		public static void PressButton(string buttonName) => Input.Queue(buttonName, true);
		public static void ReleaseButton(string buttonName) => Input.Queue(buttonName, false);
		public static void Axis(string axisName, float value) => Input.axes[axisName] = value;
		public static void Pointer(Vector3 position) => Input.mousePosition = position;
		public static void Joysticks(params string[] names) => Input.joysticks = names;

		public static IReadOnlyList<string> Log => Debug.lines;
		public static IReadOnlyList<Exception> Exceptions => Debug.exceptions;
		/// <summary>Where log lines go as they are written (the example prints them).</summary>
		public static Action<string> Echo { get => Debug.echo; set => Debug.echo = value; }
	}
}
