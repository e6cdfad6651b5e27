/*
 * Pulses the marker every physics step: the scale swings between 0.25 and 1.25, and the projector
 * size between 1 and 2, in phase.
 */
using System;
using UnityEngine;

[Serializable]
public partial class hitMarker : MonoBehaviour
{
	private float scale;

	public hitMarker() {}

	public virtual void FixedUpdate()
	{
		// Sine at 7 radians per second repeats about every 0.9 seconds.
		scale = 0.5f * (Mathf.Sin(Time.time * 7) + 1) + 0.25f;
		transform.localScale = new Vector3(scale, scale, scale);
		projectorScript.orthographicSize = ((Mathf.Sin(Time.time * 7f)+1f)*0.5f)+1f;
	}

	public virtual void Main() {}
}
