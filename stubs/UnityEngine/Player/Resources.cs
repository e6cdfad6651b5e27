// Stand-in for UnityEngine.Resources: what the host registered for a path, else a blank placeholder (missing art).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, null);

		/// <summary>The registered asset if it is of the type asked for; else the same placeholder each time, named
		/// after the path's last part: a prefab when a GameObject (or no type) is asked for, else a new asset of the type.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (registered.TryGetValue(path, out Object o) && (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(o))) return o;
			Type type = systemTypeInstance ?? typeof(GameObject);
			if (placeholders.TryGetValue((path, type), out o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject)) o = StandIn.Asset(name);
			else { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
			return placeholders[(path, type)] = o;
		}

		internal static void Reset() { registered.Clear(); placeholders.Clear(); }
	}
}
