/*
 * Drives the game's online flows end to end without a second device. Each test logs a guest in,
 * calls menu and game controller methods directly, and advances simulated time with StandIn.Frames
 * and StandIn.Seconds. The other device is played by feeding RFCs into this device's RFC object
 * through StandIn.TNetReceive. What this device sends is read back from StandIn.TNetSent, in send
 * order. The helpers OpponentPieces, HostMatch and Friend build shared starting states, and saved
 * results are checked through StandIn.CombuData.
 */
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
	/// <summary>
	/// Read on every use rather than stored, so it always follows the controller that Menu holds at
	/// that moment.
	/// </summary>
	static gameController Gc => Menu.gc;
	/// <summary>
	/// The TNet object id that received RFCs must target to reach the game's RFC script.
	/// </summary>
	static int Rfc => Gc.tnetRFCscript.tno.id;
	/// <summary>
	/// Flattens each matching send to its comma-joined arguments. For example, a request sent with
	/// 1, 25 and player id 5 reads back as "1,25,5". Order is kept, so tests can index the calls or
	/// count them.
	/// </summary>
	static string[] Sent(string name) => StandIn.TNetSent.Where(s => s.name == name).Select(s => string.Join(",", s.args)).ToArray();

	[Fact]
	public void LoginJoinsTheLobbyAndALostConnectionOutsideAMatchReconnects()
	{
		// Guest comes from AccountTests through the static using and logs in with the given saved
		// data.
		mainMenu m = Guest(Data("Coins", 100));
		// Channel 0 serves as the lobby, and the online button must be usable once the lobby is
		// joined.
		Assert.True(TNManager.IsInChannel(0) && m.onlineButtonCollider.enabled);
		TNUdpLobbyClient lobby = GameObject.Find("lobbyOnline(Clone)").GetComponent<TNUdpLobbyClient>();
		Assert.Same(lobby, Gc.tnetMultiplayerScript.lobby);

		TNManager.Disconnect(); // the connection drops
		StandIn.Frames(3);
		// Three frames are enough for the reconnect to rejoin channel 0, and it reuses the same
		// lobby client instead of spawning another.
		Assert.True(TNManager.IsInChannel(0));
		Assert.Same(lobby, Gc.tnetMultiplayerScript.lobby);
		Gc.gameActive = true; // in a match it stays down
		TNManager.Disconnect();
		StandIn.Frames(3);
		Assert.False(TNManager.isConnected);
	}

	[Fact]
	public void NoOpponentInTimeStartsTheSimulatedMatchAndPostsItsResult()
	{
		mainMenu m = Guest(Data("Coins", 100));
		m.ShowOnlineGameMenu();
		// Wager buttons are found by their coin value as the object name.
		m.SelectOnlineMatch(GameObject.Find("25"));
		StandIn.Frames(2);
		Assert.True(m.findingOpponentMenu.activeSelf);
		// The request carries the player's level (1 for a fresh guest), the wager and our player
		// id.
		Assert.Equal(new[] { "1,25," + TNManager.playerID }, Sent("IncomingMatchRequest"));

		// With nobody answering within five seconds, the search cancels its own request and falls
		// back to a simulated match.
		StandIn.Seconds(5);
		Assert.True(Gc.onlineSimulated);
		Assert.Equal(new[] { "" + TNManager.playerID }, Sent("CancelingMatchRequest"));
		Assert.True(m.vsMenu.activeSelf);
		// The versus screen shows the pot, twice the 25-coin wager.
		Assert.Equal("50", m.vsMatchValueText.text);
		StandIn.Seconds(5);
		Assert.True(Gc.singlePlayerGame);
		// The wager is taken when the match starts: 100 coins become 75, and the game counts as
		// played.
		Assert.Equal(75, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Equal(1, StandIn.CombuData("Guest_1")["GamesPlayed"]);
		StandIn.Seconds(7);
		Assert.True(Gc.gameActive);

		// The sign StartGameOver needs for our side depends on whether we host, so the host flag
		// picks it.
		Gc.StartGameOver(Gc.host ? 1 : -1); // our win
		StandIn.Seconds(1);
		Assert.True(Gc.onlineYouWonBG.activeSelf);
		Assert.Equal(1, StandIn.CombuData("Guest_1")["GamesWon"]);
		// The win takes coins from 75 back to 100 and posts a score of 100 to leaderboard "1".
		Assert.Equal(100, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Equal(100L, StandIn.CombuScore("1", "Guest_1"));
		StandIn.Seconds(8);
		Assert.True(Gc.winningMenu.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	/// <summary>The other device's side of a match: its island, launcher, villagers and layout.</summary>
	static void OpponentPieces(int rfc)
	{
		// All four calls go to the one RFC id passed in, so callers pass Rfc as read at that time.
		StandIn.TNetReceive(rfc, "OpponentSelectedIsland", 0);
		StandIn.TNetReceive(rfc, "OpponentSelectedLauncher", 1);
		StandIn.TNetReceive(rfc, "OpponentSelectedVillagers", "A,1,2,3,0,1,B,0,0,0,0,0,");
		StandIn.TNetReceive(rfc, "PlaceOpponentPieces", new[] { 14, 0, 1, 2, 3, 4, 5, 6, 7, 8 });
	}

	[Fact]
	public void RandomMatchJoinsTheOtherDevicesRequestWithTheSameWagerAndStartsAsGuest()
	{
		mainMenu m = Guest(Data("Coins", 100, "Level", 2));
		// A second player named Guest_2 joins the lobby channel; its player id is used as the
		// request sender.
		Player other = StandIn.TNetJoin(0, "Guest_2");
		// A request with wager 100 does not match our 25-coin choice, so only the next one should
		// be joined.
		StandIn.TNetReceive(Rfc, "IncomingMatchRequest", 3, 100, 99);
		StandIn.TNetReceive(Rfc, "IncomingMatchRequest", 3, 25, other.id);
		m.ShowOnlineGameMenu();
		m.SelectOnlineMatch(GameObject.Find("25"));
		StandIn.Frames(2);
		var join = StandIn.TNetSent.Last();
		// We ask to join the other device's request, addressed to its player id, instead of
		// posting a request of our own.
		Assert.Equal(("IncomingRequestToJoinMatch", other.id, TNManager.playerID), (join.name, join.playerID, (int)join.args[0]));

		// The host's match channel 777 must exist, with the host in it, before
		// HostedMatchIsWaiting sends us there.
		StandIn.TNetJoin(777, "Guest_2");
		StandIn.TNetReceive(Rfc, "HostedMatchIsWaiting", 777, other.id.ToString());
		StandIn.Frames(3);
		Assert.True(TNManager.IsInChannel(777));
		// The guest's load message carries our name, level, island and mascot.
		Assert.Equal("Guest_1,2,island0,mascot1", Sent("GuestLoadedRFC")[0]);
		StandIn.TNetReceive(Rfc, "HostIconSent", new Vector3(0, 2, 3));
		// The host's reply carries its name, level 4, the server time, its island and its mascot.
		StandIn.TNetReceive(Rfc, "HostLoadedRFC", "Guest_2", 4, TNManager.serverTime, "island0", "mascot2");
		Assert.True(m.vsMenu.activeSelf);
		Assert.Equal("Guest_2", m.vsRedOpponentNameText.text);
		Assert.Equal(new[] { "YOU", "Level 2", "Level 4" }, new[] { m.vsBlueNameText.text, m.vsBlueLevelText.text, m.vsRedLevelText.text }); // the versus screen as the guest: each level on its own side
		Assert.False(Gc.host);

		OpponentPieces(Rfc);
		// The host sets the start time; seven simulated seconds later the countdown has ended.
		StandIn.TNetReceive(Rfc, "SetOnlineStartTime", TNManager.serverTime);
		StandIn.Seconds(7);
		Assert.True(Gc.gameActive);
		Assert.Equal("FIRE!", Gc.readySetFireText.text);
		// Joining as guest charges the same 25-coin wager.
		Assert.Equal(75, StandIn.CombuData("Guest_1")["Coins"]);
		// Our own layout and tiles are each sent exactly once.
		Assert.Single(Sent("PlaceOpponentPieces"));
		Assert.Single(Sent("PlaceGuestTiles"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AMatchNeedsTheWagerInCoinsJoinsOnlyTheSameWagerAndCancelling()
	{
		mainMenu m = Guest(Data("Coins", 50));
		m.ShowOnlineGameMenu();
		// A 100-coin wager with only 50 coins stops at the insufficient-coins notice and sends
		// nothing.
		m.SelectOnlineMatch(GameObject.Find("100"));
		StandIn.Frames(2);
		Assert.True(m.insufficientCoinsObject.activeSelf);
		Assert.Empty(StandIn.TNetSent);

		// Player 7 asks for 100 and player 8 asks for 25. Once player 8 cancels, choosing 25 finds
		// nobody to join and posts our own request.
		StandIn.TNetReceive(Rfc, "IncomingMatchRequest", 2, 100, 7);
		StandIn.TNetReceive(Rfc, "IncomingMatchRequest", 2, 25, 8);
		StandIn.TNetReceive(Rfc, "CancelingMatchRequest", 8); // that one is gone
		m.SelectOnlineMatch(GameObject.Find("25"));
		StandIn.Frames(2);
		Assert.Equal(new[] { "IncomingMatchRequest" }, StandIn.TNetSent.Select(s => s.name));
		StandIn.TNetReceive(Rfc, "CancelingMatchRequest", 9); // another's cancel leaves ours waiting
		Assert.True(Gc.tnetRFCscript.requestingOpponent);
		// Cancelling sends our own cancel and returns to the wager selection.
		m.CancelOnlineMatch();
		Assert.Single(Sent("CancelingMatchRequest"));
		Assert.True(m.selectOnlineGameMenu.activeSelf && !m.findingOpponentMenu.activeSelf);
		// Six seconds outlasts the five-second search, and no simulated match starts after a
		// cancel.
		StandIn.Seconds(6);
		Assert.False(Gc.onlineSimulated);
	}

	/// <summary>We ask for a match, the other device asks to join it, and we host it.</summary>
	static Player HostMatch(mainMenu m)
	{
		// The other device is in the lobby before we ask, so its join request can come straight
		// back.
		Player other = StandIn.TNetJoin(0, "Guest_2");
		m.ShowOnlineGameMenu();
		m.SelectOnlineMatch(GameObject.Find("25"));
		StandIn.Frames(2);
		// The other device asks to join our 25-coin request, which makes us host.
		StandIn.TNetReceive(Rfc, "IncomingRequestToJoinMatch", other.id);
		StandIn.Frames(2);
		// The channel id we offered in HostedMatchIsWaiting is read back so the other device can
		// join that exact channel.
		StandIn.TNetJoin((int)StandIn.TNetSent.Last(s => s.name == "HostedMatchIsWaiting").args[0], "Guest_2");
		StandIn.TNetReceive(Rfc, "GuestIconSent", new Vector3(0, 2, 3));
		StandIn.TNetReceive(Rfc, "GuestLoadedRFC", "Guest_2", 4, "island0", "mascot2");
		OpponentPieces(Rfc);
		// Nine seconds covers the host setting the start time and the countdown, so callers find
		// the match running.
		StandIn.Seconds(9);
		return other;
	}

	[Fact]
	public void TheOnlineMatchGoesToAndComesFromTheOtherDeviceAndItsQuittingMakesUsWin()
	{
		mainMenu m = Guest(Data("Coins", 100));
		HostMatch(m);
		Assert.True(Gc.gameActive && Gc.host);
		Assert.Single(Sent("SetOnlineStartTime"));
		// Heartbeats flow once the match is active.
		Assert.NotEmpty(Sent("IncomingHeartbeat"));

		GameObject right = GameObject.Find("launcherTouchRight");
		// A touch followed by press and release on the right launcher fires it. It sends one
		// launcher update and one shot.
		StandIn.Touch(1, Vector2.zero, new Vector3(10, 0, 3));
		right.SendMessage("OnPress", true);
		right.SendMessage("OnPress", false);
		Assert.Single(Sent("UpdateRedLauncher"));
		Assert.Single(Sent("RightOpponentFired"));

		// Kept in a local so every RFC below targets the same id.
		int rfc = Rfc;
		StandIn.TNetReceive(rfc, "UpdateBlueLauncher", 30f);
		Assert.Equal(30f, Gc.blueLauncher.transform.localEulerAngles.y, 3);
		// A local shot puts the left launcher into reloading. The matching RFC that follows leaves
		// it reloading and does not fail.
		Gc.LeftOpponentFiring(TNManager.serverTime, 50f, 30f, Vector3.zero, 0); // the left launcher fires
		Assert.True(Gc.launcherControlLeftScript.reloading);
		StandIn.TNetReceive(rfc, "LeftOpponentFired", TNManager.serverTime, 50f, 30f, Vector3.zero, 0);
		Assert.True(Gc.launcherControlLeftScript.reloading);
		StandIn.TNetReceive(rfc, "PositionBlueRebuildMeter", new Vector3(1, 2, 3));
		// Progress arrives as a percentage: 40 becomes a slider scale of 0.4.
		StandIn.TNetReceive(rfc, "UpdateBlueMeterProgress", 40f);
		Assert.True(Gc.blueRepairStatusObject.activeSelf);
		Assert.Equal(0.4f, Gc.blueRepairStatusSlider.transform.localScale.x, 3);
		// Building 3 is marked destroyed first, so the restore has something to bring back, giving
		// 10 active buildings.
		Gc.blueBuildingHealth[3] = -1;
		StandIn.TNetReceive(rfc, "OpponentsBuildingRestored", 3, 0.5);
		Assert.Equal(10, Gc.blueBuildingsActive);
		Assert.False(Gc.blueRepairStatusObject.activeSelf);
		// The first vector is where blue villager 1 is placed.
		StandIn.TNetReceive(rfc, "VillagerNewGoal", false, 1, new Vector3(4, 0, 5), new Vector3(6, 0, 7));
		Assert.Equal(new Vector3(4, 0, 5), Gc.tnetRFCscript.blueVillager1.transform.position);

		// The other device quitting counts as our win. The result shows after three seconds and
		// the winning menu after six more.
		StandIn.TNetReceive(rfc, "OpponentHasQuit");
		StandIn.Seconds(3);
		Assert.True(Gc.onlineYouWonBG.activeSelf && Gc.opponentQuitText.activeSelf);
		Assert.Equal(1, StandIn.CombuData("Guest_1")["GamesWon"]);
		StandIn.Seconds(6);
		Assert.True(Gc.winningMenu.activeSelf);
		Assert.Equal("goldCoins_500", Gc.winningChestSprite.spriteName);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AfterALossTheResponsesGoBothWaysAndTheLoserMenuShowsTheVillagersAndLevelUp()
	{
		mainMenu m = Guest(Data("Coins", 100, "WinStreak", 2));
		HostMatch(m);
		Gc.StartGameOver(-1); // our tower fell
		StandIn.Seconds(3);
		Assert.True(Gc.onlineYouLostBG.activeSelf && Gc.responseRespectButton.activeSelf);
		// Our response is sent once, and the response buttons then stop taking input.
		Gc.SelectGameOverResponse("Respect");
		Assert.Equal(new[] { "Respect" }, Sent("OpponentGameOverResponse"));
		Assert.False(Gc.responseNeutralButton.GetComponent<Collider>().enabled);
		// The other device's response is stored as received.
		StandIn.TNetReceive(Rfc, "OpponentGameOverResponse", "Neutral");
		Assert.Equal("Neutral", Gc.tnetRFCscript.opponentGameOverResponse);
		StandIn.Seconds(6);
		Assert.True(Gc.losingVillagersGroup.activeSelf);
		Assert.Equal("+25 Villagers", Gc.losingVillagersText.text);
		var saved = StandIn.CombuData("Guest_1");
		// The lost wager leaves 75 coins, the game counts as played, and the win streak of 2
		// resets to 0.
		Assert.Equal(new object[] { 75, 0, 1, 0 }, new[] { saved["Coins"], saved["GamesWon"], saved["GamesPlayed"], saved["WinStreak"] });
		Assert.Equal(new object[] { 2, 15, 10 }, new[] { saved["Level"], saved["Villagers"], saved["Jems"] }); // 10 villagers a level up
		Assert.True(Gc.levelUpMenu.activeSelf);
		Assert.Equal("2", Gc.levelUpValue.text);
		Assert.Equal(2, CryptoPlayerPrefs.GetInt("Level")); // the next match request asks at the new level
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void QuittingMidMatchTellsTheOtherDeviceAndBackInTheMenuWeReconnect()
	{
		mainMenu m = Guest(Data("Coins", 100));
		HostMatch(m);
		// Reloading mid-match sends OpponentHasQuit once. Two seconds later we are back in the
		// lobby channel with no active match.
		Gc.ReloadGame();
		Assert.Single(Sent("OpponentHasQuit"));
		StandIn.Seconds(2);
		Assert.True(TNManager.IsInChannel(0));
		Assert.False(Gc.gameActive);
	}

	/// <summary>Bea_7, our friend (a platform account's name), in the lobby with 300 coins; the friends page open.</summary>
	static (mainMenu, friendsMenu, Player) Friend()
	{
		// The other account is registered with level 4 and 300 coins before we log in, so it can
		// be added as a friend.
		StandIn.CombuAddUser("Bea_7", "x", "", Data("Level", 4, "Coins", 300));
		mainMenu m = Guest(Data("Coins", 200));
		Player bea = StandIn.TNetJoin(0, "Bea_7");
		m.ChallengeFriendMenu();
		friendsMenu f = m.friendMenu.GetComponent<friendsMenu>();
		// Two seconds lets the friend list load before callers use it.
		f.AddFriend("Bea_7");
		StandIn.Seconds(2);
		return (m, f, bea);
	}

	[Fact]
	public void AFriendChallengeSentAndAcceptedStartsTheMatchAsHost()
	{
		var (m, f, bea) = Friend();
		// The first row of the friend list is the friend just added.
		f.friendListObject.transform.GetChild(0).SendMessage("OnClick");
		StandIn.Frames(2);
		f.IncreaseMatchValue(); // 100
		f.ChallengeFriendRequest();
		StandIn.Frames(2);
		var sent = StandIn.TNetSent.Last();
		// The challenge goes to the friend's player id and carries the wager and our id.
		Assert.Equal(("IncomingFriendChallenge", bea.id, "100," + TNManager.playerID), (sent.name, sent.playerID, string.Join(",", sent.args)));
		Assert.Equal("You challenged:\nBea_7\nWaiting for a response.\nTime out in 30 seconds.", m.challengeSentText.text);
		Assert.False(m.blockInput.activeSelf); // a guest's challenge skips the online check and leaves the menu free

		// Acceptance makes us host, and the waiting channel is offered to the friend's player id.
		StandIn.TNetReceive(Rfc, "IncomingChallengeAccepted");
		StandIn.Frames(2);
		Assert.True(Gc.host);
		var waiting = StandIn.TNetSent.Last(s => s.name == "HostedMatchIsWaiting");
		Assert.Equal(bea.id, waiting.playerID);
		StandIn.TNetJoin((int)waiting.args[0], "Bea_7");
		StandIn.TNetReceive(Rfc, "GuestLoadedRFC", "Bea_7", 4, "island0", "mascot1");
		// The pot shows 200, twice the 100-coin wager.
		Assert.Equal(("200", "Bea"), (m.vsMatchValueText.text, m.vsBlueOpponentNameText.text)); // a platform name shows without its id
		OpponentPieces(Rfc);
		StandIn.Seconds(9);
		Assert.True(Gc.gameActive);
		// Starting the match charges 100 of our 200 coins.
		Assert.Equal(100, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AnIncomingChallengeIsAcceptedDeclinedBlockedOrCancelled()
	{
		var (m, f, bea) = Friend();
		m.HideFriendMenu();
		// Each challenge asks for 25 coins. The 2.5-second wait lets the challenge popup appear.
		void Challenge() { StandIn.TNetReceive(Rfc, "IncomingFriendChallenge", 25, bea.id); StandIn.Seconds(2.5f); }
		Challenge();
		Assert.Equal("You've been\nchallenged by\nBea_7!\nThe match costs\n25 coins.", m.incomingChallengeText.text);
		Assert.True(m.acceptChallengeButton.activeSelf);
		// A cancel that arrives while the popup is open closes it with a notice.
		StandIn.TNetReceive(Rfc, "IncomingChallengeCanceled");
		Assert.False(m.incomingChallengeMenu.activeSelf);
		Assert.Equal("Sorry.\nThe challenge is no longer available.", m.generalMainMenuMessageText.text);

		Challenge();
		// The decline goes back to the challenger's player id.
		m.DeclineFriendChallenge();
		Assert.Equal(bea.id, StandIn.TNetSent.Last(s => s.name == "IncomingChallengeDeclined").playerID);
		Challenge();
		// Blocking tells the challenger and adds them to our ignore contacts in Combu.
		m.FriendChallengeBlock();
		StandIn.Frames(2);
		Assert.Single(Sent("IncomingBlockedChallenge"));
		Assert.Equal(new[] { "Bea_7" }, StandIn.CombuContacts("Guest_1", eContactType.Ignore));
		Assert.Equal("Friend \nBea_7\nwas blocked.", m.generalMainMenuMessageText.text);
		Challenge(); // blocked: declined at once
		// Two declines in all: the one sent by hand and the automatic one sent for the blocked
		// sender.
		Assert.Equal(2, Sent("IncomingChallengeDeclined").Length);
		Assert.False(m.incomingChallengeMenu.activeSelf);

		StandIn.TNetReceive(Rfc, "IncomingChallengeDeclined"); // our challenge to them
		Assert.Equal("Sorry.\nThey declined\nthe challenge.", m.generalMainMenuMessageText.text);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AnAcceptedChallengeStartsTheMatchAsGuest()
	{
		var (m, f, bea) = Friend();
		m.HideFriendMenu();
		StandIn.TNetReceive(Rfc, "IncomingFriendChallenge", 100, bea.id);
		StandIn.Seconds(2.5f);
		// Accepting replies to the challenger and makes us the guest.
		m.AcceptFriendChallenge();
		Assert.Equal(bea.id, StandIn.TNetSent.Last(s => s.name == "IncomingChallengeAccepted").playerID);
		Assert.False(Gc.host);
		// The host's channel 555 must exist before HostedMatchIsWaiting sends us there.
		StandIn.TNetJoin(555, "Bea_7");
		StandIn.TNetReceive(Rfc, "HostedMatchIsWaiting", 555, bea.id.ToString());
		StandIn.Frames(3);
		StandIn.TNetReceive(Rfc, "HostLoadedRFC", "Bea_7", 4, TNManager.serverTime, "island0", "mascot1");
		OpponentPieces(Rfc);
		StandIn.TNetReceive(Rfc, "SetOnlineStartTime", TNManager.serverTime);
		StandIn.Seconds(7);
		Assert.True(Gc.gameActive);
		// The 100-coin wager is charged from our 200 coins.
		Assert.Equal(100, StandIn.CombuData("Guest_1")["Coins"]);
	}

	[Fact]
	public void WiFiGameOpensHostsListsJoinsAndLeaves()
	{
		mainMenu m = Guest(Data("Coins", 100));
		// WiFi mode swaps the online lobby client for a local one and hides the top buttons.
		m.ShowWiFiGameMenu();
		Assert.True(Gc.wifiGame && m.localWiFiMenu.activeSelf && !m.topButtons.activeSelf);
		Assert.Same(GameObject.Find("lobbyLocal(Clone)").GetComponent<TNUdpLobbyClient>(), Gc.tnetMultiplayerScript.lobby);
		StandIn.Seconds(2);
		Assert.True(m.hostWiFiGameButton.activeSelf && !m.previousHostGameMessage.activeSelf);

		m.hostGameNameInput.value = "Ann";
		// Hosting starts a local server whose name begins with the typed name followed by an
		// underscore.
		m.HostWiFiGame();
		StandIn.Frames(5);
		Assert.Equal("Creating game...", m.hostWiFiWaitingtext.text);
		Assert.True(TNServerInstance.isActive && TNManager.IsInChannel(0));
		Assert.StartsWith("Ann_", TNServerInstance.serverName);
		// Each server list row is named by the full server name but labelled with only the typed
		// name.
		m.UpdateServerList();
		Transform row = m.wifiGameSelectionGrid.transform.GetChild(0);
		Assert.Equal(TNServerInstance.serverName, row.name);
		Assert.Equal("Ann", row.GetComponentInChildren<UILabel>().text);

		row.SendMessage("SelectHost");
		Assert.Equal("Connecting to\nhost game", m.guestWiFiWaitingtext.text);
		StandIn.Frames(3);
		Assert.True(TNManager.IsInChannel(0));

		// Leaving the hosting menu stops the local server.
		m.HideWiFiHostingMenu();
		Assert.False(TNServerInstance.isActive);
		Assert.True(m.localWiFiMenu.activeSelf && !m.hostWiFiWaitingMenu.activeSelf);
		// Leaving WiFi mode brings the online lobby back within a second and rejoins channel 0.
		m.HideWiFiGameMenu();
		Assert.False(Gc.wifiGame || m.localWiFiMenu.activeSelf);
		StandIn.Seconds(1);
		Assert.NotNull(GameObject.Find("lobbyOnline(Clone)"));
		Assert.True(TNManager.IsInChannel(0) && m.onlineButtonCollider.enabled);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void TheVersusScreenShowsBothNamesLevelsMascotsAndIcons()
	{
		mainMenu m = Guest(Data("Coins", 100));
		HostMatch(m);
		// As host our side is red and labelled YOU; the opponent's level 4 from its load message
		// shows on the blue side.
		Assert.Equal(new[] { "YOU", "Guest_2", "Level 1", "Level 4", "50" },
			new[] { m.vsRedNameText.text, m.vsBlueOpponentNameText.text, m.vsRedLevelText.text, m.vsBlueLevelText.text, m.vsMatchValueText.text });
		// Each mascot is spawned under its side's position object.
		Assert.Equal(("mascot1(Clone)", "redMascotPosition"), (Gc.redMascotObject.name, Gc.redMascotObject.transform.parent.name));
		Assert.Equal(("mascot2(Clone)", "blueMascotPosition"), (Gc.blueMascotObject.name, Gc.blueMascotObject.transform.parent.name));
		Assert.Equal("villager1_A", m.leftVersusIconGroup.transform.Find("versusIconLeft/icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("villager2_C", m.rightVersusIconGroup.transform.Find("versusIconRight/opponentIcon").GetComponent<UISprite>().spriteName);
	}
}
