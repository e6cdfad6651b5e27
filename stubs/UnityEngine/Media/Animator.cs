// Stand-in for UnityEngine.Animator: keeps the state last played or cross-faded, layer weights and speed; nothing animates,
// but a state's clip calls its animation event (set by the host, StandIn.ClipEvent) that many seconds in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<int, float> weights = new Dictionary<int, float>();
		/// <summary>Stand-in only: the state last played or cross-faded to.</summary>
		public string state { get; private set; }
		public float speed { get; set; } = 1;
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(stateName);
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(stateName);
		internal Dictionary<string, (float at, string function)> events = new Dictionary<string, (float, string)>();
		int entries;

		/// <summary>Enters the state; its clip's event, if any, goes to the object's scripts once the state has run that long.</summary>
		void Enter(string stateName)
		{
			state = stateName;
			int n = ++entries;
			if (!events.TryGetValue(stateName, out var e)) return;
			float due = Time.time + e.at;
			Action check = null;
			check = () =>
			{
				if (n != entries || destroyed) Engine.frameHooks.Remove(check);
				else if (Time.time >= due && isActiveAndEnabled) { Engine.frameHooks.Remove(check); gameObject.SendMessage(e.function, SendMessageOptions.DontRequireReceiver); }
			};
			Engine.frameHooks.Add(check);
		}
		public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
		/// <summary>The base layer weighs 1 and the others 0 until set.</summary>
		public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1 : 0;
		internal override Component CloneState()
		{
			var a = (Animator)base.CloneState();
			a.weights = new Dictionary<int, float>(weights);
			a.events = new Dictionary<string, (float, string)>(events);
			return a;
		}
	}
}
