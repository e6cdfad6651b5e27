using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In the match, from the main menu of the example's scene: shields, rebuilding, villagers, crates, the bots, the island's life (issue C2).</summary>
public class InMatchTests : GameTest
{
	static readonly string[] blue = { "B_building1", "B_building2", "B_farm1", "B_farm2", "B_smallTower1", "B_smallTower2", "B_smallTower3", "B_tower1", "B_tower2" };
	gameController gc;

	public InMatchTests()
	{
		Boot();
		gc = GameObject.Find("gameController").GetComponent<gameController>();
	}

	/// <summary>A two-player match (no bots), or a demo match (bot against bot), from the main menu to FIRE!</summary>
	void Play(bool demo = false)
	{
		GameObject menu = GameObject.Find("mainMenu");
		Random.InitState(9);                                 // the draws below do not hang on the menu's
		if (demo) menu.SendMessage("SelectDemoMode");
		else { menu.SendMessage("Show2PlayerLevelSelect"); menu.SendMessage("SelectProLocalGame"); }
		StandIn.Seconds(7);
	}

	/// <summary>A red ball lands on blue building a (1-9), out of the villagers' reach (none ducks).</summary>
	void HitBlue(int a) => gc.CannonBallHit(1, new Vector3(50, 0, 50), blue[a - 1], Vector3.zero);

	/// <summary>Blue's "+" (the keyboard's V) tapped n times: one builder more each.</summary>
	static void Builders(int n) { for (int i = 0; i < n; i++) StandIn.Tap(KeyCode.V); }

	/// <summary>Runs the clock until the condition holds (a minute at most).</summary>
	static void Until(System.Func<bool> c) { for (int i = 0; i < 600 && !c(); i++) StandIn.Seconds(0.1f); }

	/// <summary>A crate appears and a blue ball lands on it: the crate's power-up type.</summary>
	int TakeCrate()
	{
		Until(() => gc.powerUpGroupLeft.activeSelf || gc.powerUpGroupRight.activeSelf);
		int type = Field<int>(gc, "nextPowerUpType");
		Assert.True((gc.powerUpGroupLeft.activeSelf ? new[] { gc.powerUpFogLeft, gc.powerUpSleepLeft, gc.powerUpSpeedLeft } : new[] { gc.powerUpFogRight, gc.powerUpSleepRight, gc.powerUpSpeedRight })[type].activeSelf);
		gc.CannonBallHit(-1, new Vector3(50, 0, 50), gc.powerUpGroupLeft.activeSelf ? "crateLeftGroup" : "crateRightGroup", Vector3.zero);
		Assert.True(new[] { gc.powerUpIconFogLeft, gc.powerUpIconSleepLeft, gc.powerUpIconSpeedUpLeft }[type].activeSelf); // blue's meter shows it
		return type;
	}

	/// <summary>An angle's size in degrees (-180..180 folded), and how far the red bot's aim (redAimAngle) is off its target's yaw.</summary>
	static float Off(float d) { d = ((d % 360) + 540) % 360 - 180; return Mathf.Abs(d); }
	float AimOff() => Off(Field<float>(gc, "redAimAngle") - 180 - gc.redTargets[Field<int>(gc, "currentRedTarget")].y);

	villager[] Villagers(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<villager>()).OrderBy(v => v.id).ToArray();

	[Fact]
	public void OnlyTheTowerLeftDropsTheShieldAndARepairBringsItBack()
	{
		Play();
		for (int a = 1; a <= 9; a++) HitBlue(a);
		Assert.Equal(1, gc.blueBuildingsActive);
		Assert.Equal("Down!", gc.shieldsLeftText.text);
		Assert.False(gc.blueTowerForceField.activeSelf);
		Assert.True(Field<bool>(gc, "blueShieldDown"));      // the blue tower can be hit now
		StandIn.Seconds(0.1f);
		Assert.Equal(Color.red, gc.shieldsLeftText.color);   // the text flashes
		Builders(2);

		Until(() => gc.blueBuildingsActive > 1);             // the blue builders repair one
		Assert.Equal("11%", gc.shieldsLeftText.text);
		Assert.False(gc.blueTowerForceField.activeSelf);     // the meter runs 2 s first
		StandIn.Seconds(2.1f);
		Assert.Contains("BLUE FORCE FIELD COMPLETED", StandIn.Log);
		Assert.True(gc.blueTowerForceField.activeSelf);
		Assert.False(Field<bool>(gc, "blueShieldDown"));
	}

