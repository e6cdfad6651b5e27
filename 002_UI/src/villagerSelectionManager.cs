/*
 * Drives the villager selection screen for the current island. It loads that island's screen
 * prefab, shows which villager is in each of four main tiles and the mascot slot, and lets the
 * player swap villagers or buy locked ones with coins. All state is held in comma-separated
 * strings, kept both in the user's server custom data and in CryptoPlayerPrefs. Every method finds
 * the current island's row by a marker character whose code is 65 plus the island index; the row
 * ends at the next code, or at the end of the string from index 26 on. SetupVillagerSelections
 * must run first, because it finds the tile objects every other handler uses. A tap goes to
 * SelectedVillager, which either opens the picker or buys through BuyVillager and UnlockVillager;
 * the release goes to ReleasedVillager, which stores the result through SaveVillagerSelection.
 */
using UnityEngine;
using System.Collections;
using System;
using Combu;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

//* villagerSelectionManager: used to select the Villagers and to exchange them between the mascot and the random ones.
// Also handles buying Villagers with coins

public class villagerSelectionManager : MonoBehaviour {
	//* Private variables
	private int up;
	
	/// <summary>
	/// The instantiated island screen. It is replaced on every setup and destroyed when the menu
	/// closes, taking all objects found from it along.
	/// </summary>
	private GameObject currentScreen;
	/// <summary>
	/// Five border highlights, found by name during setup; SelectedVillager shows only the one
	/// whose index equals the tapped id.
	/// </summary>
	public GameObject[] selectedVillagerIcon;
	private GameObject[] newVillagerTile;
	/// <summary>
	/// Option objects per tile: the first index is the main tile (0-3) and the second is the
	/// villager option (0-4), where option 0 is the empty choice. ReleasedVillager keeps one option
	/// active per tile.
	/// </summary>
	private GameObject[,] Villagers;
	/// <summary>
	/// The mascot slot's five options, indexed like the second dimension of Villagers.
	/// </summary>
	private GameObject[] mascotVillager;
	
	/// <summary>
	/// Lock icons and card-progress labels for villagers 1-4; index 0 is never filled.
	/// </summary>
	private GameObject[] lock_icon;
	private UILabel[] lockText;
	
	/// <summary>
	/// Price labels for buyable villagers 1-4. VillagerNotUnlockedMessage parses their text back
	/// into a number, so it must stay numeric apart from spaces.
	/// </summary>
	private GameObject[] unlockVillagerTile;
	private UILabel[] lockPrice;

	public UILabel coinsText;
	public UILabel jemsText;
	private int[] villagerIndexes;
	
	public GameObject touchPosition;

	public GameObject currentVillagerGroup;
	public mainMenu mainMenuScript; // Refernce mainMenu script
	public bool villagerSelected = false;
	private int count = 0;
	/// <summary>
	/// The island's five status values parsed during setup, with option 0 first.
	/// </summary>
	public int[] savedVillagerStatus;
	//* Strings from combu manager
	private string villagerConfig;
	private string villagerStatus;
	private string selectedVillagersString;	
	public GameObject insufficientCoinsMenu;
	/// <summary>
	/// Set through UpdateCurrentSelectedTile. Values 0-3 are the main tiles and any higher value is
	/// handled as the mascot slot; purchases and releases put it back to -1.
	/// </summary>
	public int currentSelectedTile = -1; // For the Villager (-1 no villager is selected)
	
