/*
 * Tests the customise screens through the same messages the UI sends. Boot, optionally seeded with
 * account custom data, opens the menus. Helpers send OnPress, OnDragOver or mouse messages to
 * named objects to imitate taps and drags. Results are read from gameController's hex arrays,
 * CryptoPlayerPrefs, the labels, and StandIn.CombuData for the account ann, which receives what
 * the menus save. In the seeded status strings, each island's section opens with a letter followed
 * by one entry per item. The tests treat 1 as owned, 0 as for sale and a negative value as the
 * cards still needed. Each test ends by checking that no exception was logged.
 */
using System.Collections;
using System.Linq;
using Combu;
using UnityEngine;
using Xunit;

/// <summary>Customising: the hub, the island editor and its layouts, villagers, launchers and icons.</summary>
public class CustomiseTests : GameTest
{
	[Fact]
	public void CustomiseHubSpinsThePreviews()
	{
		mainMenu menu = Boot();
		menu.ToggleCustomizeMenu();
		// One simulated second lets the spinners turn before their angles are read.
		StandIn.Seconds(1);

		Assert.True(menu.customizeMenu.activeSelf);
		Assert.False(menu.mainMenuIsland.activeSelf);
		Assert.NotEqual(0f, menu.villagerSpinner.transform.localEulerAngles.z);
		// The launcher spinner and its sprite turn by opposite angles, so their z angles add up to
		// a multiple of 360, checked to 3 decimals.
		Assert.Equal(0f, (menu.launcherSpinner.transform.localEulerAngles.z + menu.spinningLauncherSprite[2].transform.localEulerAngles.z) % 360f, 3); // the sprites stay upright
		menu.ToggleCustomizeMenu();
		Assert.True(menu.mainMenuIsland.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	/// <summary>
	/// The steps go press, drag over, release, in that order: the tile takes the building only
	/// while the press is held.
	/// </summary>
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
		// ClearIsland leaves all ten buildings unplaced, as the header's count of 10 shows.
		menu.ClearIsland();
		Assert.Equal("PLACE ALL BUILDINGS - 10 LEFT", menu.c_buildingHeader.text);

		// Building 3 dropped on tile 12 stores 12 at index 3, and the count falls to 9.
		Drag(3, 12);
		Assert.Equal(12, gc.redBuildingsHex[3]);
		Assert.Equal("PLACE ALL BUILDINGS - 9 LEFT", menu.c_buildingHeader.text);
		menu.ShowSaveLevelMenu(); // refused until all ten stand
		Assert.Equal("Please place all 10 buildings first", menu.cantSaveText.text);
		Assert.False(menu.saveLevelMenu.activeSelf);

		GameObject b4 = GameObject.Find("c_buildingColliders4");      // dragged over the taken tile and on: it stays orange
		b4.SendMessage("OnPress", true);
		GameObject.Find("c_tiles12").SendMessage("OnDragOver");
		GameObject.Find("c_tiles13").SendMessage("OnDragOver");
		Assert.Equal(new Color(1f, 0.93f, 0f, 0.47f), GameObject.Find("c_tiles12").GetComponent<UISprite>().color);
		b4.SendMessage("OnPress", false);
		// Tapping the tile under a building lifts the building off; its entry becomes 999, which
		// the later header counts treat as unplaced.
		GameObject.Find("c_tiles12").SendMessage("OnPress", true); // a tap on a taken tile
		GameObject.Find("c_tiles12").SendMessage("OnPress", false);
		Assert.Equal(999, gc.redBuildingsHex[3]);

		menu.RandomizeIsland();
		Assert.Equal("PLACE ALL BUILDINGS - DONE", menu.c_buildingHeader.text);
		int[] saved = gc.redBuildingsHex.ToArray();
		menu.ShowSaveLevelMenu();
		Assert.True(menu.saveLevelMenu.activeSelf);
		// Saving to slot 2 writes the layout locally as levelData2 and selects slot 2. It also
		// sends the server a comma-separated copy ending with the ten hexes and a trailing comma.
		menu.SaveLevelNow(2);
		StandIn.Frames(2);
		Assert.Equal(saved, CryptoPlayerPrefsX.GetIntArray("levelData2"));
		Assert.Equal(2, CryptoPlayerPrefs.GetInt("selectedLevelNumber"));
		Assert.EndsWith("," + string.Join(",", saved) + ",", (string)StandIn.CombuData("ann")["levelData2"]);
		Assert.False(menu.customLevelContent.activeSelf);

		menu.CustomizeLevel();
		menu.ClearIsland();
		// Loading slot 2 after a clear brings back the saved hexes.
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
		// The first entry is the gun tower's hex. Here it is 14, which is where the rebuilt menu
		// island puts mm_gunTower, at a height of 3.6.
		int[] layout = { 14, 0, 1, 2, 3, 5, 6, 7, 8, 9 };
		CryptoPlayerPrefsX.SetIntArray("levelData3", layout);
		CryptoPlayerPrefs.SetString("levelName3", "mine");
		menu.ShowSelectLevelMenu();
		Assert.Equal("mine", menu.selectLevel3.text);
		Assert.Equal("[EMPTY]", menu.selectLevel1.text);
		// Choosing the empty slot 1 stores selectedLevelNumber 6, not 1.
		menu.SelectLevel(1); // empty: randomized
		Assert.Equal(6, CryptoPlayerPrefs.GetInt("selectedLevelNumber"));
		// A filled slot stores its own number and shows its saved name.
		menu.SelectLevel(3);
		Assert.Equal("mine", menu.currentSelectedLevel.text);
		Assert.Equal(3, CryptoPlayerPrefs.GetInt("selectedLevelNumber"));

		menu.RebuildIsland(); // the main menu's island, and an online match's host, build the selected layout
		Assert.Equal(layout, menu.gc.redBuildingsHex);
		StandIn.Frames(1); // the old island goes at the frame's end
		Assert.Equal(new Vector3(menu.gc.cliffHexPositions[14].x, 3.6f, menu.gc.cliffHexPositions[14].y), GameObject.Find("mm_gunTower(Clone)").transform.localPosition);
		Assert.Empty(StandIn.Exceptions);
	}

	static void Press(string name, bool down) => GameObject.Find(name).SendMessage("OnPress", down);
	static void Tap(string name) { Press(name, true); Press(name, false); }
	static string Message(mainMenu menu) => menu.generalMainMenuMessageText.text;
	/// <summary>
	/// The selection prefab is instantiated on toggle, so a frame runs before its clone is looked
	/// up.
	/// </summary>
	static iconSelectionBridge OpenIcons(mainMenu menu) { menu.ToggleSelectIconMenu(); StandIn.Frames(1); return Find<iconSelectionBridge>("villagerIconSelection(Clone)"); }
	/// <summary>
	/// Builds an iconStatus string of 676 entries, each followed by a comma. Every listed index
	/// gets its value and the rest are 0; on a repeated index the first listing wins. For example,
	/// Icons((1, 1)) gives 0,1,0,0 and so on.
	/// </summary>
	static string Icons(params (int at, int value)[] set) => string.Join(",", Enumerable.Range(0, 676).Select(i => set.Any(x => x.at == i) ? set.First(x => x.at == i).value.ToString() : "0")) + ",";

	[Fact]
	public void VillagersAreDraggedIntoTheTeamAndRecruitedWithCoins()
	{
		// Island 0 reads section A: villagers 0 and 1 are owned, villager 2 is for sale and
		// villager 3 needs 3 cards. villagerChoiceN stands for villager N - 1.
		mainMenu menu = Boot(new Hashtable { ["selectedIsland"] = 0, ["selectedVillagers"] = "A,0,1,2,3,0,B,0,1,2,3,0,",
			["villagerStatus"] = "A,1,1,0,-3,0,B,1,1,1,1,1,", ["iconStatus"] = Icons(), ["Coins"] = 300, ["Jems"] = 7 });
		menu.ToggleSelectVillagersMenu();
		StandIn.Frames(1);
		Assert.Equal("500", Find<UILabel>("unlockVillagerPrice2").text);
		Assert.Equal("0/3", Find<UILabel>("lockText3").text);
		Assert.Equal("300", menu.selectVillagersMenu.GetComponent<villagerSelectionManager>().coinsText.text);

		Press("villagerChoice2", true); // villager 1 onto the third tile
		GameObject.Find("chosenVillager3").SendMessage("OnDragOver");
		Press("villagerChoice2", false);
		StandIn.Frames(1);
		// The team list changes from 0,1,2,3,0 to 0,0,1,3,0 and is saved both on the server and in
		// prefs.
		Assert.Equal("A,0,0,1,3,0,B,0,1,2,3,0,", StandIn.CombuData("ann")["selectedVillagers"]);
		Assert.Equal("A,0,0,1,3,0,B,0,1,2,3,0,", CryptoPlayerPrefs.GetString("selectedVillagers"));

		Tap("villagerChoice3"); // 500 coins: refused with 300
		Assert.Equal("This Villager requires 500 coins to be recruited.", Message(menu));
		Tap("villagerChoice4"); // needs cards
		Assert.StartsWith("You need to earn 3 more cards", Message(menu));
		// Raising the coins in the live session to 800 lets the same tap recruit: 800 less 500
		// leaves 300, and villager 2's entry turns from 0 to 1.
		CombuManager.localUser.customData["Coins"] = 800;
		Tap("villagerChoice3");
		StandIn.Frames(2);
		Hashtable saved = StandIn.CombuData("ann");
		Assert.Equal("A,1,1,1,-3,0,B,1,1,1,1,1,", (string)saved["villagerStatus"]);
		Assert.Equal("300", saved["Coins"].ToString());
		Assert.Equal("1", saved["iconStatus"].ToString().Split(',')[11]); // the villager's first icon comes with it
		Assert.Equal("The Villager has been recruited!", Message(menu));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void TheSecondIslandsVillagerMenuShowsItsTeamAndRecruitsWithItsIcons()
	{
		// With island 1 selected the menu works on section B, where villager 2 is the one for
		// sale.
		mainMenu menu = Boot(new Hashtable { ["selectedIsland"] = 1, ["selectedVillagers"] = "A,0,1,2,3,0,B,3,2,1,0,4,C,0,1,2,3,0,",
			["villagerStatus"] = "A,1,1,-10,-3,0,B,1,1,0,1,1,C,1,1,1,1,1,", ["iconStatus"] = Icons(), ["Coins"] = 800, ["Jems"] = 7 });
		menu.ToggleSelectVillagersMenu();
		StandIn.Frames(1);
		Assert.True(GameObject.Find("1selectedVillager4").activeSelf); // island 1's team: villager 3 on the first tile
		Tap("villagerChoice3");
		StandIn.Frames(2);
		Assert.Equal("A,1,1,-10,-3,0,B,1,1,1,1,1,C,1,1,1,1,1,", StandIn.CombuData("ann")["villagerStatus"]);
		Assert.Equal("1", StandIn.CombuData("ann")["iconStatus"].ToString().Split(',')[26 + 11]); // the villager's first icon on island 1
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LauncherIsSelectedOrBoughtWithJems()
	{
		// In section A, launchers 0 and 1 are owned, launcher 2 needs 4 cards and launcher 3 is
		// for sale; launcherN stands for launcher N - 1.
		mainMenu menu = Boot(new Hashtable { ["selectedIsland"] = 0, ["selectedLauncher"] = 0, ["launcherStatus"] = "A,1,1,-4,0,B,1,-3,-5,0,",
			["Coins"] = 10, ["Jems"] = 150 });
		menu.ToggleSelectLauncherMenu();
		StandIn.Frames(1);
		Assert.Equal("1/5", Find<UILabel>("lockText2").text); // one of five cards earned
		Assert.Equal("30", Find<UILabel>("launcherText3").text); // its coin bonus
		Assert.Equal("200", Find<UILabel>("launcherPriceText3").text);

		Tap("launcher3"); // launcher 2 needs cards
		Assert.StartsWith("You need to earn 4 more cards", Message(menu));
		Tap("launcher4"); // launcher 3: 200 jems, refused with 150
		Assert.Equal("This launcher requires 200 jems to be recruited.", Message(menu));
		Tap("launcher2"); // launcher 1: unlocked, chosen
		StandIn.Frames(1);
		Assert.Equal("1", StandIn.CombuData("ann")["selectedLauncher"].ToString());

		// With 250 jems the purchase goes through: 250 less 200 leaves 50, the status entry turns
		// to 1, and the new launcher becomes the selected one.
		CombuManager.localUser.customData["Jems"] = 250;
		Tap("launcher4");
		StandIn.Frames(2);
		Hashtable saved = StandIn.CombuData("ann");
		Assert.Equal("A,1,1,-4,1,B,1,-3,-5,0,", (string)saved["launcherStatus"]);
		Assert.Equal("50", saved["Jems"].ToString());
		Assert.Equal("3", saved["selectedLauncher"].ToString());
		Assert.Equal("The launcher has been recruited!", Message(menu));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AnIslandThisVersionLacksOpensIslandOnesLauncherMenu()
	{
		// The stored island 2 is replaced by 1, so section B drives the menu, and its -2 shows as
		// 3 of 5 cards.
		mainMenu menu = Boot(new Hashtable { ["selectedIsland"] = 2, ["selectedLauncher"] = 0, ["launcherStatus"] = "A,1,1,-4,0,B,1,1,-2,0,C,1,1,1,1,",
			["Coins"] = 10, ["Jems"] = 150 });
		menu.ToggleSelectLauncherMenu();
		StandIn.Frames(1);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("selectedIsland"));
		Assert.Equal("3/5", Find<UILabel>("lockText2").text); // island 1's cards
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void IconIsChosenOrBoughtWithCoins()
	{
		mainMenu menu = Boot(new Hashtable { ["selectedIsland"] = 0, ["Coins"] = 50, ["Jems"] = 0,
			["iconStatus"] = Icons((1, 1), (2, 1), (3, 1), (4, 1), (5, 1), (6, 1), (8, -2), (12, -1)) });
		((GameObject)Resources.Load("prefabs/island0/villagerIconSelection")).GetComponent<iconSelectionBridge>().iconPrice = 100; // as the prefab held
		var bridge = OpenIcons(menu);
		Assert.Equal("2/4", Find<UILabel>("lockTextVillager2_icon3").text);

		// Villager 1's icon 1 costs 100, more than the 50 held; its icon 2 still needs 2 cards;
		// villager 2's icons are closed until that villager is recruited.
		bridge.IconSelected(1, 1);
		Assert.Equal("Sorry, you don't have enough coins yet to get this icon.", Message(menu));
		bridge.IconSelected(1, 2);
		Assert.Equal("You still need to earn\n2 cards to unlock this icon.", Message(menu));
		bridge.IconSelected(2, 1);
		Assert.Equal("You need to recruit this villager first to access their icons.", Message(menu));

		CombuManager.localUser.customData["Coins"] = 150;
		// With 150 coins the icon is bought: its entry at index 7 becomes 1, 50 coins remain, and
		// it becomes the selected icon.
		bridge.IconSelected(1, 1);
		StandIn.Frames(1);
		Assert.Equal("1", StandIn.CombuData("ann")["iconStatus"].ToString().Split(',')[7]);
		Assert.Equal("50", StandIn.CombuData("ann")["Coins"].ToString());
		Assert.Equal(new Vector3(0, 2, 2), CryptoPlayerPrefsX.GetVector3("selectedIcon"));
		// An icon already owned in the seed is chosen at once, and its sprite is shown.
		bridge.IconSelected(0, 3);                       // owned: chosen
		Assert.Equal("villager1_D", bridge.chosenIcon.spriteName);
		Assert.Equal(new Vector3(0, 1, 4), CryptoPlayerPrefsX.GetVector3("selectedIcon"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void ANewGuestHasTheFirstVillagerLauncherAndIconTheOthersForSaleOrBehindCards()
	{
		// A guest registered in this run shows what a new account starts with.
		mainMenu menu = Boot();
		menu.RegisterAsGuest();
		StandIn.Seconds(5);
		menu.ToggleSelectVillagersMenu();
		StandIn.Frames(1);
		Assert.Null(GameObject.Find("lock1"));     // for sale, not behind cards
		Tap("villagerChoice2");
		Assert.Equal("This Villager requires 250 coins to be recruited.", Message(menu));
		menu.ToggleSelectVillagersMenu();
		menu.ToggleSelectLauncherMenu();
		StandIn.Frames(1);
		Assert.Equal("0/5", Find<UILabel>("lockText2").text); // the server's vv_launcherLocks
		Assert.True(GameObject.Find("launcherChosenText1").activeSelf);
		menu.ToggleSelectLauncherMenu();
		var bridge = OpenIcons(menu);
		Assert.Equal("0/4", Find<UILabel>("lockTextVillager1_icon2").text);
		// The first villager's icon 1 needs 4 cards, while its icon 0 is owned from the start.
		bridge.IconSelected(0, 1);
		Assert.Equal("You still need to earn\n4 cards to unlock this icon.", Message(menu));
		bridge.IconSelected(0, 0);
		Assert.Equal("villager1_A", bridge.chosenIcon.spriteName);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LayoutEditorDropsPiecesOnFreeHexes()
	{
		Boot();
		var lc = Find<layoutController>("layoutController");
		void Send(string o, string m) => GameObject.Find(o).SendMessage(m);
		// Drop follows a mouse drag in order: press on the piece, enter the tile, drag, release,
		// then leave the tile, so the release is handled while the tile is still entered.
		void Drop(string piece, int tile) { Send(piece, "OnMouseDown"); Send("tiles" + tile, "OnMouseEnter"); Send(piece, "OnMouseDrag"); Send(piece, "OnMouseUp"); Send("tiles" + tile, "OnMouseExit"); }
		string Hex(int tile) => lc.tiles[tile].GetComponent<SpriteRenderer>().sprite.name;
		// Tile 12 is moved to a known spot so that the dropped piece's snap position can be
		// checked.
		lc.tiles[12].transform.position = new Vector3(4, 0, 2);

		Drop("layoutPiece3", 12);
		Assert.Same(GameObject.Find("layoutPiece3"), lc.placedPieces[12]);
		Assert.Equal(new Vector3(4, 0, 2), GameObject.Find("layoutPiece3").transform.position);
		Assert.Equal("yellowHex", Hex(12));
		// A second piece on a taken hex is refused and keeps no tile, which shows as currentTile
		// -1.
		Drop("layoutPiece4", 12);                    // taken: back to its start
		Assert.Equal(-1, Find<layoutControlDragObjects>("layoutPiece4").currentTile);

		Send("redLauncher_09_extra", "OnMouseDown"); // the launcher: only the tower hexes stay green
		Assert.Equal("redHex", Hex(5));
		Assert.Equal("hexGreen", Hex(14));
		Send("redLauncher_09_extra", "OnMouseUp");
		Assert.Equal("hexGreen", Hex(5));
		Assert.Null(lc.placedPieces[5]);
		// The launcher is refused on hex 5 but is taken on tower hex 14.
		Drop("redLauncher_09_extra", 5);
		Assert.Null(lc.placedPieces[5]);
		Drop("redLauncher_09_extra", 14);
		Assert.NotNull(lc.placedPieces[14]);

		Drop("layoutPiece3", 13);                    // moved: its old hex is free again
		Assert.Null(lc.placedPieces[12]);
		Assert.Equal("hexGreen", Hex(12));
		Assert.False(lc.saveButton.activeSelf);
		// Pieces 0 to 8 go to hexes 20 to 28, moving piece 3 again. Together with the launcher
		// that makes ten placed pieces, which shows the save button.
		for (int i = 0; i < 9; i++) Drop("layoutPiece" + i, 20 + i);
		Assert.True(lc.saveButton.activeSelf);      // all ten stand: the layout can be saved
		Assert.Empty(StandIn.Exceptions);
	}
}
