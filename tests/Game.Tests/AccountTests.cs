/*
 * Drives the main menu's account flows end to end. Boot builds the scene and returns its mainMenu,
 * and StandIn seeds server accounts, a platform sign-in and the internet check. StandIn.Seconds or
 * Frames lets coroutines and server replies run before the asserts. The asserts then read the
 * saved login in CryptoPlayerPrefs, the Combu session and custom data, the TNet channel, and the
 * menu's labels and objects. Guest seeds both the server account and the saved login before Boot,
 * so that start logs in at once. Most tests end by asserting StandIn.Exceptions is empty, so an
 * exception logged anywhere along the way fails them.
 */
using System.Collections;
using System.Linq;
using Combu;
using TNet;
using UnityEngine;
using Xunit;

/// <summary>Accounts over Combu (the combu class): boot, registration, login, logout, player info, match results.</summary>
public class AccountTests : GameTest
{
	/// <summary>
	/// The combu component the menu holds; tests call its LoginNow and OnlineCheck directly and
	/// read its offlineButton to see the offline state.
	/// </summary>
	internal static combu Bridge => Menu.combuScript;
	/// <summary>
	/// Pairs alternate arguments as key then value: Data("Coins", 120, "Jems", 7) gives Coins 120
	/// and Jems 7. A repeated key keeps its last value, and an odd count throws when kv[i + 1]
	/// reads past the end.
	/// </summary>
	internal static Hashtable Data(params object[] kv)
	{
		var h = new Hashtable();
		for (int i = 0; i < kv.Length; i += 2) h[kv[i]] = kv[i + 1];
		return h;
	}

	/// <summary>A returning guest: its account on the server and its login saved by an earlier run.</summary>
	internal static mainMenu Guest(Hashtable data = null, string password = "pw123456", string choice = "Guest")
	{
		// The server account and the saved login share the name Guest_1. Passing another password
		// or choice lets a test start with a stale login or with a saved LoggedOut state.
		StandIn.CombuAddUser("Guest_1", "pw123456", "", data);
		CryptoPlayerPrefs.SetString("loginChoice", choice);
		CryptoPlayerPrefs.SetString("guestID", "Guest_1");
		CryptoPlayerPrefs.SetString("guestPassword", password);
		// Boot comes last so that the startup finds the prefs already written.
		return Boot();
	}