	/// Methods
	public void SetupVillagerSelections() { // Loads velager for the first time
		// Offline with no cached data there is nothing to draw, so the screen closes at once.
		// Online, the server's values are copied into prefs, so all parsing below reads prefs in
		// either case.
		UserState us = CombuManager.localUser.state;
		if (us.ToString( ) == "Offline") {
			// A missing defaultLauncherStatus pref is the sign that this device has never synced.
			if (CryptoPlayerPrefs.GetString("defaultLauncherStatus", "-1") == "-1") { // If empty
				mainMenuScript.ShowGenericMessage("We're offline with no initial data. Please go online so we sync up villager data once.", 5);
				ToggleSelectVillagersMenu();
				return;
			}
		} else {
			// Set strings
			CryptoPlayerPrefs.SetInt("selectedIsland", Int32.Parse(CombuManager.localUser.customData["selectedIsland"].ToString()));
			if (CombuManager.localUser.customData["selectedVillagers"] == null){
				Debug.Log("BINGO: CombuManager.localUser.customData[selectedVillagers]");
			}
			CryptoPlayerPrefs.SetString("selectedVillagers", CombuManager.localUser.customData["selectedVillagers"].ToString());
			CryptoPlayerPrefs.SetString("villagerStatus", CombuManager.localUser.customData["villagerStatus"].ToString());
			// Passing the server value as the default keeps whatever was stored first.
			// originalVillagerStatus therefore holds the earliest status seen, and GetLockValue
			// compares the current values against it.
			CryptoPlayerPrefs.SetString("originalVillagerStatus", CryptoPlayerPrefs.GetString("originalVillagerStatus", CombuManager.localUser.customData["villagerStatus"].ToString()));
			CryptoPlayerPrefs.SetString("villagerPrices", CombuManager.instance.serverInfo.settings["vv_villagerPrices"].ToString());
			
		}
		
		
		
		//* Load the correct villager island
		int selectedTheme = CryptoPlayerPrefs.GetInt("selectedIsland");
		// Island 1 needs no check. A higher island falls back to island 1 when its prefab folder
		// is missing, or when the config character at index 2*island-2 is not 1 (for island 3 that
		// is index 4).
		if (selectedTheme > 1) { // Dont want to do nada if theme 1 
			if (!System.IO.Directory.Exists("Assets/Resources/prefabs/island" + selectedTheme)) {
			// Directory doesn't exist, set to default island 1
				CombuManager.localUser.customData["selectedIsland"] = 1;
				CryptoPlayerPrefs.SetInt("selectedIsland", 1);
			} else {
				int isOwned = Int32.Parse( (this.villagerConfig.Substring( (selectedTheme*2)-2, 1 ) ) );
				if (isOwned != 1) { // No autorizado
					CombuManager.localUser.customData["selectedIsland"] = 1;
					CryptoPlayerPrefs.SetInt("selectedIsland", 1);
				}
			}
		}
		selectedTheme = CryptoPlayerPrefs.GetInt("selectedIsland"); // island 1 if it was reset above
		Debug.Log("here2");
		if (currentScreen != null) {
			Destroy(currentScreen);
		}

		Debug.Log("Fetching prefabs / island" + selectedTheme + " / villagerSelection");
		//* Load prefabs
		currentScreen = Instantiate( Resources.Load("prefabs/island" + selectedTheme + "/villagerSelection", typeof(GameObject)) ) as GameObject;
		currentScreen.transform.parent = gameObject.transform;
		currentScreen.transform.localScale = Vector3.one;
		Debug.Log("DONE Fetching");
		selectedVillagerIcon = new GameObject[5]; // For each main tile
		Villagers = new GameObject[4,5]; // Options for each tile
		// Names count from 1: tile 0, option 2 is found as 1selectedVillager3. Every option starts
		// hidden, and the saved choice is shown further down.
		for (int j = 0 ; j < 4 ; j++) {
			selectedVillagerIcon[j] = GameObject.Find("selectedVillager" + (j+1) );
			for (int i = 0 ; i < 5 ; i++) { 
				Villagers[j, i] = GameObject.Find( (j+1) + "selectedVillager" + (i+1) );
				Villagers[j, i].SetActive(false);
			}
		}
		// The fifth border is found outside the loop because the grid has only four rows.
		selectedVillagerIcon[4] = GameObject.Find("selectedVillager5");
		
		//* Load newVillager authorized tiles
		newVillagerTile = new GameObject[5];
		for (int k = 0 ; k < 5 ; k++) {
			newVillagerTile[k] = GameObject.Find("chosenVillager" + (k+1));
		}
		
		//* For the marcot character that we don't want to rotate
		mascotVillager = new GameObject[5];
		for (int m = 0 ; m < 5 ; m++) {
			mascotVillager[m] = GameObject.Find("mascotVillager" + (m+1));
			mascotVillager[m].SetActive(false);
		}
		
		// The picker group stays hidden until a tap on an unlocked option opens it.
		currentVillagerGroup = GameObject.Find("currentVillagerSelection");
		currentVillagerGroup.SetActive(false);

		// Slot 0 of the unlock and lock arrays is left null because option 0 is never bought, so
		// only ids 1-4 may index them.
		unlockVillagerTile = new GameObject[5];
		lockPrice = new UILabel[5];
		for (int m = 1 ; m < 5 ; m++) {
			unlockVillagerTile[m] = GameObject.Find("unlockVillagerPrice" + m);
			lockPrice[m] = unlockVillagerTile[m].GetComponent<UILabel>();
		}
		lock_icon = new GameObject[5];
		lockText = new UILabel[5];
		for (int m = 1 ; m < 5 ; m++) {
			lock_icon[m] = GameObject.Find("lock" + m);
			lockText[m] = GameObject.Find("lockText" + m).GetComponent<UILabel>();
		}

		//* To Load selectedVillagers and villager status
		string sourceVillager = ( (string)CryptoPlayerPrefs.GetString("villagerStatus") ).ToString();
		int found = 0;
		int count = 0;
		int ammount = 0;
		selectedTheme = CryptoPlayerPrefs.GetInt("selectedIsland", 0);
		
		//Get ammount
		count = sourceVillager.IndexOf( (char)(65 + selectedTheme) );
		if (selectedTheme < 26) {
			ammount = (sourceVillager.IndexOf( (char)(66 + selectedTheme) ) ) - count;
		} else {
			ammount = sourceVillager.Length - count;
		}
		sourceVillager = sourceVillager.Substring( ( count+2 ), ammount-2 );
		for (int i = 0 ; i < (selectedTheme - 1) ; i++) {
			for (int j = 0 ; j < 6 ; j++) {
				found = sourceVillager.IndexOf( (char)(65 + selectedTheme) );
				sourceVillager = sourceVillager.Substring( found+1, sourceVillager.Length - found - 1);
			}
			found++;
		}
		// Reads five comma-terminated integers in order. A row with fewer commas makes IndexOf
		// return -1 and Substring throw.
		savedVillagerStatus = new int[5];
		for (int i = 0 ; i < 5 ; i++) {
			found = sourceVillager.IndexOf(",");
			savedVillagerStatus[i] = Int32.Parse( sourceVillager.Substring(0, found ) );
			sourceVillager = sourceVillager.Substring( (found+1), sourceVillager.Length - found - 1);
		}

		sourceVillager = ( (string)CryptoPlayerPrefs.GetString("selectedVillagers") ).ToString();
		count = sourceVillager.IndexOf( (char)(65 + selectedTheme) );
		if (selectedTheme < 26) {
			ammount = (sourceVillager.IndexOf( (char)(66 + selectedTheme) ) ) - count;
		} else {
			ammount = sourceVillager.Length - count;
		}
		// After the two skipped characters, each main tile's choice is one digit at offsets 0, 2,
		// 4 and 6, and the mascot's digit is at offset 8. So "3,0,1,2,4," shows option 3 in tile
		// 0, the empty option in tile 1, and option 4 in the mascot slot. A digit above 4 is out
		// of the arrays' range.
		sourceVillager = sourceVillager.Substring( (count+2), (ammount-2) );
		found = sourceVillager.IndexOf(",");
		for (int i = 0 ; i < 4 ; i++) {
			Villagers[i, Int32.Parse( (sourceVillager.Substring( (i*2), 1 ) ) ) ].SetActive(true);
		}
		mascotVillager[Int32.Parse( sourceVillager.Substring(8, 1) )].SetActive(true);
		

		sourceVillager = ( (string)CryptoPlayerPrefs.GetString("villagerPrices") ).ToString();
		found = 0; count = 0; ammount = 0;
		count = sourceVillager.IndexOf( (char)(65 + selectedTheme) );
		if (selectedTheme < 26) {
			ammount = sourceVillager.IndexOf( (char)(66 + selectedTheme) ) - count;
		} else {
			ammount = sourceVillager.Length - count;
		}
		// Prices are written into labels 1-4 here and overwritten at the end of setup with the
		// space-stripped numbers from GetCoinsValues.
		sourceVillager = sourceVillager.Substring( ( count+2 ), ammount-2 );
		for (int i = 1 ; i < 5 ; i++) {
			found = sourceVillager.IndexOf(",");
			lockPrice[i].text = sourceVillager.Substring(0, found);
			sourceVillager = sourceVillager.Substring( (found+1), sourceVillager.Length - found - 1);
		}
		
		// x is the current status and y the earliest stored one. A status of 1 hides both price
		// and lock; 0 hides only the lock so the price shows. A negative x shows cards earned as
		// |y|-|x| out of |y|, so x=-2 with y=-5 reads 3/5.
		for (int i = 1 ; i < 5 ; i++) {
			Vector2 lockStatus = GetLockValue(i);
			switch ( (int)lockStatus.x ) {
				case 1:
					unlockVillagerTile[i].SetActive(false);
					lock_icon[i].SetActive(false);
					break;
				
				case 0:
					lock_icon[i].SetActive(false);
					break;
					
				default:
					int cardsEarned = Mathf.Abs( (int)lockStatus.y ) - Mathf.Abs( (int)lockStatus.x );
					lockText[i].text = cardsEarned + "/" + Mathf.Abs(lockStatus.y);
					break;
			}
		}
		
		
		Vector4 coins = GetCoinsValues();
		lockPrice[1].text = coins.x.ToString();
		lockPrice[2].text = coins.y.ToString();
		lockPrice[3].text = coins.z.ToString();
		lockPrice[4].text = coins.w.ToString();

		//* For the coins and jems
		if (CombuManager.localUser.customData["Coins"] == null){
			coinsText.text = "wait";
			jemsText.text = "wait";
			StartCoroutine(WaitForCoinData());
		} else {
			coinsText.text = "" + CombuManager.localUser.customData["Coins"].ToString();
			jemsText.text = "" + CombuManager.localUser.customData["Jems"].ToString();
		}
	}
	
