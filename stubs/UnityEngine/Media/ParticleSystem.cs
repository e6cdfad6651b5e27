// Stand-in for UnityEngine.ParticleSystem's simulation time and main module: values are kept; nothing is drawn.
namespace UnityEngine
{
	public partial class ParticleSystem
	{
		MinMaxCurve startRotation;
		/// <summary>Seconds simulated since the last restart.</summary>
		public float time { get; private set; }
		public MainModule main => new MainModule(this);

		public void Simulate(float t) => Simulate(t, true, true);
		/// <summary>Advances (after a restart if asked) this system and, if asked, those below it, and leaves them paused.</summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
			{
				if (restart) p.time = 0;
				p.time += t;
				p.isPlaying = false;
			}
		}

		/// <summary>A handle on the system's settings, as in Unity: setting through a copy changes the system.</summary>
		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			/// <summary>Radians.</summary>
			public MinMaxCurve startRotation { get => system.startRotation; set => system.startRotation = value; }
		}

		public struct MinMaxCurve
		{
			public float constant { get; set; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
		}
	}
}
