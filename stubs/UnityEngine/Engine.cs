// Stand-in for the Unity player loop: the MonoBehaviour lifecycle (Awake, OnEnable, Start, FixedUpdate,
// Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, SendMessage, Instantiate and Destroy,
// all on a fixed clock of 0.02 s a frame. The host drives it through StandIn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const double Step = 0.02;
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
		internal static int assetDepth, deferDepth, fixedCount;
		static double fixedAccum;

		/// <summary>Work other stand-ins do each frame: physics in the fixed step, tweens after Update, scene loads at the end.</summary>
		internal static readonly List<Action> fixedHooks = new List<Action>(), frameHooks = new List<Action>(), endHooks = new List<Action>();
		/// <summary>Resets of other stand-ins' state, added by their module initializers.</summary>
		internal static readonly List<Action> resets = new List<Action>();

		static readonly List<(int frame, Action call)> later = new List<(int, Action)>();

		/// <summary>An answer from outside (a server, a store, an ad network): it arrives in the next frame, after Update.</summary>
		internal static void Later(Action call) => later.Add((Time.frameCount, call));

		static void RunLater()
		{
			var now = later.FindAll(d => d.frame < Time.frameCount);
			later.RemoveAll(d => d.frame < Time.frameCount);
			foreach (var d in now)
				try { d.call(); } catch (Exception e) { Debug.LogException(e); }
		}

		internal sealed class InvokeEntry { internal MonoBehaviour owner; internal string method; internal double due; internal float rate; }

		// ---------- components and activation ----------

		internal static Component AttachNew(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb && !go.isAsset)
			{
				behaviours.Add(mb);
				if (deferDepth == 0 && go.activeInHierarchy) Awake(mb);
			}
			return c;
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (!b.destroyed && b.enabled && b.owner.activeInHierarchy) Enable(b);
		}
		static void Enable(MonoBehaviour b)
		{
			if (b.onEnableCalled) return;
			b.onEnableCalled = true;
			Call(b, "OnEnable");
		}
		static void Disable(MonoBehaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour b, bool value)
		{
			if (!value) Disable(b);
			else if (!b.awoken) { if (deferDepth == 0) Awake(b); }
			else Enable(b);
		}

		internal static void ParentChanged(GameObject go, bool was) => ActiveChanged(go, was);

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was != now) Propagate(go, now);
		}

		static void Propagate(GameObject g, bool now)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (now)
				{
					if (!b.awoken) { if (deferDepth == 0) Awake(b); }
					else if (b.enabled) Enable(b);
				}
				else
				{
					Disable(b);
					StopCoroutines(b, r => true);
				}
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelfFlag) Propagate(t.gameObject, now);
		}

		/// <summary>Runs a scene build: Awake and OnEnable wait until the objects and their fields are set.</summary>
		internal static void Load(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { deferDepth--; }
			if (deferDepth == 0)
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.destroyed && !b.awoken && b.owner.activeInHierarchy) Awake(b);
		}

		// ---------- messages ----------

		static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();

		/// <summary>A method of any access by name: one taking the argument's type if an argument is given, else one without parameters.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			Type argType = arg?.GetType();
			var key = (type, name, argType);
			if (methodCache.TryGetValue(key, out var found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0) none ??= m;
					else if (ps.Length == 1 && one == null && (argType == null || Accepts(ps[0].ParameterType, arg))) one = m;
				}
			found = arg != null ? one ?? none : none ?? one;
			methodCache[key] = found;
			return found;
		}

		static bool Accepts(Type p, object arg) => p.IsInstanceOfType(arg) || (arg is IConvertible && (p.IsPrimitive || p.IsEnum));

		internal static object Invoke(MonoBehaviour b, MethodInfo m, object arg)
		{
			object[] args = null;
			var ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type p = ps[0].ParameterType;
				object v = arg;
				if (v == null) v = p.IsValueType ? Activator.CreateInstance(p) : null;
				else if (!p.IsInstanceOfType(v)) v = p.IsEnum ? Enum.ToObject(p, v) : Convert.ChangeType(v, p);
				args = new[] { v };
			}
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator e) StartCoroutine(b, e, m.Name);
				return r;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
		}

		internal static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message, null);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		internal static void Message(GameObject[] targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!Object.Alive(go) || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					MethodInfo m = FindMethod(b.GetType(), name, value);
					if (m == null) continue;
					received = true;
					Invoke(b, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"SendMessage {name} has no receiver!");
		}

		// ---------- coroutines and Invoke ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.owner.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(c); return; }
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (cur is Coroutine other && other.done) continue;
				c.wait = cur;
				c.waitFrame = Time.frameCount;
				c.waitFixed = fixedCount;
				if (cur is WaitForSeconds w) c.until = Time.timeD + w.seconds;
				return;
			}
		}

		static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) Finish(c);
		}

		enum Phase { Fixed, AfterUpdate, EndOfFrame }

		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.wait;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed && fixedCount > c.waitFixed;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.AfterUpdate || Time.frameCount <= c.waitFrame) return false;
			switch (w)
			{
				case WaitForSeconds _: return Time.timeD >= c.until - 1e-6;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation op: return op.isDone;
				case Coroutine other: return other.done;
				default: return true;
			}
		}

		static void Resume(Phase phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.owner.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, phase)) Advance(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
			=> invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.timeD + time, rate = rate });

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.timeD < i.due - 1e-6) continue;
				if (!Object.Alive(i.owner)) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, null);
				if (m == null) Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
				else Invoke(i.owner, m, null);
			}
		}

		// ---------- destroy ----------

		internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.timeD + t));

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy)
					foreach (GameObject g in go.Descendants(false).ToArray())
						foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour b) Disable(b);
				foreach (GameObject g in go.Descendants(true).ToArray())
				{
					foreach (Component c in g.components.ToArray()) RemoveComponent(c);
					g.destroyed = true;
					gameObjects.Remove(g);
				}
				Transform t = go.transform;
				t.parentT?.children.Remove(t);
				t.parentT = null;
			}
			else if (obj is Component comp && !(comp is Transform))
			{
				if (comp is MonoBehaviour b) Disable(b);
				RemoveComponent(comp);
				comp.owner.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.awoken) Call(b, "OnDestroy");
				StopCoroutines(b, r => true);
				invokes.RemoveAll(i => i.owner == (object)b);
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		static void ProcessDestroys()
		{
			foreach (var p in pendingDestroy.ToArray())
				if (Time.timeD >= p.due - 1e-6) { pendingDestroy.Remove(p); DestroyNow(p.obj); }
		}

		// ---------- instantiate ----------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<Object, Object>();
				GameObject copy = CloneTree(src, map);
				foreach (var pair in map)
					if (pair.Key is MonoBehaviour)
						CopyFields(pair.Key, pair.Value, map, typeof(MonoBehaviour));
				copy.name = src.name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				if (!copy.isAsset && copy.activeInHierarchy) Propagate(copy, true);
				return original is GameObject ? copy : map[original];
			}
			var o = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, o, new Dictionary<Object, Object>(), typeof(Object));
			o.name = original.name + "(Clone)";
			return o;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			copy.activeSelfFlag = src.activeSelfFlag;
			map[src] = copy;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component d;
				if (c is Transform t)
				{
					d = copy.transform;
					d.transform.localPosition = t.localPosition;
					d.transform.localRotation = t.localRotation;
					d.transform.localScale = t.localScale;
				}
				else
				{
					if (c is MonoBehaviour mb)
					{
						var nb = (MonoBehaviour)Activator.CreateInstance(c.GetType(), true);
						nb.enabled = mb.enabled;
						d = nb;
					}
					else d = c.CloneState();
					d.Renew();
					d.owner = copy;
					copy.components.Add(d);
					if (d is MonoBehaviour b && !copy.isAsset) behaviours.Add(b);
				}
				map[c] = d;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentT = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type stop)
		{
			for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(Remap(e, map));
					return nl;
			}
			Type t = v.GetType();
			if (t.IsValueType) return v;
			object copy = Activator.CreateInstance(t, true);
			CopyFields(v, copy, map, typeof(object));
			return copy;
		}

		// ---------- the frame ----------

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, message);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				var due = behaviours.Where(b => !b.destroyed && !b.started && b.awoken && b.isActiveAndEnabled).ToArray();
				if (due.Length == 0) return;
				foreach (MonoBehaviour b in due)
				{
					if (b.started || b.destroyed) continue;
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		internal static void Frame()
		{
			Time.frameCount++;
			Time.deltaTimeD = Step * Time.timeScale;
			if (Time.frameCount > 1) { Time.timeD += Time.deltaTimeD; Time.unscaledTimeD += Step; }
			Input.BeginFrame();
			RunStarts();
			// With a fixed frame length, timeScale 1 always gives exactly one FixedUpdate per
			// frame, 2 gives two, and 0.5 gives one every other frame. In Unity the count follows
			// the real frame time.
			fixedAccum += Time.deltaTimeD;
			while (fixedAccum > Step - 1e-9)
			{
				fixedAccum -= Step;
				fixedCount++;
				Each("FixedUpdate");
				foreach (Action a in fixedHooks.ToArray()) a();
				Resume(Phase.Fixed);
			}
			Each("Update");
			Resume(Phase.AfterUpdate);
			RunInvokes();
			RunLater();
			foreach (Action a in frameHooks.ToArray()) a();
			Each("LateUpdate");
			Resume(Phase.EndOfFrame);
			ProcessDestroys();
			foreach (Action a in endHooks.ToArray()) a();
			Input.EndFrame();
		}

		internal static void Reset()
		{
			foreach (GameObject g in gameObjects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			gameObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			later.Clear();
			assetDepth = deferDepth = fixedCount = 0;
			fixedAccum = 0;
			Time.Reset();
			// Every reset reseeds Random with a fixed seed and empties PlayerPrefs, so runs repeat
			// the same random numbers and start with no saved values. Unity seeds randomly at
			// startup and keeps PlayerPrefs between runs.
			Random.InitState(0);
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Debug.Reset();
			foreach (Action a in resets) a();
		}
	}
}
