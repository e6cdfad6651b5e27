// Stand-in for DOTween (DG.Tweening): tweens interpolated on the engine clock, with delays, eases, loops, ids and callbacks.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	/// <summary>The eases the game names, plus OutQuad, DOTween's default.</summary>
	public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, OutCubic, InBack, OutBack, InOutBack, OutBounce }
	public enum RotateMode { Fast }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D }

	public class Tween
	{
		const double Eps = 1e-6;
		internal object id;
		internal UnityEngine.Object target;
		internal float duration, delay;
		internal int loops = 1;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete, onUpdate;
		internal Action begin;
		internal Action<float> apply;
		internal bool started, dead;
		double waited, played;

		/// <summary>One step of the clock: the delay first, then the start values are read and the tween plays.</summary>
		internal void Advance(double dt)
		{
			if (!ReferenceEquals(target, null) && !UnityEngine.Object.Alive(target)) { dead = true; return; }	// safe mode: target gone
			if (!started)
			{
				waited += dt;
				if (waited < delay - Eps) return;
				dt = waited - delay;
				started = true;
				if (!Safe(begin)) return;
			}
			played += dt;
			bool done = loops != -1 && played >= (double)duration * loops - Eps;
			float p = done || duration <= 0 ? 1 : EaseValue(ease, (float)(played % duration / duration));
			if (!Safe(() => apply(p)) || !Safe(() => onUpdate?.Invoke()) || !done) return;
			dead = true;
			Safe(() => onComplete?.Invoke());
		}

		bool Safe(Action a)
		{
			try { a?.Invoke(); return true; }
			catch (Exception e) { Debug.LogException(e); dead = true; return false; }
		}

		static float EaseValue(Ease e, float t)
		{
			const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1, n = 7.5625f, d = 2.75f;
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
				case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
				case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				case Ease.OutBack: { float u = t - 1; return 1 + c3 * u * u * u + c1 * u * u; }
				case Ease.InOutBack:
					{
						float u = 2 * t;
						return u < 1 ? u * u * ((c2 + 1) * u - c2) / 2 : ((u - 2) * (u - 2) * ((c2 + 1) * (u - 2) + c2) + 2) / 2;
					}
				default:	// OutBounce
					if (t < 1 / d) return n * t * t;
					if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
					if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
					t -= 2.625f / d;
					return n * t * t + 0.984375f;
			}
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		[ModuleInitializer]
		internal static void Init()
		{
			Engine.frameHooks.Add(Update);
			Engine.resets.Add(tweens.Clear);
		}

		static void Update()
		{
			foreach (Tween t in tweens.ToArray()) if (!t.dead) t.Advance(Time.deltaTimeD);
			tweens.RemoveAll(t => t.dead);
		}

		/// <summary>Registers a tween; begin reads the start values when it starts, apply sets the value for an eased fraction.</summary>
		internal static T Add<T>(T t, UnityEngine.Object target, float duration, Action begin, Action<float> apply) where T : Tween
		{
			t.target = target;
			t.duration = duration;
			t.begin = begin;
			t.apply = apply;
			tweens.Add(t);
			return t;
		}

		// A setter's owner counts as the target, so a tween of a destroyed behaviour ends quietly.
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
			=> Add(new Tweener(), setter.Target as UnityEngine.Object, duration, null, e => setter(startValue + (endValue - startValue) * e));

		static bool Matches(Tween t, object targetOrId) => !t.dead && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId));

		/// <summary>Kills the tweens with this id or target; with complete, they jump to their end first (infinite loops do not).</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (!Matches(t, targetOrId)) continue;
				n++;
				if (complete && t.loops != -1) t.Advance(double.PositiveInfinity);
				t.dead = true;
			}
			tweens.RemoveAll(t => t.dead);
			return n;
		}

		/// <summary>Kills the tweens of this target that carry this id.</summary>
		public static int Kill(object target, object id)
		{
			foreach (Tween t in tweens.ToArray()) if (ReferenceEquals(t.target, target) && Equals(t.id, id)) t.dead = true;
			return tweens.RemoveAll(t => t.dead);
		}

		public static bool IsTweening(object targetOrId) => tweens.Exists(t => Matches(t, targetOrId));
	}
}

namespace DG.Tweening.Core
{
	public delegate void DOSetter<T>(T pNewValue);
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener { internal TPlugOptions plugOptions; }
}
