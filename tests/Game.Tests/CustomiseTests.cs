using System.Collections;
using System.Linq;
using Combu;
using UnityEngine;
using Xunit;

/// <summary>Customising: the hub, the island editor and its layouts, villagers, launchers, icons and unlock cards.</summary>
public class CustomiseTests : GameTest
{
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>Boots to the main menu; with data, a player logged in to Combu holding that custom data.</summary>
	static mainMenu Boot(Hashtable data = null)
	{
		Scene.Start();
		StandIn.Seconds(5);
		if (data != null)
		{
			StandIn.CombuAddUser("ann", "pw", "", data);
			CombuManager.platform.Authenticate("ann", "pw", null);
			StandIn.Frames(1);
		}
		return Find<mainMenu>("mainMenu");
	}

	[Fact]
	public void CustomiseHubSpinsThePreviews()
	{
		mainMenu menu = Boot();
		menu.ToggleCustomizeMenu();
		StandIn.Seconds(1);

		Assert.True(menu.customizeMenu.activeSelf);
		Assert.False(menu.mainMenuIsland.activeSelf);
		Assert.NotEqual(0f, menu.villagerSpinner.transform.localEulerAngles.z);
		Assert.Equal(0f, (menu.launcherSpinner.transform.localEulerAngles.z + menu.spinningLauncherSprite[2].transform.localEulerAngles.z) % 360f, 3); // the sprites stay upright
		menu.ToggleCustomizeMenu();
		Assert.True(menu.mainMenuIsland.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	static void Drag(int building, int tile)
	{
		GameObject b = GameObject.Find("c_buildingColliders" + building);
		b.SendMessage("OnPress", true);
		GameObject.Find("c_tiles" + tile).SendMessage("OnDragOver");
		b.SendMessage("OnPress", false);
	}

	[Fact]
	public void IslandEditorPlacesRemovesSavesAndLoads()
	{
		mainMenu menu = Boot(new Hashtable());
		gameController gc = menu.gc;
		menu.CustomizeLevel();
		StandIn.Seconds(2);
		menu.ClearIsland();
		Assert.Equal("PLACE ALL BUILDINGS - 10 LEFT", menu.c_buildingHeader.text);

		Drag(3, 12);
		Assert.Equal(12, gc.redBuildingsHex[3]);
		Assert.Equal("PLACE ALL BUILDINGS - 9 LEFT", menu.c_buildingHeader.text);
		menu.ShowSaveLevelMenu(); // refused until all ten stand
		Assert.Equal("Please place all 10 buildings first", menu.cantSaveText.text);
		Assert.False(menu.saveLevelMenu.activeSelf);

		GameObject.Find("c_tiles12").SendMessage("OnPress", true); // a tap on a taken tile
		GameObject.Find("c_tiles12").SendMessage("OnPress", false);
		Assert.Equal(999, gc.redBuildingsHex[3]);

		menu.RandomizeIsland();
		Assert.Equal("PLACE ALL BUILDINGS - DONE", menu.c_buildingHeader.text);
		int[] saved = gc.redBuildingsHex.ToArray();
		menu.ShowSaveLevelMenu();
		Assert.True(menu.saveLevelMenu.activeSelf);
		menu.SaveLevelNow(2);
		StandIn.Frames(2);
		Assert.Equal(saved, CryptoPlayerPrefsX.GetIntArray("levelData2"));
		Assert.Equal(2, CryptoPlayerPrefs.GetInt("selectedLevelNumber"));
		Assert.EndsWith("," + string.Join(",", saved) + ",", (string)StandIn.CombuData("ann")["levelData2"]);
		Assert.False(menu.customLevelContent.activeSelf);

		menu.CustomizeLevel();
		menu.ClearIsland();
		menu.LoadLevelSelected(2);
		Assert.Equal(saved, gc.redBuildingsHex);
		menu.LoadLevelSelected(4); // an empty slot loads nothing
		Assert.Equal(saved, gc.redBuildingsHex);
		menu.ExitCustomizeLevel();
		Assert.True(menu.mainMenuElements.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void SelectedLayoutIsPlayed()
	{
		mainMenu menu = Boot();
		int[] layout = { 14, 0, 1, 2, 3, 5, 6, 7, 8, 9 };
		CryptoPlayerPrefsX.SetIntArray("levelData3", layout);
		CryptoPlayerPrefs.SetString("levelName3", "mine");
		menu.ShowSelectLevelMenu();
		Assert.Equal("mine", menu.selectLevel3.text);
		Assert.Equal("[EMPTY]", menu.selectLevel1.text);
		menu.SelectLevel(1); // empty: randomized
		Assert.Equal(6, CryptoPlayerPrefs.GetInt("selectedLevelNumber"));
		menu.SelectLevel(3);
		Assert.Equal("mine", menu.currentSelectedLevel.text);
		Assert.Equal(3, CryptoPlayerPrefs.GetInt("selectedLevelNumber"));

		menu.RebuildIsland(); // the main menu's island, and an online match's host, build the selected layout
		Assert.Equal(layout, menu.gc.redBuildingsHex);
		Assert.Equal(new Vector3(menu.gc.cliffHexPositions[14].x, 3.6f, menu.gc.cliffHexPositions[14].y), GameObject.Find("mm_gunTower(Clone)").transform.localPosition);
		Assert.Empty(StandIn.Exceptions);
	}
}
