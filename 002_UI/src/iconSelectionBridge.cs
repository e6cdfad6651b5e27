/*
 * Connects an icon button to the shared icon menu. It also shows the chosen villager icon and
 * saves that choice. Start finds the menu by name, stores this bridge's price and registers itself
 * with the menu. UpdateChosenIcon writes the choice with 1-based island and icon numbers, and
 * RefreshIcon reads them back and converts them to 0-based.
 */
using UnityEngine;

public class iconSelectionBridge : MonoBehaviour {
	
	public IconSelectionMenu iconMenuScript;
	public int iconPrice;
	public UISprite chosenIcon;
	public UISprite chosenIconShadow;
	int selectedIslandID;
	int selectedIconID;
	
	// Use this for initialization
	void Start () 
	{	
		// Relies on an object named selectIconMenu existing when Start runs.
		iconMenuScript = GameObject.Find("selectIconMenu").GetComponent<IconSelectionMenu>();
		CryptoPlayerPrefs.SetInt("IconPrice", iconPrice);
		iconMenuScript.SetIconBridgeScript(gameObject.GetComponent<iconSelectionBridge>());
	}
	
	public void IconSelected(int islandID, int iconID)
	{
		selectedIslandID = islandID;
		selectedIconID = iconID;
		iconMenuScript.IconSelected(islandID, iconID, iconPrice);	
	}
	
	public void RefreshIcon()
	{
		// Defaults to island 1, icon 1 when nothing is saved; subtracting 1 turns the stored
		// values into the 0-based ids UpdateChosenIcon expects.
		Vector3 previousIcon = CryptoPlayerPrefsX.GetVector3("selectedIcon", new Vector3(0f, 1f, 1f));
		UpdateChosenIcon((int)previousIcon.y - 1, (int)previousIcon.z - 1);
	}
	
	public void UpdateChosenIcon(int islandID = -1, int iconID = -1)
	{
		int islandIDOut = islandID;
		int iconIDOut = iconID;
		int iconIDSave = 1;
		// An island id of -1 means use the ids last remembered by IconSelected.
		if(islandID == -1)
		{
			islandIDOut = selectedIslandID;
			iconIDOut = selectedIconID;
		}
		
		string iconLetter = string.Empty;
		// Ids 0 to 4 map to letters A to E and saved numbers 1 to 5; any other id leaves the
		// letter empty and saves 1.
		switch(iconIDOut)
		{
			case 0:
			iconLetter = "A";
			iconIDSave = 1;
			break;
			case 1:
			iconLetter = "B";
			iconIDSave = 2;
			break;
			case 2:
			iconLetter = "C";
			iconIDSave = 3;
			break;
			case 3:
			iconLetter = "D";
			iconIDSave = 4;
			break;
			case 4:
			iconLetter = "E";
			iconIDSave = 5;
			break;
		}
		
		// For example island 0 and icon 2 give the sprite name villager1_C.
		chosenIcon.spriteName = "villager" + (islandIDOut + 1) + "_" + iconLetter;
		chosenIconShadow.spriteName = "villager" + (islandIDOut + 1) + "_" + iconLetter;
	
		// Stores selectedIsland, island+1 and icon+1, matching what RefreshIcon reads back.
		CryptoPlayerPrefsX.SetVector3("selectedIcon", new Vector3(CryptoPlayerPrefs.GetInt("selectedIsland", 0), (float)islandIDOut + 1, iconIDSave));
	}
}
