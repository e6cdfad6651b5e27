// Stand-in for UnityEngine.Animator: keeps the state last played or cross-faded, layer weights and speed; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<int, float> weights = new Dictionary<int, float>();
		/// <summary>Stand-in only: the state last played or cross-faded to.</summary>
		public string state { get; private set; }
		public float speed { get; set; } = 1;
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
		public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
		/// <summary>The base layer weighs 1 and the others 0 until set.</summary>
		public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1 : 0;
		internal override Component CloneState()
		{
			var a = (Animator)base.CloneState();
			a.weights = new Dictionary<int, float>(weights);
			return a;
		}
	}
}
