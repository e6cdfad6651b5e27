using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements; // Required namespace for Monetization
using System.Collections.Generic;

public class ads : MonoBehaviour{
   public	AudioSource audioCenter;
   public AudioSource audioLeft;
   public AudioSource audioRight;
   public AudioSource audioMusic;
   private static ads _instance;
   public mainMenu mainMenuScript;

    public string unityAdsAndroid;
    public string unityAdsIOS;

    private bool testMode = true;

    public bool ironRewardedVideoReady = false;
    public bool ironInterstitialReady = false;
    public bool ironOfferWallReady = false;


    /// <summary>
    /// Unity Ads is initialized only with the Android game ID, and testMode is always true because
    /// nothing assigns it. FindMainMenu starts early so that later reward and message callbacks
    /// usually find the reference already set.
    /// </summary>
    void Start() {
        Advertisement.Initialize(unityAdsAndroid, testMode);
        IronSourceInit();
        StartCoroutine(FindMainMenu());
 	}
    private void IronSourceInit()
    {
        // Consent and client-side callbacks are set before init so they apply from the start of
        // the session.
        IronSource.Agent.setConsent(true);
        //client side callback events
        IronSource.Agent.setClientSideCallbacks(true);
        //init the sdk with the appKey and the adUnits that you are going to use.
            IronSource.Agent.init ("YOUR_IRONSOURCE_APP_KEY", IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL);

    }
    /// <summary>
    /// Handlers are added here and removed in OnDisable with the same method groups. This keeps the
    /// subscriptions paired, so a disabled or destroyed instance receives no SDK callbacks. Adding
    /// a handler here without removing it in OnDisable would leave it subscribed.
    /// </summary>
    void OnEnable()
    {
        //Add Rewarded Video Events
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        //Add Offerwall Events
        IronSourceEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent += OfferwallShowFailedEvent;   
        IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent += GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += OfferwallAvailableEvent;

        //Add Interstitial Events
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

       
    }
    void OnDisable()
    {
        //Remove Rewarded Video Events
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

        //Remove Offerwall Events
        IronSourceEvents.onOfferwallClosedEvent -= OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent -= OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent -= OfferwallShowFailedEvent;   
        IronSourceEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent -= GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent -= OfferwallAvailableEvent;

        //Remove Interstitial Events
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;

    }

	/// <summary>
	/// Every show path disables the same four AudioSources before handing off to the SDK. Each
	/// matching close, end or failure callback must re-enable all four, or the game stays silent.
	/// </summary>
	public void IS_ShowRewardedVideo () 
    {

        Debug.Log("SHOWING IS Rewarded video");
        audioCenter.enabled = false;
        audioLeft.enabled = false;
        audioRight.enabled = false;
        audioMusic.enabled = false;
        IronSource.Agent.showRewardedVideo();
	
	}


	


    public void IS_ShowInterstitial () 
    {

            Debug.Log("SHOWING IS Interstital");
            audioCenter.enabled = false;
            audioLeft.enabled = false;
            audioRight.enabled = false;
            audioMusic.enabled = false;
            IronSource.Agent.showInterstitial ();
        
    }

    public void IS_ShowOfferWall () 
    {
            Debug.Log("SHOWING IS offer wall");
            audioCenter.enabled = false;
            audioLeft.enabled = false;
            audioRight.enabled = false;
            audioMusic.enabled = false;
            IronSource.Agent.showOfferwall ();
        
    }
    #region RewardedVideoAPI


