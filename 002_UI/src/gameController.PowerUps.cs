/*
 * Runs the timed power-up cycle and the match UI effects around it: shield-warning flashes, island
 * shakes, fog banks, coin payouts, message pop-ups, the game-over response buttons, TNet creation
 * callbacks, parsing of villager data, and background loops for bot villagers and the Combu
 * check-in. WaitForNextPowerUp waits, then either announces a type and side through tnetRFCscript
 * (online) or picks them at random and calls ActivatePowerUp. ActivatePowerUp applies the effect,
 * writes an end time and starts MonitorPowerUpLeft or MonitorPowerUpRight. The monitor counts
 * down, undoes the effect and, offline or on the host, starts NextPowerUpTimer to keep the cycle
 * going. These methods share activePowerUpType, activePowerUpSide, powerUpEndTime and
 * onlinePowerUpEndTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using TNet;
using Random=UnityEngine.Random;
using UnityEngine.Advertisements;

public partial class gameController : MonoBehaviour {
	
	/// <summary>
	/// Blinks the left shield count red and light grey every 0.3 s, a 0.6 s cycle, for as long as
	/// blueBuildingsActive is exactly 1. The condition is only checked once per cycle, so the
	/// blinking can run up to 0.6 s after the count changes. The warning light turns on only for a
	/// non-host in a game that isn't local two-player. It is switched off each cycle and again on
	/// exit, so it is never left on.
	/// </summary>
	IEnumerator FlashShieldsLeftText() {
	
		while (blueBuildingsActive == 1) {
			shieldsLeftText.color = Color.red;
			if (!host && !local2PlayerGame) {
				warningLight.SetActive(true);
			}
			yield return new WaitForSeconds(0.3f);
			shieldsLeftText.color = new Vector4(0.93f, 0.93f, 0.93f, 1f);
			warningLight.SetActive(false);
			yield return new WaitForSeconds(0.3f);
		}
		warningLight.SetActive(false);
	}
	
	/// <summary>
	/// Mirror of FlashShieldsLeftText for the right side: it watches redBuildingsActive, and the
	/// warning light turns on only for the host in a game that isn't local two-player.
	/// </summary>
	IEnumerator FlashShieldsRightText() {
		while (redBuildingsActive == 1) {
			if (host && !local2PlayerGame) {
				warningLight.SetActive(true);
			}
			shieldsRightText.color = Color.red;
			yield return new WaitForSeconds(0.3f);
			warningLight.SetActive(false);
			shieldsRightText.color = new Vector4(0.93f, 0.93f, 0.93f, 1f);
			yield return new WaitForSeconds(0.3f);
		}
		warningLight.SetActive(false);
	}

	/// <summary>
	/// Shakes the island for 1 s on X and Z only (Y strength 0), with vibrato 15, randomness 30, no
	/// snapping, and fade-out on.
	/// </summary>
	public void ShakeLeftIsland() {
		playerGroupLeft.transform.DOShakePosition(1f, new Vector3(0.35f, 0.0f, 0.35f), 15, 30.0f, false, true);
	}
	public void ShakeRightIsland() {
		playerGroupRight.transform.DOShakePosition(1f, new Vector3(0.35f, 0.0f, 0.35f), 15, 30.0f, false, true);
	}

	/// <summary>
	/// Picks one of three fog banks by mode. Local two-player uses the 2P bank, a guest gets the
	/// transparent bank and the host the normal one. The right side reverses this, so the host gets
	/// the transparent bank there. DontRequireReceiver lets children without GrowCloud ignore the
	/// broadcast instead of logging errors.
	/// </summary>
	public void ShowLeftClouds() {
		if (local2PlayerGame) {
			leftFogBank2P.SetActive(true);
			leftFogBank2P.BroadcastMessage("GrowCloud", SendMessageOptions.DontRequireReceiver);
		} else if (!host) {
			leftFogBankTransp.SetActive(true);
			leftFogBankTransp.BroadcastMessage("GrowCloud", SendMessageOptions.DontRequireReceiver);
		} else {
			leftFogBank.SetActive(true);
			leftFogBank.BroadcastMessage("GrowCloud", SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// The bank is set active even when hiding it, so the HideCloud broadcast reaches its children
	/// whatever state they were left in. Bank choice matches ShowLeftClouds.
	/// </summary>
	public void HideLeftClouds() {
		if (local2PlayerGame) {
			leftFogBank2P.SetActive(true);
			leftFogBank2P.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
		} else if (!host) {
			leftFogBankTransp.SetActive(true);
			leftFogBankTransp.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
		} else {
			leftFogBank.SetActive(true);
			leftFogBank.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Same bank choice as ShowLeftClouds, but here the host, not the guest, gets the transparent
	/// bank.
	/// </summary>
	public void ShowRightClouds() {
		if (local2PlayerGame) {
			rightFogBank2P.SetActive(true);
			rightFogBank2P.BroadcastMessage("GrowCloud", SendMessageOptions.DontRequireReceiver);
		} else if (host) {
			rightFogBankTransp.SetActive(true);
			rightFogBankTransp.BroadcastMessage("GrowCloud", SendMessageOptions.DontRequireReceiver);
		} else {
			rightFogBank.SetActive(true);
			rightFogBank.BroadcastMessage("GrowCloud", SendMessageOptions.DontRequireReceiver);
		}
	}
	public void HideRightClouds() {
		if (local2PlayerGame) {
			rightFogBank2P.SetActive(true);
			rightFogBank2P.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
		} else if (host) {
			rightFogBankTransp.SetActive(true);
			rightFogBankTransp.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
		} else {
			rightFogBank.SetActive(true);
			rightFogBank.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// The sign of a picks the audio source: 1 plays the hit on the right and -1 on the left. Any
	/// other value, 0 included, plays nothing, because both checks use exact float equality.
	/// </summary>
	void DelayHitSound(float a) {
		if (a==1) {
			audioRight.PlayOneShot(snd_hit);
		}
		if (a==-1) {
			audioLeft.PlayOneShot(snd_hit);
		}
	}
	
	/// <summary>
	/// An earlier RFC object is only deactivated, not destroyed, before a fresh one is instantiated
	/// and its tnetRFC component cached. With announceToRFC false the new script is loaded
	/// silently; otherwise it announces itself as guest or host.
	/// </summary>
	public void LoadRFCscript(bool isGuest = false, bool announceToRFC = true) {
		if (tnetRFCobject) {
			tnetRFCobject.SetActive(false);
		}
		tnetRFCobject = Instantiate(tnetRFCprefab);
		tnetRFCscript = tnetRFCobject.GetComponent<tnetRFC>();
		
		if (!announceToRFC) {
			return;
		}
		
		if (isGuest) {
			tnetRFCscript.AnnounceGuestLoadedRFC();
		} else {
			tnetRFCscript.AnnounceHostLoadedRFC();
		}
	}

	/// <summary>
	/// Applies the effect for activePowerUpType (0 fog, 1 sleep, 2 speed-up) and sets how long it
	/// lasts: 15, 10 or 20 s. Side 1 means right; every other value is treated as left. For
	/// example, an offline speed-up at Time.time 42 sets powerUpEndTime to 62. A type outside 0 to
	/// 2 applies no effect and leaves the end time as it was, but a monitor still starts.
	/// </summary>
	void ActivatePowerUp() {
		switch (activePowerUpType) {
			case 0: //fog
				if (activePowerUpSide == 1) {
					rightFogActive = 1;
					ShowRightClouds();
				} else {
					leftFogActive = 1;
					ShowLeftClouds();
				}
				
				if (onlineGame) {
					// Online games time power-ups on TNManager.time so both peers count down
					// against the same clock; offline uses Time.time in powerUpEndTime.
					onlinePowerUpEndTime = TNManager.time + 15; //15 buffer powerup time
				} else {
					powerUpEndTime = Time.time + 15; //15 buffer powerup time
				}
				break;
			case 1: //mega sleep
				if (activePowerUpSide == 1) {
					// Sleep on side 1 acts on the blue villagers: it also enables the blue repair
					// collider and drops the repair icon's alpha to 0.5.
					blueVillagers.BroadcastMessage("StartSleeping", false, SendMessageOptions.DontRequireReceiver);
					blueRepairCollider.enabled = true;
					blueRepairIconMaterial.color = new Vector4(1f, 1f, 1f, 0.5f);
					blueSleepingActive = true;
				} else {
					redVillagers.BroadcastMessage("StartSleeping", false, SendMessageOptions.DontRequireReceiver);
					redRepairCollider.enabled = true;
					redRepairIconMaterial.color = new Vector4(1f, 1f, 1f, 0.5f);
					redSleepingActive = true;
				}
				
				if (onlineGame) {
					onlinePowerUpEndTime = TNManager.time + 10; //10 buffer powerup time
				} else {
					powerUpEndTime = Time.time + 10; //10 buffer powerup time
				}
				break;
			case 2: //speed up
				if (activePowerUpSide == 1) {
					// Speed-up maps the other way from sleep: side 1 speeds up the red villagers
					// and any other side the blue ones.
					redVillagers.BroadcastMessage("SpeedUpVillager", false, SendMessageOptions.DontRequireReceiver);
				} else {
					blueVillagers.BroadcastMessage("SpeedUpVillager", false, SendMessageOptions.DontRequireReceiver);
				}
				
				if (onlineGame) {
					onlinePowerUpEndTime = TNManager.time + 20; //20 buffer powerup time
				} else {
					powerUpEndTime = Time.time + 20; //20 buffer powerup time
				}
				break;
		}
		
		if (activePowerUpSide == 1) {
			StartCoroutine(MonitorPowerUpRight());
		} else {
			StartCoroutine(MonitorPowerUpLeft());
		}
	}
	
	/// <summary>
	/// Shows the left power-up meter by growing it in Y from 0.01 to 1 over 0.3 s. All three icons
	/// are hidden and then the one for the current type is shown, so no icon from an earlier
	/// power-up stays visible. powerupActive is cleared when the meter opens, not when the
	/// countdown ends.
	/// </summary>
	IEnumerator MonitorPowerUpLeft() {
		if (onlineGame) {
			powerUpMeterGroupLeft.transform.localPosition = new Vector3(0f, -88f, 0f);
		}
		
		powerUpMeterGroupLeft.SetActive(true);
		powerUpMeterGroupLeft.transform.localScale = new Vector3(1f, 0.01f, 1f);
		
		powerUpMeterGroupLeft.transform.DOScaleY(1, 0.3f).SetEase(Ease.OutBack);

		powerUpIconFogLeft.SetActive(false);
		powerUpIconSleepLeft.SetActive(false);
		powerUpIconSpeedUpLeft.SetActive(false);
	
		powerupActive = false;

		switch (activePowerUpType) {
		case 0:
			powerUpIconFogLeft.SetActive(true);
			break;
		case 1:
			powerUpIconSleepLeft.SetActive(true);
			break;
		case 2:
			powerUpIconSpeedUpLeft.SetActive(true);
			break;
		}

		if (onlineGame) {
			// The monitor reads the same onlinePowerUpEndTime or powerUpEndTime written in ActivatePowerUp, so a new power-up
			// started before this loop ends extends or shortens this countdown.
			while ((onlinePowerUpEndTime) > TNManager.time) {
				yield return new WaitForFixedUpdate();//can't find an alternative

				// Truncating and then adding 1 gives a countdown that reads 1 in its last second
				// instead of 0. With 4.3 s left it shows 5, and with 0.2 s left it shows 1.
				powerUpTimertextLeft.text = "" + ((int)(onlinePowerUpEndTime - TNManager.time + 1)).ToString();
			}
		} else {
			while ((powerUpEndTime) > Time.time) {
				yield return new WaitForFixedUpdate();//can't find an alternative

				powerUpTimertextLeft.text = "" + ((int)(powerUpEndTime - Time.time + 1)).ToString();
			}
		}
		
		// The effect is undone by reading activePowerUpType and activePowerUpSide as they are now, so they must not change
		// before the countdown finishes or the wrong side's effect is cleared.
		switch (activePowerUpType) {
		// Undoes the effect on the same team that ActivatePowerUp changed. Fog clears its flag and
		// hides the clouds. Sleep and speed-up both send NormalSpeedVillager, to blue and red
		// respectively when the side is 1.
		case 0:
			if (activePowerUpSide == 1) {
				rightFogActive = 0;
				HideRightClouds();
			} else {
				leftFogActive = 0;
				HideLeftClouds();
			}
			break;
		case 1:
			if (activePowerUpSide == 1) {
				blueVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			} else {
				redVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			}
			break;
		case 2:
			if (activePowerUpSide == 1) {
				redVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			} else {
				blueVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			}
			break;
		}

		// Only an offline game or the host schedules the next power-up, so a guest never starts a
		// cycle of its own. The `onlineGame &&` part adds nothing, because the first test already
		// covers offline games.
		if (!onlineGame || (onlineGame && host)) {
			StartCoroutine(NextPowerUpTimer());
		}

		// Collapses the meter with a 0.3 s tween and waits that same 0.3 s before deactivating it,
		// so the tween can finish.
		powerUpMeterGroupLeft.transform.DOScaleY(0.01f, 0.3f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(0.3f);
		powerUpMeterGroupLeft.SetActive(false);
		
		// Both sleeping flags are cleared whichever side slept.
		blueSleepingActive = false;
		redSleepingActive = false;
	}
	
	/// <summary>
	/// Mirror of MonitorPowerUpLeft using the right meter, icons and timer text. It reads and
	/// undoes the same shared power-up state.
	/// </summary>
	IEnumerator MonitorPowerUpRight() {
		if (onlineGame) {
			powerUpMeterGroupRight.transform.localPosition = new Vector3(0f, -88f, 0f);
		}
		
		powerUpMeterGroupRight.SetActive(true);
		powerUpMeterGroupRight.transform.localScale = new Vector3(1f, 0.01f, 1f);
		
		powerUpMeterGroupRight.transform.DOScaleY(1, 0.3f).SetEase(Ease.OutBack);

		powerUpIconFogRight.SetActive(false);
		powerUpIconSleepRight.SetActive(false);
		powerUpIconSpeedUpRight.SetActive(false);
	
		powerupActive = false;

		switch (activePowerUpType) {
		case 0:
			powerUpIconFogRight.SetActive(true);
			break;
		case 1:
			powerUpIconSleepRight.SetActive(true);
			break;
		case 2:
			powerUpIconSpeedUpRight.SetActive(true);
			break;
		}

		if (onlineGame) {
			while ((onlinePowerUpEndTime) > TNManager.time) {
				yield return new WaitForFixedUpdate();//can't find an alternative

				powerUpTimertextRight.text = "" + ((int)(onlinePowerUpEndTime - TNManager.time + 1)).ToString();
			}
		} else {
			while ((powerUpEndTime) > Time.time) {
				yield return new WaitForFixedUpdate();//can't find an alternative

				powerUpTimertextRight.text = "" + ((int)(powerUpEndTime - Time.time + 1)).ToString();
			}
		}
		
		switch (activePowerUpType) {
		case 0:
			if (activePowerUpSide == 1) {
				rightFogActive = 0;
				HideRightClouds();
			} else {
				leftFogActive = 0;
				HideLeftClouds();
			}
			break;
		case 1:
			if (activePowerUpSide == 1) {
				blueVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			} else {
				redVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			}
			break;
		case 2:
			if (activePowerUpSide == 1) {
				redVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			} else {
				blueVillagers.BroadcastMessage("NormalSpeedVillager", false, SendMessageOptions.DontRequireReceiver);
			}
			break;
		}

		if (!onlineGame || (onlineGame && host)) {
			StartCoroutine(NextPowerUpTimer());
		}

		powerUpMeterGroupRight.transform.DOScaleY(0.01f, 0.3f).SetEase(Ease.InBack);
		yield return new WaitForSeconds(0.3f);
		powerUpMeterGroupRight.SetActive(false);
		
		blueSleepingActive = false;
		redSleepingActive = false;
	}

	/// <summary>
	/// Online, it waits newPowerUpTime seconds and then only announces the type and side supplied
	/// by the caller; the announcement is left to start the effect. Offline, it waits a fixed 10 s
	/// and rolls its own values. In both modes, gameActive is checked after the wait, so a game
	/// that ended in the meantime gets no power-up.
	/// </summary>
	public IEnumerator WaitForNextPowerUp(long newPowerUpTime = -1, int newPowerUpType = -1, int newPowerUpSide = -1) {//X seconds between powerups, bypass by applying provided values in TNet mode
		if (onlineGame) {
			yield return new WaitForSeconds(newPowerUpTime);

			if (gameActive) {
				tnetRFCscript.AnnouncePowerup(newPowerUpType, newPowerUpSide);
			}
		} else {
			yield return new WaitForSeconds(10);

			if (gameActive) {
				// Rounding a float in [0, 2.99] gives 0 for [0, 0.5), 1 for [0.5, 1.5) and 2 for
				// [1.5, 2.99]. That is roughly 17%, 33% and 50%, so speed-up comes up most often.
				activePowerUpType = Mathf.RoundToInt(Random.Range(0f, 2.99f));
				// The int overload of Random.Range excludes its upper bound: Range(0, 2) gives 0 or 1,
				// so the side is -1 or 1.
				activePowerUpSide = Random.Range(0, 2) * 2 - 1;
				ActivatePowerUp();
			}
		}
	}

	/// <summary>
	/// Recomputes red's winnings from scratch rather than adding to them. The old value is parsed
	/// from the displayed text only to choose the flash colour, so that text must hold an integer.
	/// The base is 10% of the wager for each blue building lost below 10. For a wager of 100,
	/// blueBuildingsActive 7 and blueSideItemsDestroyed 6, the base is 30 and the bonus is 20 + 14,
	/// which stores 64 in redCoinsWon.
	/// </summary>
	public void UpdateRedCoins() {
		int earnings;
		int lastRedCoinTotal = int.Parse(redCoinTotalText.text);
		
		int redLoss = 10 - blueBuildingsActive;
		earnings = (int)(redLoss * 0.1f *  CryptoPlayerPrefs.GetInt("Wager"));
		// Bonus by blueSideItemsDestroyed: 1..4 adds 5% of the wager per step (blueSideItemsDestroyed = 4 gives 20); 5..8 adds 20% plus 7%
		// per step beyond 4 (blueSideItemsDestroyed = 8 gives 48 on a wager of 100); 9 adds the full wager; any other
		// value adds nothing.
		switch (blueSideItemsDestroyed) {
		case 1:
		case 2:
		case 3:
		case 4:
			earnings += (int)(blueSideItemsDestroyed * 0.05f *  CryptoPlayerPrefs.GetInt("Wager"));
			break;
		case 5:
		case 6:
		case 7:
		case 8:
			earnings += (int)((0.2f *  CryptoPlayerPrefs.GetInt("Wager"))+((blueSideItemsDestroyed-4) * 0.07f *  CryptoPlayerPrefs.GetInt("Wager")));
			break;
		case 9:
			earnings +=  CryptoPlayerPrefs.GetInt("Wager");
			break;
		}
		CryptoPlayerPrefs.SetInt("redCoinsWon",earnings);
		redCoinTotalText.text = earnings.ToString();
		
		//visual flash
		if (earnings > lastRedCoinTotal) {
			redCoinTotalText.color = new Vector4(0f, 1f, 0f, 1f);
		} else if (earnings < lastRedCoinTotal) {
			redCoinTotalText.color = new Vector4(1f, 0f, 0f, 1f);
		}
		//BOUNCE
		redCoinTotalTextObject.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
		redCoinTotalTextObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.InOutBack);
		
		//reset color
		StartCoroutine(WaitForRedCoin());
	}
	
	/// <summary>
	/// The 0.5 s wait matches the bounce tween, so the colour resets as the bounce ends.
	/// </summary>
	IEnumerator WaitForRedCoin() {
		yield return new WaitForSeconds(0.5f);
		redCoinTotalText.color = new Vector4(0.93f, 0.93f, 0.93f, 1f);
	}
	
	public void UpdateBlueCoins() {
		int earnings;
		int lastBlueCoinTotal = int.Parse(blueCoinTotalText.text);
		
		// Mirrors UpdateRedCoins: blue's base payout comes from red buildings lost, and the bonus
		// tiers are driven by redSideItemsDestroyed.
		int blueLoss = 10 - redBuildingsActive;
		// For example, with redBuildingsActive at 10 the base is 0, and only the item bonus can
		// pay out.
		earnings = (int)(blueLoss * 0.1f *  CryptoPlayerPrefs.GetInt("Wager"));
		switch (redSideItemsDestroyed) {
		case 1:
		case 2:
		case 3:
		case 4:
			earnings += (int)(redSideItemsDestroyed * 0.05f *  CryptoPlayerPrefs.GetInt("Wager"));
			break;
		case 5:
		case 6:
		case 7:
		case 8:
			earnings += (int)((0.2f *  CryptoPlayerPrefs.GetInt("Wager"))+((redSideItemsDestroyed-4) * 0.07f *  CryptoPlayerPrefs.GetInt("Wager")));
			break;
		case 9:
			earnings +=  CryptoPlayerPrefs.GetInt("Wager");
			break;
		}
		CryptoPlayerPrefs.SetInt("blueCoinsWon",earnings);
		blueCoinTotalText.text = earnings.ToString();
		
		//visual flash
		if (earnings > lastBlueCoinTotal) {
			blueCoinTotalText.color = new Vector4(0f, 1f, 0f, 1f);
		} else if (earnings < lastBlueCoinTotal) {
			blueCoinTotalText.color = new Vector4(1f, 0f, 0f, 1f);
		}
		//BOUNCE
		blueCoinTotalTextObject.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
		blueCoinTotalTextObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.InOutBack);
		
		//reset color
		StartCoroutine(WaitForBlueCoinText());
	}
	
	IEnumerator WaitForBlueCoinText() {
		yield return new WaitForSeconds(0.5f);
		blueCoinTotalText.color = new Vector4(0.93f, 0.93f, 0.93f, 1f);
	}
	
	/// <summary>
	/// Opens the message by growing it in Y over 0.5 s, with or without its background. With
	/// fadeout set, the whole group is hidden after 3 s; otherwise it stays up until something else
	/// closes it.
	/// </summary>
	public void ShowGeneralMessage(string message, bool noBackground = false, bool fadeout = false) {
		generalMessageGroup.SetActive(true);
		if (noBackground) {
			generalMessageBG.SetActive(false);
		} else {
			generalMessageBG.SetActive(true);
		}
		generalMessageObject.transform.localScale = new Vector3(1f, 0.01f, 1f);
		generalMessageObject.transform.DOScaleY(1, 0.5f).SetEase(Ease.OutBack);
		generalMessageText.text = message;	
		
		if (fadeout) {
			StartCoroutine(HideGeneralMessage());
		}
	}
	
	public IEnumerator HideGeneralMessage() {
		yield return new WaitForSeconds(3f);
		generalMessageGroup.SetActive(false);
	}
	
	/// <summary>
	/// Disables the colliders on all three response buttons, so only one response can be chosen and
	/// sent through tnetRFCscript. They are not re-enabled here.
	/// </summary>
	public void SelectGameOverResponse(string playerResponse) {
		Collider myCol = responseDisrespectButton.GetComponent<Collider>();
		myCol.enabled = false;
		myCol = responseNeutralButton.GetComponent<Collider>();
		myCol.enabled = false;
		myCol = responseRespectButton.GetComponent<Collider>();
		myCol.enabled = false;
		
		tnetRFCscript.OurGameOverResponse(playerResponse);
	}
	
	/// <summary>
	/// Sets fixed positions rather than exchanging the current ones, so calling it twice leaves the
	/// GUIs swapped.
	/// </summary>
	void SwapPlayerGUI() {
		leftPlayerGUI.transform.localPosition = new Vector3(548f, 20f, 0f);
		rightPlayerGUI.transform.localPosition = new Vector3(-541f, 20f, 0f);
	}
	
	/// <summary>
	/// TNet creation callbacks marked [RCC]: each one instantiates the prefab and places it at the
	/// given position and rotation.
	/// </summary>
	[RCC]
	static GameObject AddRebuildStatusNow (GameObject prefab, Vector3 pos, Quaternion rot) {
		GameObject go = UnityTools.Instantiate(prefab);
		Transform t = go.transform;
		t.position = pos;
		t.rotation = rot;
		return go;
	}
	
	[RCC]
	static GameObject AddLauncherNow (GameObject prefab, Vector3 pos, Quaternion rot) {
		GameObject go = UnityTools.Instantiate(prefab);
		Transform t = go.transform;
		t.position = pos;
		t.rotation = rot;
		return go;
	}
	
	/// <summary>
	/// Appends myVillager to the instance name, so each villager's name ends in its index.
	/// </summary>
	[RCC]
	static GameObject AddVillagerNow (GameObject prefab, Vector3 pos, Quaternion rot, int myVillager) {
		GameObject go = UnityTools.Instantiate(prefab);
		go.name += myVillager.ToString();
		Transform t = go.transform;
		t.position = pos;
		t.rotation = rot;
		return go;
	}
	
	/// <summary>
	/// Reads one island's record from vData. The island is picked by its letter, where playerIsland
	/// 0 is 'A'; the letter is followed by one separator character, then digits at even offsets.
	/// For vData "A:0,1,2,3,4B:..." and island 0, the segment is "0,1,2,3,4". That gives villager1
	/// to villager4 and a mascot digit of 4, which becomes mascot5. Each digit must be a single
	/// numeric character, or int.Parse throws.
	/// </summary>
	public void ExtractVillagers(bool asRed, int playerIsland, string vData) {//setting survivor data based on player
		int segmentLength = 0;
		int indexOfIsland = vData.IndexOf((char)(65+playerIsland));//65 is "A"
		
		// Segment length runs up to the next island's letter; for the last island, or one whose
		// next letter the data lacks, the segment runs to the end of the string.
		if (vData.IndexOf((char)(65 + playerIsland + 1)) > -1) {
			segmentLength = vData.IndexOf((char)(65 + playerIsland + 1)) - indexOfIsland;
		} else {
			segmentLength = vData.Length - indexOfIsland;
		}
		
		vData = vData.Substring(indexOfIsland + 2, segmentLength - 2);//remove the island letter and colon
		
		String villagerName1 = "";
		String villagerName2 = "";
		String villagerName3 = "";
		String villagerName4 = "";
		for (int i = 0 ; i < 4 ; i++) {
			switch (i) {
			case 0:
				villagerName1 = "villager" + (1 + int.Parse(vData.Substring((i * 2), 1)));
				break;
			case 1:
				villagerName2 = "villager" + (1 + int.Parse(vData.Substring((i * 2), 1)));
				break;
			case 2:
				villagerName3 = "villager" + (1 + int.Parse(vData.Substring((i * 2), 1)));
				break;
			case 3:
				villagerName4 = "villager" + (1 + int.Parse(vData.Substring((i * 2), 1)));
				break;
			}
		}
		
		// Only the mascot digit is clamped, to 0..5, so the mascot name is always mascot1 to
		// mascot6; villager digits are not limited.
		int mascotInt = Mathf.Clamp(int.Parse(vData.Substring(8, 1)), 0, 5) + 1;
		String mascotName = "mascot" + mascotInt;
		
		if (asRed) {//red
			CryptoPlayerPrefs.SetString("redVillager1",villagerName1);
			CryptoPlayerPrefs.SetString("redVillager2",villagerName2);
			CryptoPlayerPrefs.SetString("redVillager3",villagerName3);
			CryptoPlayerPrefs.SetString("redVillager4",villagerName4);
			CryptoPlayerPrefs.SetString("redMascot",mascotName);
		} else {//blue
			CryptoPlayerPrefs.SetString("blueVillager1",villagerName1);
			CryptoPlayerPrefs.SetString("blueVillager2",villagerName2);
			CryptoPlayerPrefs.SetString("blueVillager3",villagerName3);
			CryptoPlayerPrefs.SetString("blueVillager4",villagerName4);
			CryptoPlayerPrefs.SetString("blueMascot",mascotName);
		}
	}

	/// <summary>
	/// Looks up the two mascot positions by object name and caches their villagerMenuVersion
	/// components. A non-host turns them to fixed yaws of 180 and 90 degrees.
	/// </summary>
	void FindMascots() {//villager objects, placed in scene. locate them by name
		GameObject tempObj = GameObject.Find("redMascotPosition");
		if (!host) {
			tempObj.transform.localEulerAngles = new Vector3(0, 180, 0);
		}
		vsRedScript = tempObj.GetComponentInChildren<villagerMenuVersion>();

		tempObj = GameObject.Find("blueMascotPosition");
		if (!host) {
			tempObj.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
		vsBlueScript = tempObj.GetComponentInChildren<villagerMenuVersion>();
	}
	
	/// <summary>
	/// Every 60 s while the object is active, it refreshes the Combu local user. The callback
	/// ignores the result.
	/// </summary>
	public IEnumerator CombuCheckin() {
		while (this.gameObject.activeSelf) {
			yield return new WaitForSeconds(60);
			Combu.CombuManager.localUser.Update((bool success, string message) => {
			});
		}
	}
	
	/// <summary>
	/// Bot helper for red. After a 10 s delay it polls every 1 to 2 s for a change in
	/// redBuildingsActive. When the count reaches 10, it calls UpdateRedBuilders every 1 to 2.5 s
	/// until totalRedBuilders is 0; that inner loop doesn't check gameActive or see further changes
	/// in the count. Any other change makes it re-run UpdateVillagerSelectionForAI.
	/// </summary>
	IEnumerator VillagerManagementForRedBot() {
		yield return new WaitForSeconds(10);
		int lastRedBuildingsActive = redBuildingsActive;
		while (gameActive) {
			if (redBuildingsActive != lastRedBuildingsActive) {
				lastRedBuildingsActive = redBuildingsActive;
				if (redBuildingsActive == 10) {
					while (totalRedBuilders > 0) {
						UpdateRedBuilders();
						yield return new WaitForSeconds(Random.Range(1f, 2.5f));
					}
				} else {
					UpdateVillagerSelectionForAI();
				}
			}
			yield return new WaitForSeconds(Random.Range(1f, 2f));
		}
	}
	
	/// <summary>
	/// Mirror of VillagerManagementForRedBot for blue, using blueBuildingsActive, totalBlueBuilders
	/// and UpdateBlueBuilders.
	/// </summary>
	IEnumerator VillagerManagementForBlueBot() {
		yield return new WaitForSeconds(10);
		int lastBlueBuildingsActive = blueBuildingsActive;
		while (gameActive) {
			if (blueBuildingsActive != lastBlueBuildingsActive) {
				lastBlueBuildingsActive = blueBuildingsActive;
				if (blueBuildingsActive == 10) {
					while (totalBlueBuilders > 0) {
						UpdateBlueBuilders();
						yield return new WaitForSeconds(Random.Range(1f, 2.5f));
					}
				} else {
					UpdateVillagerSelectionForAI();
				}
			}
			yield return new WaitForSeconds(Random.Range(1f, 2f));
		}
	}
}
