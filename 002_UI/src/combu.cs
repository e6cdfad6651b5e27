/*
 * Logs the player in to the Combu server and readies the account for the menus. BeginCombuInit
 * starts InitializeGamer only when a login choice is saved. That coroutine waits for CombuManager
 * and authenticates the social user. It then either sends a player without a choice to mainMenu's
 * registration or calls LoginNow with the saved credentials. A successful LoginNow runs Activate,
 * which fills absent customData entries, copies coins, gems and level into CryptoPlayerPrefs and
 * tells mainMenu. Later, the stats methods change customData and report two totals.
 */
using System;
using System.Collections;
using Combu;
using TNet;
using UnityEngine;

/// <summary>
/// The game's bridge to its Combu account: what mainMenu, FriendsMenu and gameController call on it.
/// </summary>
public class combu : MonoBehaviour {

	/// <summary>
	/// Active means the game runs offline. InitializeGamer then stops at once, and LoginNow turns
	/// it on when saved credentials fail.
	/// </summary>
	public GameObject offlineButton;
	public bool checkingForChallenge;
	public mainMenu mainMenuScript;

	void OnEnable () {
		// Added here and removed in OnDisable, so the join check runs only while this component is
		// enabled.
		TNManager.onPlayerJoin += CheckDuplicateLogin;
	}

	void OnDisable () {
		TNManager.onPlayerJoin -= CheckDuplicateLogin;
	}

	//this account joining the lobby from another device logs this one out
	void CheckDuplicateLogin (int channelID, Player player) {
		// Matches by name only: it fires when a player joining channel 0 carries the authenticated
		// local Combu user's name, so it relies on TNet names equalling Combu user names.
		if (channelID == 0 && CombuManager.localUser.authenticated && player.name == CombuManager.localUser.userName) {
			StartCoroutine (mainMenuScript.DuplicateLogin ());
		}
	}

	//the net is verified: a returning player logs in (a first run waits for CheckPlayerRegistration)
	public void BeginCombuInit () {
		string choice = CryptoPlayerPrefs.GetString ("loginChoice", "none");
		// Both "none" (nothing saved yet) and "LoggedOut" leave the login to the menu; any other
		// saved choice logs in with its stored credentials.
		if (choice != "none" && choice != "LoggedOut") {
			StartCoroutine (InitializeGamer ());
		}
	}

	public IEnumerator InitializeGamer () {
		if (offlineButton.activeSelf) {
			yield break;
		}
		// Yields one frame at a time until CombuManager exists and reports itself initialized,
		// with no time limit.
		while (!CombuManager.instance || !CombuManager.instance.isInitialized) {
			yield return null;
		}
		// The signedIn result is not checked. The login choice is read again inside the callback
		// and alone decides between registration and a saved-credential login.
		Social.localUser.Authenticate ((bool signedIn) => {
			if (CryptoPlayerPrefs.GetString ("loginChoice", "none") == "none") {
				mainMenuScript.BeginRegistration ();
			}
			else {
				LoginNow (false, string.Empty, string.Empty);
			}
		});
	}

	public void LoginNow (bool registered, string userName, string password) {
		// An empty user name selects the saved credentials. saved is kept because a failed saved
		// login is handled as lost contact, not as a wrong entry.
		bool saved = userName == string.Empty;
		if (saved) {
			bool guest = CryptoPlayerPrefs.GetString ("loginChoice") == "Guest";
			// Guest reads guestID and guestPassword; every other choice reads the villager keys.
			userName = CryptoPlayerPrefs.GetString (guest ? "guestID" : "villagerID");
			password = CryptoPlayerPrefs.GetString (guest ? "guestPassword" : "villagerPassword");
		}

		CombuManager.platform.Authenticate (userName, password, (bool success, string error) => {
			if (success) {
				Activate ();
			}
			else if (registered && error == "This user does not exist") {
				//a Google Play or Game Center player's account is made at its first login
				User user = new User ();
				// Reached only for a registered player whose account the server reports missing
				// with that exact error text; the account is created with the same name and
				// password.
				user.userName = userName;
				user.password = password;
				user.Update ((bool made, string why) => {
					if (made) {
						// The retry passes registered as false, so a second missing-user error
						// cannot create another account and is shown as a login message instead.
						LoginNow (false, userName, password);
					}
					else {
						StartCoroutine (mainMenuScript.ShowRegistrationMessage (why));
					}
				});
			}
			else if (saved) {
				// Saved credentials that fail count as lost server contact. The offline button
				// appears, which also makes later InitializeGamer runs stop at once.
				offlineButton.SetActive (true);
				StartCoroutine (mainMenuScript.LostServerContact ());
			}
			else {
				StartCoroutine (mainMenuScript.ShowLoginMessage (error));
			}
		});
	}

