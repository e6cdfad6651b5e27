/*
 * Builds and runs the launcher picker for the selected island. Online, it copies island, launcher,
 * price, bonus and lock data from the Combu profile and server settings into CryptoPlayerPrefs;
 * offline, it reads the cached copies. It then instantiates the island's launcherSelection prefab
 * and fills its labels. All launcher data lives in strings split into per-island sections keyed by
 * a letter, and GetBonusValues, GetJemValues, GetLockValue and BuyLauncher each find that section
 * the same way before reading or rewriting comma-terminated fields for launchers 1 to 3.
 * SelectLauncher then changes the selection, starts a jem purchase through BuyLauncher, or reports
 * the missing cards. SetupLauncherSelection must run first, because it creates the screen and the
 * arrays the other methods index into.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Combu;
using UnityEngine.SocialPlatforms;
using System.IO;

public class launcherSelectionManager : MonoBehaviour {
	
	/// <summary>
	/// One marker per launcher 0 to 3, found as launcherChosenText1 to launcherChosenText4; only
	/// the selected launcher's marker is shown.
	/// </summary>
	private GameObject[] confirmationBoxes;
	/// <summary>
	/// This array and the per-launcher arrays below have four slots but are filled only for
	/// launchers 1 to 3; slot 0 stays null because launcher 0 gets no bonus, price or lock objects.
	/// </summary>
	private UILabel[] bonusValueLabels;
	private GameObject[] priceImages;
	private UILabel[] costLabels;
	private GameObject[] lockImages;
	private UILabel[] lockValueLabels;
	/// <summary>
	/// The instance of the island's launcherSelection prefab; it is destroyed before a new one is
	/// made and when the menu closes.
	/// </summary>
	private GameObject currentScreen;
	public mainMenu mainMenuScript;
	string launcherPriceData; 
	
	/// <summary>
	/// These balance labels show loading until the profile's Coins value is available.
	/// </summary>
	public UILabel coinsText;
	public UILabel jemsText;
	
	/// <summary>
	/// Rebuilds the whole picker: it syncs or checks the cached data, checks the selected island,
	/// recreates the prefab, then fills lock states, bonuses, prices and balances. Calling it again
	/// replaces the previous screen and looks up all labels again.
	/// </summary>
	public void SetupLauncherSelection () {
		
        UserState state = CombuManager.localUser.state;
        // Offline, the data must have been synced at least once; "-1" is the default GetString
        // returns when defaultLauncherStatus was never stored, so the menu closes instead of
        // parsing data that isn't there.
        if (state.ToString() == "Offline") {
			if (CryptoPlayerPrefs.GetString("defaultLauncherStatus", "-1") == "-1") {
				mainMenuScript.ShowGenericMessage ("We're offline with no initial data. Please go online so we sync up launcher data once.", 5);
				ToggleSelectVillagersMenu();
				return;
			}
		}
		else {
				// Online, the profile and server settings are copied into CryptoPlayerPrefs, so
				// the offline path and the parsers below read the same values.
				CryptoPlayerPrefs.SetInt ("selectedIsland", int.Parse (((Profile)CombuManager.localUser).customData["selectedIsland"].ToString()));
				CryptoPlayerPrefs.SetInt ("selectedLauncher", int.Parse (((Profile)CombuManager.localUser).customData["selectedLauncher"].ToString()));
				CryptoPlayerPrefs.SetString ("defaultLauncherStatus", CombuManager.instance.serverInfo.settings["vv_launcherLocks"].ToString());
			CryptoPlayerPrefs.SetString ("launcherStatus", ((Profile)CombuManager.localUser).customData["launcherStatus"].ToString());
				CryptoPlayerPrefs.SetString ("launcherPrices", CombuManager.instance.serverInfo.settings["vv_launcherPrices"].ToString());

				CryptoPlayerPrefs.SetString ("launcherBonus", CombuManager.instance.serverInfo.settings["vv_launcherBonus"].ToString());
		}
		int currentSelectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		int buyStatus;
		// Island 1 is never checked; a higher island must have its prefab folder and be marked as
		// bought, or both the island and the launcher fall back to 1.
		if (currentSelectedIsland > 1) {
			// Check to see if this island actually exists - in case this is a new version that doesn't have all the islands yet
			if (!Directory.Exists ("Assets/Resources/prefabs/island" + currentSelectedIsland)) {
				// Directory doesn't exist so go back to the old island 1 since always going to have that
 				((Profile)CombuManager.localUser).customData["selectedIsland"] = 1;
				CryptoPlayerPrefs.SetInt ("selectedIsland", 1);
				((Profile)CombuManager.localUser).customData["selectedLauncher"] = 1;
				CryptoPlayerPrefs.SetInt ("selectedLauncher", 1);
			}
			else {
				// Reads one character at offset island*2-2, so island 2 reads offset 2 and island
				// 3 reads offset 4; any digit other than 1 resets the choice to island 1.
				int numIsland = currentSelectedIsland * 2 - 2;
				buyStatus = int.Parse(launcherPriceData.Substring(numIsland, 1));
				if (buyStatus != 1) {
					((Profile)CombuManager.localUser).customData["selectedIsland"] = 1;
					CryptoPlayerPrefs.SetInt ("selectedIsland", 1);
					((Profile)CombuManager.localUser).customData["selectedLauncher"] = 1;
					CryptoPlayerPrefs.SetInt ("selectedLauncher", 1);			
				}
			}
		}
		
		currentSelectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland"); // island 1 if it was reset above
		// Only one screen instance is kept, and any previous one is destroyed before the new
		// prefab is loaded.
		if (currentScreen != null) {
            Destroy(currentScreen);
        }	
        
        // The prefab path comes from the island number, so island 2 loads
        // prefabs/island2/launcherSelection; the instance is parented under this object with unit
        // local scale so it lays out in this menu's space.
        currentScreen = Instantiate(Resources.Load("prefabs/island" + currentSelectedIsland + "/launcherSelection", typeof(GameObject))) as GameObject;
        currentScreen.transform.parent = gameObject.transform;
  		currentScreen.transform.localScale = Vector3.one;
		
		confirmationBoxes = new GameObject[4];
		priceImages = new GameObject[4];
		costLabels = new UILabel[4];
		bonusValueLabels = new UILabel[4];
		lockImages = new GameObject[4];
		lockValueLabels = new UILabel[4];
		// Objects are looked up by name across the scene, so the prefab must contain lock1..3,
		// lockText1..3, launcherText1..3 and launcherPriceText1..3; the price text object is also
		// the price image that gets hidden.
		for (int i = 1; i < 4; i++) {
			lockImages[i] = GameObject.Find("lock" + i);
			lockValueLabels[i] = GameObject.Find("lockText" + i).GetComponent<UILabel>();
			bonusValueLabels[i] = GameObject.Find("launcherText" + i).GetComponent<UILabel>();
			priceImages[i] = GameObject.Find ("launcherPriceText" + i);
			costLabels[i] = priceImages[i].GetComponent<UILabel>();
		}
		
		// launcherChosenText1 to launcherChosenText4 map to launchers 0 to 3 and all start hidden;
		// the stored selectedLauncher must lie in 0 to 3 because it picks the one to show.
		confirmationBoxes = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			confirmationBoxes[i] = GameObject.Find("launcherChosenText" + (i + 1));
			confirmationBoxes[i].SetActive(false);
		}
		confirmationBoxes[CryptoPlayerPrefs.GetInt("selectedLauncher")].SetActive(true);
		
		// look through lockimages; If there are lockImages, then it's locked
		Vector2 tempVector;
		int cardsEarned;
		// GetLockValue returns x as the player's state and y as the island default: an x of 1
		// means owned, 0 means buyable with jems, and any other value means locked behind cards.
		for (int i = 1; i < 4; i++) {
			tempVector = GetLockValue(i);
			switch ((int)tempVector.x) {
				case 1:
					// launcher is unlocked for this level, remove the price image (i,e. money and card limit)
					priceImages[i].SetActive(false);
					lockImages[i].SetActive(false);
				break;
				case 0:
					// launcher is not unlocked but purchasable, so don't show the lock image
					lockImages[i].SetActive(false);
				break;
				default:
					// launcher is still locked behind cards, so show the card progress
					cardsEarned = Mathf.Abs((int)tempVector.y) - Mathf.Abs((int)tempVector.x);
					lockValueLabels[i].text = cardsEarned + "/" + Mathf.Abs(tempVector.y);
				break;
				
			}
		}
		// Each bonus number is put in front of the text the prefab label already holds, so the
		// prefab text works as a suffix: a value of 5 and label text "x" give "5x".
		Vector3 bonusValues = GetBonusValues();
		bonusValueLabels[1].text = bonusValues.x + bonusValueLabels[1].text;
		bonusValueLabels[2].text = bonusValues.y + bonusValueLabels[2].text;
		bonusValueLabels[3].text = bonusValues.z + bonusValueLabels[3].text;
		// Launcher 0 has no price label; x, y and z belong to launchers 1, 2 and 3.
		Vector3 jemPrices = GetJemValues();
		costLabels[1].text = jemPrices.x.ToString();
		costLabels[2].text = jemPrices.y.ToString();
		costLabels[3].text = jemPrices.z.ToString();
		

		
		// Both balance labels depend on Coins alone, and Jems is read as soon as Coins is
		// non-null, here and in WaitForCoinData.
		if (CombuManager.localUser.customData["Coins"] == null) 
		{
			coinsText.text = "loading";
			jemsText.text = "loading";
			StartCoroutine(WaitForCoinData());
		} 
		else 
		{ 
			coinsText.text = "" + CombuManager.localUser.customData["Coins"].ToString(); 
			jemsText.text = "" + CombuManager.localUser.customData["Jems"].ToString(); 
		}
	}
	
	/// <summary>
	/// Refreshes only the coin label from the profile; the jem label is left as it is.
	/// </summary>
	public void UpdateCoins(){
		coinsText.text = "" + CombuManager.localUser.customData["Coins"].ToString();
	}

    /// <summary>
    /// Returns the bonuses of launchers 1, 2 and 3 for the selected island, taking the island from
    /// the cache when offline and from the profile when online.
    /// </summary>
    private Vector3 GetBonusValues()
    {
        Vector3 returnVector = Vector3.zero;
        int currentSelectedIsland = 0;
        UserState state = CombuManager.localUser.state;
        if (state.ToString() == "Offline")
        {
			currentSelectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		}
		else {
			currentSelectedIsland = int.Parse(((Profile)CombuManager.localUser).customData["selectedIsland"].ToString());
		}
		string tempBonus = CryptoPlayerPrefs.GetString("launcherBonus");
		int locationOfNextIsland = 0;
		int charEnd = 0;
		// The island's section starts at the character (char)(65 + island), which is 'B' for
		// island 1, and its length runs up to the next island's character, 'C', or to the end of
		// the string from island 26 on.
		locationOfNextIsland = tempBonus.IndexOf ((char)(65 + currentSelectedIsland));
		if (currentSelectedIsland < 26) {
			charEnd = tempBonus.IndexOf ((char)(66 + currentSelectedIsland)) - locationOfNextIsland;
		}
		else {
			charEnd = tempBonus.Length - locationOfNextIsland;
		}
		// Skips the two characters at the start of the section and keeps the comma-terminated
		// values, so a remainder of "5,10,20," yields (5, 10, 20).
		tempBonus = tempBonus.Substring(locationOfNextIsland + 2, charEnd - 2);
		int charEndInt = 0;
		charEndInt = tempBonus.IndexOf(",");
		returnVector.x = int.Parse(tempBonus.Substring(0, charEndInt));
		
		// Drops the value just parsed and its comma; the third value also needs a trailing comma,
		// because each value is cut at the next comma.
		tempBonus = tempBonus.Substring(charEndInt + 1, tempBonus.Length - charEndInt - 1);
		charEndInt = tempBonus.IndexOf(",");
		returnVector.y = int.Parse(tempBonus.Substring(0, charEndInt));
		
		tempBonus = tempBonus.Substring(charEndInt + 1, tempBonus.Length - charEndInt - 1);
		charEndInt = tempBonus.IndexOf(",");
		returnVector.z = int.Parse(tempBonus.Substring(0, charEndInt));
		return returnVector;
    }
    
    /// <summary>
    /// Uses the same section lookup as GetBonusValues, but over the cached launcherPrices string,
    /// and gives the jem prices of launchers 1, 2 and 3.
    /// </summary>
    private Vector3 GetJemValues()
    {
        Vector3 returnVector = Vector3.zero;
        int currentSelectedIsland = 0;
        UserState state = CombuManager.localUser.state;
        if (state.ToString() == "Offline")
        {
			currentSelectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		}
		else {
			currentSelectedIsland = int.Parse(((Profile)CombuManager.localUser).customData["selectedIsland"].ToString());
		}
		
		string tempJems = CryptoPlayerPrefs.GetString("launcherPrices");
		int locationOfNextIsland = 0;
		int charEnd = 0;
		locationOfNextIsland = tempJems.IndexOf ((char)(65 + currentSelectedIsland));
		if (currentSelectedIsland < 26) {
			charEnd = tempJems.IndexOf ((char)(66 + currentSelectedIsland)) - locationOfNextIsland;
		}
		else {
			charEnd = tempJems.Length - locationOfNextIsland;
		}
		tempJems = tempJems.Substring(locationOfNextIsland +2, charEnd - 2);
		Debug.Log ("Jems values:" + tempJems);
		int charEndInt = 0;
		// get the cost of Launcher 1 to jems
		charEndInt = tempJems.IndexOf(",");
		returnVector.x = int.Parse(tempJems.Substring(0, charEndInt));
		
		tempJems = tempJems.Substring(charEndInt + 1, tempJems.Length - charEndInt - 1);
		charEndInt = tempJems.IndexOf(",");
		returnVector.y = int.Parse(tempJems.Substring(0, charEndInt));
		
		tempJems = tempJems.Substring(charEndInt + 1, tempJems.Length - charEndInt - 1);
		charEndInt = tempJems.IndexOf(",");
		returnVector.z = int.Parse(tempJems.Substring(0, charEndInt));
		
		
		return returnVector;
    }

    /// <summary>
    /// For launcher 1, 2 or 3, x is read from the player's launcherStatus and y from the island
    /// defaults in defaultLauncherStatus; any other launcher number leaves both at 0.
    /// </summary>
    private Vector2 GetLockValue(int selectedLauncher)
    {
		Vector2 returnVector = Vector2.zero;
        int currentSelectedIsland = 0;
        UserState state = CombuManager.localUser.state;
        if (state.ToString() == "Offline")
        {
			currentSelectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland", 0);
		}
		else {
			currentSelectedIsland = int.Parse(((Profile)CombuManager.localUser).customData["selectedIsland"].ToString());
		}
		
		
		string currentLauncherStatus = CryptoPlayerPrefs.GetString("launcherStatus");
		int locationOfNextIsland = 0;
		int charEnd = 0;
		locationOfNextIsland = currentLauncherStatus.IndexOf ((char)(65 + currentSelectedIsland));
		if (currentSelectedIsland < 26) {
			charEnd = currentLauncherStatus.IndexOf ((char)(66 + currentSelectedIsland)) - locationOfNextIsland;
		}
		else {
			charEnd = currentLauncherStatus.Length - locationOfNextIsland;
		}
		// Status sections have a four-character head before their values, where the bonus and
		// price strings have two.
		currentLauncherStatus = currentLauncherStatus.Substring(locationOfNextIsland + 4, charEnd - 4);
		
		int charEndInt = 0;
		// Launcher n's value is the n-th comma-terminated field, reached by dropping the fields
		// before it, so "1,0,-3," gives 1, 0 and -3 for launchers 1 to 3.
		switch (selectedLauncher) {
			case 1:
				charEndInt = currentLauncherStatus.IndexOf(",");
				returnVector.x = int.Parse(currentLauncherStatus.Substring(0, charEndInt));
			break;
			
			case 2:
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt - 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				returnVector.x = int.Parse(currentLauncherStatus.Substring(0, charEndInt));
			break;
			
			case 3:
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt - 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt - 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				returnVector.x = int.Parse(currentLauncherStatus.Substring(0, charEndInt));
			break;

		}
		// The same walk over the island defaults fills y, which SetupLauncherSelection uses as the
		// card total.
		currentLauncherStatus = CryptoPlayerPrefs.GetString("defaultLauncherStatus");
		locationOfNextIsland = 0;
		charEnd = 0;
		locationOfNextIsland = currentLauncherStatus.IndexOf ((char)(65 + currentSelectedIsland));
		if (currentSelectedIsland < 26) {
			charEnd = currentLauncherStatus.IndexOf ((char)(66 + currentSelectedIsland)) - locationOfNextIsland;
		}
		else {
			charEnd = currentLauncherStatus.Length - locationOfNextIsland;
		}
		currentLauncherStatus = currentLauncherStatus.Substring(locationOfNextIsland + 4, charEnd - 4);
		
		charEndInt = 0;
		switch (selectedLauncher) {
			case 1:
				charEndInt = currentLauncherStatus.IndexOf(",");
				returnVector.y = int.Parse(currentLauncherStatus.Substring(0, charEndInt));
			break;
			
			case 2:
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt - 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				returnVector.y = int.Parse(currentLauncherStatus.Substring(0, charEndInt));
			break;
			
			case 3:
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt - 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt - 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				returnVector.y = int.Parse(currentLauncherStatus.Substring(0, charEndInt));
			break;

		}
       return returnVector;
    }

	/// <summary>
	/// Handles a tap on launcher 0 to 3: it selects an owned launcher, starts a jem purchase for a
	/// buyable one, or reports how many cards are missing.
	/// </summary>
	public void SelectLauncher(int launcherNumber)
	{
		// Some routines for launcher selected
		Vector2 isItLocked = Vector2.zero;
		// Launcher 0 has no status field, so x is forced to 1 to make it always selectable; y is
		// not read here.
		if (launcherNumber == 0) {
			// always allow first launcher select
			isItLocked = new Vector2(1,4);
		}
		else {
			isItLocked = GetLockValue(launcherNumber);
		} 
		
		switch ((int)isItLocked.x) {
			case 1: // it's unlocked, so select the launcher
				for (int i = 0; i < 4; i++) {
					// make sure all are off
					confirmationBoxes[i].SetActive(false);
				}
				confirmationBoxes[launcherNumber].SetActive(true);
				CryptoPlayerPrefs.SetInt("selectedLauncher", launcherNumber);
				
				// The choice is stored locally at once; online it is also pushed to the profile,
				// and the save result is ignored.
				UserState state = CombuManager.localUser.state; 
	    	    if (state.ToString() != "Offline")
	       		 {
					((Profile)CombuManager.localUser).customData["selectedLauncher"] = launcherNumber;
					CombuManager.localUser.Update((bool saveSuccessful, string message) => {});
				}
			break;
			case 0: // it's locked, so offer launcher purchase
				// Purchases depend on the profile update, so offline they stop here with a
				// message.
				if (CombuManager.localUser.state.ToString() == "Offline")
	       		 {
					mainMenuScript.ShowGenericMessage("Sorry, launchers cannot be recruited when offline.", 3);
					return;
				}
				// Each price is compared with the profile's current jems, and a balance equal to
				// the price is enough: 50 jems buys a launcher costing 50.
				Vector3 tempJemValues = GetJemValues();
				switch (launcherNumber) {
					case 1:
						if (tempJemValues.x <= int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString())) {
							BuyLauncher(launcherNumber, (int)tempJemValues.x);
						}
						else {
							mainMenuScript.ShowGenericMessage ("This launcher requires " + tempJemValues.x + " jems to be recruited.", -1);
						}
					break;
					case 2:
						if (tempJemValues.y <= int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString())) { 
							BuyLauncher(launcherNumber, (int)tempJemValues.y);
						}
						else {
							mainMenuScript.ShowGenericMessage ("This launcher requires " + tempJemValues.y + " jems to be recruited.", -1);	
						}		
					break;
					case 3:
						if (tempJemValues.z <= int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString())) {
							BuyLauncher(launcherNumber, (int)tempJemValues.z);
						}
						else {
							mainMenuScript.ShowGenericMessage ("This launcher requires " + tempJemValues.z + " jems to be recruited.", -1);
						}
					break;
				}
			break;
			
			// For card-locked launchers, |x| is the number of cards still to earn, so x = -1 gets
			// the singular message and x = -3 says 3 more cards.
			default:
				if (Mathf.Abs(isItLocked.x) == 1) {
					mainMenuScript.ShowGenericMessage("You need to earn 1 more card to unlock this character. Play more games to earn the remaining card!",-1);
				}
				else {
					mainMenuScript.ShowGenericMessage("You need to earn " + Mathf.Abs(isItLocked.x) + " more cards to unlock this character. Play more games to earn the remaining cards!",-1);
				}
			break;
		}

	}
	
    /// <summary>
    /// Unlocks a launcher by rewriting its field in the selected island's launcherStatus section to
    /// 1, takes the price from the profile's jems, selects the launcher and saves the profile. It
    /// is reached only online from SelectLauncher, so the island is read from the profile.
    /// </summary>
    private void BuyLauncher(int launcher, int price)
    {
		int launcherNumber = launcher;
		int launcherPrice = price;

		int currentSelectedIsland = 0;

		currentSelectedIsland = int.Parse(((Profile)CombuManager.localUser).customData["selectedIsland"].ToString());
		
		string currentLauncherStatus = CryptoPlayerPrefs.GetString("launcherStatus");
		int locationOfNextIsland = 0;
		int charEnd = 0;
		string prefix= string.Empty;
		string suffix = string.Empty;		
		locationOfNextIsland = currentLauncherStatus.IndexOf ((char)(65 + currentSelectedIsland));
		if (currentSelectedIsland < 26) {
			charEnd = currentLauncherStatus.IndexOf ((char)(66 + currentSelectedIsland)) - locationOfNextIsland;
		}
		else {
			charEnd = currentLauncherStatus.Length - locationOfNextIsland;
		}
		
		// The status string is split into prefix (all sections before this island), the island's
		// own section, and suffix (from the next island's letter on), so only the section is
		// edited before the three are joined back; prefix stays empty for island 0 and suffix for
		// island 26 or higher.
		if (currentSelectedIsland > 0) {
			prefix = currentLauncherStatus.Substring(0,locationOfNextIsland);
		}
		if (currentSelectedIsland < 26) {
			suffix = currentLauncherStatus.Substring(locationOfNextIsland + charEnd, currentLauncherStatus.Length - locationOfNextIsland - charEnd);
		}
		
		currentLauncherStatus = currentLauncherStatus.Substring(locationOfNextIsland, charEnd);

		int charEndInt = 0;
		
		switch (launcherNumber) {
			case 1:
				// Buy first launcher for this island
				string finalString = currentLauncherStatus.Substring(0,4) + "1,";
				currentLauncherStatus = currentLauncherStatus.Substring(4, currentLauncherStatus.Length - 4);
				charEndInt = currentLauncherStatus.IndexOf(",");
				finalString = finalString + currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt -1);
				finalString = prefix + finalString + suffix;
				((Profile)CombuManager.localUser).customData["launcherStatus"] = finalString;
				
				((Profile)CombuManager.localUser).customData["Jems"] = (int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()) - launcherPrice);
				
				((Profile)CombuManager.localUser).customData["selectedLauncher"] = launcherNumber;
				// The local cache and the screen are updated only when the save succeeds; on
				// failure only a message is shown.
				CombuManager.localUser.Update((bool saveSuccessful, string message) => {
					if (saveSuccessful) {
						CryptoPlayerPrefs.SetString("launcherStatus",((Profile)CombuManager.localUser).customData["launcherStatus"].ToString());
						CryptoPlayerPrefs.SetInt ("Jems", int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()));
						CryptoPlayerPrefs.SetInt ("selectedLauncher", int.Parse(((Profile)CombuManager.localUser).customData["selectedLauncher"].ToString()));
						UnlockLauncher(launcherNumber);
					}
					else
					{
						mainMenuScript.ShowGenericMessage("Failed to unlock the launcher. Could not reach server. Please check connection and try again.", 3);
					}
			
				});
			break;
			
			case 2:
				// Buy second launcher for this island
				string dummyCLS = currentLauncherStatus;
				string prefixTemp = currentLauncherStatus.Substring(0,4);
				currentLauncherStatus = currentLauncherStatus.Substring(4, currentLauncherStatus.Length - 4);
				charEndInt = currentLauncherStatus.IndexOf(",");
				prefixTemp = prefixTemp + currentLauncherStatus.Substring(0, charEndInt + 1);
				
				currentLauncherStatus = currentLauncherStatus.Substring(charEndInt + 1, currentLauncherStatus.Length - charEndInt -1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(0,charEndInt + 1);
				string remainderCLS = dummyCLS.Substring(prefixTemp.Length + currentLauncherStatus.Length, dummyCLS.Length- prefixTemp.Length - currentLauncherStatus.Length);
				((Profile)CombuManager.localUser).customData["launcherStatus"] = prefix + prefixTemp + "1," + remainderCLS + suffix;
				
				((Profile)CombuManager.localUser).customData["Jems"] = (int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()) - launcherPrice);
				
				((Profile)CombuManager.localUser).customData["selectedLauncher"] = launcherNumber;
				CombuManager.localUser.Update((bool saveSuccessful, string message) => {
					if (saveSuccessful) {
						CryptoPlayerPrefs.SetString("launcherStatus",((Profile)CombuManager.localUser).customData["launcherStatus"].ToString());
						CryptoPlayerPrefs.SetInt ("Jems", int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()));
						CryptoPlayerPrefs.SetInt ("selectedLauncher", int.Parse(((Profile)CombuManager.localUser).customData["selectedLauncher"].ToString()));
						UnlockLauncher(launcherNumber);
					}
					else
					{
						mainMenuScript.ShowGenericMessage("Failed to unlock the launcher. Could not reach server. Please check connection and try again.", 3);
					}
			
				});
			break;
			
			case 3:
				// Buy third launcher for this island
				string tempCLS2 = currentLauncherStatus;
				prefixTemp = currentLauncherStatus.Substring(0,4);
				currentLauncherStatus = currentLauncherStatus.Substring(4, currentLauncherStatus.Length - 4);
				charEndInt = currentLauncherStatus.IndexOf(",");
				prefixTemp = prefixTemp + currentLauncherStatus.Substring(0, charEndInt + 1);
				
				currentLauncherStatus = currentLauncherStatus.Substring(0,charEndInt + 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(0,charEndInt + 1);
				charEndInt = currentLauncherStatus.IndexOf(",");
				currentLauncherStatus = currentLauncherStatus.Substring(0,charEndInt + 1);
				tempCLS2 = tempCLS2.Substring(0,(tempCLS2.Length - currentLauncherStatus.Length));
				((Profile)CombuManager.localUser).customData["launcherStatus"] = prefix + tempCLS2 + "1," + suffix;
				
				((Profile)CombuManager.localUser).customData["Jems"] = (int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()) - launcherPrice);
				
				((Profile)CombuManager.localUser).customData["selectedLauncher"] = launcherNumber;
				CombuManager.localUser.Update((bool saveSuccessful, string message) => {
					if (saveSuccessful) {
						CryptoPlayerPrefs.SetString("launcherStatus",((Profile)CombuManager.localUser).customData["launcherStatus"].ToString());
						CryptoPlayerPrefs.SetInt ("Jems", int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()));
						CryptoPlayerPrefs.SetInt ("selectedLauncher", int.Parse(((Profile)CombuManager.localUser).customData["selectedLauncher"].ToString()));
						UnlockLauncher(launcherNumber);
					}
					else
					{
						mainMenuScript.ShowGenericMessage("Failed to unlock the launcher. Could not reach server. Please check connection and try again.", 3);
					}
			
				});
			break;
			
		}
		
		// Store the new jem count and selected launcher locally
		CryptoPlayerPrefs.SetInt ("Jems", int.Parse(((Profile)CombuManager.localUser).customData["Jems"].ToString()));
		CryptoPlayerPrefs.SetInt ("selectedLauncher", launcherNumber);
	}

    /// <summary>
    /// Refreshes the screen after a successful purchase: it hides the bought launcher's price and
    /// lock, moves the marker to it and redraws both balances. launcherNumber must be 1 to 3,
    /// because slot 0 of the price and lock arrays is empty.
    /// </summary>
    private void UnlockLauncher(int launcherNumber)
    {
		priceImages[launcherNumber].SetActive(false);
		lockImages[launcherNumber].SetActive(false);
		mainMenuScript.ShowGenericMessage("The launcher has been recruited!", 3);
		for (int i = 0; i < 4; i++) {
			confirmationBoxes[i].SetActive(false);
		}
		confirmationBoxes[launcherNumber].SetActive(true);

		coinsText.text = "" + CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = "" + CombuManager.localUser.customData["Jems"].ToString();
    }

	/// <summary>
	/// Closes the picker by destroying the island screen if there is one and letting mainMenu
	/// toggle its launcher menu; SetupLauncherSelection also calls it when offline data is missing.
	/// </summary>
	public void ToggleSelectVillagersMenu() {
		if (currentScreen) {
            Destroy(currentScreen);
        }
		mainMenuScript.ToggleSelectLauncherMenu();
	}
	
    /// <summary>
    /// Polls once per physics step until the profile's Coins entry is set, then fills both balance
    /// labels; it keeps polling for as long as Coins stays null.
    /// </summary>
    private System.Collections.IEnumerator WaitForCoinData()
    {

		while (CombuManager.localUser.customData["Coins"] == null) 
		{
            yield return new WaitForFixedUpdate();
        }
  
		coinsText.text = "" + CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = "" + CombuManager.localUser.customData["Jems"].ToString();

    }
}
