/*
 * Measures the frame rate and writes it, to two decimals, into this object's GUIText. Start turns
 * the component off when no GUIText is attached.
 */
using System;
using UnityEngine;

[Serializable]
public partial class FPS : MonoBehaviour
{
	public float updateInterval;
	private float timeleft;
	private float accum;
	private int frames;

	public FPS()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		if(!GetComponent<GUIText>())
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate, scaled by timeScale, so the shown value is a mean of
		// per-frame rates; for example, deltaTime 0.02 at timeScale 1 adds 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if(timeleft <= 0.0f)
		{
			// Shows the mean rate, then counters restart every updateInterval seconds, 0.5 by default.
			GetComponent<GUIText>().text = (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void Main() {}
}
