using UnityEngine;
using Xunit;

/// <summary>The start: Unity loads the scene (the example's builder) and calls its scripts.</summary>
public class StartTests : GameTest
{
	[Fact]
	public void BootPlaysTheIntroAndShowsTheMainMenuButtons()
	{
		Scene.Start();
		var menu = Find<mainMenu>("mainMenu");
		StandIn.Seconds(5);

		Assert.Empty(StandIn.Exceptions);
		Assert.Equal(-69.22f, menu.myCamera.transform.localPosition.z, 3); // the camera flies in
		Assert.Equal(0f, menu.blackTransparentMaterial.color.a);            // the black overlay fades out
		Assert.False(menu.blockInput.activeSelf);                          // the logo's last move ends: input opens
		Assert.False(menu.connectingElements.activeSelf);                  // the buttons replace "connecting"
		Assert.Equal(1f, menu.bottomButtons.GetComponent<UIWidget>().alpha);
		Assert.Equal(Vector3.one, menu.quitButton.transform.localScale);
		Assert.Equal("Randomized", menu.currentSelectedLevel.text);
		Assert.NotNull(GameObject.Find("iconMainMenu"));                    // the player's icon
		Assert.False(menu.combuScript.offlineButton.activeSelf);           // online: Combu starts instead

		int items = menu.islandItemHolder.transform.childCount;
		menu.ResetMainMenu();                                              // the intro again, on one island
		StandIn.Seconds(5);
		Assert.Equal(items, menu.islandItemHolder.transform.childCount);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void OfflineBootShowsTheOfflineButton()
	{
		StandIn.InternetVerified = false;
		Scene.Start();
		StandIn.Seconds(5);

		Assert.Empty(StandIn.Exceptions);
		Assert.True(Find<combu>("combu").offlineButton.activeSelf);
	}

	[Fact]
	public void ReloadClearsGameStartingAndRebuildsTheSceneKeepingTheNetwork()
	{
		Scene.Start();
		StandIn.Seconds(1);
		GameObject menu = GameObject.Find("mainMenu"), net = GameObject.Find("tnetMultiplayer");
		CryptoPlayerPrefs.SetInt("gameStarting", 1);
		new GameObject("reload").AddComponent<reloadVVScene>();
		StandIn.Frames(2);

		Assert.Equal(0, CryptoPlayerPrefs.GetInt("gameStarting", 1));
		Assert.False(menu);                                  // the old scene is gone, a new one built
		Assert.NotNull(GameObject.Find("mainMenu"));
		Assert.Same(net, GameObject.Find("tnetMultiplayer")); // DontDestroyOnLoad keeps it

		CryptoPlayerPrefs.SetInt("gameStarting", 1);
		GameObject gc = GameObject.Find("gameController");
		gc.GetComponent<gameController>().ReloadGame();
		StandIn.Seconds(5);
		Assert.Equal(0, CryptoPlayerPrefs.GetInt("gameStarting", 1));
		Assert.False(gc);
		Assert.True(GameObject.Find("gameController"));
		Assert.Empty(StandIn.Exceptions);
	}
}