	[Fact]
	public void BuildersRunToTheRubbleAndRebuildItFasterWithABoost()
	{
		Play();
		HitBlue(3);
		Assert.Equal(3, gc.blueBuildingToRepair);
		Builders(3);
		StandIn.Seconds(0.1f);
		Assert.Equal("3", gc.totalBlueBuildersText.text);
		villager[] v = Villagers("blueVillager");
		Assert.Equal(new[] { 2, 2, 2, 0 }, v.Select(x => x.status));   // going, going, going, loading
		Assert.True(v[2].myNavAgent.enabled);
		Until(() => v.Take(3).All(x => x.status == 3));      // all three building
		Assert.True(gc.blueRepairStatusObject.activeSelf);
		StandIn.Frames(2);
		float meter = gc.blueRepairStatusSlider.transform.localScale.x;
		StandIn.Frames(1);
		float step = gc.blueRepairStatusSlider.transform.localScale.x - meter;
		meter += step;
		StandIn.Tap(KeyCode.R);                              // boost
		StandIn.Frames(1);
		Assert.Equal(0.006f, gc.blueRepairStatusSlider.transform.localScale.x - meter - 2 * step, 4); // each builder adds 0.2 of 100
		Until(() => gc.blueBuildingHealth[3] == 1);
		Assert.Equal(10, gc.blueBuildingsActive);
		Assert.Equal("100%", gc.shieldsLeftText.text);
		Assert.False(gc.blueRepairStatusObject.activeSelf);
		Assert.True(gc.blueBuildingsGroup[3].GetComponent<buildings>().buildingGroup.activeSelf);
		Assert.Equal(-1, gc.blueBuildingToRepair);
		Until(() => v[0].status == 0);
		Assert.Equal(0, v[0].status);                        // back at the launcher, loading
	}

	[Fact]
	public void VillagersDuckSleepSpeedUpAndAtGameOverCelebrateOrSwimFromTheSharks()
	{
		Play();
		HitBlue(3);
		Builders(1);
		StandIn.Seconds(0.5f);
		villager[] v = Villagers("blueVillager");
		gc.CannonBallHit(1, v[0].transform.position, blue[2] + "_destroyed", Vector3.zero);
		Assert.Equal("ducking", v[0].anim.state);   // a builder on the way ducks
		Assert.False(v[0].myNavAgent.enabled);
		StandIn.Seconds(1);                                  // the ducking clip's end (villagerAnim) sends it on
		Assert.NotEqual("ducking", v[0].anim.state);
		Assert.Contains(v[0].status, new[] { 2, 3 });        // going or building again

		gc.blueVillagers.BroadcastMessage("StartSleeping");
		gc.blueVillagers.BroadcastMessage("StartSleeping"); // a second sleep while asleep
		Assert.Equal(8, v[3].status);
		gc.blueVillagers.BroadcastMessage("SpeedUpVillager");
		Assert.Equal(3.5f * 1.5f, v[3].myNavAgent.speed);
		gc.blueVillagers.BroadcastMessage("NormalSpeedVillager"); // the power-up ends: they wake
		Assert.NotEqual(8, v[3].status);

		gc.StartGameOver(1);
		StandIn.Seconds(0.1f);
		Assert.Equal("celebrating", Villagers("redVillager")[0].anim.state);
		Assert.Same(gc.blueBuildingsGroup[0].transform, v[0].transform.parent); // it sinks with the island
		Assert.Equal("scared", v[0].anim.state);
		Until(() => v[0].anim.state == "swimmingAway");      // in the sea
		Transform shark = GameObject.Find("blueShark1").transform;
		Assert.False(DG.Tweening.DOTween.IsTweening("bluePatrol")); // the patrol stops:
		Vector3 was = shark.position, to = v[0].transform.position - was;
		StandIn.Frames(1);
		Assert.True(Vector3.Dot(shark.position - was, to) > 0); // the shark chases its villager
	}

	[Fact]
	public void ACrateAppearsItsHitGrantsItsPowerUpForItsTimeThenTheNextComes()
	{
		Play();
		int type = TakeCrate(), time = new[] { 15, 10, 20 }[type];  // fog, sleep or speed, for its time
		Assert.False(gc.powerUpGroupLeft.activeSelf || gc.powerUpGroupRight.activeSelf);
		bool On() => type == 0 ? Field<int>(gc, "leftFogActive") == 1 && gc.leftFogBank2P.activeSelf // blue's fog hides its island from red
			: type == 1 ? Villagers("redVillager").All(x => x.status == 8)                   // red's villagers sleep
			: Villagers("blueVillager").All(x => x.myNavAgent.speed == 3.5f * 1.5f);       // blue's run faster
		StandIn.Seconds(1.6f);
		Assert.True(On());
		Assert.Equal((time - 1).ToString(), gc.powerUpTimertextLeft.text);
		StandIn.Seconds(time);
		Assert.False(On());
		Assert.False(gc.powerUpMeterGroupLeft.activeSelf);
		float t = Time.time;
		TakeCrate();                                         // the next crate, 5-15 s on, its own type
		Assert.InRange(Time.time - t, 4.5f, 15.5f);
	}

