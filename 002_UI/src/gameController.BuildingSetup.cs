using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using TNet;
using System;
using UnityEngine.UI;
using DG.Tweening;
using Combu;

public partial class gameController : MonoBehaviour{
	/// <summary>
	/// Chooses blue's island and launcher from Combu custom data or prefs, depending on role and
	/// login. It then instantiates the ten blue buildings, with slot 0 as the tower, plus one
	/// artillery object per slot.
	/// </summary>
	public void InitializeBlueBuildings(){ //used by both online guest and 2-player versions
		
		//get information
		blueLauncherType = UnityEngine.Random.Range(1, 5); //default, overridden below;
		blueChosenIsland = "island"+CryptoPlayerPrefs.GetInt("selectedIsland", 0); //default, overridden below

		//we are guest, blue is host
		if(!host)
		{
			//if I am logged in, get the opponent's data from combu
			if(CombuManager.localUser.authenticated)
			{
				// Launcher indices are stored from 0, and the +1 matches the B_gunTower_ prefab
				// suffix. int.Parse throws if the key is missing or the value isn't numeric.
				blueLauncherType = 1+int.Parse(CombuManager.localUser.customData["selectedLauncher"].ToString());
				blueChosenIsland = "island"+int.Parse(CombuManager.localUser.customData["selectedIsland"].ToString());
			}
			//we're in wifi local game, get blue's stuff from prefs
			else
			{
				blueLauncherType = 1+CryptoPlayerPrefs.GetInt("opponentSelectedLauncher", 0);
				blueChosenIsland = "island"+CryptoPlayerPrefs.GetInt("opponentSelectedIsland", 0);
			}
		}
		//we are blue, get our info from prefs
		else
		{
			// Here a missing launcher pref falls back to 1, which becomes type 2, unlike the 0
			// default in the guest branch.
			blueLauncherType = 1+CryptoPlayerPrefs.GetInt("opponentSelectedLauncher", 1);
			blueChosenIsland = "island"+CryptoPlayerPrefs.GetInt("opponentSelectedIsland", 0);
		}

		blueBuildingsGroup[0] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_gunTower_"+blueLauncherType.ToString(), typeof(GameObject))) as GameObject;
		blueBuildingsGroup[1] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_building1", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[2] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_building2", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[3] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_farm1", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[4] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_farm2", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[5] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_smallTower1", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[6] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_smallTower2", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[7] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_smallTower3", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[8] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_tower1", typeof(GameObject))) as GameObject;
		blueBuildingsGroup[9] = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/B_tower2", typeof(GameObject))) as GameObject;
		
		//cannonball stuff
		GameObject cannonBallTemp = null;
		// Trims the last two characters off the tower's name, on top of the seven-character trim
		// below in offline games.
		blueBuildingsGroup[0].name = blueBuildingsGroup[0].name.Substring(0, blueBuildingsGroup[0].name.Length-2);
		// Each of the ten slots gets exactly one artillery object, parented under its own
		// cannonball group. Both the blue cannonball script array and the left launcher's array
		// are indexed by the building slot.
		for(var i = 0; i < 10; i++){
			if(!onlineGame){
				// Drops the seven-character "(Clone)" suffix Unity adds to instantiated objects,
				// for offline games only. Code that looks up buildings by name relies on this.
				blueBuildingsGroup[i].name = blueBuildingsGroup[i].name.Substring(0, blueBuildingsGroup[i].name.Length-7);
			}
			blueBuildingsGroup[i].transform.parent = blueGroup.transform;
			cannonBallTemp = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/blueArtillery", typeof(GameObject))) as GameObject;
			cannonBallTemp.transform.parent = blueCannonBallGroups[i].transform;
			blueCannonBallScripts[i] = cannonBallTemp.GetComponent<cannonball>();
			blueCannonBallScripts[i].ParentInfo(blueCannonBallGroups[i], this.gameObject, audioRight, audioLeft);
			launcherControlLeftScript.cannonBalls[i] = blueCannonBallScripts[i];
		}
	}
	public void InitializeBuildings(){
		InitializeRedBuildings();
		InitializeBlueBuildings();
	}
	/// <summary>
	/// Polls prefs every frame until the opponent's island, launcher and villagers are all set,
	/// then waits until red slot 9 exists. Slot 9 is the last one instantiated, so all ten exist by
	/// then.
	/// </summary>
	public System.Collections.IEnumerator WaitForHostBuildings(){
		//wait until opponent selects correct launcher, that is in prefs
		while(CryptoPlayerPrefs.GetInt("opponentSelectedIsland", -1) == -1){
			yield return null;
		}
		while(CryptoPlayerPrefs.GetInt("opponentSelectedLauncher", -1) == -1){
			yield return null;
		}
		while(CryptoPlayerPrefs.GetString("opponentSelectedVillagers", string.Empty) == string.Empty){
			yield return null;
		}
		//wait until everything is set up
		while(redBuildingsGroup[9] == null){ //wait for last building to load
			yield return null;
		}
		//run rest of pBH
		PlaceHostBuildings();
	}
	/// <summary>
	/// Requires redBuildingsHex to be filled and every redBuildingsGroup, cannonball script and
	/// cannonball collider script slot to be filled. Sets hostBuildingsPlaced only after all
	/// placement has finished.
	/// </summary>
	public void PlaceHostBuildings(){
		//tower stuff
			redBuildingsGroup[0].transform.localPosition = redPositions[redBuildingsHex[0]];
			redBricks[redBuildingsHex[0]] = true;
			redTowerForceField.SetActive(true);
			if(local2PlayerGame) //move the force field for local 2-player game
			{
				redTowerForceField.transform.localPosition = new Vector3(redBuildingsGroup[0].transform.localPosition.x-0.5f, redBuildingsGroup[0].transform.localPosition.y+4.04f, redBuildingsGroup[0].transform.localPosition.z-2f);
				// Maps z to a sorting order. For example, z = -2 gives 2006 - 980 = 1026. Nearer
				// objects (smaller z) get a higher order.
				redTowerForceFieldLayers[0].sortingOrder = 2006-(int)((redTowerForceField.transform.position.z+100f)*10f);
				redTowerForceFieldLayers[1].sortingOrder = 2006-(int)((redTowerForceField.transform.position.z+100f)*10f);
			}
			else{ //not a local 2-player game
				if(sortingFixer == 1){
					redTowerForceField.transform.localPosition = new Vector3(redBuildingsGroup[0].transform.localPosition.x+2.3f, redBuildingsGroup[0].transform.localPosition.y+3.69f, redBuildingsGroup[0].transform.localPosition.z);
				}
				else{
					redTowerForceField.transform.localPosition = new Vector3(redBuildingsGroup[0].transform.localPosition.x-1f, redBuildingsGroup[0].transform.localPosition.y+3.69f, redBuildingsGroup[0].transform.localPosition.z-0.07f);
				}
				// Sorting by x times ten, mirrored by sortingFixer, plus a base of 300. For
				// example, x = 3.2 with sortingFixer 1 gives 332. Both force field layers share
				// one order.
				redTowerForceFieldLayers[0].sortingOrder = (int)((redTowerForceField.transform.position.x*sortingFixer)*10f)+300;
				redTowerForceFieldLayers[1].sortingOrder = (int)((redTowerForceField.transform.position.x*sortingFixer)*10f)+300;
			}			
			redBuildingsGroup[0].SendMessage("AreWeHosting", host);
			redLauncher = TNet.UnityTools.GetChild(redBuildingsGroup[0], "R_launcherRotator");
			var redArm = GameObject.Find("launcherCharacterRight");
			redLauncherAnim = redArm.GetComponent<Animator>();
			redArrow = GameObject.Find("arrowRight");
			redArrowGroup = GameObject.Find("arrowRightGroup");
			redLauncher.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
			// Sets the angle before reparenting. Unity keeps the world transform when changing
			// parent, so the rotation carries over under the offset.
			redLauncher.transform.parent = redLauncherOffset.transform;
		//temp fix for sorting order issue
		if(local2PlayerGame){
			redBuildingsGroup[0].transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		}
		else{
			redBuildingsGroup[0].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		//villager stuff
			var red1String = string.Empty;
			var red2String = string.Empty;
			var red3String = string.Empty;
			var red4String = string.Empty;
			redChosenIsland = "island"+CryptoPlayerPrefs.GetInt("redIsland", 0);
			//finally get the names of the actual villagers
			red1String = CryptoPlayerPrefs.GetString("redVillager1", "villager1");
			red2String = CryptoPlayerPrefs.GetString("redVillager2", "villager2");
			red3String = CryptoPlayerPrefs.GetString("redVillager3", "villager3");
			red4String = CryptoPlayerPrefs.GetString("redVillager4", "villager4");
				//instaniate names found in prefs
				redVillager1 = Instantiate(Resources.Load("prefabs/"+redChosenIsland+"/redTeam/villagers/"+red1String, typeof(GameObject))) as GameObject;
				redVillager2 = Instantiate(Resources.Load("prefabs/"+redChosenIsland+"/redTeam/villagers/"+red2String, typeof(GameObject))) as GameObject;
				redVillager3 = Instantiate(Resources.Load("prefabs/"+redChosenIsland+"/redTeam/villagers/"+red3String, typeof(GameObject))) as GameObject;
				redVillager4 = Instantiate(Resources.Load("prefabs/"+redChosenIsland+"/redTeam/villagers/"+red4String, typeof(GameObject))) as GameObject;
				redVillager1.transform.parent = redVillagers.transform;
				redVillager2.transform.parent = redVillagers.transform;
				redVillager3.transform.parent = redVillagers.transform;
				redVillager4.transform.parent = redVillagers.transform;
			redVillager1.SendMessage("SetUpVillager",1,SendMessageOptions.DontRequireReceiver);
			redVillager2.SendMessage("SetUpVillager",2,SendMessageOptions.DontRequireReceiver);
			redVillager3.SendMessage("SetUpVillager",3,SendMessageOptions.DontRequireReceiver);
			redVillager4.SendMessage("SetUpVillager",4,SendMessageOptions.DontRequireReceiver);
			//give this villager's info to tnet rfcs so guest can be aware of the villagers that should exist
			if(!host && onlineGame){
				//separate method because need to wait for existence of redTeam collider
				tnetRFCscript.FindRedVillagerScripts(redVillager1, redVillager2, redVillager3, redVillager4);
			}
		
		//building set up loop
		for(int i = 1; i < 10; i++){ //0 is tower, not initialized in this way
			redBuildingsGroup[i].transform.localPosition = redPositions[redBuildingsHex[i]];
			// Marks the hex as occupied. redBricks is indexed by hex, not by building slot.
			redBricks[redBuildingsHex[i]] = true;
			//temp fix for sorting order issue
			if(local2PlayerGame){
				redBuildingsGroup[i].SendMessage("UpdateSortingOrder", (int)(this.transform.position.z*-100));
				redBuildingsGroup[i].transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			}
			else{
				// The red side uses +10 times x, while the blue side uses -10 times x. This makes
				// sorting depth run in opposite directions on each island.
				redBuildingsGroup[i].SendMessage("UpdateSortingOrder", ((int)(this.transform.position.x*10*sortingFixer))+300);
				redBuildingsGroup[i].transform.localEulerAngles = new Vector3(90f, -90f, 0f);
			}
			redBuildingsGroup[i].SendMessage("AreWeHosting", host);
		}
		//cannonball setup
			for(int i = 0; i < 10; i++){//loop through redCBS 
				redCannonBallScripts[i].InitializeCannonball();
				redCannonBallColliderScripts[i].InitializeCannonball();
			}
		//other
		hostBuildingsPlaced = true;
	}
	/// <summary>
	/// Same as WaitForHostBuildings but gated on blue slot 9, the last blue building instantiated.
	/// </summary>
	public System.Collections.IEnumerator WaitForGuestBuildings(){
		//wait until opponent selects correct launcher, that is in prefs
		while(CryptoPlayerPrefs.GetInt("opponentSelectedIsland", -1) == -1){
			yield return null;
		}
		while(CryptoPlayerPrefs.GetInt("opponentSelectedLauncher", -1) == -1){
			yield return null;
		}
		while(CryptoPlayerPrefs.GetString("opponentSelectedVillagers", string.Empty) == string.Empty){
			yield return null;
		}
		//wait until everything is set up
		while(blueBuildingsGroup[9] == null){ //wait for last building to load
			yield return null;
		}
		//run rest of pBH
		PlaceGuestBuildings();
	}
	/// <summary>
	/// The blue mirror of PlaceHostBuildings. Unlike red, the tower's sortingOrder and rotation are
	/// set through UpdateSortingOrder here. Sets guestBuildingsPlaced at the end.
	/// </summary>
	public void PlaceGuestBuildings(){
		//tower stuff
			blueBuildingsGroup[0].transform.localPosition = bluePositions[blueBuildingsHex[0]];
			blueBricks[blueBuildingsHex[0]] = true;
			blueTowerForceField.SetActive(true);
			if(local2PlayerGame){
				blueBuildingsGroup[0].SendMessage("UpdateSortingOrder", (int)(this.transform.position.z*-100));
				blueBuildingsGroup[0].transform.localEulerAngles = new Vector3(0f, 90f, 0f);
				blueTowerForceField.transform.localPosition = new Vector3(blueBuildingsGroup[0].transform.localPosition.x-0.6f, blueBuildingsGroup[0].transform.localPosition.y+4.04f, blueBuildingsGroup[0].transform.localPosition.z+2.42f);
				blueTowerForceFieldLayers[0].sortingOrder = 2006-(int)((blueTowerForceField.transform.position.z+100f)*10f);
				blueTowerForceFieldLayers[1].sortingOrder = 2006-(int)((blueTowerForceField.transform.position.z+100f)*10f);
			}
			else{
				// Uses -10 times x, the mirror of red, so the blue side sorts the other way. For
				// example, x = 3 with sortingFixer 1 gives 270.
				blueBuildingsGroup[0].SendMessage("UpdateSortingOrder", ((int)(this.transform.position.x*-10*sortingFixer))+300);
				blueBuildingsGroup[0].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				if(sortingFixer == 1){
					blueTowerForceField.transform.localPosition = new Vector3(blueBuildingsGroup[0].transform.localPosition.x-2.2f, blueBuildingsGroup[0].transform.localPosition.y+3.69f, blueBuildingsGroup[0].transform.localPosition.z+0.27f);
				}
				else{
					blueTowerForceField.transform.localPosition = new Vector3(blueBuildingsGroup[0].transform.localPosition.x+1.28f, blueBuildingsGroup[0].transform.localPosition.y+3.69f, blueBuildingsGroup[0].transform.localPosition.z+0.07f);
				}
				blueTowerForceFieldLayers[0].sortingOrder = (int)((blueTowerForceField.transform.position.x*sortingFixer)*10)+300;
				blueTowerForceFieldLayers[1].sortingOrder = (int)((blueTowerForceField.transform.position.x*sortingFixer)*10)+300;
			}
			blueBuildingsGroup[0].SendMessage("AreWeHosting", host);
			blueLauncher = TNet.UnityTools.GetChild(blueBuildingsGroup[0], "B_launcherRotator");
			var blueArm = GameObject.Find("launcherCharacterLeft");
			blueLauncherAnim = blueArm.GetComponent<Animator>();
			blueArrow = GameObject.Find("arrowLeft");
			blueArrowGroup = GameObject.Find("arrowLeftGroup");
			blueLauncher.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			blueLauncher.transform.parent = blueLauncherOffset.transform;
		//villager stuff
			var blue1String = string.Empty;
			var blue2String = string.Empty;
			var blue3String = string.Empty;
			var blue4String = string.Empty;
			blueChosenIsland = "island"+CryptoPlayerPrefs.GetInt("blueIsland", 0);
			//take from pref box
			blue1String = CryptoPlayerPrefs.GetString("blueVillager1", "villager1");
			blue2String = CryptoPlayerPrefs.GetString("blueVillager2", "villager2");
			blue3String = CryptoPlayerPrefs.GetString("blueVillager3", "villager3");
			blue4String = CryptoPlayerPrefs.GetString("blueVillager4", "villager4");
				//instaniate names found in prefs
				blueVillager1 = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/villagers/"+blue1String, typeof(GameObject))) as GameObject;
				blueVillager2 = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/villagers/"+blue2String, typeof(GameObject))) as GameObject;
				blueVillager3 = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/villagers/"+blue3String, typeof(GameObject))) as GameObject;
				blueVillager4 = Instantiate(Resources.Load("prefabs/"+blueChosenIsland+"/blueTeam/villagers/"+blue4String, typeof(GameObject))) as GameObject;
				blueVillager1.transform.parent = blueVillagers.transform;
				blueVillager2.transform.parent = blueVillagers.transform;
				blueVillager3.transform.parent = blueVillagers.transform;
				blueVillager4.transform.parent = blueVillagers.transform;
			blueVillager1.SendMessage("SetUpVillager",1,SendMessageOptions.DontRequireReceiver);
			blueVillager2.SendMessage("SetUpVillager",2,SendMessageOptions.DontRequireReceiver);
			blueVillager3.SendMessage("SetUpVillager",3,SendMessageOptions.DontRequireReceiver);
			blueVillager4.SendMessage("SetUpVillager",4,SendMessageOptions.DontRequireReceiver);
			//team preperations - player
			if(host && onlineGame){
				//separate method because need to wait for existence of blueTeam collider
				tnetRFCscript.FindBlueVillagerScripts(blueVillager1, blueVillager2, blueVillager3, blueVillager4);
			}
		//building set up loop
		for(int i = 1; i < 10; i++){ //0 is tower, not initialized in this way
			blueBuildingsGroup[i].transform.localPosition = bluePositions[blueBuildingsHex[i]];
			blueBricks[blueBuildingsHex[i]] = true;
			if(local2PlayerGame){
				blueBuildingsGroup[i].SendMessage("UpdateSortingOrder", (int)(this.transform.position.z*-100));
				blueBuildingsGroup[i].transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			}
			else{
				blueBuildingsGroup[i].SendMessage("UpdateSortingOrder", ((int)(this.transform.position.x*-10*sortingFixer))+300);
				blueBuildingsGroup[i].transform.localEulerAngles = new Vector3(90f, -90f, 0f);
			}
			blueBuildingsGroup[i].SendMessage("AreWeHosting", host);
		}
		//cannonball setup
			for(int i = 0; i < 10; i++){//loop through blueCBS 
				blueCannonBallScripts[i].InitializeCannonball();
				blueCannonBallColliderScripts[i].InitializeCannonball();
			}
		guestBuildingsPlaced = true; //other script refers to this
	}
	void CheckCameraPosition(){
		//check for low camera
		if(redBuildingsHex[8] == 0 || redBuildingsHex[9] == 0 || redBuildingsHex[8] == 34 || redBuildingsHex[9] == 34  || blueBuildingsHex[8] == 0 || blueBuildingsHex[9] == 0 || blueBuildingsHex[8] == 34 || blueBuildingsHex[9] == 34){
			myCamera.transform.position = new Vector3(myCamera.transform.position.x, myCamera.transform.position.y, -90f); 				
		}
		//check mid
		else if(redBuildingsHex[1] == 0 || redBuildingsHex[2] == 0 || redBuildingsHex[1] == 34 || redBuildingsHex[2] == 34  || blueBuildingsHex[1] == 0 || blueBuildingsHex[2] == 0 || blueBuildingsHex[1] == 34 || blueBuildingsHex[2] == 34){
			//move camera
			myCamera.transform.position = new Vector3(myCamera.transform.position.x, myCamera.transform.position.y, -88.7f); 
		}
	}
	/// <summary>
	/// Fills redBuildingsHex when isRed is true, otherwise blueBuildingsHex. Index 0 is the tower and
	/// indices 1 to 9 are the other buildings. This must run before Place*Buildings, which index
	/// the position arrays with these values.
	/// </summary>
	public void RandomizeBuildingPosition(bool isRed){
		// Range(0, 4) yields 0 to 3, one of four fixed tower hexes: 10, 14, 19 or 24.
		// Single-player always forces hex 14.
		var tempTowerPosition = UnityEngine.Random.Range(0, 4); //which point the two towers can be in (unique cords specific to their structure)
		if(singlePlayerGame){
			tempTowerPosition = 1;
		}
		switch(tempTowerPosition){
			case 0: if(isRed == true){//red
					redBuildingsHex[0] = 10;
				}
				else{//blue
					blueBuildingsHex[0] = 10;
				}
				break;
			case 1: if(isRed == true){
					redBuildingsHex[0] = 14;
				}
				else{
					blueBuildingsHex[0] = 14;
				}
				break;
			case 2: if(isRed == true){
					redBuildingsHex[0] = 19;
				}
				else{
					blueBuildingsHex[0] = 19;
				}
				break;
			case 3: if(isRed == true){
					redBuildingsHex[0] = 24;
				}
				else{
					blueBuildingsHex[0] = 24;
				}
				break;
		}
		//RANDOMIZE COORDS
		bool[] isInGoodPosition = new bool[9];
		int i;
		for(i = 0; i < 9; i++){ //loop for filling out boolean to check if each hexQuad has a building yet every turn
			isInGoodPosition[i] = false;
		}		
		int[] sequence = new int[9]; //index of spot in hexQuads is key, sequence[index] locates hexQuad location ready to be send into buildingGroup
		for(i = 0; i < 9; i++){
			sequence[i] = i; //create a list from 0 - 8
		}
		// Fisher-Yates shuffle. Each index swaps with one at or after it, so sequence stays a
		// permutation of 0 to 8 and no hexQuad is used twice.
		for(i = 0; i < 9; i++){ //randomize the list
			var temp = sequence[i];
			var randomIndex = UnityEngine.Random.Range(i, sequence.Length);
			sequence[i] = sequence[randomIndex];
			sequence[randomIndex] = temp;
		}
		//building set up loop
		for(int curBuilding = 1; curBuilding < 10; curBuilding++){ //the tower is handled seperately due to its single allowed position
			// Buildings 1 to 9 map to sequence[0] to sequence[8], so each building gets a
			// different hexQuad.
			var curSpot = sequence[curBuilding-1]; //current hex they are occupying
			isInGoodPosition[curSpot] = true; //this index will not be again in future randomization
			// Range(0, 4) yields 0 to 3 and picks the x, y, z or w corner of the chosen hexQuad.
			var buildingPosition = UnityEngine.Random.Range(0, 4);
			//check if position is filled
			if(hexQuads[curSpot].w == -1f){
				buildingPosition = UnityEngine.Random.Range(0, 3);
			}
			switch(buildingPosition){
				case 0: if(isRed == true){//red
						redBuildingsHex[curBuilding] = (int)hexQuads[curSpot].x;
					}
					else{//blue
						blueBuildingsHex[curBuilding] = (int)hexQuads[curSpot].x;
					}
					break;
				case 1: if(isRed == true){
						redBuildingsHex[curBuilding] = (int)hexQuads[curSpot].y;
					}
					else{
						blueBuildingsHex[curBuilding] = (int)hexQuads[curSpot].y;
					}
					break;
				case 2: if(isRed == true){
						redBuildingsHex[curBuilding] = (int)hexQuads[curSpot].z;
					}
					else{
						blueBuildingsHex[curBuilding] = (int)hexQuads[curSpot].z;
					}
					break;
				case 3: if(isRed == true){
						redBuildingsHex[curBuilding] = (int)hexQuads[curSpot].w;
					}
					else{
						blueBuildingsHex[curBuilding] = (int)hexQuads[curSpot].w;
					}
					break;
				}
		}
		//END RANDOMIZE COORDS
	}
	/// <summary>
	/// Polls each frame until the launcher exists. The launcher is positioned from the world
	/// position of blue slot 0, so that slot must already be instantiated.
	/// </summary>
	IEnumerator LocateWifiBlueLauncher(){ //only for guest in wifi play
		//set up blue launcher & arrow
		blueLauncher = GameObject.Find("B_launcherRotator");
		while(blueLauncher == null){
			blueLauncher = GameObject.Find("B_launcherRotator");
			yield return null;
		}
		var blueLauncherArm = GameObject.Find("launcherLeft");
		blueLauncherAnim = blueLauncherArm.GetComponent<Animator>();
		blueArrow = GameObject.Find("arrowLeft");
		blueArrowGroup = GameObject.Find("arrowLeftGroup");
		blueLauncher.transform.localPosition = blueBuildingsGroup[0].transform.position + new Vector3(-0.1f, 3.78f, -0.37f);
		blueLauncher.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		blueLauncher.transform.parent = blueLauncherOffset.transform;
	}
	IEnumerator LocateRedVillagers(){
		// Each loop waits for an unrenamed "(Clone)" object. Renaming it right after it is found
		// keeps the next loop from picking up the same villager again.
		while(redVillager1 == null){
			redVillager1 = GameObject.Find("ma_warriorRed(Clone)");
			yield return null;
		}
		redVillager1.name = "ma_warriorRed"; //get rid of (clone)
		redVillager1.SendMessage("RequestPosition");
		while(redVillager2 == null){
			redVillager2 = GameObject.Find("ma_warriorRed(Clone)");
			yield return null;
		}
		redVillager2.name = "ma_warriorRed"; //get rid of (clone)
		redVillager2.SendMessage("RequestPosition");
		while(redVillager3 == null){
			redVillager3 = GameObject.Find("ma_warriorRed(Clone)");
			yield return null;
		}
		redVillager3.name = "ma_warriorRed"; //get rid of (clone)
		redVillager3.SendMessage("RequestPosition");
		while(redVillager4 == null){
			redVillager4 = GameObject.Find("ma_warriorRed(Clone)");
			yield return null;
		}
		redVillager4.name = "ma_warriorRed"; //get rid of (clone)
		redVillager4.SendMessage("RequestPosition");
	}
	IEnumerator LocateBlueVillagers(){
		while(blueVillager1 == null){
			blueVillager1 = GameObject.Find("ma_warriorBlue(Clone)");
			yield return null;
		}
		blueVillager1.name = "ma_warriorBlue"; //get rid of (clone)
		blueVillager1.SendMessage("RequestPosition");
		while(blueVillager2 == null){
			blueVillager2 = GameObject.Find("ma_warriorBlue(Clone)");
			yield return null;
		}
		blueVillager2.name = "ma_warriorBlue"; //get rid of (clone)
		blueVillager2.SendMessage("RequestPosition");
		while(blueVillager3 == null){
			blueVillager3 = GameObject.Find("ma_warriorBlue(Clone)");
			yield return null;
		}
		blueVillager3.name = "ma_warriorBlue"; //get rid of (clone)
		blueVillager3.SendMessage("RequestPosition");
		while(blueVillager4 == null){
			blueVillager4 = GameObject.Find("ma_warriorBlue(Clone)");
			yield return null;
		}
		blueVillager4.name = "ma_warriorBlue"; //get rid of (clone)
		blueVillager4.SendMessage("RequestPosition");
	}
	public void RightOpponentFiring(long a, float b, float c, Vector3 d, int e){
		tnetRFCscript.RightOpponentFired(a, b, c, d, e);
	}
    public void SendReloadingCompleteMessage(){
    }
	public void RightShotPreHit(string a, int b, int c, Vector3 d){
	}
	public void LeftShotPreHit(string a, int b, int c, Vector3 d){
	}
	public void LeftOpponentFiring(long a, float b, float c, Vector3 d, int e){
		tnetRFCscript.LeftOpponentFired(a, b, c, d, e);
	}
	public void WeDestroyedBuilding(int a, double b){
	}
	public void AlertThatBuildingDestroyed(int a, double b){
	}
	public void AlertThatBuildingRestored(int a, double b){
	}
	/// <summary>
	/// Every fifth builder resets the count to 0, enables the repair collider and sets the repair
	/// icon to half opacity.
	/// </summary>
	public void UpdateRedBuilders(){
		totalRedBuilders++;
		if(totalRedBuilders >= 5){
			totalRedBuilders = 0;
			redRepairCollider.enabled = true;
			redRepairIconMaterial.color = new Vector4(1f, 1f, 1f, .5f);
		}
		totalRedBuildersText.text = string.Empty + totalRedBuilders;
		if(gameActive){
			redVillagers.BroadcastMessage("UpdateBuildRequest", SendMessageOptions.DontRequireReceiver);
		}
	}
	public void UpdateBlueBuilders(){
		totalBlueBuilders++;
		if(totalBlueBuilders >= 5){
			totalBlueBuilders =0;
			blueRepairCollider.enabled = true;
			blueRepairIconMaterial.color = new Vector4(1f, 1f, 1f, .5f);
		}
		totalBlueBuildersText.text = string.Empty + totalBlueBuilders;
		// The online host skips the broadcast to blue villagers because the network handles it
		// there. Red has no such check.
		if(!onlineGame || !host){ //don't want to run this when we are online host, since it is handled over network
			if(gameActive){
				blueVillagers.BroadcastMessage("UpdateBuildRequest", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	/// <summary>
	/// Toggles the yes and no buttons together. The quit button is fully opaque while they are
	/// shown and half opacity while they are hidden.
	/// </summary>
	public void ShowQuitOptions(){
		if(quitYesButton.activeSelf){
			quitButtonMaterial.color = new Vector4(1f, 1f, 1f, .5f);
			quitNoButton.SetActive(false);
			quitYesButton.SetActive(false);
		}
		else{
			quitButtonMaterial.color = new Vector4(1f, 1f, 1f, 1f);
			quitNoButton.SetActive(true);
			quitYesButton.SetActive(true);
		}	
	}
	public void StartHideQuitOptions(){
		ns = false;
	}
	public void HideQuitOptions(){
		quitOptionsMenu.SetActive(false);
	}
	/// <summary>
	/// -1 means no red building is queued for repair. When a building is queued, its index selects
	/// the building whose position gets the green plus icon.
	/// </summary>
	public void BoostRedRebuild(){ //called in optionsManagerRight
		//notify red team that blue has stopped rebuilding regardless if it has completed
        if (redBuildingToRepair != -1){
            redVillagers.BroadcastMessage("BoostRebuilding", SendMessageOptions.DontRequireReceiver); //does not play clank sound
        }
        //otherwise get them started on their way to the cowardly top of the tower!
        if (redBuildingToRepair != -1){ //as it stands, this muted sound can happen multiple times when trying to boost pointless things
            launcherControlRightScript.FlashGreenPlusIcon(redBuildingsGroup[redBuildingToRepair].transform.position);
        }
	}
}
