using System;
using UnityEngine;

[Serializable]
public partial class hitMarker : MonoBehaviour
{
	public hitMarker() {}

	public virtual void FixedUpdate()
	{
		// The sine term spans 0 to 1, so scale pulses 0.25 to 1.25 about every 0.9 s.
		theTime = 0.5f * (Mathf.Sin(Time.time * 7) + 1) + 0.25f;
		transform.localScale = new Vector3(theTime, theTime, theTime);
	}

	public virtual void Main() {}
}