	/// <summary>
	/// Polls every fixed update, with no time limit, until Coins is set, then fills both labels.
	/// </summary>
	IEnumerator WaitForCoinData(){
		while (CombuManager.localUser.customData["Coins"] == null) {
			yield return new WaitForFixedUpdate();
		}
		
		coinsText.text = "" + CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = "" + CombuManager.localUser.customData["Jems"].ToString();
	}
	
	/// <summary>
	/// Destroying the screen also removes every tile object found in setup, so setup must run again
	/// before the other handlers are used.
	/// </summary>
	public void ToggleSelectVillagersMenu() { // Destroy menu
		Destroy(currentScreen);
		mainMenuScript.ToggleSelectVillagersMenu();
	}
	
	/// <summary>
	/// Option 0 always counts as unlocked, so the empty choice never goes through the purchase
	/// path; the y of 4 is not read here.
	/// </summary>
	public void SelectedVillager(int newId, Vector2 touchPos) {  // Tile clicked
		Vector2 lockStatus = Vector2.zero;
		if (newId == 0) { // null villager, the first option
			lockStatus = new Vector2(1.0f,4.0f);
		} else {
			lockStatus = GetLockValue(newId);
		}
		
		switch ( (int)lockStatus.x ) { // x = 1 unlocked, 0 buyable, negative = cards missing
			// Stores newId in prefs for ReleasedVillager, moves the picker to the touch point, and
			// highlights only the border for newId.
			case 1:
				CryptoPlayerPrefs.SetInt("currentSelectedVillager", newId);
				touchPosition.transform.position = new Vector3(touchPos.x, touchPos.y, 0.0f);
				currentVillagerGroup.SetActive(true); // Show options
				currentVillagerGroup.transform.localPosition = Vector3.zero;
				NGUIMath.OverlayPosition(currentVillagerGroup.transform, touchPosition.transform); // Mover al punt i alinear amb selection
				// * Disable all borders
				for (int i = 0 ; i < 5 ; i++) {
					selectedVillagerIcon[i].SetActive(false);
				}
				selectedVillagerIcon[newId].SetActive(true);
				break;
				
			// Buying needs the server, so offline taps stop here. Otherwise the price for newId (x
			// to w for ids 1 to 4) is compared with the coin balance parsed from custom data.
			case 0: // Buy
                //*Check if we are online or offline
                UserState us = CombuManager.localUser.state;
                if (us.ToString( ) == "Offline") {
                    mainMenuScript.ShowGenericMessage("Sorry, launchers cannot be purchased when offline.", 3);
                    return;
                }

                Vector4 villagerPrice = GetCoinsValues();
				// The comparison is inclusive, so a balance equal to the price is enough to buy.
				switch (newId) { // Villager list from bottom left
					case 1:
						if ( villagerPrice.x <= Int32.Parse( CombuManager.localUser.customData["Coins"].ToString() ) ) {
							BuyVillager(newId, (int)villagerPrice.x);
						} else {
							mainMenuScript.ShowGenericMessage("This Villager requires " + villagerPrice.x + " coins to be recruited.", -1);
						}
						break;
					
					case 2:
						if ( villagerPrice.y <= Int32.Parse( CombuManager.localUser.customData["Coins"].ToString() ) ) {
							BuyVillager(newId, (int)villagerPrice.y);
						} else {
							mainMenuScript.ShowGenericMessage("This Villager requires " + villagerPrice.y + " coins to be recruited.", -1);
						}
						break;
				
					case 3:
						if ( villagerPrice.z <= Int32.Parse( CombuManager.localUser.customData["Coins"].ToString() ) ) {
							BuyVillager(newId, (int)villagerPrice.z);
						} else {
							mainMenuScript.ShowGenericMessage("This Villager requires " + villagerPrice.z + " coins to be recruited.", -1);
						}
						break;
					
					case 4:
						if ( villagerPrice.w <= Int32.Parse( CombuManager.localUser.customData["Coins"].ToString() ) ) {
							BuyVillager(newId, (int)villagerPrice.w);
						} else {
							mainMenuScript.ShowGenericMessage("This Villager requires " + villagerPrice.w + " coins to be recruited.", -1);
						}
						break;
				}
				break;
				
			// |x| is the number of cards still missing; exactly one gets the singular message.
			default: // locked
				if (Mathf.Abs(lockStatus.x) == 1.0f) { // 1 villagers
					mainMenuScript.ShowGenericMessage("You need to earn 1 more card to unlock this character. Play more games to earn the remaining card!",-1);
				} else { // more than 1
					mainMenuScript.ShowGenericMessage("You need to earn " + Mathf.Abs(lockStatus.x) + " more cards to unlock this character. Play more games to earn the remaining card!",-1);
				}
				break;
		}
	}

