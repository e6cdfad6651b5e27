/*
 * Tests the unlock-card step that runs after a won random match. Boot loads saved status strings
 * in which a negative entry is a locked item's counter. GameOver runs as a coroutine for twelve
 * simulated seconds, after which the spawned card, the rewritten strings and the stored
 * currentCardCount are checked. Counters step by one toward zero, and an item unlocks on reaching
 * it.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Unlock cards after a won random match: the locked counters in Combu data step toward unlocking.</summary>
public class UnlockCardTests : GameTest
{
	/// <summary>
	/// Every player starts with 100 coins; the rest sets the island and the three status strings.
	/// </summary>
	static Hashtable Data(int island, string villagers, string launchers, string icons) => new Hashtable {
		["selectedIsland"] = island, ["villagerStatus"] = villagers, ["launcherStatus"] = launchers, ["iconStatus"] = icons, ["Coins"] = 100 };

	[Fact]
	public void WonRandomMatchShowsAFirstVillagerCardThatUnlocks()
	{
		gameController gc = Boot(Data(0, "A,1,-1,0,0,0,", "A,1,0,0,0,", "")).gc;
		gc.randomMatch = true;
		gc.StartCoroutine(gc.GameOver());
		StandIn.Seconds(12);

		var card = GameObject.Find("unlockCardPosition").GetComponentInChildren<unlockCardVillagers>();
		Assert.Equal("0", card.cardsNeededText.text);   // one card was needed: the count reaches 0
		Assert.True(card.bottomTextObject.activeSelf); // and the villager shows unlocked
		Assert.StartsWith("A,1,0,0,0,0,", (string)StandIn.CombuData("ann")["villagerStatus"]);
		// After a card, a new countdown between 3 and 5 wins is stored.
		Assert.InRange(CryptoPlayerPrefs.GetInt("currentCardCount"), 3, 5);
	}

	[Fact]
	public void LaterWinsCountDownTheStoredCountToTheNextCard()
	{
		// With a stored count of 2, the first win only lowers it to 1. The second win runs it out,
		// which gives a card and a new count.
		gameController gc = Boot(Data(0, "A,-3,0,0,0,0", "A,-3,0,0,0", "A,-3," + string.Join(",", Enumerable.Repeat("0", 24)))).gc;
		Transform cards = GameObject.Find("unlockCardPosition").transform;
		CryptoPlayerPrefs.SetInt("currentCardCount", 2);
		gc.randomMatch = true;
		gc.StartCoroutine(gc.GameOver());
		StandIn.Seconds(12);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("currentCardCount")); // stored, and no card
		Assert.Equal(0, cards.childCount);

		gc.StartCoroutine(gc.GameOver());
		StandIn.Seconds(12);
		Assert.Equal(1, cards.childCount); // the count ran out: a card, and a new count
		Assert.InRange(CryptoPlayerPrefs.GetInt("currentCardCount"), 3, 5);
	}

	[Fact]
	public void LockedCountersStepTowardUnlockInTheSlotTheyWereReadFrom()
	{
		string icons = string.Join(",", Enumerable.Range(0, 52).Select(i => i == 33 ? "-2" : "1")); // island 1, red group, icon 2
		gameController gc = Boot(Data(1, "", "A,1,0,0,0,B,1,-3,0,0", icons)).gc;
		// Calls the controller's private finder methods by reflection, with no arguments.
		object Call(string m) => typeof(gameController).GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gc, null);

		// The first call finds the launcher counter -3 at index 7 and steps it to -2, saved a
		// frame later. The next call then reports one step closer.
		Assert.Equal(new Vector2(2, 3), Call("FindLockedLauncher"));
		Assert.Equal(new Vector3(2, 2, 2), Call("FindLockedIcon"));
		StandIn.Frames(1);
		Assert.Equal("-2", ((string)StandIn.CombuData("ann")["launcherStatus"]).Split(',')[7]);
		Assert.Equal("-1", ((string)StandIn.CombuData("ann")["iconStatus"]).Split(',')[33]);
		Assert.Equal(new Vector2(2, 2), Call("FindLockedLauncher"));
	}
}
