/*
 * Tests buying coins and jems, and ads that pay coins, for a player whose saved data starts at 100
 * coins and 5 jems. Tests drive the MyIAP and ads objects directly. Results are read back from the
 * account's saved Combu data and from menu labels. StandIn flags decide whether purchases succeed
 * and whether ads are available. Until a test sets them, a purchase fails and no ad shows.
 */
using System.Collections;
using System.Linq;
using Combu;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Buying coins and jems, and ads that pay coins, for a player logged in to Combu.</summary>
public class StoreTests : GameTest
{
	/// <summary>
	/// Reads one key from the saved data of account "ann".
	/// </summary>
	static object Data(string key) => StandIn.CombuData("ann")[key];
	/// <summary>A player with 100 coins and 5 jems.</summary>
	static void Boot() => Boot(new Hashtable { ["Coins"] = 100, ["Jems"] = 5 });

	[Fact]
	public void TheStoreListsPricesAndCreditsOnlyAPaidPurchase()
	{
		Boot();
		var iap = Find<MyIAP>("MyIAP");
		// Product titles are read from the store controller held in MyIAP's private field, in
		// catalog order.
		string[] ids = Field<IStoreController>(iap, "controller").products.all.Select(p => p.metadata.localizedTitle).ToArray();
		// The first six products are coin packs and the next six jem packs, priced "$i.99". So
		// coin slot 5 shows $5.99, and jem slot 0 (product 6) shows $6.99.
		for (int i = 0; i < 12; i++) StandIn.StoreListing(ids[i], (i < 6 ? "Coin Chest " : "Chest of Jems ") + i, "$" + i + ".99");
		Menu.ToggleBuyCoinsMenu();
		Menu.ToggleBuyJemsMenu();
		Assert.Equal("$5.99", Menu.coinPricesText[5].text);
		Assert.Equal("$6.99", Menu.jemsPricesText[0].text);

		// This button buys the second product, ids[1]. With payment declined, coins stay at 100.
		iap.MakePurchase("coins02_button");
		StandIn.Seconds(1);
		Assert.Equal(100, Data("Coins"));
		Assert.Contains("Store: the purchase of " + ids[1] + " failed (payment declined)", StandIn.Log);

		StandIn.PurchasesSucceed = true;
		iap.MakePurchase("coins02_button");
		StandIn.Seconds(1);
		// A paid purchase adds 12500 coins: 100 + 12500 = 12600.
		Assert.Equal(12600, Data("Coins"));
		Assert.Equal("12600", Menu.coinsText.text);
		Assert.Equal("Thanks for the purchase!!!\nEnjoy your 12500 new coins!", Menu.generalMainMenuMessageText.text);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AJemsReceiptCreditsItsPack()
	{
		Boot();
		StandIn.PurchasesSucceed = true;
		Find<MyIAP>("MyIAP").MakePurchase("jems03_button");
		StandIn.Seconds(1);
		// The third jem pack takes 5 jems to 360; coins stay unchanged.
		Assert.Equal(360, Data("Jems"));
		Assert.Equal("360", Menu.jemsText.text);
		Assert.Equal(100, Data("Coins"));
	}

	[Fact]
	public void AnAvailableAdMutesTheGameWhileItShowsAndPays()
	{
		StandIn.AdsAvailable = true;
		StandIn.OfferwallCredits = 40;
		Boot();
		var ad = Find<ads>("ads");
		gameController gc = Menu.gc;
		// The rewarded video pays the stored value: 100 + 50 = 150. The offer wall then adds its
		// 40 credits, making 190.
		CryptoPlayerPrefs.SetInt("rewardedVideoValue", 50);
		ad.RequestToShowRewardedVideo();
		// Game audio is off for one frame while the ad shows and back on in the next.
		StandIn.Frames(1);
		Assert.False(gc.music.enabled || gc.audioCenter.enabled);
		StandIn.Frames(1);
		Assert.True(gc.music.enabled && gc.audioLeft.enabled);
		StandIn.Seconds(1);
		Assert.Equal(150, Data("Coins"));
		Assert.Equal("150", Menu.coinsText.text);

		ad.RequestToShowOfferWall();
		StandIn.Seconds(1);
		Assert.Equal(190, Data("Coins"));

		ad.IS_ShowInterstitial();
		StandIn.Frames(1);
		Assert.False(gc.audioRight.enabled);
		StandIn.Frames(1);
		Assert.True(gc.audioRight.enabled);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void WithNoAdTheGameSaysSoAndAwardsNothing()
	{
		Boot();
		var ad = Find<ads>("ads");
		ad.RequestToShowRewardedVideo();
		StandIn.Frames(1);
		Assert.Equal("Sorry, a rewarded video is not currently available.", Menu.generalMainMenuMessageText.text);
		ad.RequestToShowOfferWall();
		StandIn.Frames(1);
		Assert.Equal("Sorry, the offer wall is currently not available.", Menu.generalMainMenuMessageText.text);
		// Even a failed video mutes the music for a frame, then restores it and shows a retry
		// message.
		ad.IS_ShowRewardedVideo();
		Assert.False(ad.audioMusic.enabled);
		StandIn.Frames(2);
		Assert.True(ad.audioMusic.enabled);
		Assert.Equal("Sorry, the video failed to play. Please try again.", Menu.generalMainMenuMessageText.text);
		Assert.Equal(100, Data("Coins"));
	}
}
