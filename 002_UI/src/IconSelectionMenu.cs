/*
 * Shows the icon-selection screen for the current island's five villagers, five icons each, and
 * handles selecting, buying and locked taps. Ownership comes from the user's comma-separated
 * "iconStatus" string, which ExtractIcons copies into iconStatus and uses to show or hide the lock
 * and info objects. A purchase changes one entry, rebuilds the full string and sends it to the
 * server.
 */
using UnityEngine;
using System.Collections;

public class IconSelectionMenu : MonoBehaviour {
	private GameObject[] lockWindow = new GameObject[25];
	private UILabel[] lockText = new UILabel[25];
	private UISprite[] overlay = new UISprite[25];
	public GameObject[] villagerInfoText = new GameObject[25];
	private GameObject selectMenu;
	/// <summary>
	/// Index is villager*5+icon, with icon 0 standing for the villager itself. A value of 1 means
	/// owned, 0 means buyable for coins, and a negative value means locked, with its size giving
	/// the cards still needed.
	/// </summary>
	public int[] iconStatus = new int[25];
	public mainMenu mainMenuScript;

	private string[] data_status = new string[676];

	private string data;

	public UILabel coinsText;
	public UILabel jemsText;
	private iconSelectionBridge iconManager;

	void Start () {
	}

	/// <summary>
	/// The prefab must be instantiated before ExtractIcons, because that method finds the lock and
	/// text objects by name in the scene.
	/// </summary>
	void SetupIconSelections() {
		if (Combu.CombuManager.localUser.customData["Coins"]==null) {
			coinsText.text = "loading";
			jemsText.text = "loading";
			StartCoroutine(WaitForCoinData());
		} else {
			coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
			jemsText.text = ""+Combu.CombuManager.localUser.customData["Jems"].ToString();
		}

		Debug.Log ("Setup Icons now");
		selectMenu = Instantiate(Resources.Load ("prefabs/island"+CryptoPlayerPrefs.GetInt("selectedIsland", 0)+"/villagerIconSelection", typeof(GameObject))) as GameObject;
		selectMenu.SendMessage("RefreshIcon");
		selectMenu.transform.parent = gameObject.transform;
		selectMenu.transform.localScale = Vector3.one;
		ExtractIcons ();
	}

	IEnumerator WaitForCoinData() {
		while (Combu.CombuManager.localUser.customData["Coins"]==null) {
			yield return new WaitForFixedUpdate();
		}
		coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
		jemsText.text = ""+Combu.CombuManager.localUser.customData["Jems"].ToString();
	}

	public void SetIconBridgeScript(iconSelectionBridge bridgeScript) {
		iconManager = bridgeScript;
	}

	/// <summary>
	/// The coins argument is the icon's price, checked against the user's current coin count.
	/// </summary>
	public void IconSelected(int villager, int icon, int coins) {
		switch (iconStatus[villager*5+icon]) {
		case 1: { //choose this icon
			iconManager.UpdateChosenIcon(-1, -1);
			break;
		}
		case 0: { //not bought yet
			int cointemp = int.Parse(Combu.CombuManager.localUser.customData["Coins"].ToString());
			if (coins>cointemp) {
				mainMenuScript.ShowGenericMessage ("Sorry, you don't have enough coins yet to get this icon.",3);
			} else {
				mainMenuScript.ShowGenericMessage("Successfully purchased!\n\nEnjoy your shiny new icon!!!",3);
				iconManager.UpdateChosenIcon(-1, -1);
				villagerInfoText[villager*5+icon].SetActive(false);
				//update to 1
				data_status = Combu.CombuManager.localUser.customData["iconStatus"].ToString().Split(char.Parse(","));
				// The stored list has 26 slots per island, and the island's first slot is skipped;
				// island 1 with villager 2, icon 3 writes index 26+1+13 = 40.
				data_status[CryptoPlayerPrefs.GetInt("selectedIsland", 0)*26+1+villager*5+icon] = "1";
				string saveBack = string.Empty;
				// All 676 entries are written back, each followed by a comma, so the split list
				// must have at least that many.
				for (int i=0;i<676;i++) {
					saveBack = saveBack+data_status[i].ToString()+"\u002C";
				}
				Combu.CombuManager.localUser.customData["iconStatus"] = saveBack;
				Combu.CombuManager.localUser.customData["Coins"] = cointemp-coins;
				Combu.CombuManager.localUser.Update((r,c)=> {});
				iconStatus[villager*5+icon] = 1;
				coinsText.text = Combu.CombuManager.localUser.customData["Coins"].ToString();
			}
			break;
		}
		default: { //you're still locked
			// An icon counts as villager-locked when it is the villager itself or when the
			// villager's own entry is not 1.
			if (icon==0||(icon!= 0 && iconStatus[villager*5] != 1)) {
				mainMenuScript.ShowGenericMessage ("You need to recruit this villager first to access their icons.",3);
			} else {
				mainMenuScript.ShowGenericMessage ("You still need to earn\n"+(-iconStatus[villager*5+icon])+" cards to unlock this icon.",3);
			}
			break;
		}
		}
	}

	public void ToggleSelectIconMenu() {
		if (selectMenu) {
			Destroy (selectMenu);
		}
		mainMenuScript.ToggleSelectIconMenu();
	}

	public void UpdateCoins() {
		coinsText.text = ""+Combu.CombuManager.localUser.customData["Coins"].ToString();
	}

	public void ExtractIcons() {
		data = Combu.CombuManager.localUser.customData["iconStatus"].ToString();
		string[] temp = data.Split(char.Parse(","));
		int localIsland = CryptoPlayerPrefs.GetInt("selectedIsland", 0);
		// For island 2 this reads list entries 53 to 77 into iconStatus slots 0 to 24.
		int upperLimit = localIsland*26+1;
		for (int i=(upperLimit);i<(upperLimit+25);i++) {
			iconStatus[(i-upperLimit)] = int.Parse(temp[i]);
		}
		for (int v=0;v<5;v++) {
			for (int i=0;i<5;i++) {
				lockWindow[v*5+i] = GameObject.Find("lockVillager"+(v+1)+"_icon"+(i+1));
				if (i!=0) {
					lockText[v*5+i] = GameObject.Find("lockTextVillager"+(v+1)+"_icon"+(i+1)).GetComponent<UILabel>();
				}
				villagerInfoText[v*5+i] = GameObject.Find("villager"+(v+1)+"_unlockedText_icon"+(i+1));
			}
		}
		for (int v=0;v<5;v++) {
			for (int i=0;i<5;i++) {
				// Villager 1's own entry is skipped, and each other villager's own entry only
				// hides its info text once it is owned.
				if (v==0&&i==0) {
					continue;
				} 
				if (i==0) {
					if (iconStatus[v*5+i]==1) {
						villagerInfoText[v*5].SetActive(false);
					}
					continue;
				}
				switch (iconStatus[v*5+i]) {
				case 1: {
					lockWindow[v*5+i].SetActive(false);
					villagerInfoText[v*5+i].SetActive(false);
					break;
				}
				case 0: {
					lockWindow[v*5+i].SetActive(false);
					break;
				}
				default: {
					villagerInfoText[v*5+i].SetActive(false);
					// Shows card progress out of 4; for example a status of -3 shows "1/4".
					lockText[v*5+i].text = (4-Mathf.Abs(iconStatus[v*5+i]))+"/4";
					break;
				}
				}
			}
		}
	}

}
