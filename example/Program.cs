// The start: plays Unity's part for the game. Builds the scene, runs the clock, takes commands from the arguments
// (or one a line from standard input) and prints what a player would see: Debug.Log lines as they come, and the
// text of active NGUI labels that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();

	static void Main(string[] args)
	{
		StandIn.Echo = Console.WriteLine;
		Scene.Start();
		foreach (UILabel l in StandIn.Labels()) shown[l] = l.text; // what the scene held is no change
		IEnumerable<string> commands = args.Length > 0 ? args : Lines();
		foreach (string line in commands)
		{
			string[] w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try { Run(w); }
			catch (Exception e) { Console.WriteLine($"? {line}: {e.Message}"); }
			Labels(w[0] == "show");
		}
	}

	static IEnumerable<string> Lines() { for (string l; (l = Console.ReadLine()) != null;) yield return l; }

	/// <summary>wait SECONDS · send OBJECT METHOD [ARG] (@NAME: that object) · key KEYNAME · show</summary>
	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait": StandIn.Seconds(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "send":
				GameObject target = GameObject.Find(w[1]) ?? throw new ArgumentException("no active object " + w[1]);
				if (w.Length > 3) target.SendMessage(w[2], Arg(w[3])); else target.SendMessage(w[2]);
				break;
			case "key": StandIn.Tap(Enum.Parse<KeyCode>(w[1], true)); break;
			case "show": break;
			default: throw new ArgumentException("commands: wait SECONDS, send OBJECT METHOD [ARG], key KEYNAME, show");
		}
	}

	static object Arg(string s)
	{
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(s, out bool b)) return b;
		if (s.StartsWith("@")) return GameObject.Find(s.Substring(1)) ?? throw new ArgumentException("no active object " + s); // a button sending itself
		return s;
	}

	/// <summary>The active labels whose text changed since last printed (all with text for show).</summary>
	static void Labels(bool all)
	{
		foreach (UILabel l in StandIn.Labels())
		{
			bool changed = shown.TryGetValue(l, out string was) ? was != l.text : l.text != "";
			if (changed || all && l.text != "") Console.WriteLine($"[{l.name}] {l.text}");
			shown[l] = l.text;
		}
	}
}
