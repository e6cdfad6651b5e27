/*
 * Builds and drives the launcher-selection screen for the current island: it caches the player's
 * launcher data from the Combu user and server settings into CryptoPlayerPrefs, instantiates the
 * island's launcher prefab, and sets the lock, price, bonus and chosen markers from that data. All
 * launcher data lives in strings split into per-island sections, each starting at the character
 * (char)(65+island) and running to the next island's marker. The Get*Values helpers and
 * BuyLauncher all locate sections the same way. SetupLauncherSelection must run before
 * SelectLauncher or UnlockLauncher, because it fills the UI arrays they index.
 */
using UnityEngine;
using System.Collections;

public class IconSelectionManager : MonoBehaviour {
	/// <summary>
	/// Indexed by launcher ID 0 to 3 (objects launcherChosenText1 to 4); exactly one is active and
	/// marks the selected launcher.
	/// </summary>
	private GameObject[] chosenIcon;
	/// <summary>
	/// This array and the lock and price arrays below are filled only in slots 1 to 3, because
	/// launcher 0 has no lock, price or bonus label.
	/// </summary>
	private UILabel[] launcherText;
	private UILabel[] priceText;
	private GameObject[] priceWindow;
	private GameObject[] lockWindow;
	private UILabel[] lockText;
	private GameObject selectMenu;
	public mainMenu mainMenuScript;
	private string data;

	public UILabel coinsText;
	public UILabel jemsText;

