// Stand-in for DOTween's shortcuts (DG.Tweening): Transform, Material and SpriteRenderer tweens, paths, and the chained settings.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Tw(UnityEngine.Object target, float duration, Action begin, Action<float> apply) => DOTween.Add(new Tweener(), target, duration, begin, apply);

		static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

		// A vector tween; with an axis (0-2) only that axis changes and the others keep their current values.
		static Tweener Vec(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, int axis = -1, bool snapping = false)
		{
			Vector3 s = default;
			return Tw(target, duration, () => s = get(), e =>
			{
				Vector3 v = Snap(s + (end - s) * e, snapping);
				if (axis >= 0) { Vector3 c = get(); c[axis] = v[axis]; v = c; }
				set(v);
			});
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.position, v => target.position = v, endValue, -1, snapping);
		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.position, v => target.position = v, Vector3.one * endValue, 0, snapping);
		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.position, v => target.position = v, Vector3.one * endValue, 1, snapping);
		public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.position, v => target.position = v, Vector3.one * endValue, 2, snapping);
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, -1, snapping);
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 0, snapping);
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 1, snapping);
		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
			=> Vec(target, duration, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 2, snapping);
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
			=> Vec(target, duration, () => target.localScale, v => target.localScale = v, endValue);
		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
			=> Vec(target, duration, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, 0);
		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
			=> Vec(target, duration, () => target.localScale, v => target.localScale = v, Vector3.one * endValue, 1);

		/// <summary>Fast mode: each Euler angle turns the short way round.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// The mode argument is ignored: every mode turns each Euler angle the short way here.
			// In DOTween, FastBeyond360 can turn past a full circle, and the axis-add modes add
			// the rotation to the current one.
			Vector3 s = default, change = default;
			return Tw(target, duration, () =>
			{
				s = target.eulerAngles;
				for (int i = 0; i < 3; i++)
				{
					float a = (endValue[i] - s[i]) % 360;
					change[i] = a > 180 ? a - 360 : a < -180 ? a + 360 : a;
				}
			}, e => target.rotation = Quaternion.Euler(s + change * e));
		}

		/// <summary>Shakes the local position through random offsets (each turning back from the last by up to
		/// randomness degrees), fading out if asked, and ends at the start position.</summary>
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			Vector3 s = default;
			Vector3[] pts = null;
			return Tw(target, duration, () =>
			{
				s = target.localPosition;
				int n = Math.Max(2, (int)(vibrato * duration));
				pts = new Vector3[n + 1];
				Vector3 d = Quaternion.Euler(UnityEngine.Random.Range(-180f, 180f), UnityEngine.Random.Range(-180f, 180f), 0) * Vector3.forward;
				for (int i = 1; i < n; i++)
				{
					d = Quaternion.Euler(R(randomness), R(randomness), R(randomness)) * -d;
					pts[i] = Vector3.Scale(strength, d) * (fadeOut ? (float)(n - i) / n : 1);
				}
			}, e =>
			{
				float f = e * (pts.Length - 1);
				int i = Math.Clamp((int)f, 0, pts.Length - 2);
				target.localPosition = Snap(s + pts[i] + (pts[i + 1] - pts[i]) * (f - i), snapping);
			});
		}
		static float R(float r) => UnityEngine.Random.Range(-r, r);

		public static Tweener DOColor(this Material target, Color endValue, float duration) => DOColor(target, endValue, "_Color", duration);
		public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
			=> Col(target, duration, () => target.GetColor(property), c => target.SetColor(property, c), endValue);
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
			=> Col(target, duration, () => target.color, c => target.color = c, endValue);

		static Tweener Col(UnityEngine.Object target, float duration, Func<Color> get, Action<Color> set, Color end)
		{
			Color s = default;
			return Tw(target, duration, () => s = get(),
				e => set(new Color(s.r + (end.r - s.r) * e, s.g + (end.g - s.g) * e, s.b + (end.b - s.b) * e, s.a + (end.a - s.a) * e)));
		}

		/// <summary>Moves along the path from the current local position through the waypoints, at even speed.</summary>
		public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// pathMode and gizmoColor are ignored in this stub. In DOTween, pathMode (such as
			// TopDown2D or Sidescroller2D) changes how SetLookAt orients the object.
			var t = new TweenerCore<Vector3, Path, PathOptions> { plugOptions = new PathOptions() };
			Path p = null;
			return DOTween.Add(t, target, duration, () => p = new Path(pathType, target.localPosition, path, t.plugOptions.closePath, resolution), e =>
			{
				Vector3 at = p.Point(e);
				target.localPosition = at;
				PathOptions o = t.plugOptions;
				if (!o.lookAt) return;
				float ahead = e + o.lookAhead;
				Vector3 d = p.Point(o.closePath ? ahead % 1 : Math.Min(ahead, 1)) - at;
				if (d.sqrMagnitude > 1e-10f)
					target.localRotation = Quaternion.LookRotation(d, Vector3.up) * Quaternion.Inverse(Quaternion.LookRotation(o.forward, Vector3.up));
			});
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }
		/// <summary>-1 loops forever; each loop restarts from the start.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

		public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath)
		{
			t.plugOptions.closePath = closePath;
			return t;
		}
		/// <summary>The object faces the point lookAhead (a fraction of the path) ahead; forwardDirection is its own front.</summary>
		public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null)
		{
			PathOptions o = t.plugOptions;
			o.lookAt = true;
			o.lookAhead = lookAhead;
			o.forward = forwardDirection ?? Vector3.forward;
			return t;
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public class PathOptions
	{
		internal bool closePath, lookAt;
		internal float lookAhead;
		internal Vector3 forward;
	}
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	/// <summary>Points from the start through the waypoints (and back to the start if closed), with lengths sampled
	/// resolution times a segment so a fraction of the path maps to a fraction of its length.</summary>
	public class Path
	{
		readonly Vector3[] pts;
		readonly bool catmullRom, closed;
		readonly int res;
		readonly float[] lengths;

		internal Path(PathType type, Vector3 start, Vector3[] waypoints, bool close, int resolution)
		{
			var l = new List<Vector3>();
			if (waypoints.Length == 0 || waypoints[0] != start) l.Add(start);	// no zero-length first or closing segment
			l.AddRange(waypoints);
			if (close && l[l.Count - 1] != l[0]) l.Add(l[0]);
			pts = l.ToArray();
			catmullRom = type == PathType.CatmullRom;
			closed = close;
			res = Math.Max(1, resolution);
			lengths = new float[(pts.Length - 1) * res + 1];
			Vector3 prev = pts[0];
			for (int i = 1; i < lengths.Length; i++)
			{
				Vector3 q = At((float)i / res);
				lengths[i] = lengths[i - 1] + (q - prev).magnitude;
				prev = q;
			}
		}

		// u = segment index + fraction within it.
		Vector3 At(float u)
		{
			int segs = pts.Length - 1;
			if (segs == 0) return pts[0];
			int i = Math.Clamp((int)u, 0, segs - 1);
			float f = u - i;
			Vector3 p1 = pts[i], p2 = pts[i + 1];
			if (!catmullRom) return p1 + (p2 - p1) * f;
			Vector3 p0 = i > 0 ? pts[i - 1] : closed ? pts[segs - 1] : p1;
			Vector3 p3 = i + 2 <= segs ? pts[i + 2] : closed ? pts[1] : p2;
			return 0.5f * (2 * p1 + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (f * f) + (3 * p1 - p0 - 3 * p2 + p3) * (f * f * f));
		}

		internal Vector3 Point(float t)
		{
			float d = Mathf.Clamp01(t) * lengths[lengths.Length - 1];
			int k = Array.BinarySearch(lengths, d);
			if (k < 0) k = ~k;
			k = Math.Clamp(k, 1, lengths.Length - 1);
			float a = lengths[k - 1], b = lengths[k];
			return At((k - 1 + (b > a ? (d - a) / (b - a) : 0)) / res);
		}
	}
}
