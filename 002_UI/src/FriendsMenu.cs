/*
 * Drives the friends screen of the main menu. It lists the local user's friend or blocked contacts
 * from the Combu backend, shows a selected player's profile, and adds, removes, blocks, unblocks
 * and challenges players. displayMenu records which list is showing, and it decides both which
 * loader refreshes the grid and whether a grid click goes to SelectFriend or SelectBlocked.
 * Selecting a row stores its index in friendID and the loaded profile in user, and the info labels
 * then act as state that the challenge and block checks read back. Network calls are asynchronous,
 * so their results are handled in callbacks, and success popups trigger a list refresh when they
 * close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Combu;
using DG.Tweening;

public class friendsMenu : MonoBehaviour
{
	public combu combuScript;
	public gameController gc;
	public mainMenu mainMenuScript;
	public GameObject inputBlocker;

	public GameObject friendNamePrefab;
	public GameObject friendListObject;

	public GameObject friendInfoMenu;
	public GameObject invitesInfoMenu;
	public GameObject blockedInfoMenu;
	public GameObject addFriendMenu;
	public UIInput addFriendNameInput;

	public UILabel friendInfoMissingText;
	public UILabel categoryListText;

	public UILabel friendInfoName;
	public UILabel friendInfoLevel;
	public UILabel friendInfoWins;
	public UILabel friendInfoCoins;
	public UILabel friendInfoMatchValue;
	public UILabel friendBlockedText;
	public UILabel friendInfoAvailable;

	public UILabel blockedInfoName;
	public UILabel blockedInfoLevel;
	public UILabel blockedInfoWins;
	public UILabel blockedInfoCoins;

	public GameObject addedFriendGroup;
	public GameObject addedFriendMenu;
	public UILabel addedFriendText;

	public GameObject failedToAddFriendGroup;
	public GameObject failedToAddFriendMenu;
	public UILabel failedToAddFriendText;

	public GameObject challengeSentMessageObject;
	public UILabel challengeSentMessageText;
	public GameObject challengeCancelButton;

	/// <summary>
	/// Checked by WaitForChallengeResponse to end its polling loop early and take the cancelled
	/// branch; that coroutine resets it to false on entry.
	/// </summary>
	bool userCancelledChallenge;

	/// <summary>
	/// Which list is showing: "friends", "ignore", or empty after Initialize.
	/// </summary>
	string displayMenu = string.Empty;

	float challengeTimer;

	/// <summary>
	/// Coin stake for a challenge; IncreaseMatchValue and DecreaseMatchValue cycle it through 25,
	/// 100 and 500.
	/// </summary>
	private int matchValue = 25;
	/// <summary>
	/// Profile most recently loaded by SelectFriend or SelectBlocked.
	/// </summary>
	private Combu.User user;
	/// <summary>
	/// Row index into friends or into ignored, depending on which list was clicked; ClearFriendInfo
	/// sets it to -1.
	/// </summary>
	private int friendID;
	
	void Start()
	{
	}

	public void Initialize()
	{
		// Resetting displayMenu to empty defeats the early return in ShowFriendsList, so the
		// friends list is rebuilt on every call.
		displayMenu = string.Empty;
		matchValue = 25;
		ShowFriendsList();
	}

	/// <summary>
	/// Used on click to show friend list.
	/// Updates the menu to show friends only.
	/// </summary>
	public void ShowFriendsList()
	{
		// Clicking the tab that is already active does nothing, so the list is not downloaded
		// again.
		if(displayMenu == "friends")
		{
			return;
		}

		displayMenu = "friends";
		categoryListText.text = "Friends";

		friendInfoMenu.SetActive(true);
		invitesInfoMenu.SetActive(false);
		blockedInfoMenu.SetActive(false);

		ClearFriendInfo();
		UpdateFriendList();
	}

	/// <summary>
	/// Updates the friends list; removes old entries and displays new entries.
	/// </summary>
	public void UpdateFriendList()
	{
		// Old rows are destroyed before the download starts, so the grid stays empty while
		// loading; Unity carries out the destruction at the end of the frame.
		foreach(Transform child in friendListObject.transform)
		{
			Destroy(child.gameObject);
		}

		CombuManager.localUser.LoadFriends((a) => {
			if(a) {
				friendInfoMissingText.text = "Loading...";

				// An empty list returns before Reposition, so the hint text is shown where the
				// rows would be.
				if(CombuManager.localUser.friends.Length == 0) {
					friendInfoMissingText.text = "There are no friends yet. Press 'Add a Friend' to add some!";
					return;
				}
				else {
					GameObject newFriendButton;
					for(int i = 0; i < CombuManager.localUser.friends.Length; i++) {
						newFriendButton = NGUITools.AddChild(friendListObject, friendNamePrefab);
						newFriendButton.name = CombuManager.localUser.friends[i].userName + string.Empty;
						newFriendButton.GetComponentInChildren<UILabel>().text = CombuManager.localUser.friends[i].userName + string.Empty;
						// Each row gets its loop index i, which matches the position in friends
						// that SelectFriend reads, so row order and array order must stay the
						// same.
						newFriendButton.SendMessage("UpdateID", i);
					}
				}
				friendListObject.GetComponent<UIGrid>().Reposition();
				friendInfoMissingText.text = string.Empty;
			} else {
				friendInfoMissingText.text = "Could not download your friends list.";
			}
		});
	}

	/// <summary>
	/// Used on click to show list of ignored people.
	/// Updates the menu to show ignored people only.
	/// </summary>
	public void ShowIgnoreList()
	{
		if(displayMenu == "ignore")
		{
			return;
		}

		displayMenu = "ignore";
		categoryListText.text = "Blocked";
	
		friendInfoMenu.SetActive(false);
		invitesInfoMenu.SetActive(false);
		blockedInfoMenu.SetActive(true);

		blockedInfoName.text = "<- Select blocked player";
		blockedInfoLevel.text = "0";
		blockedInfoWins.text = "0/0";
		blockedInfoCoins.text = "0";

		UpdateIgnoreList();
	}

	/// <summary>
	/// Updates the blocked list; removes old entries and displays new entries.
	/// </summary>
	public void UpdateIgnoreList()
	{
		foreach(Transform child in friendListObject.transform)
		{
			Destroy(child.gameObject);
		}

		// Follows the same flow as UpdateFriendList but loads blocked contacts and reads the
		// ignored array, so these rows carry indexes into ignored.
		CombuManager.localUser.LoadFriends(eContactType.BLOCKED, (a) => {
			if(a) {
				friendInfoMissingText.text = "Loading...";

				Debug.Log("TOTAL BLOCKED PLAYERS:" + CombuManager.localUser.ignored.Length);

				if(CombuManager.localUser.ignored.Length == 0) {
					friendInfoMissingText.text = "There are no blocked friends.";
					return;
				}
				else {
					GameObject newFriendButton;
					for(int i = 0; i < CombuManager.localUser.ignored.Length; i++) {
						newFriendButton = NGUITools.AddChild(friendListObject, friendNamePrefab);
						newFriendButton.name = CombuManager.localUser.ignored[i].userName + string.Empty;
						newFriendButton.GetComponentInChildren<UILabel>().text = CombuManager.localUser.ignored[i].userName + string.Empty;
						newFriendButton.SendMessage("UpdateID", i);
					}
				}
				friendListObject.GetComponent<UIGrid>().Reposition();
				friendInfoMissingText.text = string.Empty;
			} else {
				friendInfoMissingText.text = "Could not download your friends list.";
			}
		});
	}

	/// <summary>
	/// Selects a friend.
	/// First checks what list is active, then passes it onto the select function.
	/// </summary>
	/// <param name="a">The index in the list.</param>
	public void SelectionMade(int a)
	{
		// Any value other than "friends", including the empty string, is treated as the blocked
		// list.
		if(displayMenu == "friends")
		{
			SelectFriend(a);
		}
		else
		{
			SelectBlocked(a);
		}
	}

	/// <summary>
	/// Selects the friend.
	/// </summary>
	/// <param name="a">The index in the friend list.</param>
	public void SelectFriend(int a)
	{
		friendID = a;
		string theName;

		friendInfoMissingText.text = string.Empty;

		if(!friendInfoMenu.activeSelf)
		{
			friendInfoMenu.SetActive(true);
		}

		// Collapsing the panel to zero width before the load and widening it in the callback makes
		// it pop in once the load returns, on success and on failure alike.
		friendInfoMenu.transform.localScale = new Vector3(0f, 1f, 1f);

		// The name is captured now so the failure message can still name the player when the load
		// returns null.
		theName = CombuManager.localUser.friends[friendID].userName + string.Empty;

		Combu.User.Load(CombuManager.localUser.friends[friendID].userName, (b) =>
        {
			if(b != null) {
				user = b;

				friendInfoName.text = user.userName;

				// The availability test names the friend whose data was loaded.
				if(gc.tnetMultiplayerScript.IsFriendInRoom(user.userName))
				{
					friendInfoAvailable.text = "Available? YES";
				}
				else
				{
					friendInfoAvailable.text = "Available? NO";
				}

				// customData values are turned into text by concatenation. ChallengeFriendRequest
				// later reads the coins label back with int.Parse, so it must hold a whole number.
				friendInfoLevel.text = string.Empty + user.customData["Level"];
				friendInfoWins.text = string.Empty + user.customData["GamesWon"] + "/" + user.customData["GamesPlayed"];
				friendInfoCoins.text = string.Empty + user.customData["Coins"];
				// The stake label shows the current matchValue; it does not come from the profile.
				friendInfoMatchValue.text = string.Empty + matchValue;
				friendInfoMissingText.text = string.Empty;
			}
			else 
			{
				friendInfoMissingText.text = "Failed to load player " + theName; 
			}
			
			friendInfoMenu.transform.DOScaleX(1f,0.25f).SetEase(Ease.OutBack);
        });
	}

	/// <summary>
	/// Selects a blocked player
	/// </summary>
	/// <param name="a">The index in the blocked list.</param>
	public void SelectBlocked(int a)
	{
		// Mirrors SelectFriend for the blocked panel, indexing ignored instead of friends.
		friendID = a;
		string theName;

		friendInfoMissingText.text = string.Empty;
		
		if(!blockedInfoMenu.activeSelf)
		{
			blockedInfoMenu.SetActive(true);
		}

		blockedInfoMenu.transform.localScale = new Vector3(0f, 1f, 1f);
		theName = CombuManager.localUser.ignored[friendID].userName + string.Empty;


		Combu.User.Load(CombuManager.localUser.ignored[friendID].userName, (b) =>
        {
			if(b != null) {
				user = b;

				// Loading a blocked player also sets the shared stake to 100. The friend panel
				// shows the new value the next time SelectFriend or ClearFriendInfo writes that
				// label.
				matchValue = 100;
				blockedInfoName.text = user.userName;
				blockedInfoLevel.text = string.Empty + user.customData["Level"];
				blockedInfoWins.text = string.Empty + user.customData["GamesWon"] + "/" + user.customData["GamesPlayed"];
				blockedInfoCoins.text = string.Empty + user.customData["Coins"];
				friendInfoMissingText.text = string.Empty;
			}
			else 
			{
				friendInfoMissingText.text = "Failed to load player " + theName; 
			}
			
			blockedInfoMenu.transform.DOScaleX(1f,0.25f).SetEase(Ease.OutBack);
        });
	}

	/// <summary>
	/// Runs three checks against the labels that SelectFriend filled in. Each failed check shows a
	/// short popup and stops: no friend selected, friend not in a room, or friend's coins below the
	/// stake. For example, coins 60 and stake 100 give 60 &lt; 100, so the challenge is refused;
	/// with coins 100 it goes through, since an equal amount is enough.
	/// </summary>
	public void ChallengeFriendRequest()
	{
		// Only ClearFriendInfo sets this placeholder, and it sets friendID to -1 at the same time,
		// so this check also keeps the -1 index out of ChallengeFriendNow.
		if(friendInfoName.text == "<- Select a friend")
		{
			addedFriendGroup.SetActive(true);

			addFriendMenu.SetActive(false);
			addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

			addedFriendText.text = "Please select a friend to challenge.";
			addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
			// This tween scales from 1 to 1, so it changes nothing. It only holds the popup for
			// one second after the 0.25-second pop, and then closes it and refreshes the list.
			addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
			return;
		}

		if(friendInfoAvailable.text == "Available? NO")
		{
			addedFriendGroup.SetActive(true);

			addFriendMenu.SetActive(false);
			addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

			addedFriendText.text = "This player is not currently available.";
			addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
			addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
			return;
		}

		if(int.Parse(friendInfoCoins.text) < int.Parse(friendInfoMatchValue.text))
		{
			addedFriendGroup.SetActive(true);

			addFriendMenu.SetActive(false);
			addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

			addedFriendText.text = "This player doesn't have enough coins!";
			addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
			addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
			return;
		}

		StartCoroutine(ChallengeFriendNow());
	}

	IEnumerator ChallengeFriendNow()
	{
		bool selectionValid = true;
		
		// Setting the flag to pending first lets the loop below wait until OnlineCheck writes
		// "true" or "false" into it.
		CryptoPlayerPrefs.SetString("isOnline", "pending");
		
		// Input is blocked while waiting and unblocked again on each branch below.
		mainMenuScript.blockInput.SetActive(true);
		
		// Only GooglePlay and GameCenter logins are checked online; any other login choice goes
		// straight on with selectionValid true.
		if(CryptoPlayerPrefs.GetString("loginChoice") ==  "GooglePlay" || CryptoPlayerPrefs.GetString("loginChoice") == "GameCenter")
		{
			combuScript.OnlineCheck();
			
			// Polls once per physics step; while the flag stays "pending" the coroutine keeps
			// waiting and input stays blocked.
			while(CryptoPlayerPrefs.GetString("isOnline") == "pending")
			{
				yield return new WaitForFixedUpdate();
			}
			
			// When offline, the coroutine ends without showing any message.
			if(CryptoPlayerPrefs.GetString("isOnline") == "false")
			{
				mainMenuScript.blockInput.SetActive(false);
				selectionValid = false;
			}
			else if(CryptoPlayerPrefs.GetString("isOnline") == "true")
			{
				mainMenuScript.blockInput.SetActive(false);
			}
			else
			{
				// Any value other than "true" or "false" is treated as offline.
				mainMenuScript.blockInput.SetActive(false);
				selectionValid = false;
			}
		}
		else
		{
			mainMenuScript.blockInput.SetActive(false);
			selectionValid = true;
		}
		
		if(selectionValid)
		{
			// The multiplayer script maps the friend's user name to a player ID, with -1 meaning
			// no match.
			int friendPlayerID = gc.tnetMultiplayerScript.GetFriendID(CombuManager.localUser.friends[friendID].userName + string.Empty);
			
			if(friendPlayerID == -1)
			{
				addedFriendGroup.SetActive(true);
				
				addFriendMenu.SetActive(false);
				addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);
				
				addedFriendText.text = "We failed to challenge the player";
				addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
				addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
				
				// Reselecting reloads the profile so the availability label shows the friend's
				// current state.
				SelectFriend(friendID);
			}
			else
			{
				Debug.Log("Send challenge to friend now");

				// The challenge carries the current matchValue as its stake.
				gc.tnetRFCscript.SendChallengeToFriend(friendPlayerID, matchValue);
				mainMenuScript.ShowChallengeSentMenu(CombuManager.localUser.friends[friendID].userName);
			}
		}
	}

	/// <summary>
	/// Hides the challenge message two seconds after starting.
	/// </summary>
	IEnumerator FinishChallengeMessage()
	{
		yield return new WaitForSeconds(2f);
		challengeSentMessageObject.SetActive(false);
	}

	/// <summary>
	/// Waits up to 15 seconds for the friend's MatchRequest custom data to change from matchInfo,
	/// reloading the profile about every 2 seconds and updating the countdown text. The loop ends
	/// when the value changes, when time runs out, or when userCancelledChallenge is set; the
	/// branches below report which of these happened.
	/// </summary>
	IEnumerator WaitForChallengeResponse(Combu.User user, string matchInfo, Combu.User friend)
	{
		float timeOut;
		float timeOutMessage;

		userCancelledChallenge = false;

		timeOut = Time.time + 15f;
		timeOutMessage = Time.time + 2f;

		string matchRequestData = user.customData["MatchRequest"].ToString();

		while(matchRequestData == matchInfo && Time.time < timeOut && !userCancelledChallenge)
		{
			if(Time.time > timeOutMessage)
			{
				timeOutMessage = Time.time + 2f;
				// User.Load is asynchronous, so a new value is seen on a later frame. The lambda
				// replaces the parameter user, while the message text reads the field this.user.
				User.Load(user.userName, (a) =>
                {
					if(a != null) {
						user = a;
						matchRequestData = user.customData["MatchRequest"].ToString();
					}
                });
				// Countdown example: with timeOut - Time.time = 12.4, the text shows (int)13.4 =
				// 13 seconds.
				challengeSentMessageText.text = "You've challenged:\n" + this.user.userName + "\nAwaiting a response.\nTime out in " + (int)(timeOut - Time.time + 1) + " seconds.";
			}

			yield return null;
		}

		if(!userCancelledChallenge)
		{
			// If the value is still unchanged after the loop, time ran out.
			if(user.customData["MatchRequest"].ToString() == matchInfo)
			{
				challengeCancelButton.SetActive(false);
				challengeSentMessageText.text = "There was no\nresponse from\n" + this.user.userName;

				if(user.customData["MatchRequest"].ToString() == matchInfo)
				{
					// Writing -1 clears the pending request on the server; the Update callback
					// ignores the result.
					user.customData["MatchRequest"] = -1;
					user.Update((a, b) =>
					{
					});
				}

				yield return new WaitForSeconds(3f);
				challengeSentMessageObject.SetActive(false);

				yield break;
			}
			else
			{
				challengeCancelButton.SetActive(false);

				// Only these three values change the text; any other value keeps the previous
				// message until the popup hides.
				switch(user.customData["MatchRequest"].ToString())
				{
					case "accepted":
						challengeSentMessageText.text = "CHALLENGE ACCEPTED!";
						// Acceptance starts a match between the local user and the friend.
						gc.CreateChallengeGame(CombuManager.localUser.userName, friend.userName + string.Empty);
						break;
					case "rejected":
						challengeSentMessageText.text = "Your challenge\nwas declined.";
						break;
					case "-1":
						challengeSentMessageText.text = "You have been\nblocked by\nthis player.";
						break;
				}

				yield return new WaitForSeconds(2f);
				challengeSentMessageObject.SetActive(false);

				yield break;
			}
		}
		else 
		{
			challengeCancelButton.SetActive(false);
			challengeSentMessageText.text = "You cancelled\nthe challenge.";

			// The request is cleared only if the friend has not answered yet.
			if(user.customData["MatchRequest"].ToString() == matchInfo)
			{
				user.customData["MatchRequest"] = -1;
				user.Update((a, b) =>
                {
				});
			}
		}

		yield return new WaitForSeconds(2f);
		challengeSentMessageObject.SetActive(false);
	}

	/// <summary>
	/// Displays the add friend menu.
	/// </summary>
	public void ShowAddFriendMenu()
	{
		// Clearing and focusing the input prepares it for a new name.
		addFriendMenu.SetActive(true);
		addFriendNameInput.value = string.Empty;
		addFriendNameInput.isSelected = true;
	}

	/// <summary>
	/// Hides the add friend menu.
	/// </summary>
	public void HideAddFriendMenu()
	{
		addFriendMenu.SetActive(false);
	}

	/// <summary>
	/// Sends a request to add a person as a friend.
	/// </summary>
	/// <param name="friendName">The name.</param>
	public void AddFriend(string friendName)
	{
		// On success, closing the popup refreshes the current list; on failure, the error popup
		// stays for two seconds and then hides without a refresh.
		CombuManager.localUser.AddContact(friendName, eContactType.FRIEND, (success, error) => {
			//success
			if(success) {
				addedFriendGroup.SetActive(true);

				addFriendMenu.SetActive(false);
				addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

				addedFriendText.text = "Friend \n" + friendName + "\nwas added.";
				addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
				addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
			}
			//fail
			else {
				failedToAddFriendGroup.SetActive(true);

				failedToAddFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

				failedToAddFriendText.text = "Could not\nfind friend\n" + friendName + ".";
				failedToAddFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
				failedToAddFriendMenu.transform.DOScaleY(1f, 2f).SetDelay(0.25f).OnComplete(HideAddFriendFailedMenu);
			}
		});
	}

	/// <summary>
	/// Adds the friend to the blocked list.
	/// </summary>
	/// <param name="friendName">The name.</param>
	public void BlockFriend(string friendName)
	{
		Debug.Log("Trying to block friend " + friendName);

		// Reads the friend panel placeholder, so a player must first be selected in the friends
		// list.
		if(friendInfoName.text == "<- Select a friend")
		{
			addedFriendGroup.SetActive(true);
			
			addFriendMenu.SetActive(false);
			addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);
			
			addedFriendText.text = "Please select a player to block.";
			addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
			addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
			return;
		}

		// Check that this friend currently exists in our friend list.
		for(int i = 0; i < CombuManager.localUser.friends.Length; ++i)
		{
			// If no name matches, the loop finishes and nothing is blocked or shown.
			if(CombuManager.localUser.friends[i].userName == friendName)
			{
				Debug.Log("BLOCKING FRIEND!");
				CombuManager.localUser.AddContact(friendName, eContactType.BLOCKED, (success, error) => {
					//success
					if(success) {
						addedFriendGroup.SetActive(true);

						addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

						addedFriendText.text = "Friend \n" + friendName + "\nwas blocked.";
						addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
						addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);
					}
					else {
						Debug.Log("Failed to add friend. Error:" + error);
						failedToAddFriendGroup.SetActive(true);
						
						failedToAddFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);
						
						failedToAddFriendText.text = "Failed\nto block\n" + friendName + ".";
						failedToAddFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
						failedToAddFriendMenu.transform.DOScaleY(1f, 2f).SetDelay(0.25f).OnComplete(HideAddFriendFailedMenu);
					}
				});
				// Returning after the first match sends at most one block request.
				return;
			}
		}
	}

	/// <summary>
	/// Removes the friend from the blocked list.
	/// </summary>
	/// <param name="friendName">The name.</param>
	public void UnblockFriend(string friendName)
	{
		// ShowIgnoreList sets this placeholder, so an unselected blocked panel shows a prompt
		// instead of acting.
		if(blockedInfoName.text == "<- Select blocked player")
		{
			addedFriendGroup.SetActive(true);
			
			addFriendMenu.SetActive(false);
			addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);
			
			addedFriendText.text = "Please select a player to unblock.";
			addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
			addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);

			blockedInfoName.text = "<- Select blocked player";
			blockedInfoLevel.text = "0";
			blockedInfoWins.text = "0/0";
			blockedInfoCoins.text = "0";
			return;
		}

		// Unblocking re-adds the name as a FRIEND contact, so the popups and list refresh come
		// from AddFriend.
		AddFriend(friendName);
	}

	/// <summary>
	/// Removes the selected friend from the friend list.
	/// </summary>
	/// <param name="friendName">The name.</param>
	public void RemoveFriend(string friendName)
	{
		CombuManager.localUser.RemoveContact(friendName, (success, error) => {
			if(success) {
				addedFriendGroup.SetActive(true);

				addFriendMenu.SetActive(false);
				addedFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);

				addedFriendText.text = "Friend \n" + friendName + "\nwas removed.";
				addedFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
				addedFriendMenu.transform.DOScaleY(1f, 1f).SetDelay(0.25f).OnComplete(HideAddFriendSuccessMenu);

				// Clearing sets friendID to -1 and restores the placeholder, so the removed player
				// can no longer pass the challenge checks.
				ClearFriendInfo();
			}
			else {
				Debug.Log("Failed to remove friend. Error:" + error);
				failedToAddFriendGroup.SetActive(true);
				
				failedToAddFriendMenu.transform.localScale = new Vector3(1f, 0f, 1f);
				
				failedToAddFriendText.text = "Could not\nremove friend\n" + friendName + ".";
				failedToAddFriendMenu.transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutBack);
				failedToAddFriendMenu.transform.DOScaleY(1f, 2f).SetDelay(0.25f).OnComplete(HideAddFriendFailedMenu);
			}
		});
	}

	/// <summary>
	/// Clears the friend info.
	/// </summary>
	private void ClearFriendInfo()
	{
		friendInfoName.text = "<- Select a friend";
		friendInfoLevel.text = "0";
		friendInfoCoins.text = "0";
		friendInfoWins.text = "0/0";
		friendInfoAvailable.text = "Available? NO";
		// The stake label keeps the current matchValue instead of resetting it.
		friendInfoMatchValue.text = matchValue + string.Empty;
		friendID = -1;
	}

	/// <summary>
	/// Hides the add friend success menu.
	/// </summary>
	private void HideAddFriendSuccessMenu()
	{
		// Closing a success popup also reloads whichever list is showing, so adds, removes and
		// blocks appear straight away.
		addedFriendGroup.SetActive(false);

		if(displayMenu == "friends")
		{
			UpdateFriendList();
		}
		else
		{
			UpdateIgnoreList();
		}
	}

	/// <summary>
	/// Hides the add friend failed menu.
	/// </summary>
	private void HideAddFriendFailedMenu()
	{
		failedToAddFriendGroup.SetActive(false);
	}

	/// <summary>
	/// Increases the match value.
	/// </summary>
	public void IncreaseMatchValue()
	{
		// Cycles upward from 25 to 100 to 500 and wraps back to 25; any value outside these three
		// is left unchanged.
		switch(matchValue)
		{
			case 25:
				matchValue = 100;
				break;
			case 100:
				matchValue = 500;
				break;
			case 500:
				matchValue = 25;
				break;
			default:
				break;
		}

		friendInfoMatchValue.text = matchValue + string.Empty;
	}

	/// <summary>
	/// Decreases the match value.
	/// </summary>
	public void DecreaseMatchValue()
	{
		// Cycles the other way, from 500 to 100 to 25, and wraps back to 500.
		switch(matchValue)
		{
			case 500:
				matchValue = 100;
				break;
			case 100:
				matchValue = 25;
				break;
			case 25:
				matchValue = 500;
				break;
			default:
				break;
		}

		friendInfoMatchValue.text = string.Empty + matchValue;
	}
}