	/// <summary>
	/// Rebuilds the screen from scratch each time: it refreshes the cache, checks the saved island,
	/// replaces any old prefab instance, and fills every label from the cached strings.
	/// </summary>
	public void SetupLauncherSelection() {
		// When offline the cached prefs are used as they are, but with no cached default lock
		// string nothing can be parsed, so the menu closes instead.
		if (Combu.CombuManager.localUser.state.ToString()=="Offline") {
			if (CryptoPlayerPrefs.GetString("defaultLauncherStatus","-1")=="-1") {
				mainMenuScript.ShowGenericMessage("We're offline with no initial data. Please go online so we sync up launcher data once.",5);
				ToggleSelectVillagersMenu();
				return;
			}
		} else {
			// When online the server copy wins: every cached value is overwritten before any
			// parsing, so the helpers below read current data.
			CryptoPlayerPrefs.SetInt("selectedIsland",int.Parse(Combu.CombuManager.localUser.customData["selectedIsland"].ToString()));
			CryptoPlayerPrefs.SetInt("selectedLauncher",int.Parse(Combu.CombuManager.localUser.customData["selectedLauncher"].ToString()));
			CryptoPlayerPrefs.SetString("defaultLauncherStatus",Combu.CombuManager.instance.serverInfo.settings["vv_launcherLocks"].ToString());
			CryptoPlayerPrefs.SetString("launcherStatus",Combu.CombuManager.localUser.customData["launcherStatus"].ToString());
			CryptoPlayerPrefs.SetString("launcherPrices",Combu.CombuManager.instance.serverInfo.settings["vv_launcherPrices"].ToString());
			CryptoPlayerPrefs.SetString("launcherBonus",Combu.CombuManager.instance.serverInfo.settings["vv_launcherBonus"].ToString());
		}

		int selectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		// Island 1 is never checked; any higher island falls back to island 1 and launcher 1 in
		// both the user data and the cache.
		if (selectedIsland>1) {
			// The check looks for the island's prefab folder on disk by a relative path, not
			// through Resources.
			if (!System.IO.Directory.Exists("Assets/Resources/prefabs/island"+selectedIsland)) {
				Combu.CombuManager.localUser.customData["selectedIsland"] = 1;
				CryptoPlayerPrefs.SetInt("selectedIsland", 1);
				Combu.CombuManager.localUser.customData["selectedLauncher"] = 1;
				CryptoPlayerPrefs.SetInt("selectedLauncher", 1);
			} else {
				// Reads one digit from data at position selectedIsland*2-2; for example island 3
				// reads index 4, and any value other than 1 resets to island 1.
				int temp = int.Parse(data.Substring(selectedIsland*2-2,1));
				if (temp!=1) {
					Combu.CombuManager.localUser.customData["selectedIsland"] = 1;
					CryptoPlayerPrefs.SetInt("selectedIsland", 1);
					Combu.CombuManager.localUser.customData["selectedLauncher"] = 1;
					CryptoPlayerPrefs.SetInt("selectedLauncher", 1);
				}
			}
		}
		selectedIsland = CryptoPlayerPrefs.GetInt("selectedIsland"); // island 1 if it was reset above
		// An earlier instance is destroyed first so the GameObject.Find lookups below match only
		// the new prefab's objects.
		if (selectMenu!=null) { Destroy(selectMenu); } 
		// The prefab path uses the possibly reset island number, so a reset always loads island
		// 1's launcher menu.
		selectMenu = Instantiate(Resources.Load ("prefabs/island"+selectedIsland+"/launcherSelection", typeof(GameObject))) as GameObject;
		selectMenu.transform.parent = gameObject.transform;
		selectMenu.transform.localScale = Vector3.one;
		chosenIcon = new GameObject[4];
		lockWindow = new GameObject[4];
		lockText = new UILabel[4];
		launcherText = new UILabel[4];
		priceWindow = new GameObject[4];
		priceText = new UILabel[4];
		// These lookups go by object name across the whole scene, so they depend on the prefab
		// just parented here holding the only objects with these names.
		for (int i=1;i<4;i++) {
			lockWindow[i] = GameObject.Find("lock"+i);
			lockText[i] = GameObject.Find("lockText"+i).GetComponent<UILabel>();
			launcherText[i] = GameObject.Find("launcherText"+i).GetComponent<UILabel>();
			priceWindow[i] = GameObject.Find ("launcherPriceText"+i);
			priceText[i] = priceWindow[i].GetComponent<UILabel>();
		}
		chosenIcon = new GameObject[4];
		for (int i=0;i<4;i++) {
			chosenIcon[i] = GameObject.Find("launcherChosenText"+(i+1));
			chosenIcon[i].SetActive(false);
		}
		// The saved launcher ID indexes chosenIcon directly, so it must be 0 to 3.
		chosenIcon[CryptoPlayerPrefs.GetInt("selectedLauncher")].SetActive(true);
		for (int i=1;i<4;i++) {
			Vector2 lockValues = GetLockValue(i);
			// Case 1 means owned: both price and lock are hidden. Case 0 means buyable: only the
			// lock hides and the price stays visible. Any other value leaves the lock showing with
			// progress text.
			switch((int)lockValues.x) {
			case 1: {
				priceWindow[i].SetActive(false);
				lockWindow[i].SetActive(false);
				break;
			}
			case 0: {
				lockWindow[i].SetActive(false);
				break;
			}
			default: {
				// For example x = -2 and y = 5 gives required = 5 - 2 = 3 and the label "3/5".
				int required = Mathf.Abs((int)lockValues.y)-Mathf.Abs((int)lockValues.x);
				lockText[i].text = required+"/"+Mathf.Abs(lockValues.y);
				break;
			}
			}
		}
		Vector3 bonusValues = GetBonusValues();
		// The bonus number is put in front of whatever text the prefab label already holds.
		launcherText[1].text = bonusValues.x.ToString()+launcherText[1].text;
		launcherText[2].text = bonusValues.y.ToString()+launcherText[2].text;
		launcherText[3].text = bonusValues.z.ToString()+launcherText[3].text;
		Vector3 jemValues = GetJemValues();
		priceText[1].text = jemValues.x.ToString();
		priceText[2].text = jemValues.y.ToString();
		priceText[3].text = jemValues.z.ToString();

		// Coins can still be null while user data is loading; the coroutine fills both labels once
		// Coins arrives.
		if (Combu.CombuManager.localUser.customData["Coins"]==null) {
			coinsText.text = "loading";
			jemsText.text = "loading";
			StartCoroutine(WaitForCoinData());
		} else {
			coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
			jemsText.text = ""+Combu.CombuManager.localUser.customData["Jems"].ToString();
		}
	}

	public void UpdateCoins() {
		coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
	}

