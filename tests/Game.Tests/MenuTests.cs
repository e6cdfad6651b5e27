/*
 * Boots the main menu and checks its option toggles, message timers, the TV menu's stick
 * navigation, the tester password gate and several single-purpose scripts. Each is driven through
 * the public calls or Unity messages its buttons send. Saved choices are read back through
 * CryptoPlayerPrefs or PlayerPrefs, and reloadVVScene checks which objects and settings survive a
 * scene reload.
 */
using System.Linq;
using SRF.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Options, menus and messages, the TV menu, the tester gate and the small scripts.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void OptionsSetGraphicsAndCycleTheVolumes()
	{
		mainMenu menu = Boot();
		gameController gc = menu.gc;
		var depth = menu.myCamera.GetComponent<TCP2_CameraDepth>();
		menu.ShowOptionsMenu();
		Assert.Equal("SFX FULL", menu.sfxVolumeText.text);
		menu.SetGraphicsToPerformance();
		Assert.False(depth.RenderDepth);
		Assert.Equal(0.5f, menu.qualityButtonMaterial.color.a);
		Assert.Equal("performance", CryptoPlayerPrefs.GetString("graphicQuality"));
		menu.SetGraphicsToQuality();
		Assert.True(depth.RenderDepth);
		Assert.Equal(1f, menu.qualityButtonMaterial.color.a);

		// Each call steps both volumes one notch on from FULL, through OFF, LOW, MID and FULL, and
		// every game audio source follows.
		foreach ((string text, float vol) in new[] { ("OFF", 0f), ("LOW", .33f), ("MID", .66f), ("FULL", 1f) })
		{
			menu.UpdateSFXVolume();
			menu.UpdateMusicVolume();
			Assert.Equal("SFX " + text, menu.sfxVolumeText.text);
			Assert.Equal("MUSIC " + text, menu.musicVolumeText.text);
			Assert.All(new[] { gc.audioCenter, gc.audioLeft, gc.audioRight, gc.splashCenter, gc.splashLeft, gc.splashRight }, a => Assert.Equal(vol, a.volume));
			Assert.Equal(vol, gc.music.volume);
		}

		menu.SetGraphicsToPerformance();
		// The performance choice is saved to graphicQuality, so the reloaded menu turns depth
		// rendering off again.
		new GameObject("reload").AddComponent<reloadVVScene>(); // the saved choice holds after a reload
		StandIn.Frames(2);
		Assert.False(GameObject.Find("mainMenu").GetComponent<mainMenu>().myCamera.GetComponent<TCP2_CameraDepth>().RenderDepth);
	}

	[Fact]
	public void MenusAndMessagesOpenAndClose()
	{
		mainMenu menu = Boot();
		menu.ShowHowToPlay();
		Assert.True(menu.howToPlayGUI.activeSelf);
		menu.HideHowToPlay();
		menu.ToggleCreditsMenu();
		Assert.True(menu.creditsMenu.activeSelf);
		menu.ShowOptionsMenu();
		menu.TogglePrivacyPolicyMenu();
		Assert.True(menu.privacyPolicyMenu.activeSelf && !menu.optionsMenu.activeSelf && !menu.howToPlayGUI.activeSelf);
		// The method is found by its first and last words and called by reflection, and exactly
		// one public method may match.
		typeof(mainMenu).GetMethods().Single(m => m.Name.StartsWith("Show") && m.Name.EndsWith("PrivacyPolicy")).Invoke(menu, null);
		Assert.EndsWith("/vv/privacyPolicy.html", StandIn.OpenedURLs.Single());
		menu.RequestUnityPrivacyPolicy(); // the analytics service is unreachable
		StandIn.Frames(2);
		Assert.StartsWith("Failed to load the Unity Privacy Policy", menu.generalMainMenuMessageText.text);
		StandIn.Seconds(3);
		menu.QuitGame();
		Assert.True(StandIn.QuitCalled);

		menu.ShowGenericMessage("Hello", 2);
		Assert.True(menu.generalMainMenuMessageGroup.activeSelf);
		// A message given 2 s closes after that time, while -1 keeps it open until it is tapped.
		StandIn.Seconds(2.1f);
		Assert.False(menu.generalMainMenuMessageGroup.activeSelf);
		menu.ShowGenericMessage("Stay", -1);
		StandIn.Seconds(5);
		Assert.True(menu.generalMainMenuMessageGroup.activeSelf);
		// While generalMessageClosable is false, a tap is ignored.
		menu.generalMessageClosable = false;
		menu.GeneralMessageTapped();
		Assert.True(menu.generalMainMenuMessageGroup.activeSelf);
		menu.generalMessageClosable = true;
		menu.GeneralMessageTapped();
		Assert.False(menu.generalMainMenuMessageGroup.activeSelf);

		menu.ShowComingSoonMessage();
		menu.ShowNotLoggedInMessage();
		menu.ShowNotAvailableMessage();
		Assert.True(menu.comingSoonMenu.activeSelf && menu.notLoggedInMenu.activeSelf && menu.notAvailableMenu.activeSelf);
		// All three short messages close within 1.6 s.
		StandIn.Seconds(1.6f);
		Assert.False(menu.comingSoonMenu.activeSelf || menu.notLoggedInMenu.activeSelf || menu.notAvailableMenu.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	/// <summary>
	/// One flick: the axis is held for one frame, then centred for one, so each call moves the
	/// selection once.
	/// </summary>
	static void Stick(string axis, float value) { StandIn.Axis(axis, value); StandIn.Frames(1); StandIn.Axis(axis, 0); StandIn.Frames(1); }

	[Fact]
	public void TheTVMenuMovesWithTheStickAndSelects()
	{
		mainMenu menu = Boot();
		StandIn.Joysticks("Siri Remote", "Gamepad");
		var tv = Scene.Add<mainMenuTVOS>("tvOSmenu");
		StandIn.Seconds(0.1f);
		Assert.False(tv.oneControllerText.activeSelf);
		Stick("ATV_P1_LeftStick_Vertical", -1);
		// Down moves the highlight to the second button; the selected button is at full alpha and
		// the rest at 0.5.
		Assert.Equal(1f, tv.button2.alpha);
		Assert.Equal(0.5f, tv.button1.alpha);
		StandIn.Tap(KeyCode.JoystickButton14); // two players: pick sides
		Assert.True(tv.tvOS_2playerMenu.activeSelf && !tv.tvOS_mainMenu.activeSelf);
		// The column positions are set before the picks, so the icons' moves can be checked
		// against them.
		tv.redColumnPos.localPosition = new Vector3(5, 0, 0);
		Stick("ATV_P2_LeftStick_Horizontal", 1);
		StandIn.Seconds(0.2f);
		Assert.Equal(5f, tv.player2Icon.transform.localPosition.x);
		tv.blueColumnPos.localPosition = new Vector3(-5, 0, 0);
		Stick("ATV_P1_LeftStick_Horizontal", -1); // player 1 picks in the same menu: blue
		StandIn.Seconds(0.2f);
		Assert.Equal(-5f, tv.player1Icon.transform.localPosition.x);
		StandIn.Tap(KeyCode.JoystickButton0); // back: sides cleared
		StandIn.Frames(1);
		Assert.Equal(0f, tv.player2Icon.transform.localPosition.x);
		// Clearing the sides dims the start button again.
		Assert.Equal(0.5f, tv.twoPlayerStartButton.alpha);
		Assert.True(tv.tvOS_mainMenu.activeSelf);

		Stick("ATV_P2_LeftStick_Vertical", -1);
		StandIn.Tap(KeyCode.JoystickButton14); // how to play
		Assert.True(tv.howToPlayGroup.activeSelf);
		StandIn.Tap(KeyCode.JoystickButton14);
		Assert.False(tv.howToPlayGroup.activeSelf);
		Assert.Equal(1f, tv.button1.alpha);
		Stick("ATV_P1_LeftStick_Vertical", 1); // up from the first wraps to quit
		Assert.Equal(1f, tv.button4.alpha);
		tv.SelectionMade();
		Assert.True(StandIn.QuitCalled);
		Assert.Empty(StandIn.Exceptions);

		Stick("ATV_P1_LeftStick_Vertical", -1);
		StandIn.Tap(KeyCode.JoystickButton14); // one player
		// The one-player choice saves player1Side as 1 and starts a single-player game on the
		// controller.
		Assert.Equal(1, PlayerPrefs.GetInt("player1Side"));
		Assert.True(menu.gc.singlePlayerGame); // the match itself is the gameplay's (C1)
	}

	[Fact]
	public void TheTesterGateShowsInvalidAndLetsNoOneIn()
	{
		Boot();
		var gate = Scene.Add<phpRegisterPlayer>("passwordGate");
		StandIn.Frames(1);
		Assert.True(gate.txtField.selected);
		gate.loading.SetActive(false); // its scene holds the loading screen hidden
		gate.txtField.text = "letmein";
		gate.CheckPasswordRequest();
		StandIn.Frames(3);
		// The password check ends with checkingText hidden and invalidText shown, and 2 s later
		// the message clears.
		Assert.False(gate.checkingText.activeSelf);
		Assert.True(gate.invalidText.activeSelf);
		StandIn.Seconds(2);
		Assert.False(gate.invalidText.activeSelf || gate.loading.activeSelf);
	}

	[Fact]
	public void TheDragonJumpsOnSpaceAndSpaceMidJumpResetsIt()
	{
		var demo = Scene.Add<demoScriptReference>("demo");
		Transform dragon = demo.dragon.transform;
		StandIn.Tap(KeyCode.Space);
		StandIn.Seconds(0.4f);
		// At 0.4 s into the jump the dragon is 30 up. It turns red by 0.56 s and is back at rest,
		// white and unscaled, by 1.2 s.
		Assert.Equal(30f, dragon.position.y, 1);
		StandIn.Seconds(0.16f);
		Assert.Equal(Color.red, demo.dragonMaterial.material.color);
		StandIn.Seconds(0.64f);
		Assert.Equal(Vector3.one, dragon.localScale);
		Assert.Equal(0f, dragon.position.y, 3);
		Assert.Equal(Color.white, demo.dragonMaterial.material.color);

		StandIn.Tap(KeyCode.Space); // jumps again, then Space mid-jump cancels
		StandIn.Seconds(0.3f);
		// A second Space during the jump cancels it and puts the dragon straight back, so only two
		// Jump! lines follow Ready! in the log.
		StandIn.Tap(KeyCode.Space);
		StandIn.Seconds(1);
		Assert.Equal(Vector3.zero, dragon.position);
		Assert.Equal(Vector3.one, dragon.localScale);
		Assert.Equal(Color.white, demo.dragonMaterial.material.color);
		Assert.Equal(new[] { "Ready!", "Jump!", "Jump!" }, StandIn.Log);
	}

	[Fact]
	public void TheSmallScriptsDoTheirOneThing()
	{
		mainMenu menu = Boot();
		Scene.Add<BadGuyTest>("badGuys");
		var crates = Scene.Add<aaa_deleteme>("crates");
		crates.addCrates = true;
		crates.theScript.prefab = StandIn.Asset("crate");
		var click = Scene.Add<ClickSound>("click");
		var es = new GameObject("events").AddComponent<EventSystem>();
		var plain = Scene.Add<Unselectable>("plain");
		StandIn.Seconds(10.1f);
		// Lines with a space that end in a digit pick out each bad guy's name and number from the
		// rest of the log.
		Assert.Equal(new[] { "Pip 5", "Harvey 50", "Magneto 100" }, StandIn.Log.Where(l => l.Contains(" ") && char.IsDigit(l[^1])));
		// In 10.1 s the crate script logs three cube additions.
		Assert.Equal(3, StandIn.Log.Count(l => l == "**** ADDING A CUBE NOW"));
		Assert.NotNull(GameObject.Find("crate(Clone)"));
		click.PlayClick();
		Assert.Same(click.clickSound, click.audioSound.lastOneShot);
		es.SetSelectedGameObject(plain.gameObject);
		StandIn.Frames(1);
		// Unselectable drops the selection one frame after it is set.
		Assert.Null(es.currentSelectedGameObject);

		GameObject mascot = (GameObject)Object.Instantiate(Resources.Load("prefabs/island0/redTeam/villagers/mascot1"));
		var v = mascot.GetComponent<villagerMenuVersion>();
		v.redVillager = true;
		v.ourRotationHost = 90;
		// RotateVillager turns the red mascot position to ourRotationHost.
		mascot.SendMessage("RotateVillager", true);
		Assert.Equal(90f, GameObject.Find("redMascotPosition").transform.localEulerAngles.y, 3);
		mascot.SendMessage("PlayResponseAnim", "WinRespect");
		StandIn.Frames(1);
		Assert.Equal("tauntingIdle", v.anim.state);
		StandIn.Seconds(2);
		// The response animation starts after a short wait: the mascot is still taunting after one
		// frame and responding by 2 s.
		Assert.Equal("responseWinRespect", v.anim.state);

		myGameSparks sparks = myGameSparks.d;
		new GameObject("reload").AddComponent<reloadVVScene>();
		StandIn.Frames(2);
		// The object in d survives the reload and stays the one named myGameSparks.
		Assert.Same(sparks, myGameSparks.d);
		Assert.Same(sparks.gameObject, GameObject.Find("myGameSparks"));
		Assert.Empty(StandIn.Exceptions);
	}
}
