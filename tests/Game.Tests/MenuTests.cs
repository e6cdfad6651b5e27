using System.Linq;
using SRF.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Options, menus and messages, the TV menu, the tester gate and the small scripts.</summary>
public class MenuTests : GameTest
{
	static mainMenu Boot()
	{
		Scene.Start();
		StandIn.Seconds(5);
		return GameObject.Find("mainMenu").GetComponent<mainMenu>();
	}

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
		SceneManager.LoadScene("volleyVillage"); // the saved choice holds after a reload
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
		StandIn.Seconds(2.1f);
		Assert.False(menu.generalMainMenuMessageGroup.activeSelf);
		menu.ShowGenericMessage("Stay", -1);
		StandIn.Seconds(5);
		Assert.True(menu.generalMainMenuMessageGroup.activeSelf);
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
		StandIn.Seconds(1.6f);
		Assert.False(menu.comingSoonMenu.activeSelf || menu.notLoggedInMenu.activeSelf || menu.notAvailableMenu.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}
}