	/// <summary>
	/// Returns the three bonus numbers for launchers 1 to 3 of the current island, taken from the
	/// cached "launcherBonus" string.
	/// </summary>
	private Vector3 GetBonusValues() {
		Vector3 values = Vector3.zero;
		string data;
		int localIsland = 0;
		// Offline uses the cached island number; online uses the user's custom data, which
		// SetupLauncherSelection has already copied to the cache.
		if (Combu.CombuManager.localUser.state.ToString()=="Offline") {
			localIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		} else {
			localIsland = int.Parse(Combu.CombuManager.localUser.customData["selectedIsland"].ToString());
		}
		data = CryptoPlayerPrefs.GetString ("launcherBonus");
		int startIndex = 0;
		int lengthIndex = 0;
		// For island 2 the section starts at the character with code 67; its length runs to the
		// code-68 marker.
		startIndex = data.IndexOf((char)(65+localIsland));
		if (localIsland<26) {
			lengthIndex = data.IndexOf((char)(65+localIsland+1))-startIndex;
		} else {
			// Island 26 has no next marker, so its section runs to the end of the string.
			lengthIndex = data.Length-startIndex;
		}
		// Skips the marker and the one character after it, leaving comma-separated numbers; for
		// example "5,10,20," yields x=5, y=10, z=20.
		data = data.Substring(startIndex+2,lengthIndex-2);
		int cutOff = 0;
		cutOff = data.IndexOf(",");
		values.x = int.Parse(data.Substring(0,cutOff));
		data = data.Substring(cutOff+1,data.Length-cutOff-1);
		cutOff = data.IndexOf(",");
		values.y = int.Parse(data.Substring(0,cutOff));
		data = data.Substring(cutOff+1,data.Length-cutOff-1);
		cutOff = data.IndexOf(",");
		// The third number also needs a trailing comma, since its end is found with IndexOf(",").
		values.z = int.Parse(data.Substring(0,cutOff));
		return values;
	}
	/// <summary>
	/// Same section layout and parsing as GetBonusValues, but reads the jem prices of launchers 1
	/// to 3 from "launcherPrices".
	/// </summary>
	private Vector3 GetJemValues() {
		Vector3 values = Vector3.zero;
		string data;
		int localIsland = 0;
		if (Combu.CombuManager.localUser.state.ToString()=="Offline") {
			localIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		} else {
			localIsland = int.Parse(Combu.CombuManager.localUser.customData["selectedIsland"].ToString());
		}
		data = CryptoPlayerPrefs.GetString ("launcherPrices");
		int startIndex = 0;
		int lengthIndex = 0;
		startIndex = data.IndexOf((char)(65+localIsland));
		if (localIsland<26) {
			lengthIndex = data.IndexOf((char)(65+localIsland+1))-startIndex;
		} else {
			lengthIndex = data.Length-startIndex;
		}
		data = data.Substring(startIndex+2,lengthIndex-2);
		int cutOff = 0;
		cutOff = data.IndexOf(",");
		values.x = int.Parse(data.Substring(0,cutOff));
		data = data.Substring(cutOff+1,data.Length-cutOff-1);
		cutOff = data.IndexOf(",");
		values.y = int.Parse(data.Substring(0,cutOff));
		data = data.Substring(cutOff+1,data.Length-cutOff-1);
		cutOff = data.IndexOf(",");
		values.z = int.Parse(data.Substring(0,cutOff));
		return values;
	}

