// Stand-in for TNet's networked object (TNObject) and its scripts' base (TNBehaviour): RFCs sent by name and delivered to [RFC] methods.
using System;
using System.Reflection;
using UnityEngine;

namespace TNet
{
	public class TNObject : MonoBehaviour
	{
		internal static int lastID;
		readonly int uid = ++lastID;
		/// <summary>The id RFCs to this object are addressed by (each object, copy or not, gets its own).</summary>
		public new int id => uid;

		public void Send(string rfcName, Target target, params object[] objs) => TNManager.Send(id, rfcName, target, 0, objs);
		public void Send(string rfcName, int playerID, params object[] objs) => TNManager.Send(id, rfcName, null, playerID, objs);

		/// <summary>Calls each [RFC] method of that name and parameter count on this object's scripts; false when there is none.</summary>
		internal bool Deliver(string rfcName, object[] args)
		{
			bool found = false;
			foreach (Component c in gameObject.components.ToArray())
				for (Type t = c.GetType(); c is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name != rfcName || ps.Length != args.Length || m.GetCustomAttribute<RFC>() == null) continue;
						found = true;
						var values = new object[args.Length];
						for (int i = 0; i < args.Length; i++)
							values[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], ps[i].ParameterType);
						try { m.Invoke(c, values); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
					}
			return found;
		}
	}

	public class TNBehaviour : MonoBehaviour
	{
		TNObject mTNO;
		/// <summary>The TNObject on this object, added when missing.</summary>
		public TNObject tno => mTNO ? mTNO : (mTNO = GetComponent<TNObject>() ?? gameObject.AddComponent<TNObject>());
		protected virtual void OnEnable() => mTNO = tno;
	}
}