	[Fact]
	public void FirstStartOffersRegistrationAndSkippingLeavesThePlayerOffline()
	{
		mainMenu m = Boot();
		Assert.True(m.firstRegistrationMenuGooglePlay.activeSelf);
		Assert.False(CombuManager.instance.isAuthenticated);

		// Skipping saves LoggedOut as the login choice; cancelling afterwards leaves the offline
		// button showing.
		m.SkipRegistration();
		Assert.Equal("LoggedOut", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.False(m.firstRegistrationMenuGooglePlay.activeSelf);
		m.CancelRegistration();
		Assert.True(Bridge.offlineButton.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void PlayAsGuestRegistersAGuestAccountLogsInAndConnects()
	{
		mainMenu m = Boot();
		m.RegisterAsGuest();
		// Registration, login and the TNet join take several simulated seconds; asserting sooner
		// would see a half-finished sign-in.
		StandIn.Seconds(5);

		Assert.Equal("Guest_1", CryptoPlayerPrefs.GetString("guestID"));
		// The generated guest password is eight characters; the test fixes only its length, not
		// its content.
		Assert.Equal(8, CryptoPlayerPrefs.GetString("guestPassword").Length);
		Assert.Equal("Guest", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.True(CombuManager.instance.isAuthenticated);
		Assert.Equal("Guest_1", CombuManager.localUser.userName);
		// A fresh account's custom data starts at 0 coins and level 1, and the menu's coin and jem
		// labels show 0.
		Assert.Equal(0, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Equal(1, StandIn.CombuData("Guest_1")["Level"]);
		Assert.Equal("0", m.coinsText.text);
		Assert.Equal("0", m.jemsText.text);
		Assert.True(TNManager.IsInChannel(0));
		Assert.Equal("Guest_1", TNManager.playerName);
		Assert.True(m.onlineButtonCollider.enabled);
		Assert.False(m.generalMainMenuMessageGroup.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void ASecondStartLogsTheSavedGuestIn()
	{
		mainMenu m = Guest(Data("Coins", 120, "Jems", 7, "launchTotal", 4, "Level", 7));
		Assert.True(CombuManager.instance.isAuthenticated);
		Assert.Equal("120", m.coinsText.text);
		Assert.Equal("7", m.jemsText.text);
		Assert.Equal(7, CryptoPlayerPrefs.GetInt("Level"));
		// Each start counts one launch: the seeded launchTotal of 4 is saved back as 5.
		Assert.Equal(5, StandIn.CombuData("Guest_1")["launchTotal"]);
		Assert.True(m.freeCoinsButtonCollider.enabled);
		Assert.False(m.firstRegistrationMenuGooglePlay.activeSelf);
		m.ShowOnlineGameMenu();
		// The object named 25 picks the online match; the request sent over TNet carries level 7
		// from the account data.
		m.SelectOnlineMatch(GameObject.Find("25"));
		StandIn.Frames(2);
		Assert.Equal(7, StandIn.TNetSent.Single(s => s.name == "IncomingMatchRequest").args[0]); // the match request asks at our level
	}

	[Fact]
	public void RegisterThroughGooglePlayAndGameCenter()
	{
		// With a platform account available, each platform registration makes a new server account
		// with the next numbered suffix, _0 and then _1.
		StandIn.SocialAccount = "Ann";
		mainMenu m = Boot();
		m.RegisterAsAndroid();
		StandIn.Seconds(2);
		Assert.Equal("GooglePlay", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.Equal("Ann_0", CombuManager.localUser.userName);
		Assert.True(CombuManager.instance.isAuthenticated);
		Assert.Equal("0", m.coinsText.text);

		m.RegisterAsiOS(); // the saved platform login now names the account it is in
		StandIn.Seconds(2);
		Assert.Equal("GameCenter", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.Equal("Ann_1", CombuManager.localUser.userName);
		// The first platform account stays on the server after the second registration.
		Assert.NotNull(StandIn.CombuData("Ann_0"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void ResetAPasswordWithTheMailedCode()
	{
		StandIn.CombuAddUser("Bob", "oldpass", "bob@example.org");
		mainMenu m = Boot();
		m.ForgotPassword("Bob");
		StandIn.Frames(2);
		Assert.Equal("A code was sent to\nyour registered email.\n\nTap here when ready.", m.generalMainMenuMessageText.text);
		m.GeneralMessageTapped();
		StandIn.Frames(2);
		Assert.True(m.resetPasswordGroup.activeSelf);

		// The verification code is taken as the last space-separated word of the latest mail.
		m.verificationCode.value = StandIn.CombuMails.Last().body.Split(' ').Last();
		m.newPassword.value = "newpass";
		m.CheckPasswordUpdateValues();
		StandIn.Frames(3);
		Assert.Equal("Password was updated.", m.generalMainMenuMessageText.text);
		// After the reset the old password is refused with the login message, and only the new one
		// logs in.
		Bridge.LoginNow(false, "Bob", "oldpass");
		StandIn.Frames(2);
		Assert.Equal("Wrong password", m.login_messageText.text);
		Bridge.LoginNow(false, "Bob", "newpass");
		StandIn.Frames(2);
		Assert.Equal("Bob", CombuManager.localUser.userName);
	}

	[Fact]
	public void PasswordResetRefusesAnUnknownUserAndAShortPassword()
	{
		// This account has no email, so the reset stops at the no-email message.
		StandIn.CombuAddUser("Bob", "oldpass");
		mainMenu m = Boot();
		m.ForgotPassword("Nobody");
		StandIn.Frames(2);
		Assert.Equal("User name:\nNobody\ndoes not exist.", m.generalMainMenuMessageText.text);
		m.ForgotPassword("Bob");
		StandIn.Frames(2);
		Assert.Equal("Sorry, there is no email associated with this player.", m.generalMainMenuMessageText.text);

		// CheckPasswordUpdateValues answers at once, with no frames run. A 4-character password
		// fails the minimum of 5, and once the code is emptied, the missing code is reported ahead
		// of the short password.
		m.verificationCode.value = "123456";
		m.newPassword.value = "abcd";
		m.CheckPasswordUpdateValues();
		Assert.Equal("The new password\nmust be at least\n5 characters.", m.generalMainMenuMessageText.text);
		m.verificationCode.value = "";
		m.CheckPasswordUpdateValues();
		Assert.Equal("Please enter a\nverification code.", m.generalMainMenuMessageText.text);
	}

	[Fact]
	public void LogOutThenGoOnlineAgain()
	{
		mainMenu m = Guest();
		m.ShowAccountOptionsMenu();
		Assert.True(m.playerOptionsMenu.activeSelf);
		m.HideAccountOptionsMenu();
		// Logging out ends the Combu session, saves LoggedOut and disables the online button's
		// collider.
		m.LogOut();
		StandIn.Seconds(1);
		Assert.False(CombuManager.instance.isAuthenticated);
		Assert.Equal("LoggedOut", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.True(Bridge.offlineButton.activeSelf);
		Assert.False(m.onlineButtonCollider.enabled);

		m.ShowAccountOptionsMenu(); // logged out: go online
		StandIn.Seconds(5);
		// Going online resets the saved choice to none and offers first registration again.
		Assert.Equal("none", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.True(Menu.firstRegistrationMenuGooglePlay.activeSelf);
		Menu.RegisterAsGuest(); // the saved guest logs in again
		StandIn.Seconds(1);
		Assert.Equal("Guest_1", CombuManager.localUser.userName);
		Assert.True(CombuManager.instance.isAuthenticated);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AccountMenusOpenAndClose()
	{
		mainMenu m = Boot();
		m.ShowLoginMenu();
		Assert.True(m.loginMenu.activeSelf);
		m.CancelLoginMenu();
		Assert.False(m.loginMenu.activeSelf);
		m.ShowRegistrationMenu();
		Assert.True(m.playerRegistrationMenu.activeSelf);
		m.CancelRegitrationMenu();
		Assert.False(m.playerRegistrationMenu.activeSelf);
		Assert.True(m.firstRegistrationMenuGooglePlay.activeSelf);
		m.changeUserName.SetActive(true);
		m.HideChangeUserMenu();
		Assert.False(m.changeUserName.activeSelf);
		m.ToggleDeleteAccountMenu();
		Assert.NotEqual(m.privacyPolicyMenu.activeSelf, m.deleteAccountMenu.activeSelf);
	}

	[Fact]
	public void PlayerInfoShowsTheUsersStats()
	{
		// The win percentage is wins over games played: 3 of 4 gives 75%.
		mainMenu m = Guest(Data("Coins", 120, "Jems", 7, "Level", 3, "GamesWon", 3, "GamesPlayed", 4, "WinStreak", 2));
		m.ShowPlayerInfo();
		Assert.True(m.playerInfoMenu.activeSelf);
		Assert.False(m.mainMenuElements.activeSelf);
		string[] shown = { m.info_playerName.text, m.info_playerID.text, m.info_coinsText.text, m.info_jemsText.text, m.info_levelText.text,
			m.info_gamesWonText.text, m.info_gamesPlayedText.text, m.info_winPercentageText.text, m.info_winStreakText.text };
		Assert.Equal(new[] { "Guest_1", "1", "120", "7", "3", "3", "4", "75%", "2" }, shown);
		m.HidePlayerInfoMenu();
		Assert.True(m.mainMenuElements.activeSelf);
	}

	[Fact]
	public void AMatchResultGoesToCustomDataAndTheLeaderboards()
	{
		Guest(Data("Coins", 100, "GamesWon", 2, "GamesPlayed", 2, "WinStreak", 2));
		gameController gc = Menu.gc;
		// Coins expected after the win: 100 held, plus 30 blueCoinsWon, plus the wager of 25,
		// gives 155.
		CryptoPlayerPrefs.SetInt("blueCoinsWon", 30);
		CryptoPlayerPrefs.SetInt("Wager", 25);
		gc.onlineSimulated = true;
		gc.host = true;
		// winner is not public, so reflection sets it to 1; if the field were renamed, GetField
		// would return null and SetValue would throw.
		typeof(gameController).GetField("winner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(gc, 1);
		gc.StartCoroutine(gc.GameOver());
		StandIn.Seconds(1);
		Hashtable saved = StandIn.CombuData("Guest_1");
		// After the win, GamesWon and WinStreak go from 2 to 3 while GamesPlayed stays at 2.
		// Leaderboard 1 gets the coins and leaderboard 4 gets 3.
		Assert.Equal(new object[] { 155, 3, 2, 3 }, new[] { saved["Coins"], saved["GamesWon"], saved["GamesPlayed"], saved["WinStreak"] });
		Assert.Equal(155, StandIn.CombuScore("1", "Guest_1"));
		Assert.Equal(3, StandIn.CombuScore("4", "Guest_1"));

		gc.host = false; // the other side lost
		// With winner still 1 but host false, the result counts as a loss for this player: coins
		// and wins stay, and the win streak drops to 0.
		gc.StartCoroutine(gc.GameOver());
		StandIn.Seconds(1);
		saved = StandIn.CombuData("Guest_1");
		Assert.Equal(new object[] { 155, 3, 2, 0 }, new[] { saved["Coins"], saved["GamesWon"], saved["GamesPlayed"], saved["WinStreak"] });
	}

	[Fact]
	public void DuplicateLoginLogsOutAndLostContactLeavesThePlayerOffline()
	{
		mainMenu m = Guest();
		// The duplicate's message shows within a second, the logout follows within three more
		// seconds, and after five more the reloaded scene shows the offline button.
		StandIn.TNetJoin(0, "Guest_1"); // the same account comes online on another device
		StandIn.Seconds(1);
		Assert.Equal("Duplicate login\n was detected.\nLogging out.", m.generalMainMenuMessageText.text);
		StandIn.Seconds(3);
		Assert.Equal("LoggedOut", CryptoPlayerPrefs.GetString("loginChoice"));
		Assert.False(CombuManager.instance.isAuthenticated);
		StandIn.Seconds(5); // the scene reloads logged out
		Assert.True(Bridge.offlineButton.activeSelf);

		StandIn.Reset();
		m = Guest(password: "changed"); // the saved login no longer works
		// The saved password no longer matches the server's pw123456, so the start shows the
		// cannot-connect message and stays offline.
		Assert.Equal("Sorry.\nCan't connect to server.", m.generalMainMenuMessageText.text);
		Assert.True(Bridge.offlineButton.activeSelf);
		Assert.False(CombuManager.instance.isAuthenticated);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void OfflineOrLoggedOutStartsDoNotLogIn()
	{
		// With the internet check failing, a first start goes straight to the offline button.
		StandIn.InternetVerified = false;
		mainMenu m = Boot(); // a first run offline is not offered registration
		Assert.False(m.firstRegistrationMenuGooglePlay.activeSelf);
		Assert.True(Bridge.offlineButton.activeSelf);

		StandIn.Reset();
		// A saved LoggedOut choice keeps the start from logging in, even though the saved guest
		// login is valid.
		m = Guest(choice: "LoggedOut");
		Assert.False(CombuManager.instance.isAuthenticated);
		Assert.True(Bridge.offlineButton.activeSelf);
	}

	[Fact]
	public void OnlineCheckAsksThePlatformSignIn()
	{
		StandIn.SocialAccount = "Ann";
		mainMenu m = Boot();
		m.RegisterAsAndroid();
		StandIn.Seconds(2);
		// pending is written first, so the value read afterwards proves that OnlineCheck wrote it.
		CryptoPlayerPrefs.SetString("isOnline", "pending");
		Bridge.OnlineCheck();
		StandIn.Frames(2);
		Assert.Equal("true", CryptoPlayerPrefs.GetString("isOnline"));

		StandIn.SocialAccount = null; // signed out of the platform
		Bridge.OnlineCheck();
		StandIn.Frames(2);
		Assert.Equal("false", CryptoPlayerPrefs.GetString("isOnline"));
	}
}
