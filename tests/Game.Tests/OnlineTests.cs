using System.Linq;
using Combu;
using TNet;
using UnityEngine;
using Xunit;
using static AccountTests;

/// <summary>Online play over TNet: lobby, random and simulated matches, the online match, friend challenges, WiFi, versus.
/// The other device is played by delivering its RFCs to this device's RFC objects.</summary>
public class OnlineTests : GameTest
{
	static gameController Gc => Menu.gc;
	static int Rfc => Gc.tnetRFCscript.tno.id;
	static string[] Sent(string name) => StandIn.TNetSent.Where(s => s.name == name).Select(s => string.Join(",", s.args)).ToArray();

	[Fact]
	public void NoOpponentInTimeStartsTheSimulatedMatchAndPostsItsResult()
	{
		mainMenu m = Guest(Data("Coins", 100));
		m.ShowOnlineGameMenu();
		m.SelectOnlineMatch(GameObject.Find("25"));
		StandIn.Frames(2);
		Assert.True(m.findingOpponentMenu.activeSelf);
		Assert.Equal(new[] { "1,25," + TNManager.playerID }, Sent("IncomingMatchRequest"));

		StandIn.Seconds(5);
		Assert.True(Gc.onlineSimulated);
		Assert.Equal(new[] { "" + TNManager.playerID }, Sent("CancelingMatchRequest"));
		Assert.True(m.vsMenu.activeSelf);
		Assert.Equal("50", m.vsMatchValueText.text);
		StandIn.Seconds(5);
		Assert.True(Gc.singlePlayerGame);
		Assert.Equal(75, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Equal(1, StandIn.CombuData("Guest_1")["GamesPlayed"]);
		StandIn.Seconds(7);
		Assert.True(Gc.gameActive);

		Gc.StartGameOver(Gc.host ? 1 : -1); // our win
		StandIn.Seconds(1);
		Assert.True(Gc.onlineYouWonBG.activeSelf);
		Assert.Equal(1, StandIn.CombuData("Guest_1")["GamesWon"]);
		Assert.Equal(100, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Equal(100L, StandIn.CombuScore("1", "Guest_1"));
		StandIn.Seconds(8);
		Assert.True(Gc.winningMenu.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}
}
