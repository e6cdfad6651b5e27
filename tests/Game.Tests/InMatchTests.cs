using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In the match (a demo match, bot against bot, from the main menu): shields, rebuilding, villagers, crates, bots.</summary>
public class InMatchTests : GameTest
{
	static readonly string[] blue = { "B_building1", "B_building2", "B_farm1", "B_farm2", "B_smallTower1", "B_smallTower2", "B_smallTower3", "B_tower1", "B_tower2" };
	gameController gc;

	public InMatchTests()
	{
		Scene.Start();
		StandIn.Seconds(5);
		GameObject.Find("mainMenu").SendMessage("SelectDemoMode");
		gc = GameObject.Find("gameController").GetComponent<gameController>();
		StandIn.Seconds(7);                                  // Ready... Aim... FIRE!
	}

	/// <summary>A red ball lands on blue building a (1-9), away from the villagers (the scene has no layout: all stand at 0).</summary>
	void HitBlue(int a) => gc.CannonBallHit(1, new Vector3(50, 0, 50), blue[a - 1], Vector3.zero);

	villager[] Villagers(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<villager>()).OrderBy(v => v.id).ToArray();

	[Fact]
	public void OnlyTheTowerLeftDropsTheShieldAndARepairBringsItBack()
	{
		for (int a = 1; a <= 9; a++) HitBlue(a);
		Assert.Equal(1, gc.blueBuildingsActive);
		Assert.Equal("Down!", gc.shieldsLeftText.text);
		Assert.False(gc.blueTowerForceField.activeSelf);
		Assert.True(Field<bool>(gc, "nu"));                  // the blue tower can be hit now
		StandIn.Seconds(0.1f);
		Assert.Equal(Color.red, gc.shieldsLeftText.color);   // the text flashes

		while (gc.blueBuildingsActive == 1) StandIn.Seconds(0.02f); // the blue builders repair one
		Assert.Equal("11%", gc.shieldsLeftText.text);
		Assert.False(gc.blueTowerForceField.activeSelf);     // the meter runs 2 s first
		StandIn.Seconds(2.1f);
		Assert.Contains("BLUE FORCE FIELD COMPLETED", StandIn.Log);
		Assert.True(gc.blueTowerForceField.activeSelf);
		Assert.False(Field<bool>(gc, "nu"));
	}

	[Fact]
	public void BuildersRunToTheRubbleAndRebuildItFasterWithABoost()
	{
		HitBlue(3);
		Assert.Equal(3, gc.blueBuildingToRepair);
		StandIn.Tap(KeyCode.V);                              // a third builder (the keyboard's "+")
		StandIn.Seconds(0.1f);
		Assert.Equal("3", gc.totalBlueBuildersText.text);
		villager[] v = Villagers("blueVillager");
		Assert.Equal(new[] { 2, 2, 2, 0 }, v.Select(x => x.status));   // going, going, going, loading
		Assert.True(v[2].myNavAgent.enabled);
		StandIn.Seconds(2);
		Assert.Equal(3, v[0].status);                        // building
		Assert.True(gc.blueRepairStatusObject.activeSelf);
		float meter = gc.blueRepairStatusSlider.transform.localScale.x;
		StandIn.Tap(KeyCode.R);                              // boost
		StandIn.Seconds(0.02f);
		Assert.InRange(gc.blueRepairStatusSlider.transform.localScale.x - meter, 0.0175f, 0.0185f); // 2 steps of 3 builders, 3 boosts
		StandIn.Seconds(5);
		Assert.Equal(1, gc.blueBuildingHealth[3]);
		Assert.Equal(10, gc.blueBuildingsActive);
		Assert.Equal("100%", gc.shieldsLeftText.text);
		Assert.False(gc.blueRepairStatusObject.activeSelf);
		Assert.True(gc.blueBuildingsGroup[3].GetComponent<buildings>().buildingGroup.activeSelf);
		Assert.Equal(-1, gc.blueBuildingToRepair);
		Assert.Equal(0, v[0].status);                        // back at the launcher, loading
	}

	[Fact]
	public void VillagersDuckSleepSpeedUpAndAtGameOverCelebrateOrSwimFromTheSharks()
	{
		HitBlue(3);
		StandIn.Seconds(0.5f);
		villager[] v = Villagers("blueVillager");
		gc.CannonBallHit(1, v[0].transform.position, blue[2] + "_destroyed", Vector3.zero);
		Assert.Equal("ducking", v[0].anim.state);   // a builder on the way ducks
		Assert.False(v[0].myNavAgent.enabled);

		gc.blueVillagers.BroadcastMessage("StartSleeping");
		Assert.Equal(8, v[3].status);
		gc.blueVillagers.BroadcastMessage("SpeedUpVillager");
		Assert.Equal(3.5f * 1.5f, v[3].myNavAgent.speed);
		gc.blueVillagers.BroadcastMessage("NormalSpeedVillager"); // the power-up ends: they wake
		Assert.NotEqual(8, v[3].status);

		gc.StartGameOver(1);
		StandIn.Seconds(3);
		Assert.Equal("celebrating", Villagers("redVillager")[0].anim.state);
		Assert.Same(gc.blueBuildingsGroup[0].transform, v[0].transform.parent);
		GameObject shark = GameObject.Find("blueShark1");
		float d = Vector3.Distance(shark.transform.position, v[0].transform.position);
		StandIn.Seconds(1);
		Assert.True(Vector3.Distance(shark.transform.position, v[0].transform.position) < d); // it chases its villager
	}
}
