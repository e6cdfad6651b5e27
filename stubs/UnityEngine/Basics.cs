// Stand-in for UnityEngine's clock, log, prefs, input, yield instructions, attributes and the few
// state-only components of the core (GUIText, ParticleSystem, Projector).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Time
	{
		internal static double timeD, deltaTimeD = Engine.Step, unscaledTimeD;
		public static float time => (float)timeD;
		public static float deltaTime => (float)deltaTimeD;
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
		internal static void Reset() { timeD = unscaledTimeD = 0; deltaTimeD = Engine.Step; timeScale = 1; frameCount = 0; }
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();
		internal static readonly List<Exception> exceptions = new List<Exception>();
		internal static Action<string> echo;
		static void Write(string line) { lines.Add(line); echo?.Invoke(line); }
		public static void Log(object message) => Write(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Write("Warning: " + message);
		public static void LogError(object message) => Write("Error: " + message);
		public static void LogException(Exception e) { exceptions.Add(e); Write("Exception: " + e); }
		internal static void Reset() { lines.Clear(); exceptions.Clear(); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
	}

	public enum KeyCode
	{
		None, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, R, V,
		JoystickButton0, JoystickButton14,
		Joystick1Button0, Joystick1Button1, Joystick1Button14,
		Joystick2Button0, Joystick2Button1, Joystick2Button14,
	}

	/// <summary>Input the host sets through StandIn; a press is down for one frame and held until released.</summary>
	public static partial class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<(string name, bool press)> queued = new List<(string, bool)>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joysticks = new string[0];
		public static Vector3 mousePosition { get; internal set; }

		internal static void Queue(string name, bool press) => queued.Add((name, press));
		internal static void BeginFrame()
		{
			foreach (var (name, press) in queued)
			{
				if (press && held.Add(name)) down.Add(name);
				if (!press && held.Remove(name)) up.Add(name);
			}
			queued.Clear();
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear(); joysticks = new string[0]; mousePosition = Vector3.zero; }

		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		/// <summary>
		/// Buttons and axes are plain names the host sets, so an unknown name gives false or 0
		/// here, where Unity throws an ArgumentException for one not set up in the Input Manager.
		/// GetAxis also returns the set value without Unity's sensitivity and gravity smoothing.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static string[] GetJoystickNames() => joysticks;
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator root;
		internal string methodName;
		internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal object wait;
		internal int waitFrame, waitFixed;
		internal double until;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() {}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public sealed class GUIText : Behaviour { public string text { get; set; } }
	public sealed class Projector : Behaviour { public float orthographicSize { get; set; } }
	public partial class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play and Stop only flip isPlaying; no particles are emitted or simulated, unlike Unity's
		/// ParticleSystem.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
