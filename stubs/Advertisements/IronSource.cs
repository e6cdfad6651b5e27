// Stand-in for the IronSource ads SDK: an ad network that cannot be reached here, so no ad is available unless the host
// makes one available (StandIn.AdsAvailable); then a shown ad opens in the next frame and is watched to its end in the one after.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedVideo", INTERSTITIAL = "interstitial", OFFERWALL = "offerwall";
}

public sealed class IronSourceError
{
	readonly string description;
	internal IronSourceError(string description) { this.description = description; }
	public override string ToString() => description;
}

/// <summary>A reward placement.</summary>
public sealed class IronSourcePlacement { internal IronSourcePlacement() { } }

public sealed class IronSource
{
	public static IronSource Agent { get; private set; } = new IronSource();
	string[] units = new string[0];
	internal static bool available;
	internal static int credits;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init()
	{
		Engine.resets.Add(() => { Agent = new IronSource(); IronSourceEvents.Clear(); available = false; credits = 0; });
	}

	/// <summary>The SDK answers in the next frame.</summary>
	static void Later(Action call) => Engine.Later(call);

	// Settings only the real network would act on.
	public void setConsent(bool consent) { }
	public void setClientSideCallbacks(bool status) { }
	public void onApplicationPause(bool isPaused) { }

	/// <summary>Starts the units; the first load of each fails unless the host has made ads available.</summary>
	public void init(string appKey, params string[] adUnits)
	{
		units = adUnits;
		foreach (string unit in adUnits) Later(() => IronSourceEvents.Loaded(unit, available));
	}

	public bool isRewardedVideoAvailable() => available && Array.IndexOf(units, IronSourceAdUnits.REWARDED_VIDEO) >= 0;
	public bool isOfferwallAvailable() => available && Array.IndexOf(units, IronSourceAdUnits.OFFERWALL) >= 0;
	public void showRewardedVideo() => Show(IronSourceAdUnits.REWARDED_VIDEO);
	public void showInterstitial() => Show(IronSourceAdUnits.INTERSTITIAL);
	public void showOfferwall() => Show(IronSourceAdUnits.OFFERWALL);

	void Show(string unit)
	{
		bool known = Array.IndexOf(units, unit) >= 0;
		if (known && available) { int c = credits; Later(() => IronSourceEvents.Opened(unit, c)); return; }
		var error = new IronSourceError(!known ? unit + " was not initialized" : "No ads to show");
		Later(() => IronSourceEvents.ShowFailed(unit, error));
	}
}

public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static event Action onOfferwallClosedEvent, onOfferwallOpenedEvent;
	public static event Action<IronSourceError> onOfferwallShowFailedEvent, onGetOfferwallCreditsFailedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static event Action<bool> onOfferwallAvailableEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent, onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
	static int total;

	internal static void Loaded(string unit, bool ok)
	{
		if (unit == IronSourceAdUnits.REWARDED_VIDEO) onRewardedVideoAvailabilityChangedEvent?.Invoke(ok);
		else if (unit == IronSourceAdUnits.OFFERWALL) onOfferwallAvailableEvent?.Invoke(ok);
		else if (unit == IronSourceAdUnits.INTERSTITIAL && !ok) onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError("No ads to load"));
	}

	/// <summary>The ad opens; in the next frame the user has watched it to the end (a video) or completed an offer worth the credits.</summary>
	internal static void Opened(string unit, int credits)
	{
		if (unit == IronSourceAdUnits.REWARDED_VIDEO)
		{
			onRewardedVideoAdOpenedEvent?.Invoke(); onRewardedVideoAdStartedEvent?.Invoke();
			Engine.Later(() => { onRewardedVideoAdEndedEvent?.Invoke(); onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement()); onRewardedVideoAdClosedEvent?.Invoke(); });
		}
		else if (unit == IronSourceAdUnits.OFFERWALL)
		{
			onOfferwallOpenedEvent?.Invoke();
			Engine.Later(() => { onOfferwallAdCreditedEvent?.Invoke(new Dictionary<string, object> { ["credits"] = credits, ["totalCredits"] = total += credits }); onOfferwallClosedEvent?.Invoke(); });
		}
		else
		{
			onInterstitialAdOpenedEvent?.Invoke(); onInterstitialAdShowSucceededEvent?.Invoke();
			Engine.Later(() => onInterstitialAdClosedEvent?.Invoke());
		}
	}

	internal static void ShowFailed(string unit, IronSourceError error)
	{
		if (unit == IronSourceAdUnits.REWARDED_VIDEO) onRewardedVideoAdShowFailedEvent?.Invoke(error);
		else if (unit == IronSourceAdUnits.OFFERWALL) onOfferwallShowFailedEvent?.Invoke(error);
		else onInterstitialAdShowFailedEvent?.Invoke(error);
	}

	/// <summary>Drops every handler, as a new run of the app starts with none.</summary>
	internal static void Clear()
	{
		total = 0;
		foreach (FieldInfo f in typeof(IronSourceEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
	}
}
