/*
 * Drives the computer-controlled blue side in a match. It picks a target among the red buildings,
 * red side items or power-up crates, then sets a turret heading and launch power with an error
 * that depends on skill tier. It fires through the left launcher control and decides when to speed
 * up its own rebuild. BlueBotPlaying is the main coroutine: it starts the turret smoothing, then
 * fires once per pass while gameActive, with AimBlueLauncher, WaitForBlueReload,
 * PowerUpAvailableForBlue and FindClosestRedTarget changing the target between shots. They share
 * class state: currentBlueTarget (0–9 a slot of blueTargetList, 10 the right crate, 11 the left
 * crate, -1 none), blueItemTarget, blueShotsAtTarget, and the blueIsAiming and blueIsReloading
 * flags that hold back firing. InitializeRedBuildings builds the red buildings and cannonballs
 * from prefabs, and the bot waits until blue buildings exist before reading any positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public partial class gameController : MonoBehaviour {

	/// <summary>
	/// Runs once per call for the whole match: skill setup, a first target and aim, then one shot
	/// per pass of the gameActive loop.
	/// </summary>
	IEnumerator BlueBotPlaying() {
		int tempPlayerLevel = 0;
		// Offline users read the level from CryptoPlayerPrefs with default 1; others read it from
		// the account's custom data, where int.Parse throws if the stored text is not a whole
		// number.
		if (Combu.CombuManager.localUser.state.ToString() == "Offline") {
			tempPlayerLevel = CryptoPlayerPrefs.GetInt ("Level", 1);
		} else {
			tempPlayerLevel = int.Parse(Combu.CombuManager.localUser.customData["Level"].ToString());
		}

		// Skill tier botSkillTier from the player's level: below 6 gives 0, 6 to 15 gives 1, 16 to 25 gives
		// 2, 26 and up gives 3. A higher tier aims tighter and re-targets sooner.
		if(tempPlayerLevel<6) {
			botSkillTier = 0;
		} else if(tempPlayerLevel>=6 && tempPlayerLevel<16) {
			botSkillTier = 1;
		} else if(tempPlayerLevel>=16 && tempPlayerLevel<26) {
			botSkillTier = 2;
		} else {
			botSkillTier = 3;
		}

		// The turret smoothing runs alongside for as long as blueLauncher is active.
		StartCoroutine (HandleBlueLauncherRotation ());
		// The launcher position is read from blueBuildingsGroup[0] below, so frames pass until
		// that object exists.
		while(blueBuildingsGroup[0] == null) {
			yield return null;
		}
		// blueTargets[a] holds the aim coordinates for list slot a; AimBlueLauncher uses x as
		// launch power and y as turret angle.
		for(int a = 0; a < 10; a++) {
			blueTargets[a] = targetLoc[redBuildingsHex[blueTargetList[a]]];
		}
        Vector3 launcherPos = blueBuildingsGroup[0].transform.position;
		// The three nearest distances so far, kept in order x < y < z, with 5000 as an empty
		// marker; each closer distance shifts the larger ones down. For example, distances 30, 20,
		// 25 arriving in that order end as x = 20, y = 25, z = 30, with closest3Buildings holding
		// the matching indices.
		Vector3 closest3Distances = new Vector3 (5000f, 5000f, 5000f);
		Vector3 closest3Buildings = Vector3.zero;
        float targetDistance = 0f;
		for(int y = 0; y < 10; y++) {
            // At 5, y is set to 7 and the loop increment moves it to 8, so indices 5, 6 and 7 are
            // never ranked and seven buildings (0–4, 8, 9) compete.
            if (y == 5)
            {
                y = 7;
                continue;
            }
            targetDistance = Vector3.Distance(launcherPos, redBuildingsGroup[y].transform.position);
			if(targetDistance<closest3Distances.x) {
				closest3Distances.z = closest3Distances.y;
				closest3Distances.y = closest3Distances.x;
				closest3Distances.x = targetDistance;
				closest3Buildings.z = closest3Buildings.y;
				closest3Buildings.y = closest3Buildings.x;
				closest3Buildings.x = y;
			} else if (targetDistance < closest3Distances.y) {
				closest3Distances.z = closest3Distances.y;
				closest3Distances.y = targetDistance;
				closest3Buildings.z = closest3Buildings.y;
				closest3Buildings.y = y;
			} else if (targetDistance < closest3Distances.z) {
				closest3Distances.z = targetDistance;
				closest3Buildings.z = y;
			}
        }
        // Random.Range with int bounds excludes 3, so each of the three nearest has a one-in-three
        // chance.
        switch (Random.Range(0, 3))
        {
            case 0:
                currentBlueTarget = (int)closest3Buildings.x;
                break;
            case 1:
                currentBlueTarget = (int)closest3Buildings.y;
                break;
            case 2:
                currentBlueTarget = (int)closest3Buildings.z;
                break;
        }
        // The first aim starts before any firing; the 0.75 s wait lets it run before the reload
        // checks begin.
        StartCoroutine (AimBlueLauncher ());
        yield return new WaitForSeconds (0.75f);
		// Every 0.1 s during a reload, a building target whose health is no longer 1, or a crate
		// target whose group has gone inactive, resets the shot count, picks a new target and
		// re-aims. WaitForBlueReload runs the same checks at the same time.
		while (blueIsReloading) {
			yield return new WaitForSeconds (0.1f);
			if (currentBlueTarget < 10) {
				if (redBuildingHealth [blueTargetList [currentBlueTarget]] != 1) {
					blueShotsAtTarget = 0;
					FindClosestRedTarget ();
					StartCoroutine (AimBlueLauncher ());
				}
			} else if ((!powerUpGroupRight.activeSelf && currentBlueTarget == 10) || (!powerUpGroupLeft.activeSelf && currentBlueTarget == 11)) {
				currentBlueTarget = 0;
				blueShotsAtTarget = 0;
				FindClosestRedTarget ();
				StartCoroutine (AimBlueLauncher ());
			}
		}
		while (!gameActive) {
			yield return null;
		}
		// A random delay of 0.2–0.75 s after the match starts, so the first shot does not come at
		// a fixed moment.
		yield return new WaitForSeconds (Random.Range (0.2f, 0.75f));
		while (gameActive) {
            // blueIsAiming is true while an aim is in progress. Do not fire until both the reload and any
            // aim have finished.
            while (blueIsReloading || blueIsAiming)
            {
				yield return new WaitForSeconds (0.1f);
				if (currentBlueTarget < 10) {
					if (redBuildingHealth [blueTargetList [currentBlueTarget]] != 1) {
						blueShotsAtTarget = 0;
						FindClosestRedTarget ();
						StartCoroutine (AimBlueLauncher ());
					}
				} else if ((!powerUpGroupRight.activeSelf && currentBlueTarget == 10) || (!powerUpGroupLeft.activeSelf && currentBlueTarget == 11)) {
					currentBlueTarget = 0;
					blueShotsAtTarget = 0;
					FindClosestRedTarget ();
					StartCoroutine (AimBlueLauncher ());
				}
			}
			if (!gameActive) break; // the match ended during the wait: nothing is fired
			// Cleared before launch so the tier waits below react only to this shot's hit.
			blueCannonBallHit = false;
            if (gameActive)
            {
                // Clearing aiCanRepair ends any boost loop in BlueBotManageManualRepair at its
                // next check.
                aiCanRepair = false;
                blueLauncherAnim.Play("launcherFiring");
            }
            // Fires with the blueAimPower and blueAimAngle values set by the last AimBlueLauncher. The blueShotsAtTarget counter
            // rises with each shot and raises the chance of a hit on the next aim.
            launcherControlLeftScript.cannonBalls[launcherControlLeftScript.currentCannonBall].Launch(-1, blueAimPower, blueAimAngle, Vector3.zero, 0);
            launcherControlLeftScript.Reloading();
			launcherControlLeftScript.audioLeft.PlayOneShot(launcherControlLeftScript.snd_launch);
			blueShotsAtTarget++;
            // Set before WaitForBlueReload starts, so that loop runs and the next pass of this
            // loop waits for the reload.
            blueIsReloading = true;
			StartCoroutine (WaitForBlueReload ());
			// moveOnChoice is 0–3 and each tier above 0 compares it with one value, giving a 25%
			// chance to switch targets after a shot that did not hit.
			int moveOnChoice = Random.Range(0,4);
            float delayTargeting = 0f;
			switch(botSkillTier) {
			// Tier 0 waits with no time limit until the ball reports a hit, then pauses 0.25–1.5
			// s; it never switches targets here.
			case 0:
                while (!blueCannonBallHit)
                {
                    yield return null;
                }
                yield return new WaitForSeconds(Random.Range(0.25f, 1.5f));
                break;
			case 1:
                // Tier 1 waits up to 2–2.5 s for a hit, tier 2 up to 1–2 s and tier 3 up to 0.5–1
                // s, so higher tiers move on sooner.
                delayTargeting = Time.time + Random.Range(2f, 2.5f);
                while (!blueCannonBallHit && delayTargeting > Time.time)
                {
                    yield return null;
                }
                // A shot aimed as a deliberate miss never causes a switch, so the bot stays on
                // that target and its shot count keeps rising.
                if (!blueCannonBallHit && moveOnChoice == 0 && blueAimShotType != "miss")
                {
                    FindClosestRedTarget();
                }
                break;
			case 2:
                delayTargeting = Time.time + Random.Range(1f, 2f);
                while (!blueCannonBallHit && delayTargeting > Time.time)
                {
                    yield return null;
                }
                if (!blueCannonBallHit && moveOnChoice == 1 && blueAimShotType != "miss")
                {
                    FindClosestRedTarget();
                }
                break;
			default:
                delayTargeting = Time.time + Random.Range(0.5f, 1f);
                while (!blueCannonBallHit && delayTargeting > Time.time)
                {
                    yield return null;
                }
                if (!blueCannonBallHit && moveOnChoice == 2 && blueAimShotType != "miss")
                {
                    FindClosestRedTarget();
                }
                break;
			}
		// Follow-up after the wait: a showing crate that is not the target goes to
		// PowerUpAvailableForBlue; a targeted crate still showing is re-aimed at; a targeted crate
		// that has gone sends the bot back to buildings after a delay; otherwise it re-aims at the
		// building, retargeting first if the building's health is not 1. With both crates showing
		// and target 10, the first test still passes because the left crate is not targeted.
		if ((powerUpGroupRight.activeSelf && currentBlueTarget != 10) || (powerUpGroupLeft.activeSelf && currentBlueTarget != 11)) {
				StartCoroutine (PowerUpAvailableForBlue ());
		} else if ((currentBlueTarget == 10 && powerUpGroupRight.activeSelf) || (currentBlueTarget == 11 && powerUpGroupLeft.activeSelf)) {
                blueIsAiming = true;
                StartCoroutine(AimBlueLauncher());
        } else if (currentBlueTarget == 10 || currentBlueTarget == 11) {
		// Integer division: levels 1–19 give 0 and a 1.5 s wait, 20–39 give 1 and 0.5 s, and 40 or
		// more give at least 2, which is clamped to 0 s.
		int playerLevel = CryptoPlayerPrefs.GetInt ("Level", 1) / 20;
		yield return new WaitForSeconds (Mathf.Clamp(1.5f - playerLevel,0f,1.5f));
				// -1 makes FindClosestRedTarget start from slot 0.
				currentBlueTarget = -1;
				blueItemTarget = -1;
				blueShotsAtTarget = 0;
				FindClosestRedTarget ();
                blueIsAiming = true;
                StartCoroutine (AimBlueLauncher ());
			} else {
				if (redBuildingHealth [blueTargetList [currentBlueTarget]] != 1) {
					blueShotsAtTarget = 0;
					FindClosestRedTarget ();
				}
                // Set before the coroutine starts so the next pass's wait loop holds firing from
                // this frame on.
                blueIsAiming = true;
                StartCoroutine (AimBlueLauncher ());
			}
		}
		yield return null;
	}

	/// <summary>
	/// Each frame, eases the visible launcher toward blueLauncherRotation, which AimBlueLauncher
	/// tweens, by Time.deltaTime * 10 of the remaining turn (about a sixth at 60 fps). Once
	/// nextUpdate passes, it holds still for 0.1 s and sets the next pause 0.1–0.5 s later, so the
	/// turret moves in short bursts. It ends when blueLauncher is deactivated.
	/// </summary>
	IEnumerator HandleBlueLauncherRotation() {
		float nextUpdate = Time.time + 0.15f;
		while (blueLauncher.activeSelf) {
			blueLauncher.transform.rotation = Quaternion.Lerp(blueLauncher.transform.rotation,blueLauncherRotation.transform.rotation,Time.deltaTime * 10f);
					if (Time.time >= nextUpdate) {
						yield return new WaitForSeconds (0.1f);
						nextUpdate = Time.time + Random.Range (0.1f, 0.5f);
					}
					yield return null;
                }
        yield return null;
	}
	
	/// <summary>
	/// Runs at most once at a time, guarded by botRepairRunning. It decides whether the bot boosts its own
	/// rebuild, based on how many buildings are fully healthy and on the tier.
	/// </summary>
	IEnumerator BlueBotManageManualRepair() {
		if (!botRepairRunning) {
			float lastBuildingCheck = 0f;
			int remainginBuildings = 0;
			bool doBoost = false;
			float randomBoostValue = 0f;
			// The firing loop sets aiCanRepair to false, which ends the boost loop below.
			aiCanRepair = true;
			botRepairRunning = true;
            // Boosting stops at the latest 300 s after this call.
            float timeOut = Time.time + 300f;
			if(Time.time > lastBuildingCheck) {
			remainginBuildings = 0;
			for(int x = 0; x < 10; x++) {
					// Only buildings at health exactly 1 count as standing.
					if(blueBuildingHealth[x]==1) {
						remainginBuildings++;
					}
				}
				lastBuildingCheck = Time.time + 5f;
			}
			// The boost is only considered while blueRepairCollider is disabled; otherwise doBoost
			// stays false and the call just releases the guard.
			if (!blueRepairCollider.enabled) {
				// Chance of boosting by standing buildings and tier 0/1/2/3: with 1 building
				// 65/80/95/100%; with 2–4, 40/50/60/70%; with 5–7, 40/30/20/10%; with 8–9,
				// 20/15/10/5%; with 0 or 10, none. For example, tier 2 with 3 standing boosts when
				// the roll is under 60.
				randomBoostValue = Random.Range (0f, 100f);
				switch (remainginBuildings) {
				case 1:
					switch (botSkillTier) {
					case 0:
						if (randomBoostValue < 65f) {
							doBoost = true;
						}
						break;
					case 1:
						if (randomBoostValue < 80f) {
							doBoost = true;
						}
						break;
					case 2:
						if (randomBoostValue < 95f) {
							doBoost = true;
						}
						break;
					case 3:
						doBoost = true;
						break;
					}
					break;
				case 2:
				case 3:
				case 4:
					switch (botSkillTier) {
					case 0:
						if (randomBoostValue < 40f) {
							doBoost = true;
						}
						break;
					case 1:
						if (randomBoostValue < 50f) {
							doBoost = true;
						}
						break;
					case 2:
						if (randomBoostValue < 60f) {
							doBoost = true;
						}
						break;
					case 3:
						if (randomBoostValue < 70f) {
							doBoost = true;
						}
						break;
					}
					break;
				case 5:
				case 6:
				case 7:
					switch (botSkillTier) {
					case 0:
						if (randomBoostValue < 40f){
							doBoost = true;
						}
						break;
					case 1:
						if (randomBoostValue < 30f){
							doBoost = true;
						}
						break;
					case 2:
						if (randomBoostValue < 20f){
							doBoost = true;
						}
						break;
					case 3:
						if (randomBoostValue < 10f){
							doBoost = true;
						}
						break;
					}
					break;
				case 8:
				case 9:
					switch (botSkillTier) {
					case 0:
						if (randomBoostValue < 20f) {
							doBoost = true;
						}
						break;
					case 1:
						if (randomBoostValue < 15f) {
							doBoost = true;
						}
						break;
					case 2:
						if (randomBoostValue < 10f) {
							doBoost = true;
						}
						break;
					case 3:
						if (randomBoostValue < 5f) {
							doBoost = true;
						}
						break;
					}
					break;
				default:
					break;
				}
			}
			if (doBoost) {
                // Calls BoostBlueRebuild every 0.25 s. While blueSleepingActive is set, it only
                // yields a frame, and that time still counts toward timeOut.
                while (aiCanRepair && Time.time < timeOut && gameActive) {
                    if (!blueSleepingActive)
                    {
						BoostBlueRebuild ();
						yield return new WaitForSeconds (0.25f);
					} else {
						yield return null;
					}
				}
			}
			// Released on every path through the method, so a later call can decide again.
			botRepairRunning = false;
		}
	}

	/// <summary>
	/// Decides whether to switch aim to a power-up crate. The chance depends on how many blue
	/// buildings are fully healthy and on activePowerUpType. For activePowerUpType 1, the crate is always taken when
	/// currentRedTarget is 0.
	/// </summary>
	IEnumerator PowerUpAvailableForBlue() {
		bool targetCrate = false;
		int remainginBuildings = 0;
		// Counts blue buildings with health exactly 1.
		for(int y = 0; y < 10; y++) {
			if(blueBuildingHealth[y]==1) {
				remainginBuildings++;
			}
		}
		// The roll is compared with a threshold chosen by standing buildings and
		// activePowerUpType. For example, 6 standing with type 2 takes the crate when the roll is
		// under 40. With 0 standing, or a type outside 0–2, nothing matches and the crate is
		// declined.
		float targetDecision = Random.Range(0f,100f);
		switch(remainginBuildings) {
		case 1:
			switch(activePowerUpType) {
			// With one building left, types 0 and 2 are never taken.
			case 0: break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<80f) {
						targetCrate = true;
					}
				} else {
				targetCrate = true;
				}
				break;
			case 2: break;
			}
			break;
		case 2:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<10f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<85f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2: break;
			}
			break;
		case 3:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<80f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<95f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<50f) {
					targetCrate = true;
				}
				break;
			}
			break;
		case 4:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<80f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<95f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<60f) {
					targetCrate = true;
				}
				break;
			}
			break;
		case 5:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<80f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<95f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<50f) {
					targetCrate = true;
				}
				break;
			}
			break;
		case 6:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<70f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<95f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<40f) {
					targetCrate = true;
				}
				break;
			}
			break;
		case 7:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<60f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<95f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<35f) {
					targetCrate = true;
				}
				break;
			}
		break;
		case 8:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<50f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<90f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<30f) {
					targetCrate = true;
				}
				break;
			}
			break;
		case 9:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<40f) {
					targetCrate = true;
				}
				break;
			case 1:
				if(currentRedTarget!=0) {
					if(targetDecision<80f) {
						targetCrate = true;
					}
				} else {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<25f) {
					targetCrate = true;
				}
				break;
			}
			break;
		case 10:
			switch(activePowerUpType) {
			case 0:
				if(targetDecision<30f) {
					targetCrate = true;
				}
				break;
			// With all 10 standing, type 1 ignores currentRedTarget and uses a flat 60%.
			case 1:
				if(targetDecision<60f) {
					targetCrate = true;
				}
				break;
			case 2:
				if(targetDecision<20f) {
					targetCrate = true;
				}
				break;
			}
			break;
		}
		if(!targetCrate) {
			// Declining the crate still re-aims at the current target.
			StartCoroutine (AimBlueLauncher ());
		} else {
			// Reaction delay of 1.75 s at tier 0, 0.75 s at tier 1, and 0.25 s at tiers 2 and 3.
			yield return new WaitForSeconds(0.25f+Mathf.Clamp(1.5f - botSkillTier,0f,1.5f));
			// The right crate (target 10) is checked first; the left crate (11) only when the
			// right one is inactive. The new target resets the shot count, and clearing
			// blueItemTarget makes AimBlueLauncher read blueTargets[10] or [11].
			if(powerUpGroupRight.activeSelf) {
				// The !blueIsAiming check avoids starting a second aim while one is still running.
				if(currentBlueTarget!=10 && !blueIsAiming) {
					blueIsAiming = true;
					blueShotsAtTarget = 0;
					currentBlueTarget = 10;
					blueItemTarget = -1;
					StartCoroutine (AimBlueLauncher ());
				}
			} else if (powerUpGroupLeft.activeSelf) {
				if(currentBlueTarget!=11 && !blueIsAiming) {
					blueIsAiming = true;
					blueShotsAtTarget = 0;
					currentBlueTarget = 11;
					blueItemTarget = -1;
					StartCoroutine (AimBlueLauncher ());
				}
			}
		}
	}

	/// <summary>
	/// After a crate disappears, waits 1.5 s at tier 0, 0.5 s at tier 1 and none above. If no aim
	/// is running and the target is still a crate, the bot returns to the nearest building and
	/// re-aims; if an aim is running, nothing changes here.
	/// </summary>
	IEnumerator PowerUpGoneForBlue() {
		yield return new WaitForSeconds(Mathf.Clamp(1.5f - botSkillTier,0f,1.5f));
        if (!blueIsAiming)
        {
            if (currentBlueTarget == 10 || currentBlueTarget == 11)
            {
                currentBlueTarget = -1;
                blueItemTarget = -1;
                blueShotsAtTarget = 0;
                FindClosestRedTarget();
                blueIsAiming = true;
                StartCoroutine(AimBlueLauncher());
            }
        }
    }

	/// <summary>
	/// Computes blueAimPower and blueAimAngle for the next shot. The score is 10 per building lead plus 15 per shot
	/// taken on the target, plus 10. For example, a lead of 2 after 3 shots gives 20 + 45 + 10 =
	/// 75, which is a sure hit at tier 2 and above.
	/// </summary>
	IEnumerator AimBlueLauncher() {
		string blueShotType = string.Empty;
		// Positive when red has more active buildings than blue, so a bot that is behind aims
		// better; a negative value lowers the score.
		int buildingLead = redBuildingsActive - blueBuildingsActive;
		int shotAimResult = 0;
		float dirRange = 0f;
		float forceRange = 0f;
		shotAimResult = buildingLead*10 + blueShotsAtTarget*15 + 10;
		// Hit when the score is above 95/85/75/65 for tiers 0–3, random from 50/40/25/10, and a
		// miss below that. For example, a score of 45 is a miss at tier 0 and random at tiers 1–3.
		// The base scatter is 10/9/8/7 degrees and 15/13/11/9 power.
		switch (botSkillTier) {
		case 0: 
			if(shotAimResult > 95) {
				blueShotType = "hit";
			} else if (shotAimResult >= 50) {
				blueShotType = "random";
			} else {
				blueShotType = "miss";
			}
			// The scatter for a "random" shot shrinks by 1 with each shot on the target. Once blueShotsAtTarget
			// passes the range it goes negative, and Random.Range still returns a value between
			// the two bounds.
			dirRange = 10 - blueShotsAtTarget;
			forceRange = 15 - blueShotsAtTarget;
			break;
		case 1:
			if(shotAimResult > 85) {
				blueShotType = "hit";
			} else if (shotAimResult >= 40) {
				blueShotType = "random";
			} else {
				blueShotType = "miss";
			}
			dirRange = 9 - blueShotsAtTarget;
			forceRange = 13 - blueShotsAtTarget;
			break;
		case 2:
			if(shotAimResult > 75) {
				blueShotType = "hit";
			} else if (shotAimResult >= 25) {
				blueShotType = "random";
			} else {
				blueShotType = "miss";
			}
			dirRange = 8 - blueShotsAtTarget;
			forceRange = 11 - blueShotsAtTarget;
			break;
		default:
			if(shotAimResult > 65) {
				blueShotType = "hit";
			} else if (shotAimResult >= 10) {
				blueShotType = "random";
			} else {
				blueShotType = "miss";
			}
			dirRange = 7 - blueShotsAtTarget;
			forceRange = 9 - blueShotsAtTarget;
			break;
		}
		// When rightFogActive is 1, every shot is a deliberate miss whatever the score.
		if(rightFogActive==1) {
			blueShotType = "miss";
		}
		// When blueItemTarget is not -1, the bot aims at red side item blueItemTarget rather than a building. If that item
		// is gone, or the building target is destroyed (health 0), it re-targets before aiming.
		if (blueItemTarget != -1 && currentBlueTarget < 10) {
			if(!redSideItems[blueItemTarget].activeSelf) {
				FindClosestRedTarget();
			}
		} else if(currentBlueTarget!=-1 && currentBlueTarget<10) {
			if(redBuildingHealth[blueTargetList[currentBlueTarget]]==0) {
				FindClosestRedTarget();
			}
		}
		blueAimShotType = blueShotType; // the firing loop's miss check reads it
		switch(blueShotType) {
		// Random.Range(0,2)*2 - 1 is -1 or +1, so a miss turns 7.5–9 degrees to a random side of
		// the target and shifts power by -8 to +15; the heading is never within 7.5 degrees of the
		// target.
		case "miss":
			if (blueItemTarget != -1) {
				blueAimAngle = targetLoc[redSideItemPosition[blueItemTarget]].y + Random.Range(7.5f,9f) * (Random.Range(0,2)*2 - 1);
				blueAimPower = targetLoc[redSideItemPosition[blueItemTarget]].x + Random.Range(-8f,15f);
			} else {
				blueAimAngle = blueTargets[currentBlueTarget].y + Random.Range(7.5f,9f) * (Random.Range(0,2)*2 - 1);
				blueAimPower = blueTargets[currentBlueTarget].x + Random.Range(-8f,15f);
			}
			break;
		// A random shot spreads up to ±dirRange degrees and ±forceRange power around the target.
		case "random":
			if (blueItemTarget != -1) {
				blueAimAngle = targetLoc[redSideItemPosition[blueItemTarget]].y + Random.Range(-dirRange,dirRange);
				blueAimPower = targetLoc[redSideItemPosition[blueItemTarget]].x + Random.Range(-forceRange,forceRange);
			} else {
				blueAimAngle = blueTargets[currentBlueTarget].y + Random.Range (-dirRange, dirRange);
				blueAimPower = blueTargets[currentBlueTarget].x + Random.Range (-forceRange, forceRange);
			}
			break;
		case "hit":
			if (blueItemTarget != -1) {
				blueAimAngle = targetLoc[redSideItemPosition[blueItemTarget]].y;
				blueAimPower = targetLoc[redSideItemPosition[blueItemTarget]].x;
			} else {
				blueAimAngle = blueTargets[currentBlueTarget].y;
				blueAimPower = blueTargets[currentBlueTarget].x;
			}
			break;
		}
		// The overshoot takes 0.25–1 s and the settle takes 0.25–0.5 s, so an aim lasts 0.5–1.5 s
		// before firing is allowed.
		float rotationTime1 = Random.Range(0.25f,1f);
		float rotationTime2 = Random.Range(0.25f,0.5f);
        // Rotates in two steps: first past the aim by up to 10 degrees, then settles on blueAimAngle after
        // rotationTime1. blueIsAiming is cleared only after both steps finish, so firing waits for the final
        // heading.
        blueLauncherRotation.transform.DORotate((new Vector3(0f, blueAimAngle + Random.Range(-10f,10f), 0f)), rotationTime1, RotateMode.Fast).SetEase(Ease.InOutSine).SetId("blueTurret");
        blueLauncherRotation.transform.DORotate((new Vector3(0f, blueAimAngle, 0f)), rotationTime2, RotateMode.Fast).SetEase(Ease.InOutSine).SetId("blueTurret").SetDelay(rotationTime1);
        float delay = 0f;
        yield return new WaitForSeconds (rotationTime1 + rotationTime2 + delay);
        blueIsAiming = false;
    }

	/// <summary>
	/// Polls every 0.1 s plus a frame while blueIsReloading is set, running the same retarget
	/// checks as BlueBotPlaying's wait loops. ReloadingComplete is called on the left launcher on
	/// each pass where blueReloadValue is at least 100. The loop ends once blueIsReloading becomes
	/// false.
	/// </summary>
	IEnumerator WaitForBlueReload() {
		while (blueIsReloading) {
			yield return new WaitForSeconds (0.1f);
			if (currentBlueTarget < 10) {
				if (redBuildingHealth [blueTargetList [currentBlueTarget]] != 1) {
					blueShotsAtTarget = 0;
					FindClosestRedTarget ();
					StartCoroutine (AimBlueLauncher ());
				}
			} else if ((!powerUpGroupRight.activeSelf && currentBlueTarget == 10) || (!powerUpGroupLeft.activeSelf && currentBlueTarget == 11)) {
				currentBlueTarget = 0;
				blueShotsAtTarget = 0;
				FindClosestRedTarget ();
				StartCoroutine (AimBlueLauncher ());
			}
            if (blueReloadValue >= 100f)
            {
                launcherControlLeftScript.ReloadingComplete();
            }
            yield return null;
		}
	}

	/// <summary>
	/// Moves currentBlueTarget to the standing building nearest the current one, keeps a crate that
	/// is still showing, or falls back to red side items.
	/// </summary>
	void FindClosestRedTarget() {
		float checkDistance = 1000f;
		float closestDistance = 1000f;
		int selectedTarget = -1;
		// Once the match is over, the target is left unchanged.
		if (!gameActive) {
			return;
		}
		if (currentBlueTarget == -1) {
			currentBlueTarget = 0;
		}
		// A crate target is kept while its group is active; otherwise the search starts from slot
		// 0.
		if(currentBlueTarget == 11) {
			if(powerUpGroupLeft.activeSelf && currentBlueTarget == 11) {
				return;
			} else {
				currentBlueTarget = 0;
			}
		}
		if(currentBlueTarget == 10) {
			if(powerUpGroupRight.activeSelf && currentBlueTarget == 10) {
				return;
			} else {
				currentBlueTarget = 0;
			}
		}
		// Slot 0 is never chosen by this search, and only buildings at health 1 count. Distance is
		// measured from the current target building, so the bot works across neighbouring
		// buildings. For example, from slot 3 with standing slots 4 at 12 units and 7 at 9 units,
		// it picks 7. Buildings 1000 units or more away are never picked.
		for (int y = 1; y < 10; y++) {
			if (y != currentBlueTarget) {
				if (redBuildingHealth[blueTargetList[y]] == 1) {
					checkDistance = Vector3.Distance(redBuildingsGroup[blueTargetList[y]].transform.position, redBuildingsGroup[blueTargetList[currentBlueTarget]].transform.position);
				if (checkDistance < closestDistance) {
					closestDistance = checkDistance;
					selectedTarget = y;
				}
				}
			}
		}
		// No other healthy building was found. Stay on the current one if it is still healthy.
		// Otherwise, while the bot has more than one building and redSideItemsDestroyed is under 9, switch to red
		// side items: blueItemTarget moves to the nearest active item, or to the first active one if none was
		// chosen yet. If no item is found, blueItemTarget becomes -1.
		if (selectedTarget == -1) {
			selectedTarget = 0;
			if (redBuildingHealth [blueTargetList [currentBlueTarget]] == 1 && currentBlueTarget != 0) {
				selectedTarget = currentBlueTarget;
			} else if (blueBuildingsActive > 1 && redSideItemsDestroyed < 9) {
				closestDistance = 1000f;
				int closestSideItem = -1;
				// An item target that is still active is kept. If it has gone, the nearest other
				// active item to it is chosen, and if none is active it becomes -1.
				if (blueItemTarget != -1) {
					if (!redSideItems [blueItemTarget].activeSelf) {
						blueShotsAtTarget = 0;
						for (int k = 0; k < 9; k++) {
							if (redSideItems [k].activeSelf && k != blueItemTarget) {
								checkDistance = Vector3.Distance (redSideItems [blueItemTarget].transform.position, redSideItems [k].transform.position);
								if (checkDistance < closestDistance) {
									closestDistance = checkDistance;
									closestSideItem = k;
								}
							}
						}
						blueItemTarget = closestSideItem;
					}
				} else {
					closestDistance = 1000f;
					for (int k = 0; k < 9; k++) {
						if (redSideItems [k].activeSelf) {
							blueItemTarget = k;
							break;
						}
					}
					blueShotsAtTarget = 0;
				}
			} else {
				selectedTarget = 0;
				blueItemTarget = -1;
			}
		}
		// Every fallback leaves selectedTarget at 0 unless the current healthy target was kept.
		currentBlueTarget = selectedTarget;
	}

	/// <summary>
	/// Sets red's launcher type and island. The host or a local two-player game uses the local
	/// player's choice: Combu custom data when authenticated, CryptoPlayerPrefs otherwise. Other
	/// cases read the opponent's stored choice. The stored launcher value is raised by 1, so a
	/// stored 1 loads "R_gunTower_2".
	/// </summary>
	public void InitializeRedBuildings() {
        if (host || local2PlayerGame) {
            if (Combu.CombuManager.localUser.authenticated) {
                redLauncherType = 1 + int.Parse(Combu.CombuManager.localUser.customData["selectedLauncher"].ToString());
                redChosenIsland = "island" + int.Parse(Combu.CombuManager.localUser.customData["selectedIsland"].ToString());
            } else {
                redLauncherType = 1 + CryptoPlayerPrefs.GetInt("selectedLauncher", 1);
                redChosenIsland = "island" + CryptoPlayerPrefs.GetInt("selectedIsland", 0);
            }
        } else {
			redLauncherType = 1 + CryptoPlayerPrefs.GetInt ("opponentSelectedLauncher", 1);
			redChosenIsland = "island" + CryptoPlayerPrefs.GetInt ("opponentSelectedIsland", 0);
        }
        GameObject cannonBallTemp = null;
		// The slot order is fixed: 0 gun tower, 1–2 buildings, 3–4 farms, 5–7 small towers, 8–9
		// towers. BlueBotPlaying's first ranking skips slots 5–7.
		redBuildingsGroup[0] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_gunTower_" + redLauncherType, typeof(GameObject))) as GameObject;
		redBuildingsGroup[1] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_building1", typeof(GameObject))) as GameObject;
		redBuildingsGroup[2] = Instantiate(Resources.Load ("prefabs/" + redChosenIsland + "/redTeam/R_building2", typeof(GameObject))) as GameObject;
		redBuildingsGroup[3] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_farm1", typeof(GameObject))) as GameObject;
		redBuildingsGroup[4] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_farm2", typeof(GameObject))) as GameObject;
		redBuildingsGroup[5] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_smallTower1", typeof(GameObject))) as GameObject;
		redBuildingsGroup[6] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_smallTower2", typeof(GameObject))) as GameObject;
		redBuildingsGroup[7] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_smallTower3", typeof(GameObject))) as GameObject;
		redBuildingsGroup[8] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_tower1", typeof(GameObject))) as GameObject;
		redBuildingsGroup[9] = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/R_tower2", typeof(GameObject))) as GameObject;
		// Unity appends "(Clone)", which is 7 characters, to instantiated copies. Offline,
		// "R_gunTower_2(Clone)" first loses 2 characters to "R_gunTower_2(Clon", then 7 more to
		// "R_gunTower". Online, only slot 0 is trimmed, by those 2 characters.
		redBuildingsGroup [0].name = redBuildingsGroup [0].name.Substring (0, redBuildingsGroup [0].name.Length - 2);
        for (int a = 0; a < 10; a++) {
			if (!onlineGame) {
				redBuildingsGroup [a].name = redBuildingsGroup [a].name.Substring (0, redBuildingsGroup [a].name.Length - 7);
			}
			redBuildingsGroup [a].transform.parent = redGroup.transform;
			// Each building slot gets its own redArtillery ball under the matching
			// redCannonBallGroups entry. It is stored both in redCannonBallScripts and in
			// launcherControlRightScript.cannonBalls at the same index.
			cannonBallTemp = Instantiate(Resources.Load("prefabs/" + redChosenIsland + "/redTeam/redArtillery", typeof(GameObject))) as GameObject;
			cannonBallTemp.transform.parent = redCannonBallGroups[a].transform;
			redCannonBallScripts[a] = cannonBallTemp.GetComponent<cannonball> ();
			redCannonBallScripts [a].ParentInfo (redCannonBallGroups [a], gameObject, audioRight, audioLeft);
			launcherControlRightScript.cannonBalls [a] = redCannonBallScripts [a];
		}
		// Copies the first 35 one-player positions into redPositions.
		for (int x = 0; x < 35; x++) {
			redPositions[x] = redPosOnePlayer[x];
		}
	}
}
