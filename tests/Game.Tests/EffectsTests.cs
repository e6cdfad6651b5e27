/*
 * Drives each effect script through StandIn's frame and second steps, then checks its private
 * counters, transform, spawned copies or log against numbers worked from a 0.02 s frame. Private
 * fields are read by name with Field<T>, so renaming frames, accum or timeleft breaks these tests
 * without any compile error.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The 001_part effect scripts, each run from its Unity message on the stand-in clock.</summary>
public class EffectsTests : GameTest
{
	[Fact]
	public void FpsCountsFramesAndRestartsEveryUpdateInterval()
	{
		var go = new GameObject("fps");
		go.AddComponent<GUIText>();
		var fps = go.AddComponent<FPS>();
		StandIn.Frames(10);
		// Each 0.02 s frame adds 50 to accum, so ten frames give 500.
		Assert.Equal(10, Field<int>(fps, "frames"));
		Assert.Equal(500f, Field<float>(fps, "accum"), 2);
		StandIn.Frames(15);   // 25 frames of 0.02 s use up the 0.5 s interval
		Assert.Equal(0, Field<int>(fps, "frames"));
		Assert.Equal(0.5f, Field<float>(fps, "timeleft"), 4);
		// The shown rate is accum over frames, 1250 / 25 = 50, with two decimals; then frames is
		// zeroed and timeleft refilled to 0.5.
		Assert.Equal("50.00", go.GetComponent<GUIText>().text);
		Assert.True(fps.enabled);
	}

	[Fact]
	public void FpsWithoutGuiTextSaysSoAndDisablesItself()
	{
		var fps = new GameObject("fps").AddComponent<FPS>();
		StandIn.Frames(3);
		Assert.Contains("FramesPerSecond needs a GUIText component!", StandIn.Log);
		Assert.False(fps.enabled);
		Assert.Equal(0, Field<int>(fps, "frames"));
	}

	[Fact]
	public void FireballClickMovesTheFireballIntoRangeAndPlaysIt()
	{
		var button = new GameObject("button").AddComponent<FireballButtonShuriken>();
		button.fireball = new GameObject("fireball").AddComponent<ParticleSystem>();
		var seen = new System.Collections.Generic.HashSet<(float, float)>();
		// Two hundred clicks are enough to reach both ends of the x and z ranges, which the
		// Contains checks below require exactly.
		for (int i = 0; i < 200; i++)
		{
			button.SendMessage("OnMouseDown");
			Vector3 p = button.fireball.transform.position;
			Assert.InRange(p.x, -4, 3);
			Assert.Equal(10, p.y);
			Assert.InRange(p.z, 3, 12);
			seen.Add((p.x, p.z));
		}
		Assert.True(button.fireball.isPlaying);
		Assert.Contains(seen, s => s.Item1 == -4);
		Assert.Contains(seen, s => s.Item2 == 12);
	}

	[Fact]
	public void ObjectSpinStartsUnturnedAndTurnsItsDegreesPerSecond()
	{
		var go = new GameObject("spinner");
		go.transform.localRotation = Quaternion.Euler(30, 0, 0);
		var spin = go.AddComponent<ObjectSpin>();
		spin.DegreesY = 90;
		StandIn.Frames(1);    // Start, then the first turn of 90 * 0.02
		// Start zeroed the 30 degree x tilt that was set before the component was added.
		Assert.Equal(1.8f, go.transform.localEulerAngles.y, 3);
		Assert.Equal(0f, go.transform.localEulerAngles.x, 3);
		StandIn.Frames(49);
		// Fifty frames in all give 50 × 1.8 = 90 degrees.
		Assert.Equal(90f, go.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void PrefabLoopingBurstsCopiesNearItselfAndEachDiesAfterKilltime()
	{
		GameObject fx = StandIn.Asset("spark");
		var loop = new GameObject("looper").AddComponent<PrefabLooping>();
		loop.transform.position = new Vector3(10, 0, 0);
		loop.FXLoop = fx;
		loop.intervalMin = loop.intervalMax = 0.5f;
		loop.positionFactor = 2;
		loop.killtime = 1.2f;
		GameObject[] Copies() => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "spark(Clone)").ToArray();

		StandIn.Frames(1);
		Assert.Single(Copies());                       // the first burst comes at once
		foreach (GameObject c in Copies()) Assert.InRange(Vector3.Distance(c.transform.position, new Vector3(10, 0, 0)), 0, 2 * 1.7321f);
		// Equal intervalMin and intervalMax fix the gap between bursts at 0.5 s.
		StandIn.Seconds(1.1f);
		Assert.Equal(3, Copies().Length);              // bursts at 0, 0.5 and 1.0 s
		StandIn.Seconds(0.2f);
		Assert.Equal(2, Copies().Length);              // the first one lived its 1.2 s
		loop.gameObject.SetActive(false);
		// Deactivated at 1.3 s, the copies born at 0.5 and 1.0 s die at 1.7 and 2.2 s, both before
		// 2.6 s.
		StandIn.Seconds(1.3f);
		Assert.Empty(Copies());                        // no bursts while inactive, the rest died
	}

	[Fact]
	public void HitMarkerPulsesItsScaleAndProjectorSize()
	{
		var marker = new GameObject("marker").AddComponent<hitMarker>();
		marker.projectorScript = marker.gameObject.AddComponent<Projector>();
		float minScale = 9, maxScale = 0, minSize = 9, maxSize = 0;
		for (int i = 0; i < 100; i++)
		{
			StandIn.Frames(1);
			float s = marker.transform.localScale.x, p = marker.projectorScript.orthographicSize;
			// Clamp serves as a running min and max; 9 is only a ceiling above any expected value.
			minScale = Mathf.Clamp(s, 0, minScale); maxScale = Mathf.Clamp(s, maxScale, 9);
			minSize = Mathf.Clamp(p, 0, minSize); maxSize = Mathf.Clamp(p, maxSize, 9);
		}
		Assert.InRange(minScale, 0.25f, 0.27f);
		Assert.InRange(maxScale, 1.23f, 1.25f);
		Assert.InRange(minSize, 1f, 1.02f);
		Assert.InRange(maxSize, 1.98f, 2f);
	}
}