	void Activate () {
		Hashtable data = CombuManager.localUser.customData;
		// Only absent (null) entries are filled, Level with 1 and the rest with 0; values already
		// on the account are kept.
		foreach (string key in new string[] { "Coins", "Jems", "Level", "GamesWon", "GamesPlayed", "selectedIsland", "selectedLauncher", "Villagers" }) {
			if (data [key] == null) {
				data [key] = key == "Level" ? 1 : 0;
			}
		}
		if (data ["selectedVillagers"] == null) {
			data ["selectedVillagers"] = "A,0,0,0,0,0,B,0,0,0,0,0,"; // the first villager in each slot, as offline
		}
		string villagers = string.Empty, icons = string.Empty;
		// Each letter from A to Z adds one group, 26 in all. A villager group has six fields, such
		// as A,1,0,0,0,0,. An icon group has 26 fields, the letter, 1 and 24 times -4, ending in a
		// comma.
		for (char island = 'A'; island <= 'Z'; island++) { // the first villager and icon; villagers for sale, icons behind the 4 cards the menu counts
			villagers += island + ",1,0,0,0,0,";
			icons += island + ",1" + String.Concat (System.Linq.Enumerable.Repeat (",-4", 24)) + ",";
		}
		// ?? keeps any saved status; the built strings are used only for an account without one.
		data ["villagerStatus"] = data ["villagerStatus"] ?? villagers;
		data ["launcherStatus"] = data ["launcherStatus"] ?? CombuManager.instance.serverInfo.settings ["vv_launcherLocks"];
		data ["iconStatus"] = data ["iconStatus"] ?? icons;
		CryptoPlayerPrefs.SetInt ("Coins", Value ("Coins"));
		CryptoPlayerPrefs.SetInt ("Jems", Value ("Jems"));
		CryptoPlayerPrefs.SetInt ("Level", Value ("Level"));
		mainMenuScript.gc.tnetMultiplayerScript.UpdatePlayerName (CombuManager.localUser.userName);
		mainMenuScript.PlayerActivated ();
	}

	/// <summary>
	/// Convert.ToInt32 turns a missing (null) entry into 0, so WinStreak, which Activate does not
	/// default, reads 0 until set. Text that is not a whole number throws FormatException.
	/// </summary>
	static int Value (string key) {
		return Convert.ToInt32 (CombuManager.localUser.customData [key]);
	}

	public void OnlineCheck () {
		Social.localUser.Authenticate ((bool signedIn) => {
			CryptoPlayerPrefs.SetString ("isOnline", signedIn && CombuManager.instance.isAuthenticated ? "true" : "false");
		});
	}

	public void ShowPlayerInfoMenu () {
		mainMenu m = mainMenuScript;
		int won = Value ("GamesWon"), played = Value ("GamesPlayed");

		m.info_playerName.text = CombuManager.localUser.userName;
		m.info_playerID.text = CombuManager.localUser.id;
		m.info_coinsText.text = Value ("Coins").ToString ();
		m.info_jemsText.text = Value ("Jems").ToString ();
		m.info_levelText.text = Value ("Level").ToString ();
		m.info_gamesWonText.text = won.ToString ();
		m.info_gamesPlayedText.text = played.ToString ();
		// Integer division rounds down: 2 wins of 3 games gives 66%. Zero games shows 0% instead
		// of dividing by zero.
		m.info_winPercentageText.text = (played == 0 ? 0 : won * 100 / played) + "%";
		m.info_winStreakText.text = Value ("WinStreak").ToString ();

		m.mainMenuBaseElements.SetActive (false);
		m.mainMenuElements.SetActive (false);
		m.playerInfoMenu.SetActive (true);
	}

	//gameController counts the game as it starts and saves the user after these
	public void UpdateWinnerStats (int coinsWon) {
		// Each counter is read through Value and written back as an int; the CryptoPlayerPrefs
		// copies are not updated here.
		CombuManager.localUser.customData ["Coins"] = Value ("Coins") + coinsWon;
		CombuManager.localUser.customData ["GamesWon"] = Value ("GamesWon") + 1;
		CombuManager.localUser.customData ["WinStreak"] = Value ("WinStreak") + 1;
		PostResult ();
	}

	public void UpdateLoserStats () {
		CombuManager.localUser.customData ["WinStreak"] = 0;
		PostResult ();
	}

	void PostResult () {
		// Reports the running totals of coins and wins, not this game's result, to leaderboard ids
		// "1" and "4", with no callback to see a failure.
		CombuManager.platform.ReportScore (Value ("Coins"), "1", null);
		CombuManager.platform.ReportScore (Value ("GamesWon"), "4", null);
	}
}