	/// <summary>
	/// Returns x as the player's state for launcher num (1 to 3) from "launcherStatus" and y as the
	/// matching entry from "defaultLauncherStatus" for the same island. Both sections skip a
	/// four-character prefix before the comma list. A num outside 1 to 3 leaves that component at
	/// 0.
	/// </summary>
	private Vector2 GetLockValue(int num) {
		Vector2 values = Vector2.zero;
		string data;
		int localIsland = 0;
		if (Combu.CombuManager.localUser.state.ToString()=="Offline") {
			localIsland = CryptoPlayerPrefs.GetInt("selectedIsland");
		} else {
			localIsland = int.Parse(Combu.CombuManager.localUser.customData["selectedIsland"].ToString());
		}
		data = CryptoPlayerPrefs.GetString ("launcherStatus");
		int startIndex = 0;
		int lengthIndex = 0;
		startIndex = data.IndexOf((char)(65+localIsland));
		if (localIsland<26) {
			lengthIndex = data.IndexOf((char)(65+localIsland+1))-startIndex;
		} else {
			lengthIndex = data.Length-startIndex;
		}
		data = data.Substring(startIndex+4,lengthIndex-4);
		int cutOff = 0;

		// Each case skips num-1 comma-separated entries and parses the next one, which must end
		// with a comma.
		switch (num) {
		case 1: {
			cutOff = data.IndexOf(",");
			values.x = int.Parse(data.Substring(0,cutOff));
			break;
		}
		case 2: {
			cutOff = data.IndexOf(",");
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			values.x = int.Parse(data.Substring(0,cutOff));
			break;
		}
		case 3: {
			cutOff = data.IndexOf(",");
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			values.x = int.Parse(data.Substring(0,cutOff));
			break;
		}
		}

		// Same steps repeated on the default string so x and y line up by launcher.
		data = CryptoPlayerPrefs.GetString ("defaultLauncherStatus");
		startIndex = 0;
		lengthIndex = 0;
		startIndex = data.IndexOf((char)(65+localIsland));
		if (localIsland<26) {
			lengthIndex = data.IndexOf((char)(65+localIsland+1))-startIndex;
		} else {
			lengthIndex = data.Length-startIndex;
		}
		data = data.Substring(startIndex+4,lengthIndex-4);
		cutOff = 0;
		
		switch (num) {
		case 1: {
			cutOff = data.IndexOf(",");
			values.y = int.Parse(data.Substring(0,cutOff));
			break;
		}
		case 2: {
			cutOff = data.IndexOf(",");
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			values.y = int.Parse(data.Substring(0,cutOff));
			break;
		}
		case 3: {
			cutOff = data.IndexOf(",");
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			values.y = int.Parse(data.Substring(0,cutOff));
			break;
		}
		}
		return values;
	}

