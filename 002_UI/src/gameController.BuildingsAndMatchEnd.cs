/*
 * Runs a match from the opening countdown to game over for a red and a blue side, each with ten
 * buildings tracked in a health array where 1 means standing and -1 destroyed. Hits, repairs and
 * quits all recount the standing buildings, refresh that side's shield label and give the builders
 * their next target through redBuildingToRepair or blueBuildingToRepair, with -1 meaning none. Red
 * villager broadcasts go out from the host or in single player, blue ones offline or from the
 * client. A quit, a resume after backgrounding or any caller of StartGameOver ends the match: the
 * winner's villagers celebrate, the loser's player group sinks and every cannonball is shut down
 * before GameOver starts.
 */
using UnityEngine;
using System.Collections;
using TNet;
using DG.Tweening;

public partial class gameController : MonoBehaviour {

	/// <summary>
	/// Fades the match in as the countdown starts. None of the fields holds a fade sprite or
	/// screen to fade, so for now there is nothing to fade and the countdown simply goes on.
	/// </summary>
	IEnumerator QuickFadeIn(){
		yield break;
	}

	/// <summary>
	/// Online, each step waits for an absolute server time of onlineStartTime plus 2000, 4000, 6000
	/// and then 8000, so every peer shows Ready, Aim and FIRE at the same moment however late this
	/// coroutine began. Offline, each step just waits two seconds of Time.time after the one
	/// before.
	/// </summary>
	IEnumerator StartGameCountdown(){
		StartCoroutine(QuickFadeIn());
		selectRed.SetActive(false);
		selectBlue.SetActive(false);

		//Coundown ready set fire
		double timeDelay;
		if(onlineGame){
			timeDelay = onlineStartTime + 2000;
			while(timeDelay > TNManager.serverTime){
				yield return null;
			}
		}else{
			timeDelay = Time.time + 2f;
			while(Time.time < timeDelay ){
				yield return null;
			}
		}

		readySetFireObject.SetActive(true);
		// Each word restarts the banner at 0.01 scale and tweens it to full size over half a
		// second with an overshoot, so every label pops in anew.
		readySetFireObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		readySetFireObject.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBack);
		readySetFireText.text = "Ready...";
		
		if(onlineGame){
			timeDelay = onlineStartTime + 4000;
			while(timeDelay > TNManager.serverTime){
				yield return null;
			}
		}else{
			timeDelay = Time.time + 2f;
			while(Time.time < timeDelay ){
				yield return null;
			}
		}

		readySetFireObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		readySetFireObject.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBack);
		readySetFireText.text = "Aim...";
		
		if(onlineGame){
			timeDelay = onlineStartTime + 6000;
			while(timeDelay > TNManager.serverTime){
				yield return null;
			}
		}else{
			timeDelay = Time.time + 2f;
			while(Time.time < timeDelay ){
				yield return null;
			}
		}

		readySetFireObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		readySetFireObject.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBack);
		readySetFireText.text = "FIRE!";

		// gameActive turns on at FIRE. Only the host or an offline game starts the first power-up
		// timer, so an online client never schedules its own.
		gameActive = true;

		//START THE FIRST POWER UP TIMER
		if(host || !onlineGame){
            StartCoroutine(NextPowerUpTimer(-1, -1, -1));
		}

		pregameActive = false;
		// Runs after pregameActive is cleared, so any check of that flag in RefreshArrow sees the
		// match as started.
		launcherControlLeftScript.RefreshArrow();
		launcherControlRightScript.RefreshArrow();
		

		if(onlineGame){
			timeDelay = onlineStartTime + 8000;
			while(timeDelay > TNManager.serverTime){
				yield return null;
			}
		}else{
			timeDelay = Time.time + 2f;
			while(Time.time < timeDelay ){
				yield return null;
			}
		}

		// The banner stays up for one more step after FIRE, until onlineStartTime + 8000 online or
		// two more seconds offline.
		readySetFireObject.SetActive(false);
	}

	/// <summary>
	/// a is the index of the building the builders start on. The repair collider goes off in local
	/// two-player, on an online client and in single player, and stays off until the repair
	/// finishes. Bot-driven sides (single player or onlineSimulated) also start the bot's
	/// manual-repair routine.
	/// </summary>
	public void StartingRedBuildingRepair(int a){
		if(local2PlayerGame || !host || singlePlayerGame){
            redRepairCollider.enabled = false;
            if (singlePlayerGame || onlineSimulated)
            {
                StartCoroutine(RedBotManageManualRepair());
            }
        }
        
        redRepairIconMaterial.color = Color.white;
		redRepairStatusObject.SetActive(true);
		// The meter starts empty (x scale 0) and floats five units above building a, and its
		// position is sent over the network.
		redRepairStatusSlider.transform.localScale = new Vector3(0f, 1f, 1f);
		redRepairStatusObject.transform.position = redBuildingsGroup[a].transform.position + new Vector3(0f, 5f, 0f);
		tnetRFCscript.SendRedRebuildMeterPosition(redRepairStatusObject.transform.position);
	}

	public void RedBuildingRepaired(int a){
		// Marks building a standing again, hides the meter and turns the repair collider back on
		// with the icon dimmed to half alpha.
		redBuildingHealth[a] = 1;

		redRepairStatusObject.SetActive(false);
		redRepairCollider.enabled = true;
        redRepairIconMaterial.color = new Vector4(1f,1f,1f,0.5f);

		int healthyBuildings = 0;
		// The count is rebuilt from all ten entries rather than incremented, so it is right
		// whatever building a held before.
		for (int i = 0; i < 10; i++){
			if(redBuildingHealth[i] == 1){
				healthyBuildings++;
			}
		}

		redBuildingsActive = healthyBuildings;

		if(redBuildingsActive == 1){
			shieldsRightText.text = "Down!";
			StartCoroutine(FlashShieldsRightText());
		}else{
			shieldsRightText.text = Mathf.Round((redBuildingsActive - 1) * 11.1f) + "%";
		}

		// A count of 2 right after a repair means the side has just risen from a single building,
		// the shields-down state, so the forcefield meter starts again. For red only the host or
		// an offline game runs it.
		if(redBuildingsActive==2){
            if((onlineGame && host) || !onlineGame){
                StartOurRedForcefieldMeter();
            }
		}


		float minDistance = 1000f;
		int closestActiveBuilding = -1;

		// Picks the next target: the nearest damaged building other than a, scanning from index 1
		// so the gun tower at 0 is never chosen. Distances of 1000 or more are never picked.
		// Example: with buildings 3 and 7 down at 4 and 9 units from a, building 3 is chosen.
		for (int j = 1; j < 10; j++){
			if(redBuildingHealth[j] < 1 && j != a){
				float dist = Mathf.Abs(Vector3.Distance(redBuildingsGroup[j].transform.position, redBuildingsGroup[a].transform.position));
				if(dist < minDistance){
					closestActiveBuilding = j;
					minDistance = dist;
				}
			}
		}

		// With nothing left to fix the target becomes -1 and the villagers head back to the
		// launcher. Otherwise they get BuildingToRepair with true, where a fresh hit sends false.
		if(closestActiveBuilding == -1){
			redBuildingToRepair = -1;
            if(host || (!host && singlePlayerGame)){
            	redVillagers.BroadcastMessage("ReturnToLauncher", SendMessageOptions.DontRequireReceiver);
            }
		}else{
			redBuildingToRepair = closestActiveBuilding;
            if(host || (!host && singlePlayerGame)){
            	redVillagers.BroadcastMessage("BuildingToRepair", true, SendMessageOptions.DontRequireReceiver);
            }
		}

		// A red repair ends by refreshing the blue coins, as a red hit does.
		UpdateBlueCoins();
	}

	/// <summary>
	/// Mirror of StartingRedBuildingRepair for the blue side, with the blue bot routine and the
	/// blue meter message.
	/// </summary>
	public void StartingBlueBuildingRepair(int a){
		if(local2PlayerGame || !host || singlePlayerGame){
            blueRepairCollider.enabled = false;
            if (singlePlayerGame || onlineSimulated)
            {
                StartCoroutine(BlueBotManageManualRepair());
            }
        }
        blueRepairIconMaterial.color = Color.white;
		blueRepairStatusObject.SetActive(true);
		blueRepairStatusSlider.transform.localScale = new Vector3(0f, 1f, 1f);
		blueRepairStatusObject.transform.position = blueBuildingsGroup[a].transform.position + new Vector3(0f, 5f, 0f);
		tnetRFCscript.SendBlueRebuildMeterPosition(blueRepairStatusObject.transform.position);
	}

	/// <summary>
	/// Mirror of RedBuildingRepaired, except the label goes through UpdateBlueShieldText and the
	/// forcefield meter and villager messages are driven offline or from the client.
	/// </summary>
	public void BlueBuildingRepaired(int a){
		blueBuildingHealth[a] = 1;


		blueRepairStatusObject.SetActive(false);
		blueRepairCollider.enabled = true;
        blueRepairIconMaterial.color = new Vector4(1f,1f,1f,0.5f);

		int healthyBuildings = 0;
		for (int i = 0; i < 10; i++){
			if(blueBuildingHealth[i] == 1){
				healthyBuildings++;
			}
		}

		blueBuildingsActive = healthyBuildings;

		UpdateBlueShieldText();

		
		if(blueBuildingsActive==2){
			if((onlineGame && !host) || !onlineGame){
                StartOurBlueForcefieldMeter();
            }
		}
		
		
		float minDistance = 1000f;
		int closestActiveBuilding = -1;
		
		for (int j = 1; j < 10; j++){
			if(blueBuildingHealth[j] < 1 && j != a){
				float dist = Mathf.Abs(Vector3.Distance(blueBuildingsGroup[j].transform.position, blueBuildingsGroup[a].transform.position));
				if(dist < minDistance){
					closestActiveBuilding = j;
					minDistance = dist;
				}
			}
		}
		
		if(closestActiveBuilding == -1){
			blueBuildingToRepair = -1;
			if(!onlineGame || !host){
				blueVillagers.BroadcastMessage("ReturnToLauncher", SendMessageOptions.DontRequireReceiver);
			}
		}else{
            blueBuildingToRepair = closestActiveBuilding;
			if(!onlineGame || !host){
				blueVillagers.BroadcastMessage("BuildingToRepair", true, SendMessageOptions.DontRequireReceiver);
			}
		}

		UpdateRedCoins();
	}

	/// <summary>
	/// A standing red building falls, to a blue shot or because its side has quit. With withSound
	/// false the caller plays one explosion for all the buildings it takes down.
	/// </summary>
	public void RedBuildingHit(int a, Vector3 hitPosition, bool withSound){
		redBuildingHealth[a] = -1;
		if(withSound){
			audioRight.PlayOneShot(snd_explode);
		}
		// Both explosion calls get an int taken from the z of the building's hex position, scaled
		// by -100 and truncated: a z of -0.5 gives 50.
		BlueCannonBallExplosion((int)(redPositions[redBuildingsHex[a]].z * -100f), hitPosition);
		BlueBuildingExplosionPlay((int)(redPositions[redBuildingsHex[a]].z * -100f), redBuildingsGroup[a].transform.position);
		// SendMessage here needs a receiver on the building, unlike the villager broadcasts, which
		// pass DontRequireReceiver.
		redBuildingsGroup[a].SendMessage("BuildingDestroyed");

		int healthyBuildings = 0;
		for (int i = 0; i < 10; i++){
			if(redBuildingHealth[i] == 1){
				healthyBuildings++;
			}
		}
		redBuildingsActive = healthyBuildings;
		UpdateRedShieldText();

		// With no repair under way the builders take this one. The gun tower is never repaired.
		if(redBuildingToRepair == -1 && a != 0){
			redBuildingToRepair = a;
			if(host || (!host && singlePlayerGame)){
				redVillagers.BroadcastMessage("BuildingToRepair", false, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Each red loss refreshes the blue coins.
		UpdateBlueCoins();
	}

	public void BlueBuildingHit(int a, Vector3 hitPosition, bool withSound){
		blueBuildingHealth[a] = -1;
		if(withSound){
			audioLeft.PlayOneShot(snd_explode);
		}
		// Blue scales z by +100 instead, so a z of 0.5 gives 50.
		RedCannonBallExplosion((int)(bluePositions[blueBuildingsHex[a]].z * 100f), hitPosition);
		RedBuildingExplosionPlay((int)(bluePositions[blueBuildingsHex[a]].z * 100f), blueBuildingsGroup[a].transform.position);
		blueBuildingsGroup[a].SendMessage("BuildingDestroyed");

		int healthyBuildings = 0;
		for (int i = 0; i < 10; i++){
			if(blueBuildingHealth[i] == 1){
				healthyBuildings++;
			}
		}
		blueBuildingsActive = healthyBuildings;
		UpdateBlueShieldText();

		// Same hand-off rule as RedBuildingHit: a free builder takes this building unless it is
		// the gun tower at 0.
		if(blueBuildingToRepair == -1 && a != 0){
			blueBuildingToRepair = a;
			if(!onlineGame || !host){
				blueVillagers.BroadcastMessage("BuildingToRepair", false, SendMessageOptions.DontRequireReceiver);
			}
		}

		UpdateRedCoins();
	}

	/// <summary>
	/// Shield percent is (active buildings - 1) * 11.1, rounded; a single standing building means the
	/// shields are down.
	/// </summary>
	public void UpdateRedShieldText(){
		if(redBuildingsActive == 1){
			shieldsRightText.text = "Down!";
			StartCoroutine(FlashShieldsRightText());
		}else{
			// Example: 10 standing gives 99.9, shown as 100%, and 5 standing gives 44.4, shown as
			// 44%.
			shieldsRightText.text = Mathf.Round((redBuildingsActive - 1) * 11.1f) + "%";
		}
	}

	public void UpdateBlueShieldText(){
		// Same rule as UpdateRedShieldText, written to the left label.
		if(blueBuildingsActive == 1){
			shieldsLeftText.text = "Down!";
			StartCoroutine(FlashShieldsLeftText());
		}else{
			shieldsLeftText.text = Mathf.Round((blueBuildingsActive - 1) * 11.1f) + "%";
		}
	}

	void RestoringBlueForceField(){
	}

	/// <summary>
	/// Ignored after game over and offline. The host tears down blue and red wins (1); a client
	/// tears down red and blue wins (-1). One explosion sound plays, then each building falls with
	/// withSound false, and each hit still runs the recount, shield label and coin update.
	/// </summary>
	public void OpponentHasQuit(){
		if(gameOver || !onlineGame){
			return;
		}

		opponentQuit = true;

		if(host){
			blueTowerForceField.SetActive(false);
			audioLeft.PlayOneShot(snd_explode);
			for (int i = 0; i < 10; i++){
				if(blueBuildingHealth[i] == 1){
					BlueBuildingHit(i, blueBuildingsGroup[i].transform.position, false);
				}
			}
			winner = 1;
            
			if(!onlineGame || !host ){
				blueVillagers.BroadcastMessage("DisableNavigation", SendMessageOptions.DontRequireReceiver);
			}
		}else{
			redTowerForceField.SetActive(false);
			audioRight.PlayOneShot(snd_explode);
			for (int i = 0; i < 10; i++){
				if(redBuildingHealth[i] == 1){
					RedBuildingHit(i, redBuildingsGroup[i].transform.position, false);
				}
			}
			winner = -1;
			if(!onlineGame || !host){
				redVillagers.BroadcastMessage("DisableNavigation", SendMessageOptions.DontRequireReceiver);
			}
		}
		StartGameOver(winner);
	}

	/// <summary>
	/// a is the winner: 1 means red won and blue's side sinks, and any other value takes the
	/// blue-wins branch.
	/// </summary>
	public void StartGameOver(int a){
		winner = a;
		if(winner == 1){
			redVillagers.BroadcastMessage("Celebrating", SendMessageOptions.DontRequireReceiver);
            
            // Every blue villager in the scene, found by tag, is parented to blue building 0 and
            // told to swim.
            foreach (GameObject blueVillager in GameObject.FindGameObjectsWithTag("blueVillager"))
            {
                blueVillager.transform.parent = blueBuildingsGroup[0].transform;
                blueVillager.BroadcastMessage("Swimming", SendMessageOptions.DontRequireReceiver);
            }
            
            // The left group shakes for two seconds, then after a two-second delay sinks to y -100
            // over 30 seconds, or moves to (-15, -100, 12) in local two-player.
            playerGroupLeft.transform.DOShakePosition(2f, new Vector3(0.5f, 0.5f, 0f), 10, 30f);
			if(local2PlayerGame){
				playerGroupLeft.transform.DOMove(new Vector3(-15f, -100f, 12f), 30f, false).SetEase(Ease.InSine).SetDelay(2f);
			}else{
				playerGroupLeft.transform.DOMoveY(-100f, 30f, false).SetEase(Ease.InSine).SetDelay(2f);
			}
			// All ten cannonball slots of both sides are shut down, skipping empty ones.
			for (int i = 0; i < 10; i++){
                if(redCannonBallScripts[i]){
				    redCannonBallScripts[i].ShutDownCannonball();
                }
                if (blueCannonBallScripts[i])
                {
                    blueCannonBallScripts[i].ShutDownCannonball();
                }
            }
        }else{
			blueVillagers.BroadcastMessage("Celebrating", SendMessageOptions.DontRequireReceiver);

            foreach (GameObject redVillager in GameObject.FindGameObjectsWithTag("redVillager"))
            {
                redVillager.transform.parent = redBuildingsGroup[0].transform;
                redVillager.BroadcastMessage("Swimming", SendMessageOptions.DontRequireReceiver);
            }
            
            playerGroupRight.transform.DOShakePosition(2f, new Vector3(0.5f, 0.5f, 0f), 10, 30f);
			if(local2PlayerGame){
				// In local two-player the right group moves to (15, -160, 12) instead of only
				// dropping to y -100.
				playerGroupRight.transform.DOMove(new Vector3(15f,-160f, 12f), 30f, false).SetEase(Ease.InSine).SetDelay(2f);
			}else{
				playerGroupRight.transform.DOMoveY(-100f, 30f, false).SetEase(Ease.InSine).SetDelay(2f);
			}
			for (int i = 0; i < 10; i++){
                if (redCannonBallScripts[i])
                {
                    redCannonBallScripts[i].ShutDownCannonball();
                }
                if (blueCannonBallScripts[i])
                {
                    blueCannonBallScripts[i].ShutDownCannonball();
                }
            }
        }
		// GameOver starts only after the sink tweens and cannonball shutdowns are set up.
		StartCoroutine(GameOver());
	}

	/// <summary>
	/// Only an online match still in play writes endStreak; offline or finished games leave the
	/// stored value alone.
	/// </summary>
	void OnApplicationQuit () {
	    if(onlineGame && gameActive){
	    	CryptoPlayerPrefs.SetInt("endStreak", 1);
	    }
	}
	
	
	/// <summary>
	/// toldOpponentWeQuit remembers that the opponent was told we quit when the app was backgrounded. On resume
	/// that flag makes this player lose: the host's red side falls, or the client's blue side
	/// falls.
	/// </summary>
	void OnApplicationPause (bool status) {
	    // Unity passes true when the app is paused or sent to the background and false when it
	    // resumes.
	    if(status) {
	        //I think this means the game is going into the background
	        toldOpponentWeQuit = false;
	        if(onlineGame && gameActive && !singlePlayerGame && !local2PlayerGame){
                tnetRFCscript.TellOpponentWeQuit();
	        	toldOpponentWeQuit = true;
	        }
	    }else if(toldOpponentWeQuit){
	    	// On resume after telling the opponent, this player takes the loss locally, the
	    	// reverse of what OpponentHasQuit does on the other peer.
	    	gameActive = false;
	        toldOpponentWeQuit = false;

	        if(host){
				winner = -1;
				redTowerForceField.SetActive(false);
				audioRight.PlayOneShot(snd_explode);
				for (int i = 0; i < 10; i++){
					if(redBuildingHealth[i] == 1){
						RedBuildingHit(i, redBuildingsGroup[i].transform.position, false);
					}
				}
				winner = -1;
				if(!onlineGame || !host){
					redVillagers.BroadcastMessage("DisableNavigation", SendMessageOptions.DontRequireReceiver);
				}
			}else{
				winner = 1;
				blueTowerForceField.SetActive(false);
				audioLeft.PlayOneShot(snd_explode);
				for (int i = 0; i < 10; i++){
					if(blueBuildingHealth[i] == 1){
						BlueBuildingHit(i, blueBuildingsGroup[i].transform.position, false);
					}
				}
				winner = 1;
				if(!onlineGame || !host){
					blueVillagers.BroadcastMessage("DisableNavigation", SendMessageOptions.DontRequireReceiver);
				}
			}
			StartGameOver(winner);
	    }else{
	    	// A resume with no quit notice sent changes only the flag.
	    	toldOpponentWeQuit = false;
	    }
	}
}
