/*
 * Runs the end-of-match flow: it writes the win or loss message from the scores and the
 * destroyed-item counts, grants villagers by wager tier and raises the level when the threshold is
 * reached, animates the winner, loser and level-up menus, and reloads the scene on a button press.
 * The three FindLocked methods share one pattern: they parse a comma-separated status string from
 * the Combu user's customData, find the first negative entry in the selected island's block, move
 * it one step toward zero, and save the string back. Shared state lives in CryptoPlayerPrefs keys
 * (Wager, redCoinsWon, blueCoinsWon, villagersAdded) and in customData. AddNewVillagers has to run
 * before either result menu, because both menus read villagersAdded and leveledUp.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using Combu;
using TNet;

public partial class gameController : MonoBehaviour {

	/// <summary>
	/// Checks once per frame for button 1 on either of the two joysticks and calls ReloadGame when
	/// it is pressed; waiting is never cleared, so the loop ends only when its object goes away
	/// with the scene.
	/// </summary>
	IEnumerator WaitForButtonPress(){
		bool waiting = true;
		while(waiting) {
			if (Input.GetButtonDown("Joy1Button1") || Input.GetButtonDown("Joy2Button1")) {
				ReloadGame();
			}
			yield return null;
		}
	}

	/// <summary>
	/// Each island owns 5 entries in launcherStatus, and slots 1 to 3 of that block are checked in
	/// order. Returns (slot, absolute value) for the first negative entry, or (-1,-1) when none of
	/// the three is negative.
	/// </summary>
	Vector2 FindLockedLauncher() {
		// int.Parse throws if selectedIsland or any parsed slot is not an integer string.
		int islandValue = int.Parse(CombuManager.localUser.customData["selectedIsland"].ToString());
		string[] splitValue = CombuManager.localUser.customData["launcherStatus"].ToString().Split(","[0]);
		Vector2 putHere = new Vector2(-1, -1);
		// Example: island 2 reads indices 11, 12 and 13.
		int checkMe = int.Parse(splitValue[1+islandValue*5]);
		if (checkMe < 0) {
			putHere = new Vector2(1, Mathf.Abs(checkMe));
		} else {
			checkMe = int.Parse(splitValue[2+islandValue*5]);
		
			if (checkMe < 0) {
				putHere = new Vector2(2, Mathf.Abs(checkMe));
			} else {
				checkMe = int.Parse(splitValue[3+islandValue*5]);
				if (checkMe < 0) {
					putHere = new Vector2(3, Mathf.Abs(checkMe));
				}
			}
		}
		// The stored value becomes -y+1, so a slot holding -3 is saved as -2 and one holding -1 as
		// 0, which is no longer negative and stops being picked. The returned y is the value
		// before this step.
		if (putHere.x > -1) {
			//Rewrite
			splitValue[(int)putHere.x + islandValue*5] = ((-((int)putHere.y))+1).ToString();
			
			// Each element, the last one included, is followed by a comma.
			string valuePutter = string.Empty;
			for (int i = 0; i < splitValue.Length; i++) {
				valuePutter = valuePutter + splitValue[i] + ",";
			} 
			CombuManager.localUser.customData["launcherStatus"] = valuePutter;
			// The callback ignores its result, so the returned vector does not depend on whether
			// the save succeeds.
			CombuManager.localUser.Update((a,b) => {
				//Done!
				
			});
		}
		return putHere;
	}
	
	/// <summary>
	/// Same scheme as FindLockedLauncher, but villagerStatus uses 6 entries per island and four
	/// slots (1 to 4). Example: island 1 reads indices 7 to 10.
	/// </summary>
	Vector2 FindLockedVillager() { 
		int islandValue = int.Parse(CombuManager.localUser.customData["selectedIsland"].ToString());
		string[] splitValue = CombuManager.localUser.customData["villagerStatus"].ToString().Split(","[0]);
		Vector2 putHere = new Vector2(-1, -1);
		int checkMe = int.Parse(splitValue[1+islandValue*6]);
		if (checkMe < 0) {
			putHere = new Vector2(1, Mathf.Abs(checkMe));
		} else {
			checkMe = int.Parse(splitValue[2+islandValue*6]);
		
			if (checkMe < 0) {
				putHere = new Vector2(2, Mathf.Abs(checkMe));
			} else {
				checkMe = int.Parse(splitValue[3+islandValue*6]);
				if (checkMe < 0) {
					putHere = new Vector2(3, Mathf.Abs(checkMe));
				} else {
					checkMe = int.Parse(splitValue[4+islandValue*6]);
					if (checkMe < 0) {
						putHere = new Vector2(4, Mathf.Abs(checkMe));
					}
				}
			}
		}
		// A -1 becomes 0 here, and a -4 becomes -3.
		if (putHere.x > -1) {
			//Rewrite
			splitValue[(int)putHere.x + islandValue*6] = ((-((int)putHere.y))+1).ToString();
			
			string valuePutter = string.Empty;
			for (int i = 0; i < splitValue.Length; i++) {
				valuePutter = valuePutter + splitValue[i] + ",";
			}
			CombuManager.localUser.customData["villagerStatus"] = valuePutter;
			CombuManager.localUser.Update((a,b) => {
				//Done!

			});
		}
		return putHere;
	}
	
	/// <summary>
	/// iconStatus uses 26 entries per island, split into five colour groups of 5; group g uses
	/// offsets (g-1)*5+1 to +4. Returns (group, slot in group, absolute value), or all -1 when
	/// nothing is negative.
	/// </summary>
	Vector3 FindLockedIcon() {
		Vector3 putHere = new Vector3(-1, -1, -1);
		int islandValue = int.Parse(CombuManager.localUser.customData["selectedIsland"].ToString());
		string[] splitValue = CombuManager.localUser.customData["iconStatus"].ToString().Split(","[0]);
		//Check Blue
		for (int i = 1; i < 5; i++) {//Starting at 1 is fine since it's the UID - not an icon value
			int checkMe = int.Parse(splitValue[i+islandValue*26]);
			if (checkMe < 0) {
				putHere = new Vector3(1, i, Mathf.Abs(checkMe));
				break;
			}
		}
		// Each later group is scanned only when every earlier group had no negative entry.
		if (putHere.x==-1) {//Check red
			for (int i = 1; i < 5; i++) {
				int checkMe = int.Parse(splitValue[i+5+islandValue*26]);
				if (checkMe < 0) {
					putHere = new Vector3(2, i, Mathf.Abs(checkMe));
					break;
				}
			}
		}
		if (putHere.x==-1) {//Check green
			for (int i = 1; i < 5; i++) {
				int checkMe = int.Parse(splitValue[i+10+islandValue*26]);
				if (checkMe < 0) {
					putHere = new Vector3(3, i, Mathf.Abs(checkMe));
					break;
				}
			}
		}
		if (putHere.x==-1) {//Check yellow
			for (int i = 1; i < 5; i++) {
				int checkMe = int.Parse(splitValue[i+15+islandValue*26]);
				if (checkMe < 0) {
					putHere = new Vector3(4, i, Mathf.Abs(checkMe));
					break;
				}
			}
		}
		if (putHere.x==-1) {//Check gray
			for (int i = 1; i < 5; i++) {
				int checkMe = int.Parse(splitValue[i+20+islandValue*26]);
				if (checkMe < 0) {
					putHere = new Vector3(5, i, Mathf.Abs(checkMe));
					break;
				}
			}
		}
		
		// The index formula matches the scans: for yellow (group 4), slot 2 on island 0 gives
		// 3*5+2 = 17, the same index the yellow loop reads with i+15.
		if (putHere.x > -1) {
			//Rewrite
			splitValue[((int)(putHere.x-1))*5 + ((int)putHere.y) + islandValue*26] = ((-((int)putHere.z))+1).ToString();
			
			string valuePutter = string.Empty;
			for (int i = 0; i < splitValue.Length; i++) {
				valuePutter = valuePutter + splitValue[i] + ",";
			}
			CombuManager.localUser.customData["iconStatus"] = valuePutter;
			
			CombuManager.localUser.Update((a,b) => {
				//Done!
			});
		}
		return putHere;
	}
	
	/// <summary>
	/// Parts of the menu appear in a fixed order: the chest pops in at once, new coins at 0.75s,
	/// total coins at 1.0s and the bonus row at 2.0s. After 2.5s the total text is replaced by the
	/// coins actually won.
	/// </summary>
	IEnumerator ShowWinnerMenu () {
		
		
		//Show the winning menu
		winningMenu.SetActive(true);
		// Starting near zero scale and tweening to 1 with OutBack makes the element overshoot
		// slightly before it settles.
		winningChestObject.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		winningChestObject.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f).SetEase(Ease.OutBack);
		// Wagers outside these tiers keep whatever sprite the chest already shows.
		switch (CryptoPlayerPrefs.GetInt("Wager"))
		{
			case 25:
				winningChestSprite.spriteName = "goldCoins_500";
				break;
			case 100:
				winningChestSprite.spriteName = "goldCoins_1000";
				break;
			case 500:
				winningChestSprite.spriteName = "goldCoins_4000";
				break;
			case 2500:
				winningChestSprite.spriteName = "goldCoins_10000";
				break;
			case 10000:
				winningChestSprite.spriteName = "goldCoins_25000";
				break;
			case 50000:
				winningChestSprite.spriteName = "goldCoins_50000";
				break;
			default:
				break;
		}
		
		
		winningNewCoinsObject.SetActive(true); //Special animation that tells how many crypto coins you got for winning
		winningNewCoinsObject.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		winningNewCoinsObject.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).SetDelay(0.75f).SetEase(Ease.OutBack);
		
		winningCoinsObject.SetActive (true); //Total coins animation
		winningCoinsObject.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		winningCoinsObject.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f).SetDelay(1.0f).SetEase(Ease.OutBack);
		
		
		
		// Both texts first show the wager, and the total is overwritten after the wait below.
		winningNewCoinsText.text = "VICTORY COINS:\n" + CryptoPlayerPrefs.GetInt("Wager").ToString();
		winningCoinsText.text = "" + CryptoPlayerPrefs.GetInt("Wager").ToString() + "COINS!";
		
		
				
		winningDestructionCoinsObject.SetActive (true);
		// Only y and z start near zero, so the row opens vertically at full width.
		winningDestructionCoinsObject.transform.localScale = new Vector3(1.0f, 0.001f, 0.001f);
		winningDestructionCoinsObject.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).SetDelay(2.0f).SetEase(Ease.OutBack);
		if (winner == 1) {
			if (randomMatch) {
				// Both halves differ only in host, so the test is just selectedLauncher not equal
				// to "0". Launcher "3" multiplies by 1.3 and any other non-zero launcher by 1.2;
				// for example 200 coins become 260 or 240.
				if ((CombuManager.localUser.customData["selectedLauncher"].ToString()!="0" && host) || (CombuManager.localUser.customData["selectedLauncher"].ToString()!="0" && !host)) {
					int coins = CryptoPlayerPrefs.GetInt("redCoinsWon");
					if ((CombuManager.localUser.customData["selectedLauncher"].ToString()=="3" && host) || (CombuManager.localUser.customData["selectedLauncher"].ToString()=="3" && !host)) {
						coins = Mathf.RoundToInt(coins * 1.3f);
					} else {
						coins = Mathf.RoundToInt(coins * 1.2f);
					}
					// The multiplied amount replaces redCoinsWon, and the total shown after the
					// wait uses it.
					CryptoPlayerPrefs.SetInt("redCoinsWon", coins);
					// The bonus shown is coins won minus the wager; for example 260 - 100 = 160.
					winningDestructionCoinsText.text = "DESTRUCTION AND\n LAUNCHER BONUS:\n" + (CryptoPlayerPrefs.GetInt("redCoinsWon") - CryptoPlayerPrefs.GetInt("Wager"));
				} else {
					winningDestructionCoinsText.text = "DESTRUCTION BONUS:\n" + (CryptoPlayerPrefs.GetInt("redCoinsWon") - CryptoPlayerPrefs.GetInt("Wager"));
				}
			} else {
				// Outside random matches no launcher multiplier is applied.
				winningDestructionCoinsText.text = "DESTRUCTION BONUS:\n" + (CryptoPlayerPrefs.GetInt("redCoinsWon") - CryptoPlayerPrefs.GetInt("Wager"));
			}
		} else {
			winningDestructionCoinsText.text = "DESTRUCTION BONUS:\n" + (CryptoPlayerPrefs.GetInt("blueCoinsWon") - CryptoPlayerPrefs.GetInt("Wager"));
		}
		
			
		// On the host the red script plays our response and the blue script the opponent's; the
		// guest swaps them. An empty response falls back to "Respect", so a chosen response of X
		// plays "WinX" or "LoseX".
		if (host) {
			if (tnetRFCscript.ourGameOverResponse == string.Empty) {
				StartCoroutine(vsRedScript.PlayResponseAnim("WinRespect"));
			} else {
				StartCoroutine(vsRedScript.PlayResponseAnim("Win" + tnetRFCscript.ourGameOverResponse));
			}
			
			if (tnetRFCscript.opponentGameOverResponse == string.Empty) {
				StartCoroutine(vsBlueScript.PlayResponseAnim("LoseRespect"));
			} else {
				StartCoroutine(vsBlueScript.PlayResponseAnim("Lose" + tnetRFCscript.opponentGameOverResponse));
			}
		} else {
			if (tnetRFCscript.opponentGameOverResponse == string.Empty) {
				StartCoroutine(vsRedScript.PlayResponseAnim("LoseRespect"));
			} else {
				StartCoroutine(vsRedScript.PlayResponseAnim("Lose" + tnetRFCscript.opponentGameOverResponse));
			}
			
			if (tnetRFCscript.ourGameOverResponse == string.Empty) {
				StartCoroutine(vsBlueScript.PlayResponseAnim("WinRespect"));
			} else {
				StartCoroutine(vsBlueScript.PlayResponseAnim("Win" + tnetRFCscript.ourGameOverResponse));
			}
		}
		// This is the only yield, so everything after it runs 2.5s after the menu opens.
		yield return new WaitForSeconds(2.5f);
		if (winner==1) {
			winningCoinsText.text = "" + CryptoPlayerPrefs.GetInt("redCoinsWon").ToString() + " COINS!";
		} else {
			winningCoinsText.text = "" + CryptoPlayerPrefs.GetInt("blueCoinsWon").ToString() + " COINS!";
		}
		
		winningVillagersObject.SetActive(true);
			
		// Outside random matches the villager row stays active but is scaled to zero, which hides
		// it.
		if (randomMatch) {
			winningVillagersObject.transform.localScale = new Vector3(1.0f, 0.001f, 0.001f);
			winningVillagersObject.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).SetDelay(1.0f).SetEase(Ease.OutBack);
			winningVillagersText.text = "+" + CryptoPlayerPrefs.GetInt("villagersAdded").ToString() + " Villagers";
		} else {
			winningVillagersObject.transform.localScale = Vector3.zero;
		}

		// leveledUp is set only by AddNewVillagers when a level is gained. AddNewVillagers must run
		// before this menu for the level-up screen to appear.
		if (leveledUp) {
			// Invoke calls the method by its name string after 0.5s.
			Invoke("ShowLevelUpMenu", 0.5f);
		}
	}
	
	/// <summary>
	/// Mirrors ShowWinnerMenu without the coin rows and without the wait. On the host the red side
	/// plays a Lose animation and the blue side a Win animation.
	/// </summary>
	void ShowLoserMenu () {
		
		losingVillagersGroup.SetActive(true);
			
		if (randomMatch) {
			losingVillagersObject.transform.localScale = new Vector3(1.0f, 0.001f, 0.001f);
			losingVillagersObject.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).SetDelay(1.0f).SetEase(Ease.OutBack);
			losingVillagersText.text = "+" + CryptoPlayerPrefs.GetInt("villagersAdded").ToString() + " Villagers";
		} else {
			losingVillagersObject.transform.localScale = Vector3.zero;
		}

		if (host) {
			if (tnetRFCscript.ourGameOverResponse == string.Empty) {
				StartCoroutine(vsRedScript.PlayResponseAnim("LoseRespect"));
			} else {
				StartCoroutine(vsRedScript.PlayResponseAnim("Lose" + tnetRFCscript.ourGameOverResponse));
			}
			
			if (tnetRFCscript.opponentGameOverResponse == string.Empty) {
				StartCoroutine(vsBlueScript.PlayResponseAnim("WinRespect"));
			} else {
				StartCoroutine(vsBlueScript.PlayResponseAnim("Win" + tnetRFCscript.opponentGameOverResponse));
			}
		} else {
			if (tnetRFCscript.opponentGameOverResponse == string.Empty) {
				StartCoroutine(vsRedScript.PlayResponseAnim("WinRespect"));
			} else {
				StartCoroutine(vsRedScript.PlayResponseAnim("Win" + tnetRFCscript.opponentGameOverResponse));
			}
			
			if (tnetRFCscript.ourGameOverResponse == string.Empty) {
				StartCoroutine(vsBlueScript.PlayResponseAnim("LoseRespect"));
			} else {
				StartCoroutine(vsBlueScript.PlayResponseAnim("Lose" + tnetRFCscript.ourGameOverResponse));
			}
		}

		if (leveledUp) {
			Invoke("ShowLevelUpMenu", 0.5f);
		}
	}

	/// <summary>
	/// won picks the larger (win) amount. Wagers outside the listed tiers add no villagers and leave
	/// villagersAdded at its previous value.
	/// </summary>
	void AddNewVillagers(bool won) {

		// Win and loss grants per wager: 25 gives 100/25, 100 gives 200/50, 500 gives 500/100,
		// 2500 gives 1000/150, 10000 gives 1500/200, and 25000 gives 2000/300.
		switch (CryptoPlayerPrefs.GetInt("Wager"))
		{
			case 25:
			if (won) {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 100;
				CryptoPlayerPrefs.SetInt("villagersAdded", 100);
			} else {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 25;
				CryptoPlayerPrefs.SetInt("villagersAdded", 25);
			}
			break;
			case 100:
			if (won) {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 200;
				CryptoPlayerPrefs.SetInt("villagersAdded", 200);
			} else {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 50;
				CryptoPlayerPrefs.SetInt("villagersAdded", 50);
			}
			break;
			case 500:
			if (won) {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 500;
				CryptoPlayerPrefs.SetInt("villagersAdded", 500);
			} else {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 100;
				CryptoPlayerPrefs.SetInt("villagersAdded", 100);
			}
			break;
			case 2500:
			if (won) {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 1000;
				CryptoPlayerPrefs.SetInt("villagersAdded", 1000);
			} else {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 150;
				CryptoPlayerPrefs.SetInt("villagersAdded", 150);
			}
			break;
			case 10000:
			if (won) {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 1500;
				CryptoPlayerPrefs.SetInt("villagersAdded", 1500);
			} else {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 200;
				CryptoPlayerPrefs.SetInt("villagersAdded", 200);
			}
			break;
			case 25000:
			if (won) {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 2000;
				CryptoPlayerPrefs.SetInt("villagersAdded", 2000);
			} else {
				CombuManager.localUser.customData["Villagers"] = int.Parse(CombuManager.localUser.customData["Villagers"].ToString()) + 300;
				CryptoPlayerPrefs.SetInt("villagersAdded", 300);
			}
			break;
		}
		// The threshold is checked once per call, so at most one level is gained even when the
		// surplus passes the next threshold.
		int newVills = int.Parse(CombuManager.localUser.customData["Villagers"].ToString());
		int villagersNeededValue = GetVillagersNeededValue();
		// Example: at level 2 with 80 villagers, a win on wager 25 gives 180, which is at least
		// 100; the level becomes 3, 80 villagers carry over and 10 Jems are added.
		if (newVills >= villagersNeededValue) {
			CombuManager.localUser.customData["Level"] = int.Parse(CombuManager.localUser.customData["Level"].ToString()) + 1;
			// Keeps the local Level pref equal to the incremented customData value.
			CryptoPlayerPrefs.SetInt("Level", int.Parse(CombuManager.localUser.customData["Level"].ToString()));

			UpdateRewardedVideoValue(int.Parse(CombuManager.localUser.customData["Level"].ToString()));
			// The surplus carries into the new level and is never negative.
			newVills = Mathf.Clamp(newVills - villagersNeededValue, 0, 999999999);
			CombuManager.localUser.customData["Villagers"] = newVills;
			CombuManager.localUser.customData["Jems"] = int.Parse(CombuManager.localUser.customData["Jems"].ToString()) + 10;

			leveledUp = true;
		}
	}
	
	/// <summary>
	/// Shows the Level that AddNewVillagers has already incremented.
	/// </summary>
	void ShowLevelUpMenu() {
		levelUpMenu.SetActive(true);
		levelUpMenu.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		levelUpMenu.transform.DOScale(Vector3.one, 0.75f).SetEase(Ease.OutBack);
		levelUpValue.text = CombuManager.localUser.customData["Level"].ToString();
	}

	/// <summary>
	/// Only levels 10-12, 20-22, 30-32 and 40-42 set a value; any other level leaves the stored
	/// rewardedVideoValue unchanged.
	/// </summary>
	void UpdateRewardedVideoValue(int a) {
		switch (a) {
		case 10:
		case 11:
		case 12:
			CryptoPlayerPrefs.SetInt("rewardedVideoValue", 50);
			break;
		case 20:
		case 21:
		case 22:
			CryptoPlayerPrefs.SetInt("rewardedVideoValue", 100);
			break;
		case 30:
		case 31:
		case 32:
			CryptoPlayerPrefs.SetInt("rewardedVideoValue", 250);
			break;
		case 40:
		case 41:
		case 42:
			CryptoPlayerPrefs.SetInt("rewardedVideoValue", 500);
			break;
		}
	}

	/// <summary>
	/// Thresholds: levels 0 and 1 need 10, levels 2 to 4 need 100, 200 and 300, levels 5 to 9 need
	/// 500 + 250 per level above 5 (level 7 needs 1000), and level 10 or higher needs 2000 + 600
	/// per level above 10 (level 12 needs 3200).
	/// </summary>
	public int GetVillagersNeededValue() {
		int level = int.Parse(CombuManager.localUser.customData["Level"].ToString());
		// Only the formula branches use this variable; the fixed tiers return directly.
		int villagersNeeded = 0;
		switch(level) {
		case 0:
		case 1:
			return 10;
		case 2:
			return 100;
		case 3:
			return 200;
		case 4:
			return 300;
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
			villagersNeeded = 500 + ((level - 5) * 250);
			return villagersNeeded;
		default:
			villagersNeeded = 2000 + ((level - 10) * 600);
			return villagersNeeded;
		}
	}
	
	public void AddWinLoseText(bool didWeWin, int ourScore, int opponentScore) {

		// A quit by the opponent overrides both the win and loss branches.
		if (opponentQuit) {
			gameOverText.text = "OPPONENT QUIT!";
			// The default of -1 makes the first message index 0. The index then rises by one per
			// quit, wraps after 7 and is kept across sessions.
			int lastQuitMessage = CryptoPlayerPrefs.GetInt("lastQuitMessage", -1) + 1;
			if (lastQuitMessage > 7) {
				lastQuitMessage = 0;
			}
			CryptoPlayerPrefs.SetInt("lastQuitMessage",lastQuitMessage);
			switch(lastQuitMessage)
			{
			case 0:
				gameOverText5.text = "A win is a win.";
				break;
			case 1:
				gameOverText5.text = "They feared you.";
				break;
			case 2:
				gameOverText5.text = "An intimidation win.";
				break;
			case 3:
				gameOverText5.text = "It was in the bag.";
				break;
			case 4:
				gameOverText5.text = "A total cake walk.";
				break;
			case 5:
				gameOverText5.text = "Watch 'em run.";
				break;
			case 6:
				gameOverText5.text = "You had it anyway.";
				break;
			case 7:
				gameOverText5.text = "Bwaaahaaahaaa!";
				break;
			}
		} else if (didWeWin) {
			// The host checks blueSideItemsDestroyed and the guest checks redSideItemsDestroyed, against 9.
			if ((host && blueSideItemsDestroyed==9) || (!host && redSideItemsDestroyed==9)) {//Extra damage messages
				if (host && blueSideItemsDestroyed==9) {
					gameOverText3.text = "BLUE DAMAGE: 100%";
				}
				if (!host && redSideItemsDestroyed==9) {
					gameOverText3.text = "RED DAMAGE: 100%";
				}
				gameOverText5.text = "TOTAL DOMINATION!!!";
			} else {
				// On a win the margin is opponentScore minus ourScore. Example: 35 against 12
				// gives 23, which shows "A pretty good win." Any margin below 10, negative ones
				// included, shows the first message.
				int damageMargin = opponentScore - ourScore;
		
				if (damageMargin < 10) {
					gameOverText5.text = "WOAH! A squeaker!";
				} else if (damageMargin < 20) {
					gameOverText5.text = "Wow, that was close!";
				} else if (damageMargin < 30) {
					gameOverText5.text = "A pretty good win.";
				} else if (damageMargin < 40) {
					gameOverText5.text = "A nice win!";
				} else if (damageMargin < 50) {
					gameOverText5.text = "A solid win!";
				} else if (damageMargin < 60) {
					gameOverText5.text = "A bigtime spanking!";
				} else if (damageMargin < 70) {
					gameOverText5.text = "Owned 'em! Bigtime!";
				} else if (damageMargin < 80) {
					gameOverText5.text = "A MAJOR beatdown!";
				} else if (damageMargin < 90) {
					gameOverText5.text = "A MASSIVE WIN!!!";
				} else {
					gameOverText5.text = "YOU CRUSHED 'EM!!!";
				}
			}
		} else {
			// On a loss, 100% applies to our own side: red for the host, blue for the guest. The
			// wording depends on whether both players share one device.
			if ((host && redSideItemsDestroyed==9) || (!host && blueSideItemsDestroyed==9)) {
				gameOverText5.text = "100% HUMILIATION!!!";
				
				if (host && redSideItemsDestroyed==9) {
					if (local2PlayerGame) {
						gameOverText2.text = "RED DAMAGE: 100%";
					} else {
						gameOverText2.text = "YOUR DAMAGE: 100%";
					}
				}
				if (!host && blueSideItemsDestroyed==9) {
					if (local2PlayerGame) {
						gameOverText2.text = "BLUE DAMAGE: 100%";
					} else {
						gameOverText2.text = "YOUR DAMAGE: 100%";
					}
				}
			} else {
				// Here the margin is reversed (ourScore minus opponentScore) and uses the same
				// bands of 10.
				int damageMargin = ourScore - opponentScore;
			
				if (damageMargin < 10) {
					gameOverText5.text = "They got SO lucky!";
				} else if (damageMargin < 20) {
					gameOverText5.text = "Awwww, just barely!";
				} else if (damageMargin < 30) {
					gameOverText5.text = "Hmm, not good.";
				} else if (damageMargin < 40) {
					gameOverText5.text = "Ouch. That hurt.";
				} else if (damageMargin < 50) {
					gameOverText5.text = "Yup, you lost.";
				} else if (damageMargin < 60) {
					gameOverText5.text = "You got spanked!";
				} else if (damageMargin < 70) {
					gameOverText5.text = "They crushed you!!";
				} else if (damageMargin < 80) {
					gameOverText5.text = "You lost, BIGTIME!!!";
				} else if (damageMargin < 90) {
					gameOverText5.text = "YOU GOT OWNED!!!";
				} else {
					gameOverText5.text = "DID YOU EVEN TRY?";
				}
			}

		}
	}
	
	/// <summary>
	/// Button 14 on either joystick always counts; buttons 0 and 1 count only in the editor.
	/// </summary>
	IEnumerator WaitForGameOverButtonPress () {
		
		bool buttonPressed = false;
		
		while(!buttonPressed) {
			if (Input.GetKeyDown(KeyCode.Joystick1Button14) || (Input.GetKeyDown(KeyCode.Joystick1Button0) && Application.isEditor) || (Input.GetKeyDown(KeyCode.Joystick1Button1) && Application.isEditor)) {
				buttonPressed = true;
			}
			if (Input.GetKeyDown(KeyCode.Joystick2Button14) || (Input.GetKeyDown(KeyCode.Joystick2Button0) && Application.isEditor) || (Input.GetKeyDown(KeyCode.Joystick2Button1) && Application.isEditor)) {
				buttonPressed = true;
			}
			yield return null;
		}
		
		// Leaves every TNet channel before ReloadGame disconnects and loads the scene.
		TNManager.LeaveAllChannels();
		ReloadGame();
	}
	
	public void ReloadGame() {

		// The opponent is told we quit only if they have not quit first, a game or pregame is
		// running, the game is online, and it is neither single-player nor local two-player.
		if (!opponentQuit) {
			if (gameActive || pregameActive) {
				if (onlineGame) {
					if(!singlePlayerGame && !local2PlayerGame) {
						tnetRFCscript.TellOpponentWeQuit();
					}
				}
			}
		}

		// Resets the mode flags and the gameStarting pref before the scene loads.
		singlePlayerGame = true;
		local2PlayerGame = false;
		CryptoPlayerPrefs.SetInt("gameStarting", 0);
		
		if (onlineGame) {
			TNManager.Disconnect();
		}
		// Reloads the volleyVillage scene, which tears down this controller.
		UnityEngine.SceneManagement.SceneManager.LoadScene("volleyVillage");
	}
	
	/// <summary>
	/// Shows the how-to-play menu in place of the main menu.
	/// </summary>
	void StartHowToPlay () {
		howToPlayMenu.SetActive(true);
		mainMenuGUI.SetActive(false);
	}
	
	/// <summary>
	/// Fills indices 0 to 8 with 1 to 9 and index 9 with 0, then shuffles only indices 0 to 8.
	/// Random.Range with int arguments excludes its maximum, so j runs from 0 to i. The result is
	/// always 1 to 9 in random order followed by 0, and the list needs at least 10 elements.
	/// </summary>
	void RandomizeRedList() {

		for (int i = 0; i < 10; i++) {
			redTargetList[i] = i+1;
		}
		redTargetList[9] = 0;

		for (int i = 8; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			var tmp = redTargetList[i];
			redTargetList[i] = redTargetList[j];
			redTargetList[j] = tmp;
		}
	}
	
	/// <summary>
	/// Same fill and shuffle as RandomizeRedList, applied to blueTargetList.
	/// </summary>
	void RandomizeBlueList () {
	
		
		for (int i = 0; i < 10; i++) {
			blueTargetList[i] = i+1;
		}
		blueTargetList[9] = 0;
		
		for (int i = 8; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			var tmp = blueTargetList[i];
			blueTargetList[i] = blueTargetList[j];
			blueTargetList[j] = tmp;
		}
	}
	
	
}
