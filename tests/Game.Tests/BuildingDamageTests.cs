/*
 * Checks how a cannonball landing damages buildings. BuildingProbe records the named messages a
 * building object receives. The test constructor starts the scene and stands all ten buildings of
 * each side on hexes 0 to 9 with health 1, each with a probe attached. It also zeroes the coin
 * totals, sets a wager of 100 and makes the game active. Each test then calls CannonBallHit with
 * the shooting side, a position and the name of the object hit. It reads back health, counts,
 * texts, sounds and particles.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A building of the scene's island, as far as the game's messages to it go.</summary>
public class BuildingProbe : MonoBehaviour
{
	/// <summary>
	/// Messages are kept in the order received, so a test can tell a destruction from a later hit.
	/// </summary>
	public readonly List<string> heard = new List<string>();
	/// <summary>
	/// Private, so these are reached only by SendMessage by name; a renamed method would leave
	/// heard empty.
	/// </summary>
	void BuildingDestroyed() => heard.Add("BuildingDestroyed");
	void BuildingHit() => heard.Add("BuildingHit");
}

/// <summary>The building-damage rule of a cannonball landing (gameController.CannonBallHit).</summary>
public class BuildingDamageTests : GameTest
{
	gameController gc;

	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts from this state.
	/// </summary>
	public BuildingDamageTests()
	{
		Scene.Start();
		gc = GameObject.Find("gameController").GetComponent<gameController>();
		gc.blueBuildingsHex = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		gc.redBuildingsHex = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		gc.blueBuildingHealth = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		gc.redBuildingHealth = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		gc.blueBuildingsActive = gc.redBuildingsActive = 10;
		foreach (GameObject b in gc.blueBuildingsGroup) b.AddComponent<BuildingProbe>();
		foreach (GameObject b in gc.redBuildingsGroup) b.AddComponent<BuildingProbe>();
		gc.redCoinTotalText.text = gc.blueCoinTotalText.text = "0";
		// With a wager of 100, each building taken down is worth 10 coins to the other side.
		CryptoPlayerPrefs.SetInt("Wager", 100);
		gc.gameActive = true;
	}

	[Fact]
	public void RedBallTakesDownAStandingBlueBuildingAndCountsIt()
	{
		gc.CannonBallHit(1, new Vector3(-20, 8, 3), "B_building1", Vector3.zero);

		Assert.Equal(-1, gc.blueBuildingHealth[1]);
		Assert.Equal(9, gc.blueBuildingsActive);
		Assert.Equal(new[] { "BuildingDestroyed" }, gc.blueBuildingsGroup[1].GetComponent<BuildingProbe>().heard);
		Assert.Equal("89%", gc.shieldsLeftText.text);
		Assert.Equal("10", gc.redCoinTotalText.text);       // 10% of the wager per blue building down
		Assert.Equal(1, gc.blueBuildingToRepair);            // the blue builders go to it
		Assert.Equal(gc.snd_explode, gc.audioLeft.lastOneShot);
		Assert.True(gc.redHitParticles.isPlaying);          // the red explosion plays at the hit

		// A hit on the rubble object, whose name ends in _destroyed, only sends BuildingHit and
		// changes neither the count nor the coins.
		gc.CannonBallHit(1, new Vector3(-20, 8, 3), "B_building1_destroyed", Vector3.zero);
		Assert.Equal(9, gc.blueBuildingsActive);             // rubble counts once
		Assert.Equal(new[] { "BuildingDestroyed", "BuildingHit" }, gc.blueBuildingsGroup[1].GetComponent<BuildingProbe>().heard);
		Assert.Equal("10", gc.redCoinTotalText.text);
	}

	[Fact]
	public void BallOnTheShootersOwnBuildingOnlySmokes()
	{
		// Side 1 hitting its own red building leaves that building's health and the count alone,
		// and plays only smoke and the ground sound.
		gc.CannonBallHit(1, new Vector3(20, 8, 3), "R_building2", Vector3.zero);

		Assert.Equal(1, gc.redBuildingHealth[2]);
		Assert.Equal(10, gc.redBuildingsActive);
		Assert.Empty(gc.redBuildingsGroup[2].GetComponent<BuildingProbe>().heard);
		Assert.True(gc.redSmokeParticles.isPlaying);
		Assert.False(gc.redHitParticles.isPlaying);
		Assert.Equal(gc.snd_ground, gc.audioRight.lastOneShot);
	}
}
