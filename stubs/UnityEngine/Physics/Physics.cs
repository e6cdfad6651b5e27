// Stand-in for UnityEngine physics (Collider, MeshCollider, Rigidbody, Collision, ContactPoint): colliders
// are axis-aligned boxes, bodies move by velocity and gravity in the fixed step, and a first overlap sends
// OnCollisionEnter (or OnTriggerEnter for a trigger) to both objects.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>A box of `size` (a unit box unless the host sets it) scaled by the object's lossyScale, centred on its position.</summary>
	public class Collider : Component
	{
		internal Vector3 size = Vector3.one;
		internal bool isTrigger;
		public bool enabled { get; set; } = true;
	}

	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}

	public class Rigidbody : Component
	{
		internal Vector3 velocity;
		bool gravity = true, sleeping;
		/// <summary>Setting it on wakes a sleeping body.</summary>
		public bool useGravity { get => gravity; set { gravity = value; if (value) sleeping = false; } }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; }

		internal void Move(float dt)
		{
			if (sleeping) return;
			// Gravity here is a fixed 9.81 units per second squared downward, unlike Unity, which
			// takes Physics.gravity, a setting whose default is the same.
			if (gravity) velocity.y -= 9.81f * dt;
			if (velocity != Vector3.zero) transform.position += velocity * dt;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	internal static class PhysicsWorld
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		[ModuleInitializer]
		internal static void Init()
		{
			Engine.fixedHooks.Add(Step);
			Engine.resets.Add(() => touching.Clear());
		}

		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parentT)
				if (t.gameObject.GetComponent(typeof(Rigidbody)) is Rigidbody rb) return rb;
			return null;
		}

		static void Step()
		{
			var cols = new List<Collider>();
			foreach (GameObject g in Engine.gameObjects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed) continue;
					if (c is Rigidbody rb) rb.Move((float)Engine.Step);
					else if (c is Collider col && col.enabled) cols.Add(col);
				}
			}
			int n = cols.Count;
			var bodies = new Rigidbody[n];
			var min = new Vector3[n];
			var max = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				bodies[i] = Body(cols[i]);
				Transform t = cols[i].transform;
				Vector3 s = Vector3.Scale(t.lossyScale, cols[i].size), half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
				min[i] = t.position - half;
				max[i] = t.position + half;
			}
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(int, int)>();
			for (int i = 0; i < n; i++)
			{
				if (bodies[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (j == i || bodies[j] == bodies[i] || (bodies[j] != null && j < i)) continue;
					if (!(min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)) continue;
					var key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
					if (now.Add(key) && !touching.Contains(key)) entered.Add((i, j));
				}
			}
			touching = now;
			foreach (var (i, j) in entered)
			{
				Vector3 lo = min[i], hi = max[i];
				for (int k = 0; k < 3; k++) { lo[k] = Math.Max(lo[k], min[j][k]); hi[k] = Math.Min(hi[k], max[j][k]); }
				Vector3 point = (lo + hi) / 2;
				Send(cols[i], bodies[i], cols[j], point);
				Send(cols[j], bodies[j], cols[i], point);
			}
		}

		// Unity sends the message to the collider's object and to its body's object.
		static void Send(Collider self, Rigidbody body, Collider other, Vector3 point)
		{
			GameObject[] targets = body != null && body.gameObject != self.gameObject ? new[] { self.gameObject, body.gameObject } : new[] { self.gameObject };
			// This stub sends only the enter messages; Unity also sends OnTriggerStay,
			// OnTriggerExit, OnCollisionStay and OnCollisionExit for pairs that stay in touch or
			// part.
			if (self.isTrigger || other.isTrigger) Engine.Message(targets, "OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			else Engine.Message(targets, "OnCollisionEnter", new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point } } }, SendMessageOptions.DontRequireReceiver);
		}
	}
}