	/// <summary>
	/// Rewrites the current island's row of villagerStatus with a 1 at position id, subtracts the
	/// price, and pushes both to the server. Custom data changes first and prefs change only in the
	/// success callback, so on failure the old row can be restored from prefs and the coins
	/// refunded.
	/// </summary>
	private void BuyVillager(int id, int ammount) { // Buy the selected villger
		Vector2 villagerSelection = Vector2.zero;
		int selectedTheme = 0;
			selectedTheme = Int32.Parse( CombuManager.localUser.customData["selectedIsland"].ToString() );
		up = selectedTheme; // the island whose icon UnlockVillager gives
		string stringStatus = CryptoPlayerPrefs.GetString("villagerStatus");
		
		int found = 0;
		int ammount2 = 0;
		string firstRow = string.Empty;
		string lastRow = string.Empty;
		// Splits the status into firstRow (earlier islands), this island's row, and lastRow (later
		// islands), so only this row is rebuilt. For island 0 firstRow stays empty; from index 26
		// on lastRow stays empty.
		found = stringStatus.IndexOf( (char)(65 + selectedTheme) );
		if (selectedTheme < 26) {
			ammount2 = stringStatus.IndexOf( (char)(66 + selectedTheme) ) - found;
		} else {
			ammount2 = stringStatus.Length - found;
		}
		if (selectedTheme > 0) {
			firstRow = stringStatus.Substring(0, found);
		}
		if (selectedTheme < 26) {
			lastRow = stringStatus.Substring(found+ammount2, stringStatus.Length - found - ammount2);
		}
		stringStatus = stringStatus.Substring( found, ammount2 );
		int count = 0;
		string addString = string.Empty;
		string addString2 = string.Empty;
		string addString3 = string.Empty;
		string addString4 = string.Empty;
		switch (id) {
			case 1: // First villager
				// Case 1 keeps the four-character head and writes 1 in place of the first value,
				// then appends everything after that value's comma. A row of head plus "3,2,5,8,"
				// becomes head plus "1,2,5,8,".
				addString = stringStatus.Substring(0, 4) + "1," ;
				stringStatus = stringStatus.Substring( 4, stringStatus.Length - 4 );
				count = stringStatus.IndexOf(",");
				addString += stringStatus.Substring( count+1, ( (stringStatus.Length )  -count ) -1);
				addString = firstRow + addString + lastRow;
				
				CombuManager.localUser.customData["villagerStatus"] = addString;
				CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) - ammount;
				// The callback runs when the server answers. On success, prefs take the new row
				// and coins and UnlockVillager updates the tile. On failure, custom data is rolled
				// back and the player is told.
				CombuManager.localUser.Update((c,m) => {
					if (c == true) {
						CryptoPlayerPrefs.SetString("villagerStatus", CombuManager.localUser.customData["villagerStatus"].ToString() );
						CryptoPlayerPrefs.SetInt("Coins", Int32.Parse(CombuManager.localUser.customData["Coins"].ToString()) );	
						CryptoPlayerPrefs.SetInt("selectedVillager", Int32.Parse(CombuManager.localUser.customData["selectedLauncher"].ToString()) );

						UnlockVillager(id);
					} else {
						CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) + ammount;
						CombuManager.localUser.customData["villagerStatus"] = CryptoPlayerPrefs.GetString("villagerStatus");
						CryptoPlayerPrefs.SetInt("Coins", Int32.Parse(CombuManager.localUser.customData["Coins"].ToString()) );
						mainMenuScript.ShowGenericMessage("Failed to unlock the Villager. Could not reach server. Please check connection and try again.", 3);
						return;
					}
				});
				
