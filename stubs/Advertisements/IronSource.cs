// Stand-in for the IronSource ads SDK: an ad network that cannot be reached here, so no ad is ever available.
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

/// <summary>A reward placement; never given here, since no ad is ever shown.</summary>
public sealed class IronSourcePlacement { IronSourcePlacement() { } }

public sealed class IronSource
{
	public static IronSource Agent { get; private set; } = new IronSource();
	string[] units = new string[0];

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init()
	{
		Engine.resets.Add(() => { Agent = new IronSource(); IronSourceEvents.Clear(); });
	}

	/// <summary>The SDK answers in the next frame.</summary>
	static void Later(Action call) => Engine.Later(call);

	// Settings only the real network would act on.
	public void setConsent(bool consent) { }
	public void setClientSideCallbacks(bool status) { }
	public void onApplicationPause(bool isPaused) { }

	/// <summary>Starts the units; the first load of each fails, as nothing can be fetched.</summary>
	public void init(string appKey, params string[] adUnits)
	{
		units = adUnits;
		foreach (string unit in adUnits) Later(() => IronSourceEvents.LoadFailed(unit));
	}

	public bool isRewardedVideoAvailable() => false;
	public bool isOfferwallAvailable() => false;
	public void showRewardedVideo() => Show(IronSourceAdUnits.REWARDED_VIDEO);
	public void showInterstitial() => Show(IronSourceAdUnits.INTERSTITIAL);
	public void showOfferwall() => Show(IronSourceAdUnits.OFFERWALL);

	void Show(string unit)
	{
		var error = new IronSourceError(Array.IndexOf(units, unit) < 0 ? unit + " was not initialized" : "No ads to show");
		Later(() => IronSourceEvents.ShowFailed(unit, error));
	}
}

// Events of a shown ad are never raised here, as no ad is ever shown.
#pragma warning disable CS0067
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
#pragma warning restore CS0067

	internal static void LoadFailed(string unit)
	{
		if (unit == IronSourceAdUnits.REWARDED_VIDEO) onRewardedVideoAvailabilityChangedEvent?.Invoke(false);
		else if (unit == IronSourceAdUnits.OFFERWALL) onOfferwallAvailableEvent?.Invoke(false);
		else if (unit == IronSourceAdUnits.INTERSTITIAL) onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError("No ads to load"));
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
		foreach (FieldInfo f in typeof(IronSourceEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
	}
}