    //Invoked when the RewardedVideo ad view has opened.
    //Your Activity will lose focus. Please avoid performing heavy 
    //tasks till the video ad will be closed.
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("RewardedVideoAdOpenedEvent");

    }
    //Invoked when the RewardedVideo ad view is about to be closed.
    //Your activity will now regain its focus.
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("RewardedVideoAdClosedEvent");
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;

    }
    //Invoked when there is a change in the ad availability status.
    //@param - available - value will change to true when rewarded videos are available. 
    //You can then show the video by calling showRewardedVideo().
    //Value will change to false when no videos are available.
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        Debug.Log("RewardedVideoAvailabilityChangedEvent "+available);
        // Mirrors the SDK's availability flag. It is public state for other scripts and is not
        // checked before showing.
        ironRewardedVideoReady = available;
    
    }
    //Invoked when the video ad starts playing.
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("RewardedVideoAdStartedEvent");
    }
    //Invoked when the video ad finishes playing.
    void RewardedVideoAdEndedEvent()
    {
        // Sound is restored here and again on close and on reward. Setting enabled to true on an
        // already enabled source has no further effect, so repeated calls are harmless.
        Debug.Log("RewardedVideoAdEndedEvent");
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }

    //Invoked when the user completed the video and should be rewarded. 
    //If using server-to-server callbacks you may ignore this event and wait for the ironSource server callback.
    //@param - placement - placement object which contains the reward data
    void RewardedVideoAdRewardedEvent(IronSourcePlacement s)
    {
        // This only starts the search; it does not wait for it. The following WaitForMainMenu call
        // is what holds the award until FindMainMenu has set mainMenuScript.
        if (mainMenuScript == null) { 
               
            StartCoroutine(FindMainMenu());

        } 
        // The reward amount comes from CryptoPlayerPrefs under "rewardedVideoValue", and 25 is
        // used when no value is stored. The grant is deferred through WaitForMainMenu, so the
        // reward still arrives when the menu is not yet found.
        StartCoroutine(WaitForMainMenu(CryptoPlayerPrefs.GetInt("rewardedVideoValue", 25)));
        
        
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }
    /// <summary>
    /// Polls once per frame until mainMenuScript is set, then grants the coins exactly once. If the
    /// main menu never appears, this coroutine keeps running for as long as this object is alive.
    /// </summary>
    IEnumerator WaitForMainMenu(int coins) { 
        for (; ; ) { 
            if (mainMenuScript != null) { 
                mainMenuScript.AwardCoins(coins);
                yield break;
            }
            yield return null;
        }
    }
    //Invoked when the RewardedVideo ad view failed to show.
    //@param description - string - contains information about the failure.
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("RewardedVideoAdShowFailedEvent " + error);
        // The message coroutine also re-enables audio once the menu is found. The lines below do
        // it immediately, so sound does not wait on the menu lookup.
        StartCoroutine(ShowGenericMessage("Sorry, the video failed to play. Please try again."));
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;

    }
    #endregion


    #region OfferwallAPI
    //Invoked when there is a change in the ad availability status.
    //@param - available - value will change to YES when offerwall are available.
    //You can then show the offerwall by calling showOfferwall().
    //Value will change to NO when ofserwalls are not available.
    void OfferwallAvailableEvent(bool available)
    {
        Debug.Log("ironOfferWallReady? " + available);
        ironOfferWallReady = available;
    }
    //Invoked when the Offerwall successfully loads for the user.
    void OfferwallOpenedEvent()
    {
        Debug.Log("OfferwallOpenedEvent");
    }
    //Invoked when the method 'showOfferwall' is called and the Offerwall fails to load.
    //@param description - string - contains information about the failure.
    void OfferwallShowFailedEvent(IronSourceError error)
    {
        Debug.Log("OfferwallShowFailedEvent " + error);
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }
    // Invoked each time the user completes an Offerwall engagement.
    //@param placements - NSDictionary to get credits to user and totalCredits ever recived
    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        // Both "credits" and "totalCredits" are read here, so a missing key throws before any
        // coins are granted.
        Debug.Log("I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + "totalCredits = " + dict["totalCredits"]);
        if (mainMenuScript == null)
        {
            StartCoroutine(FindMainMenu());
        }
        // dict["credits"] is converted to a string and then parsed. A missing key throws
        // KeyNotFoundException, and a value that is not an integer throws FormatException, and in
        // both cases no coins are granted. The audio lines below are also skipped.
        StartCoroutine(WaitForMainMenu(int.Parse(dict["credits"].ToString())));
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }
    //Invoked when the getOfferWallCredits fails
    //@param description - string - contains information about the failure.
    void GetOfferwallCreditsFailedEvent(IronSourceError error)
    {
        Debug.Log("GetOfferwallCreditsFailedEvent " + error);
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }
    //Invoked when the user is about to return to the application after closing the Offerwall.
    void OfferwallClosedEvent()
    {
        Debug.Log("OfferwallClosedEvent");
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }
    #endregion



    #region InterstitialAPI

    //Invoked when the interstitial ad fails to laod
    //@param description - string - contains information about the failure.
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }
    // Invoked when the ad is shown successfully.
    void InterstitialAdShowSucceededEvent()
    {
    }
    //Invoked when the ad fails to show.
    //@param description - string - contains information about the failure.
    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
    }
    // Invoked when end user clicked on the interstitial ad
    void InterstitialAdClickedEvent()
    {
    }
    //Invoked when the interstitial ad closed and the user return to the application.
    void InterstitialAdClosedEvent()
    {
     
        audioCenter.enabled = true;
        audioLeft.enabled = true;
        audioRight.enabled = true;
        audioMusic.enabled = true;
      
    }

    /// <summary>
    /// This handler is never subscribed in OnEnable, so ironInterstitialReady only changes if it is
    /// called from somewhere else.
    /// </summary>
    void InterstitialAdReadyEvent()
    {
        ironInterstitialReady = true;
    }
   
    //Invoked when the Interstitial Ad Unit has opened, and user left the application screen.
    // This is the impression indication. 
    void InterstitialAdOpenedEvent()
    {
        // Sound is muted again when the interstitial opens, which covers interstitials shown
        // through paths other than IS_ShowInterstitial.
        audioCenter.enabled = false;
        audioLeft.enabled = false;
        audioRight.enabled = false;
        audioMusic.enabled = false;
    }
    #endregion

    public void RequestToShowOfferWall() {
        Debug.Log("Request to show offer wall");
        // The unavailable case only shows a message. Audio is never muted on this path, so nothing
        // needs restoring.
        if (IronSource.Agent.isOfferwallAvailable())
        {
            Debug.Log("Show rewarded video");
            audioCenter.enabled = false;
            audioLeft.enabled = false;
            audioRight.enabled = false;
            audioMusic.enabled = false;
            IronSource.Agent.showOfferwall();
        }
        else {
            Debug.Log("offer wall is not available");
            StartCoroutine(ShowGenericMessage("Sorry, the offer wall is currently not available."));
        }
    }

    public void RequestToShowRewardedVideo()
    {
        Debug.Log("Request to show rewarded video");
        // Uses Unity's overloaded bool conversion, which treats a destroyed mainMenu as false as
        // well as null. The bonus menu is hidden whether or not a video can be shown.
        if (mainMenuScript)
        {
            mainMenuScript.bonusCoinMenu.SetActive(false);
        }
        
        // Availability is asked of the SDK at call time rather than read from
        // ironRewardedVideoReady. Both reflect what the SDK reports, but this query is not delayed
        // by the callback.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            Debug.Log("Show rewarded video");
            audioCenter.enabled = false;
            audioLeft.enabled = false;
            audioRight.enabled = false;
            audioMusic.enabled = false;
            IronSource.Agent.showRewardedVideo();
        }
        else {
            Debug.Log("rewarded video isn't available");
            StartCoroutine(ShowGenericMessage("Sorry, a rewarded video is not currently available."));
        }
    }
    /// <summary>
    /// Forwards Unity's pause and resume to the ironSource SDK, which expects to be told about app
    /// lifecycle changes.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }


    /// <summary>
    /// Waits until the main menu is known, then shows the text for 3 (the ShowGenericMessage
    /// argument) and re-enables all four audio sources. Any failure path that routes through here
    /// therefore also restores sound.
    /// </summary>
    IEnumerator ShowGenericMessage(string theText) { 
     if(mainMenuScript == null) { 
            StartCoroutine(FindMainMenu());

        } 
     for(;;) { 
         if(mainMenuScript != null) { 
                mainMenuScript.ShowGenericMessage(theText,3);
             audioCenter.enabled = true;
             audioLeft.enabled = true;
             audioRight.enabled = true;
             audioMusic.enabled = true;
                yield break;
            }
         yield return null;
     }
  }
    //find main menu gameobject
    IEnumerator FindMainMenu() {

        GameObject tempObject = null;
        // Skips the search when a reference is already set, so several calls started together do
        // not redo the lookup once one has finished.
        if (mainMenuScript == null)
        {
            tempObject = GameObject.Find("mainMenu");
            while (tempObject == null)
            {
                yield return null;
                tempObject = GameObject.Find("mainMenu");
            }
            mainMenuScript = tempObject.GetComponent<mainMenu>();
        }

    }

}

public class adsOLD : MonoBehaviour
{
    public string unityAdsIOS;
    public string unityAdsAndroid;
}