	[Fact]
	public void OnlineTheGuestShowsTheCrateTheHostAnnouncedAtItsServerTime()
	{
		Play();
		(gc.onlineGame, gc.host) = (true, false);
		gc.tnetRFCscript.IncomingNextPowerUpInfo(TNet.TNManager.serverTime + 3000, 2, 1); // the host's RFC: speed, right
		StandIn.Seconds(2.9f);
		Assert.False(gc.powerUpGroupRight.activeSelf);
		StandIn.Seconds(0.2f);
		Assert.True(gc.powerUpGroupRight.activeSelf && gc.powerUpSpeedAltRight.activeSelf); // the guest's colouring
		Assert.False(gc.powerUpGroupLeft.activeSelf);
	}

	[Fact]
	public void TheRedBotAimsFiresAndMovesToTheNearestStandingBuilding()
	{
		Play(true);
		StandIn.Seconds(1);
		int target = Field<int>(gc, "currentRedTarget");
		Assert.Contains(target, new[] { 0, 1, 2, 3, 4, 8, 9 }); // one of the nearest, no crate slot
		Assert.True(gc.launcherControlRightScript.currentCannonBall > 0); // it fired
		Assert.InRange(AimOff(), 0f, 10f);                   // at the target, give or take its spread
		Assert.InRange(Off(gc.redLauncherRotation.transform.eulerAngles.y - Field<float>(gc, "redAimAngle")), 0f, 10f); // and turned there
		HitBlue(target);
		StandIn.Seconds(5);
		int next = Field<int>(gc, "currentRedTarget");
		Assert.NotEqual(target, next);
		Assert.Equal(1, gc.blueBuildingHealth[next]);
		Until(() => gc.powerUpGroupLeft.activeSelf || gc.powerUpGroupRight.activeSelf);
		Until(() => Field<int>(gc, "currentRedTarget") >= 10 || !gc.powerUpGroupLeft.activeSelf && !gc.powerUpGroupRight.activeSelf);
		Assert.Equal(gc.powerUpGroupRight.activeSelf ? 10 : 11, Field<int>(gc, "currentRedTarget")); // it goes for the crate
	}

	[Fact]
	public void BluesFogMakesEveryRedBotShotAMiss()
	{
		Play(true);
		while (TakeCrate() != 0) StandIn.Seconds(20);        // until blue takes a fog crate
		var aims = new System.Collections.Generic.List<float>();
		for (float aim = Field<float>(gc, "redAimAngle"), i = 0; i < 700; i++, StandIn.Frames(1))
			if (Field<float>(gc, "redAimAngle") != aim) { aim = Field<float>(gc, "redAimAngle"); aims.Add(AimOff()); } // each new aim, at its target
		Assert.True(aims.Count >= 3);
		Assert.All(aims, off => Assert.InRange(off, 7.5f, 9f)); // a miss: 7.5-9 degrees off the target
	}

	[Fact]
	public void TheIslandLives()
	{
		Play();
		GameObject shark = GameObject.Find("blueShark2");
		Vector3 was = shark.transform.localPosition;
		StandIn.Seconds(7.5f);                               // a quarter of the 30 s patrol ring
		Assert.Equal(28.3f, Vector3.Distance(was, shark.transform.localPosition), 0); // a 20 radius ring
		gc.CannonBallHit(1, new Vector3(-30, 0, 0), "blueShark2", Vector3.zero);
		Assert.Equal("sharkJump", shark.GetComponent<Animator>().state);
		Assert.Null(GameObject.Find("blueShark1").GetComponent<Animator>().state);

		sideItem sheep = gc.redSideItems.Select(g => g.GetComponent<sideItem>()).First(i => i.canSpeak);
		sheep.OnTriggerEnter(null);
		StandIn.Seconds(0.1f);
		Assert.True(sheep.sheepBaaObject.activeSelf);        // it bleats at once
		Assert.NotEqual(Vector3.one, sheep.transform.localScale); // and wobbles
		StandIn.Seconds(1.1f);
		Assert.Equal(Vector3.one, sheep.transform.localScale);
		Assert.False(sheep.sheepBaaObject.activeSelf);

		Assert.Equal(0.001f * Time.frameCount, GameObject.Find("ocean").GetComponent<Water>().offset % 10, 1); // the water scrolls

		var diver = new GameObject("diver");                 // a character's splash (its clip's event)
		new GameObject("COG").transform.SetParent(diver.transform);
		diver.transform.Find("COG").position = new Vector3(1, 2, 3);
		diver.AddComponent<splashingCharacter>();
		var spin = new GameObject("spin").AddComponent<turn>();
		var bricks = new GameObject("bricks").AddComponent<groundBricks>();
		(bricks.brickMaterial, bricks.shading) = (bricks.gameObject.AddComponent<Renderer>(), 100);
		StandIn.Frames(1);
		diver.SendMessage("Splash");
		Assert.True(gc.bigWaterSplash.activeSelf);
		Assert.Equal(new Vector3(1, 2, 3), gc.bigWaterSplash.transform.position);
		Assert.Equal(60 * Time.time % 360, spin.transform.localEulerAngles.y, 1); // 60 degrees a second
		Assert.Equal(130 / 255f, bricks.brickMaterial.material.GetColor("_EmisColor").r, 3); // shading 100, brightened by 1.3
	}
}
