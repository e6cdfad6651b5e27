// Stand-in for UnityEngine.AI.NavMeshAgent: moves its transform in a straight line toward its destination at its speed (no path finding).
using System.Collections.Generic;

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();
		bool moving;
		Vector3 target;

		public NavMeshAgent() { agents.Add(this); }
		public float speed { get; set; } = 3.5f;
		public Vector3 destination { get => target; set => SetDestination(value); }
		public bool SetDestination(Vector3 target) { this.target = target; moving = true; return true; }

		internal override Component CloneState()
		{
			var a = (NavMeshAgent)base.CloneState();
			agents.Add(a);
			return a;
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			Engine.resets.Add(agents.Clear);
			Engine.frameHooks.Add(Step);
		}

		// Each frame, after Update: live enabled agents on active objects step toward their destination.
		static void Step()
		{
			agents.RemoveAll(a => a.destroyed);
			foreach (NavMeshAgent a in agents.ToArray())
			{
				if (!a.moving || a.owner == null || !a.isActiveAndEnabled) continue;
				Transform t = a.transform;
				t.position = Vector3.MoveTowards(t.position, a.target, a.speed * Time.deltaTime);
				if (t.position == a.target) a.moving = false;
			}
		}
	}
}
