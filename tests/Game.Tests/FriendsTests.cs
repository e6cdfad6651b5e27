/*
 * Logs in a guest through the AccountTests helpers, then walks the Combu-backed menus: the friend
 * list's add, block, unblock and remove, the leaderboard pages, news, feedback mail and the hourly
 * free-coin grant. Server state is seeded and read back through StandIn's Combu calls. Every
 * server answer is awaited by stepping frames or seconds.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Combu;
using TNet;
using UnityEngine;
using Xunit;
using static AccountTests;

/// <summary>What a logged-in player does over Combu: friends, leaderboards, news, feedback, free coins.</summary>
public class FriendsTests : GameTest
{
	/// <summary>
	/// Row names are the contact names in list order, and Click indexes the same order.
	/// </summary>
	static string[] Rows(friendsMenu f)
	{
		StandIn.Frames(1); // destroyed rows go at the end of the frame
		return f.friendListObject.transform.Cast<Transform>().Select(t => t.name).ToArray();
	}
	static void Click(friendsMenu f, int row)
	{
		// Rows react to OnClick, and two frames let the info panel fill from the server.
		f.friendListObject.transform.Cast<Transform>().ElementAt(row).SendMessage("OnClick");
		StandIn.Frames(2);
	}

	[Fact]
	public void FriendsAddShowBlockUnblockAndRemove()
	{
		StandIn.CombuAddUser("Bea", "x", "", Data("Level", 4, "GamesWon", 2, "GamesPlayed", 5, "Coins", 300));
		mainMenu m = Guest();
		m.ChallengeFriendMenu();
		StandIn.Frames(2);
		friendsMenu f = m.friendMenu.GetComponent<friendsMenu>();
		Assert.Equal("There are no friends yet. Press 'Add a Friend' to add some!", f.friendInfoMissingText.text);
		f.AddFriend("Nobody");
		StandIn.Frames(2);
		Assert.Equal("Could not\nfind friend\nNobody.", f.failedToAddFriendText.text);

		f.AddFriend("Bea");
		StandIn.Seconds(2); // the message closes, the list reloads
		Assert.Equal("Friend \nBea\nwas added.", f.addedFriendText.text);
		Assert.Equal(new[] { "Bea" }, Rows(f));
		Click(f, 0);
		Assert.Equal(new[] { "Bea", "4", "2/5", "300", "Available? NO" },
			new[] { f.friendInfoName.text, f.friendInfoLevel.text, f.friendInfoWins.text, f.friendInfoCoins.text, f.friendInfoAvailable.text });
		// Availability comes from the contact being joined on TNet, so the row is clicked again to
		// refresh it.
		StandIn.TNetJoin(0, "Bea"); // Bea comes online
		Click(f, 0);
		Assert.Equal("Available? YES", f.friendInfoAvailable.text);

		f.BlockFriend("Bea");
		StandIn.Seconds(2);
		Assert.Equal("Friend \nBea\nwas blocked.", f.addedFriendText.text);
		Assert.Empty(Rows(f));
		f.ShowIgnoreList();
		StandIn.Frames(2);
		Assert.Equal(new[] { "Bea" }, Rows(f));
		Click(f, 0);
		Assert.Equal("Bea", f.blockedInfoName.text);
		f.UnblockFriend("Bea");
		StandIn.Seconds(2);
		// Unblocking puts Bea back among the FRIEND contacts while the shown ignore list empties.
		Assert.Equal(new[] { "Bea" }, StandIn.CombuContacts("Guest_1", eContactType.FRIEND));
		Assert.Empty(Rows(f));

		f.RemoveFriend("Bea");
		StandIn.Frames(2);
		Assert.Equal("Friend \nBea\nwas removed.", f.addedFriendText.text);
		Assert.Empty(StandIn.CombuContacts("Guest_1", eContactType.FRIEND));
		m.HideFriendMenu();
		Assert.False(m.friendMenu.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LeaderboardsShowTheServersScoresFromThePlayersPage()
	{
		for (int i = 1; i <= 9; i++)
		{
			StandIn.CombuAddUser("P" + i, "x");
			// Cash scores run from 990 down to 910 in steps of 10, and board "4" gives P1 9 wins
			// down to P9 1.
			StandIn.CombuScore("1", "P" + i, 1000 - 10 * i);
			StandIn.CombuScore("4", "P" + i, 10 - i);
		}
		mainMenu m = Guest();
		StandIn.CombuScore("1", "Guest_1", 925); // 8th
		string[] Shown() => Enumerable.Range(0, 10).Where(i => m.playerCashCell[i].activeSelf)
			.Select(i => m.playerCashCellRankText[i].text + " " + m.playerCashCellNameText[i].text + " " + m.playerCashCellValueText[i].text).ToArray();

		m.ShowCashLeaderboard();
		StandIn.Frames(3);
		// The five rows sit around the player's rank. 925 falls between P7's 930 and P8's 920, so
		// the player is 8th, in the third cell, which is tinted green.
		Assert.Equal(new[] { "6 P6 940", "7 P7 930", "8 Guest_1 925", "9 P8 920", "10 P9 910" }, Shown());
		Assert.Equal(new Color(0, 1, 0, 1), m.playerCashCellColor[2].color);
		Assert.False(m.leaderboardLoadingtext.activeSelf);
		m.PageLeaderboardUp();
		StandIn.Frames(3);
		Assert.Equal("5 P5 950", Shown()[0]);

		m.ToggleLeaderboards(); // most wins: the player has none, so the top
		StandIn.Frames(3);
		Assert.Equal("Most Victories", m.leaderboardTitleText.text);
		Assert.Equal(new[] { "1 P1 9", "2 P2 8", "3 P3 7", "4 P4 6", "5 P5 5" }, Shown());
		m.PageLeaderboardDownBottom();
		StandIn.Frames(3);
		// The bottom page holds only the last rank.
		Assert.Equal(new[] { "9 P9 1" }, Shown());
	}

	[Fact]
	public void NewsShowsTheNewestItemOnceAndOffersAnUpdate()
	{
		// Binding port 0 lets the OS pick a free port, which is then released so HttpListener can
		// take it.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		using var http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		Task.Run(() =>
		{
			// Every request gets the same two bytes. GetContext throws HttpListenerException once
			// the listener is disposed, which ends the loop.
			try { for (;;) { var c = http.GetContext(); c.Response.OutputStream.Write(new byte[] { 1, 2 }); c.Response.Close(); } }
			catch (HttpListenerException) { }
		});
		// News bodies are split on | into kind, version and text, and the newest item is the one
		// shown.
		StandIn.CombuPostNews("Old", "Empty|0|old news", url + "old.png");
		StandIn.CombuPostNews("New version", "Update|0.9.0|Get it now", url + "new.png");
		mainMenu m = Guest(); // logging in loads the news

		Assert.True(m.newsGroup.activeSelf);
		Assert.Equal(new[] { "New version", "Get it now" }, new[] { m.newsTitle.text, m.newsInfo.text });
		Assert.True(m.newsUpdateButton.activeSelf);
		Assert.NotNull(m.newsSprite.mainTexture);
		m.newsGroup.SetActive(false);
		m.LoadNews(); // seen: not again
		StandIn.Frames(2);
		Assert.False(m.newsGroup.activeSelf);
		StandIn.CombuPostNews("Same", "Update|0.7.5|This version", url);
		m.LoadNews(); // an update to this version shows nothing
		StandIn.Frames(2);
		Assert.False(m.newsGroup.activeSelf);
		// lastNews keeps the id of the newest item seen, here the third post, so older items never
		// show again.
		Assert.Equal(3, CryptoPlayerPrefs.GetLong("lastNews", 0));
	}

	[Fact]
	public void FeedbackIsMailedThroughTheCombuServer()
	{
		mainMenu m = Guest();
		m.ToggleFeedbackMenu();
		m.SendFeedback("More islands");
		StandIn.Frames(2);
		// The mail goes to admin, with the sender's id before the text.
		Assert.Equal(("admin", "Sender: 1\nMore islands"), (StandIn.CombuMails.Last().to, StandIn.CombuMails.Last().body));
		Assert.Equal("The feedback was sent. Thanks!", m.generalMainMenuMessageText.text);
		Assert.False(m.feedbackMenu.activeSelf);
	}

	[Fact]
	public void FreeCoinsOnceAnHourByTheServersTimeElseTheBonusVideo()
	{
		mainMenu m = Guest(Data("Coins", 10));
		m.ToggleFreeCoinsMenu(); // the Free Coins button: the first tap opens the menu
		Assert.True(m.freeCoinsMenu.activeSelf);
		Assert.Equal("Free Coins\n25 coins!", m.nextFreeCoinsText.text);
		m.GetFreeCoins();
		StandIn.Frames(2);
		Assert.Equal(35, StandIn.CombuData("Guest_1")["Coins"]);
		Assert.Equal("35", m.coinsText.text);
		Assert.StartsWith("CONGRATS!\nYou were awarded 25 coins!", m.generalMainMenuMessageText.text);

		m.GetFreeCoins(); // too soon
		Assert.True(m.bonusCoinMenu.activeSelf);
		Assert.Equal(35, CombuManager.localUser.customData["Coins"]);
		// Moving freeCoinTimer back 3600 server seconds (serverTime is in milliseconds) lets the
		// next call grant 25 more: 35 + 25 = 60.
		CombuManager.localUser.customData["freeCoinTimer"] = (TNManager.serverTime / 1000 - 3600).ToString();
		m.GetFreeCoins(); // an hour later
		Assert.Equal(60, CombuManager.localUser.customData["Coins"]);
	}
}