				// Cleared right after the request is sent, not when it completes.
				currentSelectedTile = -1;

				break;
			
			case 2:
				// Case 2: addString collects the head and the first value, stringStatus is
				// narrowed to the second value, and addString3 is whatever follows that value in
				// the untouched copy. The 1 goes between them.
				addString2 = stringStatus; // default
			
				string firstRow_c = ( (string)CryptoPlayerPrefs.GetString("villagerStatus") ).ToString().Substring(found, 4);
				addString = stringStatus.Substring(0, 4);
				stringStatus = stringStatus.Substring( 4, stringStatus.Length - 4 );
				
				count = stringStatus.IndexOf(",");
				addString += stringStatus.Substring(0, count+1);
				stringStatus = stringStatus.Substring( count+1, ( (stringStatus.Length) - count ) - 1);

				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring( 0, count+1);

				// Add the others left
				addString3 = addString2.Substring( addString.Length + stringStatus.Length, addString2.Length - addString.Length - stringStatus.Length);

				addString4 = firstRow + addString + "1," + addString3 + lastRow;
				CombuManager.localUser.customData["villagerStatus"] = firstRow + addString + "1," + addString3 + lastRow;
				CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) - ammount;
				// Cases 2-4 also record the bought id as selectedVillager. On success they copy
				// Jems rather than Coins into prefs; the coins are written to prefs after the
				// switch.
				CombuManager.localUser.customData["selectedVillager"] = id;
				CombuManager.localUser.Update((c,m) => {
					if (c == true) {
						CryptoPlayerPrefs.SetString("villagerStatus", CombuManager.localUser.customData["villagerStatus"].ToString() );
						CryptoPlayerPrefs.SetInt("Jems", Int32.Parse(CombuManager.localUser.customData["Jems"].ToString()) );	
						CryptoPlayerPrefs.SetInt("selectedVillager", Int32.Parse(CombuManager.localUser.customData["selectedVillager"].ToString()) );

						
						UnlockVillager(id);
					} else {
						CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) + ammount;
						CombuManager.localUser.customData["villagerStatus"] = CryptoPlayerPrefs.GetString("villagerStatus");
						CryptoPlayerPrefs.SetInt("Coins", Int32.Parse(CombuManager.localUser.customData["Coins"].ToString()) );
						mainMenuScript.ShowGenericMessage("Failed to unlock the Villager. Could not reach server. Please check connection and try again.", 3);
						return;
					}
				});

				currentSelectedTile = -1;

				break;
			
			case 3:
				// Case 3: skipping two values leaves rest_str starting at the third, so first_part
				// is the head plus two values. The third value is then dropped and 1 takes its
				// place.
				string rest_str = stringStatus.Substring(4, stringStatus.Length - 4);
				
				// Skip 2 times
				count = rest_str.IndexOf(",");
				rest_str = rest_str.Substring( count+1, ( (rest_str.Length) - count ) - 1);
				count = rest_str.IndexOf(",");
				rest_str = rest_str.Substring( count+1, ( (rest_str.Length) - count ) - 1);
				
				string first_part = stringStatus.Substring(0, (stringStatus.Length)-rest_str.Length);

				count = rest_str.IndexOf(",");
				rest_str = rest_str.Substring( count+1, ( (rest_str.Length) - count ) - 1);
				// then add rest to end
				addString3 = rest_str;
				addString4 = firstRow + first_part + "1," + addString3 + lastRow;
				CombuManager.localUser.customData["villagerStatus"] = firstRow + first_part + "1," + addString3 + lastRow;
				CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) - ammount;
				CombuManager.localUser.customData["selectedVillager"] = id;
				
				CombuManager.localUser.Update((c,m) => {
					if (c == true) {
						CryptoPlayerPrefs.SetString("villagerStatus", CombuManager.localUser.customData["villagerStatus"].ToString() );
						CryptoPlayerPrefs.SetInt("Jems", Int32.Parse(CombuManager.localUser.customData["Jems"].ToString()) );	
						CryptoPlayerPrefs.SetInt("selectedVillager", Int32.Parse(CombuManager.localUser.customData["selectedVillager"].ToString()) );

						UnlockVillager(id);
					} else {
						CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) + ammount;
						CombuManager.localUser.customData["villagerStatus"] = CryptoPlayerPrefs.GetString("villagerStatus");
						CryptoPlayerPrefs.SetInt("Coins", Int32.Parse(CombuManager.localUser.customData["Coins"].ToString()) );
						mainMenuScript.ShowGenericMessage("Failed to unlock the Villager. Could not reach server. Please check connection and try again.", 3);
						return;
					}
				});

				currentSelectedTile = -1;

				break;
			
			case 4:
				// Case 4: after three skips, start_str holds the fourth value and everything after
				// it. Nothing after the fourth value is kept, so it is treated as the row's last
				// entry.
				string start_str = stringStatus.Substring(4, stringStatus.Length - 4);
				// Skip 3 times
				count = start_str.IndexOf(",");
				start_str = start_str.Substring( count+1, ( (start_str.Length) - count ) - 1);
				count = start_str.IndexOf(",");
				start_str = start_str.Substring( count+1, ( (start_str.Length) - count ) - 1);
				count = start_str.IndexOf(",");
				start_str = start_str.Substring( count+1, ( (start_str.Length) - count ) - 1);
				
				string str_p1 = stringStatus.Substring(0, ( (stringStatus.Length)-start_str.Length) );
				
				addString4 = firstRow + str_p1 + "1," + lastRow;
				CombuManager.localUser.customData["villagerStatus"] = firstRow + str_p1 + "1," + lastRow;
				CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) - ammount;
				CombuManager.localUser.customData["selectedVillager"] = id;
				
				CombuManager.localUser.Update((c,m) => {
					if (c == true) {
						CryptoPlayerPrefs.SetString("villagerStatus", CombuManager.localUser.customData["villagerStatus"].ToString() );
						CryptoPlayerPrefs.SetInt("Jems", Int32.Parse(CombuManager.localUser.customData["Jems"].ToString()) );	
						CryptoPlayerPrefs.SetInt("selectedVillager", Int32.Parse(CombuManager.localUser.customData["selectedVillager"].ToString()) );

						UnlockVillager(id);
					} else {
						CombuManager.localUser.customData["Coins"] = Int32.Parse( CombuManager.localUser.customData["Coins"].ToString()) + ammount;
						CombuManager.localUser.customData["villagerStatus"] = CryptoPlayerPrefs.GetString("villagerStatus");
						CryptoPlayerPrefs.SetInt("Coins", Int32.Parse(CombuManager.localUser.customData["Coins"].ToString()) );
						mainMenuScript.ShowGenericMessage("Failed to unlock the Villager. Could not reach server. Please check connection and try again.", 3);
						return;
					}
				});

				currentSelectedTile = -1;

				break;
			

		}
		
			// Writes whatever coin count custom data holds at this point; the failure branch of
			// the callback writes the refunded count to prefs again.
			CryptoPlayerPrefs.SetInt("Coins", Int32.Parse(CombuManager.localUser.customData["Coins"].ToString()) );
	}
	
	/// <summary>
	/// Reads up, the island index set by BuyVillager, and sets entry up*26 + ic*5 + 1 of the
	/// comma-separated iconStatus to 1. Island 2, villager 3 sets entry 68.
	/// </summary>
	private void UnlockVillager(int ic) { // Unlock the purchased villager tile
		unlockVillagerTile[ic].SetActive(false);
		lock_icon[ic].SetActive(false);

		mainMenuScript.ShowGenericMessage("The Villager has been recruited!",3);
		
		coinsText.text = "" + string.Empty + CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = "" + string.Empty + CombuManager.localUser.customData["Jems"].ToString();
		// Splits on a single comma; a trailing comma in the stored string leaves an empty last
		// element.
		string[] sss = CombuManager.localUser.customData["iconStatus"].ToString().Split(","[0]); // Sting of board unlocks
		sss[ (up*26) + (ic*5) + 1 ] = "1";
		string aaa = string.Empty;
		Debug.Log("theIsland" + up + " id:" + ic);
		// Rebuilds exactly the first 676 entries, each followed by a comma. iconStatus must have
		// at least that many entries or the indexing throws, and any entries beyond them are not
		// kept.
		for (int i = 0 ; i < 676 ; i++) {
			if (i < 10) {
				Debug.Log("i: " + sss[i]);
			}
			aaa += ( (string)sss[i]).ToString() + ",";
		}
		CombuManager.localUser.customData["iconStatus"] = aaa;
		// The result of this update is ignored.
		CombuManager.localUser.Update((b,m) => {return;});
	}
	
	/// <summary>
	/// Commits the picker's choice: villagerChoice is the id stored by SelectedVillager, and the
	/// target slot is currentSelectedTile.
	/// </summary>
	public void ReleasedVillager(int newId) { // Tile released
		int villagerChoice = CryptoPlayerPrefs.GetInt("currentSelectedVillager");
		// * Hide menu
		currentVillagerGroup.SetActive(false);
		
		// * Check if null return
		if (currentSelectedTile == -1) {
			villagerChoice = -1;
			return;
		}
		
		if (currentSelectedTile < 4) { // One of the main 4 characters
			// * Hide all villagers in the tile
			for (int i = 0 ; i < 5 ; i++) {
				Villagers[currentSelectedTile, i].SetActive(false);
			}
			// * Show villager choice
			Villagers[currentSelectedTile, villagerChoice].SetActive(true);
			
			// * Test to see if this Villager is already placed somewhere, if so, remove it from there
			if (villagerChoice != 0) {
				for (int i = 0 ; i < 4 ; i++) {
					if ( (Villagers[i, villagerChoice].activeSelf) && (i != currentSelectedTile) ) {
						Villagers[i, villagerChoice].SetActive(false); 
						Villagers[i, 0].SetActive(true); // Show null tile
						SaveVillagerSelection(i);
					}
				}
			}
		} else { // The Mascott character
			// * Hide all villagers in the tile
			for (int i = 0 ; i < 5 ; i++) {
				mascotVillager[i].SetActive(false);
			}
			mascotVillager[villagerChoice].SetActive(true);
		}
		
		// * Save selection on playerPrefs
		SaveVillagerSelection();
		
		currentSelectedTile = -1;
		villagerChoice = -1;
	}
	
	/// <summary>
	/// Rewrites one two-character entry in the island's row of selectedVillagers; entry n starts at
	/// offset n*2+2 from the marker. With exclude the entry becomes 0, otherwise it gets
	/// currentSelectedVillager for currentSelectedTile. Slot 4 lands at offset 10, the same place
	/// setup reads the mascot. Both prefs and server data receive the new string.
	/// </summary>
	private void SaveVillagerSelection(int exclude = -1) {
		int selectedTheme = CryptoPlayerPrefs.GetInt("selectedIsland");
		string stringSelected = ((string)CryptoPlayerPrefs.GetString("selectedVillagers")).ToString();
		
		int rowInit = stringSelected.IndexOf( (char)(65 + selectedTheme) );
		int endRow = stringSelected.IndexOf( (char)(66 + selectedTheme) );

		string firstRow = stringSelected.Substring(0, rowInit);
		string lastRow = stringSelected.Substring(endRow, stringSelected.Length - endRow);
		string islandRow = stringSelected.Substring(rowInit, stringSelected.Length - rowInit);
		if (selectedTheme < 26) {
			islandRow = stringSelected.Substring(rowInit, endRow - rowInit);
		} else {
			islandRow = stringSelected.Substring(rowInit, stringSelected.Length - rowInit);
		}
				
		// Add new values
		if (exclude > -1) { // set 0
			// Values are single digits: exclude 1 keeps the first 4 characters, writes "0," and
			// continues from offset 6.
			islandRow = islandRow.Substring(0, exclude*2+2) + "0," + islandRow.Substring(exclude*2+4);
		} else { // Set new villager
			islandRow = islandRow.Substring(0, currentSelectedTile*2+2) + CryptoPlayerPrefs.GetInt("currentSelectedVillager") + "," + islandRow.Substring(currentSelectedTile*2+4);
		}
		CryptoPlayerPrefs.SetString("selectedVillagers", firstRow + islandRow +lastRow);
		CombuManager.localUser.customData["selectedVillagers"] = firstRow + islandRow +lastRow;
		

		
		// The server result is ignored; prefs already hold the new string either way.
		CombuManager.localUser.Update((b,m) => {return;});
	}
	
	/// <summary>
	/// Called while dragging; it keeps the picker over the finger using the same overlay placement
	/// as when it opened.
	/// </summary>
	public void UpdateSelectedVillager(Vector2 touchPos) { // Normal drag
		touchPosition.transform.position = new Vector3(touchPos.x, touchPos.y, 0.0f);
		NGUIMath.OverlayPosition(currentVillagerGroup.transform, touchPosition.transform); // Mover al punt i alinear amb selection
	}
	
	/// <summary>
	/// Before switching, the old tile's entry in newVillagerTile gets StopFlashing.
	/// DontRequireReceiver means no error is raised when nothing handles it.
	/// </summary>
	public void UpdateCurrentSelectedTile(int newValue) {
		// Hide flash if was highlighted
		if (currentSelectedTile > -1) {
			if (newVillagerTile[currentSelectedTile]) {
				newVillagerTile[currentSelectedTile].SendMessage("StopFlashing", SendMessageOptions.DontRequireReceiver);
			}
		}
		currentSelectedTile = newValue;
	}
	
	/// <summary>
	/// Only checks the balance: it shows the insufficient-coins popup when the label's price is
	/// above the coins held, and does nothing otherwise.
	/// </summary>
	public void VillagerNotUnlockedMessage(int tileNumber) {
        //*Check if we are online or offline
        UserState us = CombuManager.localUser.state;
        if (us.ToString() == "Offline")
        {
            mainMenuScript.ShowGenericMessage("Villagers cannot be purched while offline", 3);
            return;
        }
        string nextCount = lockPrice[tileNumber].text; // wants something like "1 800 000" to become "1800000"
        string str1 = string.Empty;
		string str2 = string.Empty;
		int newCount = 0;
		// Strips spaces from the label text, so "1 800 000" parses as 1800000.
		for (int i = 0 ; i < nextCount.Length-1 ; i++) {
			if (nextCount.Substring(i, 1) == " ") {
				str1 = nextCount.Substring(0, i);
				str2 = nextCount.Substring(i+1, nextCount.Length - i-1);
				nextCount = str1 + str2;
			}
		}
		
		newCount = Int32.Parse(nextCount);
		if (newCount > Int32.Parse( CombuManager.localUser.customData["Coins"].ToString() ) ) {
			ToggleInsufficientCoinsMenssage();
		}
	}
	
	public void RequestForFreeCoins() { // From FreeCoinsNotificationMenu
		ToggleInsufficientCoinsMenssage();
		//* Call the Free Coins Menu
		mainMenuScript.ToggleFreeCoinsMenu();
	}
	
	/// <summary>
	/// Toggles the popup. When showing, it starts flat at a y scale of 0.01 and grows to full
	/// height in 0.5 s with an OutBack ease, which overshoots briefly before settling.
	/// </summary>
	public void ToggleInsufficientCoinsMenssage() {
		if (insufficientCoinsMenu.activeSelf) {
			insufficientCoinsMenu.SetActive( false);
		} else {
			insufficientCoinsMenu.SetActive( true);
			insufficientCoinsMenu.transform.localScale = new Vector3(1f,0.01f,1f);
			insufficientCoinsMenu.transform.DOScaleY(1, 0.5f).SetEase(Ease.OutBack);
		}
	}
	
	
	
	/// <summary>
	/// Returns x as the current status of villager id (1-4) and y as its value in
	/// originalVillagerStatus, both read after the four head characters of the island's row. An id
	/// of 0 or above 4 matches no case and leaves that component 0. Offline, the island index comes
	/// from prefs; online, it comes from server data.
	/// </summary>
	private Vector2 GetLockValue(int id) { // 1-4 unlock porducts, 0=false
		
		Vector2 unlocked = Vector2.zero;
		
		//* Load the values from database
		int selectedTheme = 0;
		UserState us = CombuManager.localUser.state;
		if (us.ToString( ) == "Offline") {
			selectedTheme = CryptoPlayerPrefs.GetInt("selectedIsland");
		} else {
			selectedTheme = Int32.Parse( CombuManager.localUser.customData["selectedIsland"].ToString() );
		}
		
		string stringStatus = CryptoPlayerPrefs.GetString("villagerStatus");
		int found = 0;
		int ammount2 = 0;
		
		found = stringStatus.IndexOf( (char)(65 + selectedTheme) );
		
		if (selectedTheme < 26) {
			ammount2 = stringStatus.IndexOf( (char)(66 + selectedTheme) ) - found;
		} else {
			ammount2 = stringStatus.Length - found;
		}
		stringStatus = stringStatus.Substring( found + 4, ammount2 - 4 );

		int count = 0;
		// Each case skips id-1 comma-terminated values and parses the next one; id 3 skips two
		// values and reads the third.
		switch (id) {
			case 1:
				count = stringStatus.IndexOf(",");
				unlocked.x = Int32.Parse( stringStatus.Substring(0, count) );
				
				break;
				
			case 2:
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				unlocked.x = Int32.Parse( stringStatus.Substring(0, count) );

				break;
			
			case 3:
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				unlocked.x = Int32.Parse( stringStatus.Substring(0, count) );

				break;
			
			case 4:
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				unlocked.x = Int32.Parse( stringStatus.Substring(0, count) );

				break;
		}
		
		// The same lookup on the earliest stored status supplies y for the card-progress display.
		stringStatus = CryptoPlayerPrefs.GetString("originalVillagerStatus");
		found = 0;
		ammount2 = 0;
		
		found = stringStatus.IndexOf( (char)(65 + selectedTheme) );
		
		if (selectedTheme < 26) {
			ammount2 = stringStatus.IndexOf( (char)(66 + selectedTheme) ) - found;
		} else {
			ammount2 = stringStatus.Length - found;
		}
		stringStatus = stringStatus.Substring( found + 4, ammount2 - 4 );

		count = 0;
		switch (id) {
			case 1:
				count = stringStatus.IndexOf(",");
				unlocked.y = Int32.Parse( stringStatus.Substring(0, count) );
				
				break;
				
			case 2:
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				unlocked.y = Int32.Parse( stringStatus.Substring(0, count) );

				break;
			
			case 3:
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				unlocked.y = Int32.Parse( stringStatus.Substring(0, count) );

				break;
			
			case 4:
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				stringStatus = stringStatus.Substring(count+1, stringStatus.Length - count - 1);
				count = stringStatus.IndexOf(",");
				unlocked.y = Int32.Parse( stringStatus.Substring(0, count) );

				break;
		}
		return unlocked;
	}
	
	/// <summary>
	/// Parses the island's four villager prices, in order, into x, y, z and w. It skips two
	/// characters past the marker and removes spaces first, so "1 500," reads as 1500. The fourth
	/// price must be followed by a comma.
	/// </summary>
	private Vector4 GetCoinsValues() {
		Vector4 unlocked = Vector4.zero;
		
		//* Load the values from database
		int selectedTheme = 0;
		UserState us = CombuManager.localUser.state;
		if (us.ToString( ) == "Offline") {
			selectedTheme = CryptoPlayerPrefs.GetInt("selectedIsland");
		} else {
			selectedTheme = Int32.Parse( CombuManager.localUser.customData["selectedIsland"].ToString() );
		}
		
		string stringPrices = CryptoPlayerPrefs.GetString("villagerPrices");
		int found = 0;
		int ammount2 = 0;
		
		found = stringPrices.IndexOf( (char)(65 + selectedTheme) );
		
		if (selectedTheme < 26) {
			ammount2 = stringPrices.IndexOf( (char)(66 + selectedTheme) ) - found;
		} else {
			ammount2 = stringPrices.Length - found;
		}
		stringPrices = stringPrices.Substring( found + 2, ammount2 - 2 );

		string firstRow = string.Empty;
		string lastRow = string.Empty;
		for (int i = 0 ; i < stringPrices.Length - 1 ; i++) {
			if (stringPrices.Substring(i, 1) == " ") {
				firstRow = stringPrices.Substring(0, i);
				lastRow = stringPrices.Substring(i+1, stringPrices.Length - i-1);
				stringPrices = firstRow + lastRow;
			}
		}
		
		int count = 0;
		count = stringPrices.IndexOf(",");
		unlocked.x = Int32.Parse( stringPrices.Substring(0, count) );
		stringPrices = stringPrices.Substring(count+1, stringPrices.Length - count - 1);
		
		count = stringPrices.IndexOf(",");
		unlocked.y = Int32.Parse( stringPrices.Substring(0, count) );
		stringPrices = stringPrices.Substring(count+1, stringPrices.Length - count - 1);
		
		count = stringPrices.IndexOf(",");
		unlocked.z = Int32.Parse( stringPrices.Substring(0, count) );
		stringPrices = stringPrices.Substring(count+1, stringPrices.Length - count - 1);
		
		count = stringPrices.IndexOf(",");
		unlocked.w = Int32.Parse( stringPrices.Substring(0, count) );
		
		return unlocked;
	}
	
	/// <summary>
	/// Refreshes the coins label only; the gems label is left as it is.
	/// </summary>
	public void UpdateCoins() {
		coinsText.text = "" + string.Empty + CombuManager.localUser.customData["Coins"].ToString();
	}
	
	
}