	/// <summary>
	/// Handles a tap on launcher ID: select it if owned, try to buy it if it is buyable, or report
	/// how many cards are still missing.
	/// </summary>
	public void SelectLauncher(int ID) {
		Vector2 temp = Vector2.zero;
		// Launcher 0 has no status entry and is always treated as owned.
		if (ID==0) {
			temp = new Vector2(1,4);
		} else {
			temp = GetLockValue(ID);
		}

		switch((int)temp.x) {
		case 1: //unlocked
			for (int i=0;i<4;i++) {
				chosenIcon[i].SetActive(false);
			}
			chosenIcon[ID].SetActive(true);
			CryptoPlayerPrefs.SetInt("selectedLauncher", ID);
			// The selection is always saved to the cache; the server copy is changed only when
			// online, and the update result is ignored.
			if (Combu.CombuManager.localUser.state.ToString()!="Offline") {
				Combu.CombuManager.localUser.customData["selectedLauncher"] = ID;
				Combu.CombuManager.localUser.Update((r,c)=> {
				});
			}
			break;
		// Buying needs the server, so it is refused offline even though the cache could be read.
		case 0: //not bought
			if (Combu.CombuManager.localUser.state.ToString()=="Offline") {
				mainMenuScript.ShowGenericMessage("Sorry, launchers cannot be recruited when offline.",3);
			} else {
				Vector3 values = GetJemValues();
				switch(ID) {
				case 1: {
					// The price of launcher 1, 2 or 3 is the x, y or z of GetJemValues and is
					// compared against the user's current jem count.
					if (values.x<=int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()))    {
							BuyLauncher(ID,(int)values.x);
					} else {
						mainMenuScript.ShowGenericMessage("This launcher requires "+values.x+" jems to be recruited.",-1);
					}
					break;
				}
				case 2: {
					if (values.y<=int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()))    {
							BuyLauncher(ID,(int)values.y);
					} else {
						mainMenuScript.ShowGenericMessage("This launcher requires "+values.y+" jems to be recruited.",-1);
					}
					break;
				}
				case 3: {
					if (values.z<=int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()))    {
							BuyLauncher(ID,(int)values.z);
					} else {
						mainMenuScript.ShowGenericMessage("This launcher requires "+values.z+" jems to be recruited.",-1);
					}
					break;
				}
				}
			}
			break;
		default: //not enough
			// The missing count is |2*y| - |x|; for example x = -3 and y = 2 gives 4 - 3 = 1,
			// which picks the singular "card" wording.
			if (Mathf.Abs(temp.y*2)-Mathf.Abs(temp.x)==1) {
				mainMenuScript.ShowGenericMessage("You need to earn "+(Mathf.Abs(temp.y*2)-Mathf.Abs(temp.x))+" more card to unlock this character. Play more games to earn the remaining card!",-1);
			} else {
				mainMenuScript.ShowGenericMessage("You need to earn "+(Mathf.Abs(temp.y*2)-Mathf.Abs(temp.x))+" more cards to unlock this character. Play more games to earn the remaining cards!",-1);
			}
			break;
		}
	}

	/// <summary>
	/// Marks launcher ID as owned in the current island's section of launcherStatus, deducts
	/// TotalPrice jems, selects it, and sends the change to the server. The string is split into
	/// the part before the section (cutOff1), the section itself and the part after it (cutOff2),
	/// so the other islands stay unchanged.
	/// </summary>
	private void BuyLauncher(int ID, int TotalPrice) {
		int setIndex = ID;
		int localIsland = 0;
		localIsland = int.Parse(Combu.CombuManager.localUser.customData["selectedIsland"].ToString());
		string data = CryptoPlayerPrefs.GetString ("launcherStatus");
		int startIndex = 0;
		int lengthIndex = 0;
		string cutOff1 = string.Empty;
		string cutOff2 = string.Empty;
		startIndex = data.IndexOf((char)(65+localIsland));
		if (localIsland<26) {
			lengthIndex = data.IndexOf((char)(65+localIsland+1))-startIndex;
		} else {
			lengthIndex = data.Length-startIndex;
		}
		// Island 0 has nothing before its section, and island 26 has nothing after it, so those
		// parts stay empty.
		if (localIsland>0) {
			cutOff1 = data.Substring(0,startIndex);
		}
		if (localIsland<26) {
			cutOff2 = data.Substring(startIndex+lengthIndex,data.Length-startIndex-lengthIndex);
		}
		data = data.Substring(startIndex,lengthIndex);
		
		int cutOff = 0;
		switch (setIndex) {
		case 1: {
			// Keeps the four-character prefix, writes "1," in place of the first entry, and
			// appends everything after the first comma.
			string ToBeSet = data.Substring(0,4)+"1,";
			data = data.Substring(4,data.Length-4);
			cutOff = data.IndexOf(",");
			ToBeSet = ToBeSet+data.Substring(cutOff+1,data.Length-cutOff-1);
			ToBeSet = cutOff1+ToBeSet+cutOff2;
			Combu.CombuManager.localUser.customData["launcherStatus"] = ToBeSet;
			// Custom data is changed before the server call; the cache is written from it only in
			// the success callback, which also refreshes the screen through UnlockLauncher.
			Combu.CombuManager.localUser.customData["Jems"] = int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString())-TotalPrice;
			Combu.CombuManager.localUser.customData["selectedLauncher"] = ID;
			Combu.CombuManager.localUser.Update((r,c)=> {
				if (r) {
				    CryptoPlayerPrefs.SetString("launcherStatus",Combu.CombuManager.localUser.customData["launcherStatus"].ToString());
				    CryptoPlayerPrefs.SetInt("Jems", int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()));
				    CryptoPlayerPrefs.SetInt("selectedLauncher", int.Parse(Combu.CombuManager.localUser.customData["selectedLauncher"].ToString()));
				    UnlockLauncher(ID);
				} else {
				    mainMenuScript.ShowGenericMessage("Failed to unlock the launcher. Could not reach server. Please check connection and try again.",3);
				}
			});
			break;
		}
		case 2: {
			// compileStart collects the prefix plus the first entry; everything after the second
			// entry is kept in chosen, and "1," goes between them in place of the second entry.
			string original = data;
			string compileStart = data.Substring(0,4);
			data = data.Substring(4,data.Length-4);
			cutOff = data.IndexOf(",");
			compileStart = compileStart+data.Substring(0,cutOff+1);
			data = data.Substring(cutOff+1,data.Length-cutOff-1);
			cutOff = data.IndexOf(",");
			data = data.Substring(0,cutOff+1);
			string chosen = original.Substring(compileStart.Length+data.Length,original.Length-compileStart.Length-data.Length);
			
			Combu.CombuManager.localUser.customData["launcherStatus"] = cutOff1+compileStart+"1,"+chosen+cutOff2;

			Combu.CombuManager.localUser.customData["Jems"] = int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString())-TotalPrice;
			Combu.CombuManager.localUser.customData["selectedLauncher"] = ID;
			Combu.CombuManager.localUser.Update((r,c)=> {
				if (r) {
				    CryptoPlayerPrefs.SetString("launcherStatus",Combu.CombuManager.localUser.customData["launcherStatus"].ToString());
				    CryptoPlayerPrefs.SetInt("Jems", int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()));
				    CryptoPlayerPrefs.SetInt("selectedLauncher", int.Parse(Combu.CombuManager.localUser.customData["selectedLauncher"].ToString()));
				    UnlockLauncher(ID);
				} else {
				    mainMenuScript.ShowGenericMessage("Failed to unlock the launcher. Could not reach server. Please check connection and try again.",3);
				}
			});
			break;
		}
		case 3: {
			// Removes from the end of the section as many characters as the first entry and its
			// comma take up, then appends "1," in that place.
			string ToBeKept = data;
			data = data.Substring(4,data.Length-4);
			cutOff = data.IndexOf(",");
			data = data.Substring(0,cutOff+1);
			cutOff = data.IndexOf(",");
			data = data.Substring(0,cutOff+1);
			cutOff = data.IndexOf(",");
			data = data.Substring(0,cutOff+1);
			ToBeKept = ToBeKept.Substring(0,ToBeKept.Length-data.Length);
			
			Combu.CombuManager.localUser.customData["launcherStatus"] = cutOff1+ToBeKept+"1,"+cutOff2;
			Combu.CombuManager.localUser.customData["Jems"] = int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString())-TotalPrice;
			Combu.CombuManager.localUser.customData["selectedLauncher"] = ID;
			Combu.CombuManager.localUser.Update((r,c)=> {
				if (r) {
				    CryptoPlayerPrefs.SetString("launcherStatus",Combu.CombuManager.localUser.customData["launcherStatus"].ToString());
				    CryptoPlayerPrefs.SetInt("Jems", int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()));
				    CryptoPlayerPrefs.SetInt("selectedLauncher", int.Parse(Combu.CombuManager.localUser.customData["selectedLauncher"].ToString()));
				    UnlockLauncher(ID);
				} else {
				    mainMenuScript.ShowGenericMessage("Failed to unlock the launcher. Could not reach server. Please check connection and try again.",3);
				}
			});
			
			break;
		}
		}
		// These lines run right after the switch whatever the callback later reports, so the cache
		// gets the already reduced jem count and the new selection.
		CryptoPlayerPrefs.SetInt("Jems", int.Parse(Combu.CombuManager.localUser.customData["Jems"].ToString()));
		CryptoPlayerPrefs.SetInt("selectedLauncher", setIndex);
	}

	/// <summary>
	/// Updates the screen after a successful purchase: hides the launcher's price and lock, moves
	/// the chosen marker to it and shows the new coin and jem totals.
	/// </summary>
	private void UnlockLauncher(int setIndex) {
		priceWindow[setIndex].SetActive(false);
		lockWindow[setIndex].SetActive(false);
		mainMenuScript.ShowGenericMessage("The launcher has been recruited!",3);

		for (int i=0;i<4;i++) {
			chosenIcon[i].SetActive(false);
		}
		chosenIcon[setIndex].SetActive(true);
		coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = ""+Combu.CombuManager.localUser.customData["Jems"].ToString();
	}

	/// <summary>
	/// Removes the prefab instance before mainMenu switches menus, so a later setup starts with no
	/// leftover objects.
	/// </summary>
	public void ToggleSelectVillagersMenu() {
		if (selectMenu) {
			Destroy (selectMenu);
		}
		mainMenuScript.ToggleSelectLauncherMenu();
	}

	/// <summary>
	/// Polls once per fixed update until Coins is set and then fills both labels; Jems is read at
	/// the same moment and must also be set by then.
	/// </summary>
	IEnumerator WaitForCoinData() {
		while (Combu.CombuManager.localUser.customData["Coins"]==null) {
			yield return new WaitForFixedUpdate();
		}
		coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = ""+Combu.CombuManager.localUser.customData["Jems"].ToString();
	}
}
