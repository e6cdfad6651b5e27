using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TNet;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Combu;


public class mainMenu : MonoBehaviour {

  [HideInInspector]
  public int chosenTile = -1;
  [HideInInspector]
  public int primaryTouch = -100;


	//demo mode stuff
  public UILabel demoModeText;
	float demoModeTimer;
	public bool demoTimerActive;

	//help menus
	public GameObject privacyPolicyMenu;
  public GameObject deleteAccountMenu;

  //wifi gameobjects
  public GameObject tnetPrefab;
  public GameObject tnetMutiplayer;
  public GameObject notAvailableMenu;
  public GameObject comingSoonMenu;
  public GameObject notLoggedInMenu;
  public GameObject localWiFiMenu;
  public GameObject localWiFiGameNotFoundMessage;
  public GameObject hostWiFiGameButton;
  public UILabel hostGameNameText;
  public UIInput hostGameNameInput;
  tnetMultiplayer tnetScript;
  public GameObject wifiGameSelectionObject;
  GameObject[] wifiGameSelectionObjects;
  UILabel[] wifiGameSelectionInfo;
  public GameObject wifiGameSelectionGrid;
  public GameObject previousHostGameMessage;
  public GameObject hostWiFiWaitingMenu;
  public UILabel hostWiFiWaitingtext;
  public GameObject guestWiFiWaitingMenu;
  public UILabel guestWiFiWaitingtext;
  public GameObject guestWiFiWaitingCancelButton;

  //options buttons
  public GameObject optionsMenu;
  public GameObject guestOptionsMenu;
  public GameObject playerOptionsMenu;
  public UISprite qualityButtonMaterial;
  public UISprite performanceButtonMaterial;

  //free coins
  public GameObject freeCoinsMenu;
  public UILabel nextFreeCoinsText;
  public UILabel freeCoinsVideoText;

  //coin Buy Menu
  public GameObject buyCoinsMenu;
  public UILabel[] coinPricesText;

  public GameObject buyJemsMenu;
  public UILabel[] jemsPricesText;

	public UISprite mmBackground;
  public UISprite customizeIslandBackground;

	public               gameController  gc;
	public               combu           combuScript;

	//challengeMenu
	public UISprite randomMatchButton;
	public Collider randomMatchButtonCollider;
	public UISprite challengeFriendButton;
	public Collider challengeFriendCollider;
	public UISprite addFriendButton;
	public Collider addFriendCollider;

	//localMenu
  public GameObject localMenu;
	bool localMenuShowing;

	//onlineMenu
  public GameObject onlineMenu;
	bool onlineMenuShowing;

	//customizeMenu
	public GameObject customizeMenu;

	//localDifficulty
	public GameObject localDifficultyMenu;
	bool localDifficultyMenuShowing;

	public GameObject selectLevemMenu;
	public UILabel selectLevel1;
	public UILabel selectLevel2;
	public UILabel selectLevel3;
	public UILabel selectLevel4;
	public UILabel selectLevel5;
	public UILabel currentSelectedLevel;
	public UILabel offlineCurrentSelectedLevel;

	//playerInfo
	public UILabel playerName;

	public GameObject customLevelContent;
	public GameObject mainMenuGUI; //top left

	//howToMenu
  public GameObject mainMenuElements;
  public GameObject howToPlayGUI;

	//tvOS team keys
	public GameObject redGroup;
	public GameObject blueGroup;

	//friend menu
  public GameObject friendMenu;

	//change user name
  public GameObject changeUserName;
  public UIInput userNameInput;
  public GameObject mainMenuOfflineElements;
  public GameObject mainMenuBaseElements;
  public GameObject connectingElements;
  public GameObject noInternetElements;
  public GameObject chooseLoginElements;

  //challenge friend menu
	public GameObject addFriendElements;
	public GameObject challengeFriendElements;
  public GameObject noFriendsElements;
  public GameObject challengeSentElements;
  public UILabel challengeSentText;
  public GameObject selectOnlineGameMenu;
  public GameObject insufficientCoinsObject;
  public GameObject findingOpponentMenu;

  //alpha transparency buttons
  public GameObject mainMenuContent;


  public GameObject challengeFriendTableObject;
  public UIScrollView challengeFriendTable;
  public GameObject challengeFriendGridObject;
  public UIGrid challengeFriendGrid;
  public GameObject challengeFriendPrefab;
  public UILabel selectedFriendText;


  public bool challengingFriend;

  public InternetReachabilityVerifier internetReachabilityVerifier;

	public string newPlayerName;

  public GameObject tvOSmenuGroup;

  public bool readyForMainMenuElements = false;

  //registration and login
  public GameObject firstRegistrationMenuGooglePlay;
  public GameObject firstRegistrationMenuGameCenter;
  public GameObject firstRegistrationMenuGuest;

  //new player menu
	public GameObject playerRegistrationMenu;
  public UIInput reg_username;
  public UIInput reg_password;
  public UIInput reg_email;
  public GameObject reg_messageGroup;
  public UILabel reg_messageText;
  string vulgarityCheckObject;
  int vulgarityCSelect1;
  int vulgarityCSelect2;

  //login menu
  public GameObject loginMenu;
  public UIInput login_username;
  public UIInput login_password;
  public int login_status;
  public GameObject login_messageGroup;
  public UILabel login_messageText;


  public GameObject resetPasswordGroup;
  public UIInput verificationCode;
  public UIInput newPassword;

  public GameObject registrationMenuGroup;
  public GameObject guestMenuGroup;

  public UISprite blackTransparentMaterial;
  public GameObject vvLogo;
  Vector2 vvLogoEndPos;

  public GameObject registeringNowGroup;
  public GameObject registeringNowMenu;
  public UILabel registeringNowText;

  public UILabel coinsText;
  public UILabel jemsText;
  public UILabel playerNameText;
  public UILabel onlineGameCoinsText;

  //player info menu
  public GameObject playerInfoMenu;
  public UILabel info_playerName;
  public UILabel info_playerID;
  public UILabel info_coinsText;
  public UILabel info_jemsText;
  public UILabel info_totalWinningsText;
  public UILabel info_levelText;
  public UILabel info_villagersText;
  public UILabel info_nextLevelText;
  public UILabel info_gamesWonText;
  public UILabel info_gamesPlayedText;
  public UILabel info_winPercentageText;
  public UILabel info_winStreakText;

	public GameObject customizeButton;
	public GameObject leaderboardButton;
	public GameObject achievementsButton;
	public GameObject quitButton;

	public GameObject topButtons;
  public UIWidget topButtonsWidget;
  public GameObject topButtonBlocker;

  public GameObject pairGuestWithGoogleButton;
  public GameObject pairGuestWithGameCenterButton;
	public GameObject bottomButtons;
	UIWidget bottomButtonsWidget;
	public GameObject logoBG;

	public UISprite onlineButtonSprite;
	public Collider onlineButtonCollider;
	public UISprite leaderboardButtonSprite;
  public GameObject leaderboardButtonObject;
	public Collider leaderboardButtonCollider;
	public UISprite achievementsButtonSprite;
	public Collider achievementsButtonCollider;
	public UISprite freeCoinsButtonSprite;
	public Collider freeCoinsButtonCollider;

   //current island 3d object
  public GameObject mainMenuIsland;
	public GameObject islandItemHolder;
	public GameObject myCamera;

	bool generalMenuShowing = false;
	bool howToPlayFile = false;

	public bool loggedIn = false;

  GameObject m_house;

  //build level
  GameObject[] IslandGameobjects;
  bool[] IslandActiveBuildings;
  bool cornerCam = false;
  int cornerTileCount = 0;

  //customize island
  public UISprite[] c_buildingIcons;
  public Collider[] c_buildingColliders;
  public UISprite[] c_buildingOK;
  public GameObject c_tilesGroup;
  public GameObject[] c_tiles;
  public Renderer[] c_placerRenderer;
  public Collider[] c_placerCollider;
  public UILabel c_buildingHeader;
  public UILabel c_launcherHeader;

  public bool c_draggingBuilding = false;    //disable center of the screen
  public bool c_draggingVillager = false;    //disable center of the screen

  public GameObject loadLevelMenu;
  public UILabel[] loadLevelText;
  public GameObject saveLevelMenu;
  public UILabel[] saveLevelText;
  public GameObject cantSaveMessage;
  public UILabel cantSaveText;
	public Material fbiconMaterial;
  myGameSparks gameSparks;
  bool lobbyFirstLoad = true;
  public GameObject lobbyLocalPrefab;
  public GameObject lobbyOnlinePrefab;
  GameObject lobbyModel;
  public UILabel deletemeText;
  public GameObject blockInput;

  //send match request
  public System.Collections.Generic.List<WagerLevel> availableMatches;

  string lastPendingRequest;
  public GameObject vsMenu;
  public UILabel vsBlueNameText;
  public UILabel vsBlueLevelText;
  public UILabel vsRedNameText;
  public UILabel vsRedLevelText;
  public UILabel vsRedOpponentNameText;
  public UILabel vsBlueOpponentNameText;
  public UILabel vsMatchValueText;
  public GameObject vsCamera;
  public GameObject vsObjects;
  public GameObject vsRotator;
  public GameObject vsRedWarrior;
  public GameObject vsBlueWarrior;
  public GameObject inputBloacker;
  public GameObject incomingChallengeMenu;
  public UILabel incomingChallengeText;
  public GameObject incomingChallengeAcceptedMenu;
  public GameObject incomingChallengeAcceptedObject;
  string incomingChallengerName = string.Empty;

  public GameObject declineChallengeButton;
  public GameObject acceptChallengeButton;
  public GameObject blockPlayerChallengeButton;

  public bool generalMessageClosable = true;
  public GameObject generalMainMenuMessageGroup;
  public GameObject generalMainMenuMessageObject;
  public Collider generalMainMenuCollider;
  public UILabel generalMainMenuMessageText;

  //sfx and music
  public UILabel sfxVolumeText;
  public UILabel musicVolumeText;

	//leaderboard
  public GameObject leaderboardGroup;
	public GameObject leaderboardLoadingtext;

	public GameObject leaderboardCashPrefab;
	public GameObject leaderboardCashMenu;
  public UIGrid leaderboardCashMenuGrid;
  public GameObject[] playerCashCell;
  public UILabel[] playerCashCellNameText;
  public UILabel[] playerCashCellValueText;
  public UILabel[] playerCashCellRankText;
  public UISprite[] playerCashCellColor;

	public UIGrid leaderboardWinsMenuGrid;
  public GameObject[] playerTotalWinsCell;
  public UILabel[] playerTotalWinsCellNameText;
  public UILabel[] playerTotalWinsCellValueText;
  public UILabel[] playerTotalWinsCellRankText;
  public UISprite[] playerTotalWinsCellColor;

	string showMode = "cash";
  public UILabel leaderboardTitleText;
  public UILabel leaderboardButtontext;

  int leaderboardCashRank;
  int leaderboardWinsRank;
  Combu.Leaderboard leaderboardForCash;
  Combu.Leaderboard leaderboardForWins;
  int leaderboardIndex = 1;
  int leaderboardStart = 1;
	int leaderboardReset;

  //options auth
  public GameObject optionsAuthorizationButton;
  public GameObject optionsLogOutButton;
  public GameObject optionsCreditsButton;

  Vector4 currentPlayerCashCellColor = new Vector4(0f, 1f, 0f, 1f);
  Vector4 normalPlayerCashCellColor = new Vector4(1f, 1f, 1f, 1f);

  //ads
  public ads adsScript;

  //IAP
  public MyIAP iapScript;

  //customize
  public GameObject villagerSpinner;
  public UISprite[] spinningVillagerSprite;
  public GameObject launcherSpinner;
  public UISprite[] spinningLauncherSprite;

  public GameObject bonusCoinMenu;
  public UILabel bonusCoinText;
  public UILabel bonusVideoText;

  //wifi vs icons
  public GameObject selectIconMenu;
  public GameObject selectVillagersMenu;
  public GameObject selectLauncherMenu;

  //feedback
  public GameObject feedbackMenu;
  public UIInput feedbackInputText;

  //vs menu icons
  GameObject vsIconGroup;
  UISprite vsIcon;
  UISprite vsIconShadow;
  public GameObject iconPositioner;       //for the menus
  public GameObject leftVersusIconGroup;
  public GameObject rightVersusIconGroup;

  public GameObject testerAddCoins;

  public GameObject creditsMenu;

  public GameObject newsGroup;
  public UILabel newsTitle;
  public UILabel newsInfo;
  public GameObject newsImageBase;
  public UITexture newsSprite;
  public GameObject newsUpdateButton;

  string newPlayerPassword = string.Empty;

  void Awake () {
    blockInput.SetActive (true);
    generalMenuShowing = false;
    blackTransparentMaterial.color = new Vector4 (0, 0, 0, 1);
    Application.runInBackground = true;
  }

	// Use this for initialization
	void Start () {

		tnetScript = GameObject.Find("tnetMultiplayer").GetComponent<tnetMultiplayer>();
    tnetScript.mainMenuScript = this.gameObject.GetComponent<mainMenu> ();

    StartCoroutine(WaitForInternetCheck());

    if (CryptoPlayerPrefs.GetString ("graphicQuality", "quality") == "performance") {
      TCP2_CameraDepth depthScript = myCamera.GetComponent<TCP2_CameraDepth> ();
      depthScript.RenderDepth = false;
      depthScript.enabled = false;
      depthScript.enabled = true;
    }

    availableMatches = new System.Collections.Generic.List<WagerLevel> ();
    IslandGameobjects = new GameObject[10];         //place the buildings
    IslandActiveBuildings = new bool[35];           //red bricks marked off
    foreach (Transform oldItem in islandItemHolder.transform) Destroy (oldItem.gameObject); // a restart fills the island afresh
    FillMainMenuIsland (false);

    myCamera.transform.localPosition = new Vector3 (myCamera.transform.localPosition.x, myCamera.transform.localPosition.y, -115);
    quitButton.transform.localScale = new Vector3 (0.01f, 0.01f, 1);

    bottomButtonsWidget = bottomButtons.GetComponent<UIWidget> ();
    bottomButtonsWidget.alpha = 0.01f;

    UpdateLevelText ();

    AnimateCameraAndLogo ();
	}

	void Update() {

		if (Input.GetButtonDown("Joy1Button0")) {
      DemoOnePlayerGame ();
    }
    if (Input.GetButtonDown("Joy2Button0")) {
      DemoTwoPlayerGame ();
    }
  }

  void FixedUpdate (){

  }

  IEnumerator PlaceCircles () {

    GameObject testTile = null;
    for (int i = 0; i < 35; i ++) {
      GameObject tempObject;
      UISprite deletemeSprite;
      if (i < 10) {
        tempObject = GameObject.Find ("circletest0" + i);
        deletemeSprite = tempObject.GetComponent<UISprite> ();

        testTile = GameObject.Find ("ground0" + i);
        while (testTile == null) {
          testTile = GameObject.Find ("ground0" + i);
          yield return new WaitForSeconds (0.1f);
        }
      }
      else {
        tempObject = GameObject.Find ("circletest" +  i);
        deletemeSprite = tempObject.GetComponent<UISprite> ();

        testTile = GameObject.Find ("ground" +  i);
        while (testTile == null) {
          testTile = GameObject.Find ("ground" +  i);
          yield return new WaitForSeconds (0.1f);
        }
      }

      NGUIMath.OverlayPosition (deletemeSprite.transform, testTile.transform);
      deletemeSprite.transform.localPosition = new Vector3 (deletemeSprite.transform.localPosition.x, deletemeSprite.transform.localPosition.y, 0);
    }
  }


  public void RestartLogin() {
    blackTransparentMaterial.color = new Vector4 (0f, 0f, 0f, 1f);
    Start ();
  }

  void StartWaitForInternetCheck () {
    StartCoroutine (WaitForInternetCheck ());
  }

  IEnumerator WaitForInternetCheck (){

    float timeOut = Time.time + 2f;
    while (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.PendingVerification && Time.time < timeOut) {
      yield return null;
    }

    if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified) {
      combuScript.offlineButton.SetActive (true);
    }
    else {
      combuScript.BeginCombuInit ();
    }

  }

  void AnimateCameraAndLogo () {

    myCamera.transform.DOLocalMoveZ (-69.22f, 1.25f).SetDelay (2.25f).SetEase (Ease.OutSine).SetId ("cameraMove");

    DOTween.To (UpdateBackTransparent, 1f, 0f, 1.5f).SetDelay (1f).OnComplete (TimeToShowButtons);

    vvLogoEndPos = new Vector2 (vvLogo.transform.localPosition.x, vvLogo.transform.localPosition.y);
    vvLogo.transform.DOScale (new Vector3 (0f, 0f, 1f), 0);
    vvLogo.transform.DOLocalMove (new Vector3 (0f, 20f, 0), 0f).SetDelay (0.25f);
    vvLogo.transform.DOScale (new Vector3 (1.75f, 1.75f, 1f), 0.5f).SetEase (Ease.OutBack).SetDelay (1.5f);
    vvLogo.transform.DORotate (new Vector3 (0f, 0f, -180f), 0f);
    vvLogo.transform.DORotate (new Vector3 (0f, 0f, 0f), 0.7f).SetEase (Ease.OutBack).SetDelay (1.5f);
    vvLogo.transform.DOScale (new Vector3 (0.9f, 1.45f, 0f), 0.2f).SetDelay (2.5f);
    vvLogo.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.55f).SetEase (Ease.OutBack).SetDelay (2.5f);
    vvLogo.transform.DOLocalMoveY (vvLogoEndPos.y, 0.65f).SetEase (Ease.InOutBack).SetDelay (2.5f).OnComplete (CheckPlayerRegistration);

    DOTween.To (FadeBackground, 1f, 0f, 1f).SetDelay (2.5f).SetId ("fadeBackground").OnComplete (HideBackgroundObject);

  }

  void HideBackgroundObject () {
    mmBackground.enabled = false;
  }

  void CheckPlayerRegistration () {
    blockInput.SetActive (false);
    if (CryptoPlayerPrefs.GetString ("loginChoice", "none") == "none") {
      StartCoroutine (combuScript.InitializeGamer ());
    }
    else if (CryptoPlayerPrefs.GetString ("loginChoice", "none") == "LoggedOut") {
      combuScript.offlineButton.SetActive (true);
    }
  }

  void TimeToShowButtons () {

    ShowMainMenuSelections (true);
    TurnOffButtons ();
    StartCoroutine (LoadIcon (1f));       //1 second delay

  }

  public void PlayerActivated () {

    #if UNITY_TVOS
		//nothing at this time
		#else
    if (!GameObject.Find ("lobbyLocal(Clone)")) {
      tnetScript.ConnectToServer ();
    }
    #endif

    if (gameObject.activeSelf) {

      coinsText.text = CryptoPlayerPrefs.GetInt ("Coins").ToString ();
      jemsText.text = CryptoPlayerPrefs.GetInt ("Jems").ToString ();

      StartCoroutine (ShowTopButtons ());
    }

    if (CryptoPlayerPrefs.GetInt ("gameStarting", 1) == 1) {

      if (Combu.CombuManager.localUser.customData["launchTotal"] != null) {

        int tempLaunch = int.Parse (Combu.CombuManager.localUser.customData["launchTotal"].ToString ());
        tempLaunch++;
        Combu.CombuManager.localUser.customData["launchTotal"] = tempLaunch;
      }
      else {
        Combu.CombuManager.localUser.customData["launchTotal"] = 1;
      }

      Combu.CombuManager.localUser.Update ((bool a, string b) => {});

    }
    CryptoPlayerPrefs.SetInt ("gameStarting", 1);

    LoadNews ();
  }

  public void LoadNews () {

    News.Load (1, 3, (News [] a, int b, int c, string d) => {

      if (a.Length == 0) {
        return;
      }

      for (int i = 0; i < 1; i ++) {

        if (a [i].id == CryptoPlayerPrefs.GetLong ("lastNews", -1)) {
          return;
        }
        CryptoPlayerPrefs.SetLong ("lastNews", a[i].id);
        string tempURL = a [i].url.ToString ();
        StartCoroutine (LoadNewsImage (a [i],tempURL));
      }
    });
  }

  IEnumerator LoadNewsImage (News latestNews, string url) {


    Texture2D tempTexture = new Texture2D (4, 4, TextureFormat.DXT1, false);
    WWW www = new WWW (url);

    bool displayON = true;

    yield return www;
      if (string.IsNullOrEmpty (www.error)) {

        string[] messageData = latestNews.message.Split ("|" [0]);
        switch (messageData [0]) {
          case "Empty":
            break;

          case "Update":
            if (messageData [1] == "0.7.5") {
              displayON = false;
            }
            else {
              newsUpdateButton.SetActive (true);
            }
            break;

          case "Sale":
            break;
        }

        if (displayON) {
          newsGroup.SetActive (true);
          newsTitle.text = latestNews.subject;
          newsInfo.text = messageData [2];
          newsSprite.mainTexture = www.texture;
        }
      }
    }

  public void UpdateGameRequest () {
    Application.OpenURL ("https://play.google.com/store/apps/details?id=com.melritro.volleyvillage");
  }

  IEnumerator ShowTopButtons () {

    while (bottomButtonsWidget.alpha != 1) {
      yield return null;
    }

    yield return new WaitForSeconds (0.25f);

    topButtonsWidget.alpha = 1;
    topButtons.transform.localScale = new Vector3 (0.01f, 1, 1);
    topButtons.transform.DOScale (new Vector3 (1, 1, 1), 0.5f).SetEase (Ease.OutBack).OnComplete (ShowLinkGuestButton);

    topButtonBlocker.SetActive (false);

  }

  void ShowLinkGuestButton () {

    if (CryptoPlayerPrefs.GetString ("loginChoice", "none") == "Guest") {
      pairGuestWithGoogleButton.SetActive (true);
      pairGuestWithGoogleButton.transform.localScale = new Vector3 (0.01f, 0.01f, 1f);
      pairGuestWithGoogleButton.transform.DOScale (Vector3.one, 0.4f).SetEase (Ease.OutBack);
    }
  }

  public void PlayerLoggedIn () {
		if (!GameObject.Find ("lobbyLocal(Clone)") && !GameObject.Find ("lobbyOnline(Clone)") && !GameObject.Find ("lobbyOnline")) {
      lobbyModel = Instantiate(lobbyOnlinePrefab);
#if UNITY_TVOS
#else
      tnetScript.UpdateLobby (lobbyModel);
#endif
		}

    if (CryptoPlayerPrefs.GetString ("loginChoice", "LoggedOut") != "LoggedOut") {
      StartCoroutine (WaitForLeaederboardButton ());
    }
  }

  IEnumerator WaitForLeaederboardButton () {
    yield return null;

    if (CryptoPlayerPrefs.GetString ("loginChoice", "LoggedOut") != "LoggedOut") {
      onlineButtonSprite.color = Color.white;
      onlineButtonCollider.enabled = true;
      leaderboardButtonSprite.color = Color.white;
      leaderboardButtonCollider.enabled = true;
      achievementsButtonSprite.color = Color.white;
      achievementsButtonCollider.enabled = true;
      freeCoinsButtonSprite.color = Color.white;
      freeCoinsButtonCollider.enabled = true;
    }
  }

  void UpdateBackTransparent(float thevalue) {
    blackTransparentMaterial.color = new Vector4 (0, 0, 0, thevalue);
  }

  public void VulgarityCheck() {
  }

  public void RevokeRegistration () {
    topButtons.SetActive (false);
    bottomButtons.SetActive (false);

  }

  public void ShowLoginMenu() {
    firstRegistrationMenuGooglePlay.SetActive (false);
    loginMenu.SetActive (true);
    login_username.isSelected = true;
  }

  public void ShowRegistrationMenu () {
    firstRegistrationMenuGooglePlay.SetActive (false);
    guestOptionsMenu.SetActive (false);
    playerRegistrationMenu.SetActive (true);
    reg_username.isSelected = true;
  }

  public void CancelRegitrationMenu () {
      playerRegistrationMenu.SetActive (false);
    if (CryptoPlayerPrefs.GetString ("loginChoice") == "Guest") {
      guestOptionsMenu.SetActive (true);
    }
    else {
      firstRegistrationMenuGooglePlay.SetActive (true);
    }
  }

  public void CancelLoginMenu () {
    firstRegistrationMenuGooglePlay.SetActive (true);
    loginMenu.SetActive (false);
  }

  public void BeginLoginRequest () {
    login_username.isSelected = true;
  }

  public void CancelPasswordReset () {
    resetPasswordGroup.SetActive (false);
    loginMenu.SetActive (true);
  }

  public void CheckPasswordUpdateValues () {

    if (verificationCode.value.Length == 0) {
      generalMainMenuMessageGroup.SetActive (true);
      generalMainMenuMessageText.text = "Please enter a\nverification code.";
      generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
      generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

      StartCoroutine (CloseGeneralMessage (2f));
      verificationCode.isSelected = true;
    }

    else if (newPassword.value.Length < 5) {
      generalMainMenuMessageGroup.SetActive (true);
      generalMainMenuMessageText.text = "The new password\nmust be at least\n5 characters.";
      generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
      generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

      StartCoroutine (CloseGeneralMessage (2f));
      newPassword.isSelected = true;
    }

    else {
      VerifyNewPassword ();
    }
  }
  public void VerifyNewPassword () {

    string userName = CryptoPlayerPrefs.GetString ("resetPasswordFor");
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageText.text = "Processing request...";
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    User.Load (userName, (User user) => {

      if (user != null) {

        User.ChangePassword (user.idLong, userName,
          verificationCode.value,
          newPassword.value,
          (bool success, string error) => {

            if (success) {
              generalMainMenuMessageText.text = "Password was updated.";
              StartCoroutine (CloseGeneralMessage (2f));
              resetPasswordGroup.SetActive (false);
              loginMenu.SetActive (true);
            }
            else {
              generalMainMenuMessageText.text = "Password update failed.\n" + error;
              StartCoroutine (CloseGeneralMessage (2f));
            }
          }
        );
      }
      else {
        generalMainMenuMessageText.text = "Password update failed.\nPlayer ID was not located.";
        StartCoroutine (CloseGeneralMessage (2f));
        resetPasswordGroup.SetActive (false);
        loginMenu.SetActive (true);
      }
    });
  }


  public void BeginRegistration () {

    if (CryptoPlayerPrefs.GetString ("loginChoice", "none") == "LoggedOut") {
      combuScript.offlineButton.SetActive (true);
    }
    else {
      firstRegistrationMenuGooglePlay.SetActive (true);
    }
  }

  public void CancelRegistration () {

    CryptoPlayerPrefs.SetString ("loginChoice", "LoggedOut");
    firstRegistrationMenuGooglePlay.SetActive (false);
    combuScript.offlineButton.SetActive (true);

  }

  public IEnumerator ShowLoginMessage (string theText) {
    login_messageGroup.SetActive (true);
    login_messageText.text = theText;
    login_messageGroup.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
    login_messageGroup.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
    yield return new WaitForSeconds (2f);
    login_messageGroup.SetActive (false);
  }

  public IEnumerator ShowRegistrationMessage (string theText) {
    reg_messageGroup.SetActive (true);
    reg_messageText.text = theText;
    reg_messageGroup.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
    reg_messageGroup.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
    yield return new WaitForSeconds (2f);
    reg_messageGroup.SetActive (false);
  }

  public void SkipRegistration () {
    firstRegistrationMenuGooglePlay.SetActive (false);
    CryptoPlayerPrefs.SetString ("loginChoice", "LoggedOut");
  }

  public void RegisterAsGuest () {
    firstRegistrationMenuGooglePlay.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageGroup.transform.localScale = new Vector3 (1f, 0f, 1f);
    generalMainMenuMessageGroup.transform.DOScaleY (1f, 0.15f).SetEase (Ease.OutSine);
    generalMainMenuMessageText.text = "Registering...";

    CryptoPlayerPrefs.SetString ("loginChoice", "Guest");

    if (CryptoPlayerPrefs.GetString ("guestID", string.Empty) != string.Empty) {
      combuScript.LoginNow (false, string.Empty, string.Empty);
      return;
    }

    RegisterPlayer ("Guest");
  }

  public void RegisterAsAndroid () {
    firstRegistrationMenuGooglePlay.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageGroup.transform.localScale = new Vector3 (1f, 0f, 1f);
    generalMainMenuMessageGroup.transform.DOScaleY (1f, 0.15f).SetEase (Ease.OutSine);
    generalMainMenuMessageText.text = "Registering...";

    CryptoPlayerPrefs.SetString ("loginChoice", "GooglePlay");

    RegisterPlayer ("GooglePlay");
  }

  public void RegisterAsiOS () {
    firstRegistrationMenuGameCenter.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageGroup.transform.localScale = new Vector3 (1f, 0f, 1f);
    generalMainMenuMessageGroup.transform.DOScaleY (1f, 0.15f).SetEase (Ease.OutSine);
    generalMainMenuMessageText.text = "Registering...";

    CryptoPlayerPrefs.SetString ("loginChoice", "GameCenter");

    RegisterPlayer ("GameCenter");
  }

  void RegisterPlayer (string loginMechnism) {

    switch (loginMechnism) {
      case "Guest":

        User user = new User ();

        if (CryptoPlayerPrefs.GetString ("guestID", string.Empty) == string.Empty) {
          user.userName = "temp_" + UnityEngine.Random.Range (1, 10000000);

          //Generate alpha decimal password...
          string valid = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

          user.password = string.Empty;
          byte[] randomBytes = new byte[8];
          using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider ()) {
            rng.GetBytes (randomBytes);
          }
          for (int i = 0; i < 8; i ++) {
            user.password += valid [randomBytes [i] % valid.Length];
          }

          user.Update ((bool a, string b) => {
            if (a) {
              user.userName = "Guest_" + user.id;
              user.Update ((bool c, string d) => {
                if (c) {
                  CryptoPlayerPrefs.SetString ("guestID", user.userName);
                  CryptoPlayerPrefs.SetString ("guestPassword", user.password);
                  CryptoPlayerPrefs.SetString ("loginChoice", "Guest");
                  RegistrationComplete ();
                }
                else {
                  ShowGenericMessage ("Failed to save this account. Error: " + d, 3);
                  return;
                }
              });
            }
            else {

              ShowGenericMessage ("Failed to save this account. Error: " + b, 3);
              return;
            }
          });
        }
        else {
          StartCoroutine (CloseGeneralMessage (1f));
          CryptoPlayerPrefs.SetString ("loginChoice", "Guest");
          combuScript.LoginNow (false, string.Empty, string.Empty);
        }

        break;

      case "GooglePlay":
        CryptoPlayerPrefs.SetString ("villagerID", Social.localUser.userName + "_" + Combu.CombuManager.localUser.id);
        CryptoPlayerPrefs.SetString ("villagerPassword", "YOUR_VILLAGER_PASSWORD");
        CryptoPlayerPrefs.SetString ("loginChoice", "GooglePlay");
        RegistrationComplete ();
        break;

			case "GameCenter":
				CryptoPlayerPrefs.SetString ("villagerID", Social.localUser.userName + "_" + Combu.CombuManager.localUser.id);
				CryptoPlayerPrefs.SetString ("villagerPassword", "YOUR_VILLAGER_PASSWORD");
				CryptoPlayerPrefs.SetString ("loginChoice", "GameCenter");
				RegistrationComplete ();
				break;
    }
  }


  void RegistrationComplete (string loginName = "", string loginPassword = "") {
    generalMainMenuMessageText.text = "SUCCESS!";
    StartCoroutine (CloseGeneralMessage (2f));
    registeringNowGroup.SetActive (false);
    playerRegistrationMenu.SetActive (false);
    combuScript.LoginNow (true, loginName, loginPassword);
  }

  void UpdateReadyForMainMenuElements () {
    readyForMainMenuElements = true;
  }

  public void ShowMainMenuSelections (bool addAlpha) {

    connectingElements.SetActive (false);
		topButtons.SetActive(true);
		bottomButtons.SetActive(true);

    customizeButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 1f);
    customizeButton.GetComponent<Collider> ().enabled = true;

    quitButton.transform.DOScale (new Vector3 (1f, 1f, 1), 0.5f).SetEase (Ease.OutBack);

		bottomButtonsWidget.alpha = 1;
    bottomButtons.transform.localScale = new Vector3 (1f, 0.00001f, 1f);
    bottomButtons.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay (0.2f).SetEase(Ease.OutBack);
  	mmBackground.material.DOColor (new Vector4 (1f, 1f, 1f, 0f), "_Color", 1f);

  }

  void FadeBackground (float thevalue) {
    mmBackground.color = new Vector4 (0.765f, 0.92f, 1f, thevalue);
  }

  void FadeCIBackground (float thevalue) {
    customizeIslandBackground.color = new Vector4 (0f, 0f, 0f, thevalue);
  }

  private void UpdateLevelText () {

    switch (CryptoPlayerPrefs.GetInt ("selectedLevelNumber", 6)) {
      case 1:
        currentSelectedLevel.text = CryptoPlayerPrefs.GetString ("levelName1", "Randomized");
        break;

      case 2:
        currentSelectedLevel.text = CryptoPlayerPrefs.GetString ("levelName2", "Randomized");
        break;

      case 3:
        currentSelectedLevel.text = CryptoPlayerPrefs.GetString ("levelName3", "Randomized");
        break;

      case 4:
        currentSelectedLevel.text = CryptoPlayerPrefs.GetString ("levelName4", "Randomized");
        break;

      case 5:
        currentSelectedLevel.text = CryptoPlayerPrefs.GetString ("levelName5", "Randomized");
        break;

      case 6:
        currentSelectedLevel.text = "Randomized";
        break;
    }
    offlineCurrentSelectedLevel.text = currentSelectedLevel.text;

  }

  public void CustomizeLevel () {

    demoTimerActive = false;
    mainMenuIsland.SetActive (true);
    customizeMenu.SetActive (false);

    mainMenuIsland.transform.position = new Vector3 (19f, 4.75f, -4f);
    mainMenuIsland.transform.localEulerAngles = new Vector3 (0f, -90f, 0f);
    mainMenuIsland.transform.localScale = new Vector3 (1.06f, 1.06f, 1.06f);

    customLevelContent.SetActive (true);
    mainMenuElements.SetActive (false);
    mainMenuOfflineElements.SetActive (false);
    mainMenuBaseElements.SetActive (false);

    cornerCam = true;
    RebuildIsland ();

    customizeIslandBackground.material.DOColor (new Vector4 (0f, 0f, 0f, 1), "MainTex", 1f);
    DOTween.To (FadeCIBackground, 1f, 0f, 0.5f);

    DOTween.Kill ("cameraMove");
    gc.redSharks.transform.localPosition = new Vector3 (1.16f, gc.redSharks.transform.localPosition.y, 2.69f);
    gc.redSharks.transform.localEulerAngles = new Vector3 (0, -148, 0);
    gc.blueSharks.transform.localPosition = new Vector3 (3.31f, gc.blueSharks.transform.localPosition.y, -0.62f);    //3.31 z
    gc.blueSharks.transform.localEulerAngles = new Vector3 (0, 136, 0);
    myCamera.transform.localPosition = new Vector3 (myCamera.transform.localPosition.x, myCamera.transform.localPosition.y, -69.22f);
    //place the circles
    StartCoroutine (PlaceCircles ());

  }

  public void ExitCustomizeLevel () {
    cornerCam = false;
    customLevelContent.SetActive (false);
    mainMenuIsland.transform.position = new Vector3 (-19.5f, 4f, 21.5f);
    mainMenuIsland.transform.localEulerAngles = new Vector3 (0f, 126f, 0f);
    mainMenuIsland.transform.localScale = new Vector3 (1.28f, 1.28f, 1.28f);
    mainMenuElements.SetActive (true);
    StartCoroutine (LoadIcon (0f, 0));
    mainMenuBaseElements.SetActive (true);

    RebuildIsland ();

    gc.redSharks.transform.localPosition = new Vector3 (-1.44f, gc.redSharks.transform.localPosition.y, 3f);
    gc.redSharks.transform.localEulerAngles = new Vector3 (0, 156, 0);
    gc.blueSharks.transform.localPosition = new Vector3 (2.09f, gc.blueSharks.transform.localPosition.y, -0.71f);    //3.31 z
    gc.blueSharks.transform.localEulerAngles = new Vector3 (0, 120, 0);

    blackTransparentMaterial.color = new Vector4 (0, 0, 0, 1);
    DOTween.To (UpdateBackTransparent, 1f, 0f, 1f);

    for(int i = 0; i < 10; i ++) {
      gc.redBuildingsHex [i] = 0;
    }
    for (int i = 0; i < 35; i ++) {
      gc.redBricks [i] = false;
    }
  }


  public void ClearIsland () {

    for (int i = 0; i < 10; i ++) {
      gc.redBuildingsHex [i] = 999;
    }
    for (int i = 0; i < 35; i ++) {
      gc.redBricks [i] = false;
      c_tiles [i].SendMessage ("ResetTile");
    }
    CryptoPlayerPrefs.SetInt ("selectedLevelNumber", 6);
    RebuildIsland (true);
  }

  public void RefreshBuildingIcons () {

    int placedBuildings = 0;

    if (gc.redBuildingsHex [0] == 999) {
      c_buildingOK [0].enabled = false;
      c_buildingColliders [0].enabled = true;
    }
    else {
      placedBuildings ++;
      c_buildingOK [0].enabled = true;
      c_buildingColliders [0].enabled = false;
    }


    for (int i = 1; i < 10; i ++) {
      if (gc.redBuildingsHex [i] == 999) {
        c_buildingOK [i].enabled = false;
        c_buildingColliders [i].enabled = true;
      }
      else {
        placedBuildings ++;
        c_buildingOK [i].enabled = true;
        c_buildingColliders [i].enabled = false;
      }
    }

    if (placedBuildings == 10) {
      c_buildingHeader.text = "PLACE ALL BUILDINGS - DONE";
    }
    else {
      c_buildingHeader.text = "PLACE ALL BUILDINGS - " + (10 - placedBuildings) + " LEFT";
    }

  }

  public void ShowSelectLevelMenu () {

    selectLevemMenu.SetActive (true);
    selectLevel1.text = CryptoPlayerPrefs.GetString ("levelName1", "[EMPTY]");
    selectLevel2.text = CryptoPlayerPrefs.GetString ("levelName2", "[EMPTY]");
    selectLevel3.text = CryptoPlayerPrefs.GetString ("levelName3", "[EMPTY]");
    selectLevel4.text = CryptoPlayerPrefs.GetString ("levelName4", "[EMPTY]");
    selectLevel5.text = CryptoPlayerPrefs.GetString ("levelName5", "[EMPTY]");
  }

  public void SelectLevel (int buttonNumber) {

    string returnString = null;

    switch (buttonNumber) {
      case 1:
        returnString = CryptoPlayerPrefs.GetString ("levelName1", null);
        break;

      case 2:
        returnString = CryptoPlayerPrefs.GetString ("levelName2", null);
        break;

      case 3:
        returnString = CryptoPlayerPrefs.GetString ("levelName3", null);
        break;

      case 4:
        returnString = CryptoPlayerPrefs.GetString ("levelName4", null);
        break;

      case 5:
        returnString = CryptoPlayerPrefs.GetString ("levelName5", null);
        break;

      case 6:
        returnString = null;
        break;
    }

    if (returnString == null) {
      CryptoPlayerPrefs.SetInt ("selectedLevelNumber", 6);
      CryptoPlayerPrefs.SetString ("selectedLevelName", "Randomized");
      currentSelectedLevel.text = "Randomized";
      offlineCurrentSelectedLevel.text = "Randomized";
    }
    else {
      CryptoPlayerPrefs.SetInt ("selectedLevelNumber", buttonNumber);
      CryptoPlayerPrefs.SetString ("selectedLevelName", returnString);
      currentSelectedLevel.text = returnString;
      offlineCurrentSelectedLevel.text = returnString;
    }

    selectLevemMenu.SetActive (false);
  }

  public void HideChangeUserMenu () {
    changeUserName.SetActive (false);
  }

  public void HidePlayerInfoMenu () {
    mainMenuIsland.SetActive (true);
    mainMenuBaseElements.SetActive (true);
    mainMenuElements.SetActive (true);
    playerInfoMenu.SetActive (false);
  }

	public void ChallengeFriendMenu() {
		friendMenu.SetActive(true);
		selectOnlineGameMenu.SetActive (false);

		friendMenu.SendMessage("Initialize");

   	mainMenuBaseElements.SetActive (false);
    mainMenuElements.SetActive (false);
	}

  public void HideFriendMenu () {
    mainMenuBaseElements.SetActive (true);
    mainMenuElements.SetActive (true);
    friendMenu.SetActive (false);
    ShowOnlineGameMenu ();
  }

  public void ShowChallengeSentMenu(string playerName) {
    challengeSentElements.SetActive(true);
    challengeSentText.text = "You challenged:\n" + playerName + "\nWaiting for a response.\nTime out in 30 seconds.";
  }


  public void QuitGame() {
    Application.Quit ();
  }

	void NetStatusChanged(InternetReachabilityVerifier.Status newStatus) {
	}

  public void ShowHowToPlay () {
    demoTimerActive = false;
    howToPlayGUI.SetActive (true);
  }

  public void HideHowToPlay () {
    howToPlayGUI.SetActive (false);
  }

  public void SelectOnlineGame () {
    gc.SelectOnlineGame ();
    HideMainMenuIsland ();
  }

  public void ShowPlayerInfo () {

   	mainMenuIsland.SetActive (false);
		combuScript.ShowPlayerInfoMenu ();
  }

  public void ShowComingSoonMessage () {
    comingSoonMenu.SetActive (true);
    comingSoonMenu.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
    comingSoonMenu.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
    DOTween.To (UpdateBackTransparent, 0f, 0f, 0f).SetDelay (1.5f).OnComplete (HideComingSoonMessage);
  }

  public void HideComingSoonMessage () {
    comingSoonMenu.SetActive (false);
  }

  public void ShowNotLoggedInMessage () {
    notLoggedInMenu.SetActive (true);
    notLoggedInMenu.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
    notLoggedInMenu.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
    DOTween.To (UpdateBackTransparent, 0f, 0f, 0f).SetDelay (1.5f).OnComplete (HideNotLoggedInMessage);
  }

  public void HideNotLoggedInMessage () {
    notLoggedInMenu.SetActive (false);
  }

  public void ShowNotAvailableMessage () {
    notAvailableMenu.SetActive (true);
    notAvailableMenu.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
    notAvailableMenu.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
    DOTween.To (UpdateBackTransparent, 0f, 0f, 0f).SetDelay (1.5f).OnComplete (HideNotAvailableMessage);
  }

  public void HideNotAvailableMessage () {
    notAvailableMenu.SetActive (false);
  }

  public void ResetMainMenu (){
    readyForMainMenuElements = false;
    blackTransparentMaterial.color = new Vector4 (0, 0, 0, 1);
    Start ();
  }

  public void HideMainMenuIsland () {
    Destroy (mainMenuIsland);
  }

	public void ToggleLocalMenu () {

		if (localMenuShowing) {

      localMenu.transform.DOScaleY (0f, 0.2f).SetEase (Ease.InBack).OnComplete (HideLocalMenu);
		}

		else {

			if (onlineMenuShowing) {
				onlineMenu.transform.DOScaleY (0f, 0.2f).SetEase (Ease.InBack).OnComplete (HideOnlineMenu);
			}
			if (customizeMenu.activeSelf) {
				customizeMenu.transform.DOScaleY (0f, 0.2f).SetEase (Ease.InBack).OnComplete (HideCustomizeMenu);
			}

			localMenu.SetActive (true);
      localMenu.transform.localScale = new Vector3 (1f, 0f, 1f);
      localMenu.transform.DOScaleY (1f, 0.2f).SetEase (Ease.OutBack);
			localMenuShowing = true;
		}
	}

  private void HideLocalMenu () {
    localMenuShowing = false;
    localMenu.SetActive (false);
  }

	public void ToggleOnlineMenu () {
		if (onlineMenuShowing) {
      onlineMenu.transform.DOScaleY (0f, 0.2f).SetEase (Ease.InBack).OnComplete (HideOnlineMenu);
		}

		else {

			if (localMenuShowing) {
        localMenu.transform.DOScaleY (0f, 0.2f).SetEase (Ease.InBack).OnComplete (HideLocalMenu);
			}
			if (customizeMenu.activeSelf) {
				customizeMenu.transform.DOScaleY (0f, 0.2f).SetEase (Ease.InBack).OnComplete (HideCustomizeMenu);
			}

			onlineMenu.SetActive (true);
      onlineMenu.transform.localScale = new Vector3 (1f, 0f, 1f);
      onlineMenu.transform.DOScaleY (1f, 0.2f).SetEase (Ease.OutBack);
			onlineMenuShowing = true;
		}
	}

  private void HideOnlineMenu () {
    onlineMenuShowing = false;
    onlineMenu.SetActive (false);
  }

	public void ToggleCustomizeMenu () {

		if (customizeMenu.activeSelf) {

			customizeMenu.SetActive(false);
			mainMenuElements.SetActive(true);
      mainMenuBaseElements.SetActive (true);
			mainMenuIsland.SetActive(true);
      StartCoroutine (LoadIcon ());         //This puts any recent icon change on the menu
		}
		else {
      if (onlineMenuShowing) {
        onlineMenuShowing = false;
				onlineMenu.SetActive (false);
			}
			if (localMenuShowing) {
        localMenuShowing = false;
				localMenu.SetActive (false);
			}
			customizeMenu.SetActive(true);
			mainMenuElements.SetActive(false);
      mainMenuBaseElements.SetActive (false);
			mainMenuIsland.SetActive(false);
			StartCoroutine(SpinVillagers());
		}
	}

	private void HideCustomizeMenu () {
    customizeMenu.SetActive(false);
	}

	public void Show1PlayerLevelSelect () {
		gc.numberOfPlayers = 1;
		ToggleLocalMenu();
		ToggleLocalDifficultyMenu();
  }

  public void Show2PlayerLevelSelect () {
		gc.numberOfPlayers = 2;
		ToggleLocalMenu();
		ToggleLocalDifficultyMenu();
  }

	public void ToggleLocalDifficultyMenu () {
		if (localDifficultyMenuShowing) {
      localDifficultyMenu.transform.DOScaleX (0f, 0.25f).SetEase (Ease.InBack).OnComplete (HideLocalDifficultyMenu);
		}

		else {
      localDifficultyMenu.SetActive (true);
      localDifficultyMenu.transform.localScale = new Vector3 (0f, 1f, 1f);
      localDifficultyMenu.transform.DOScaleX (1f, 0.35f).SetDelay (0.25f).SetEase (Ease.OutBack);
			localDifficultyMenuShowing = true;
		}
	}

	private void HideLocalDifficultyMenu () {
    localDifficultyMenuShowing = false;
    localDifficultyMenu.SetActive (false);
	}

	public void TurnOnButtons () {

    customizeButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 1f);
    customizeButton.GetComponent<Collider> ().enabled = true;

    leaderboardButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 1f);
    leaderboardButton.GetComponent<Collider> ().enabled = true;

    achievementsButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 1f);
    achievementsButton.GetComponent<Collider> ().enabled = true;

    quitButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 1f);
    quitButton.GetComponent<Collider> ().enabled = true;

    topButtons.GetComponent<UIWidget> ().alpha = 1f;
    topButtonBlocker.SetActive (false);

  }

  public void TurnOffButtons () {
    customizeButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
		customizeButton.GetComponent<Collider>().enabled = false;

		leaderboardButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
		leaderboardButton.GetComponent<Collider>().enabled = false;

		achievementsButton.GetComponent<UISprite> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
		achievementsButton.GetComponent<Collider>().enabled = false;
	}

	public void DemoOnePlayerGame () {
		Destroy(mainMenuIsland);
		gc.difficulty = 2;      //this is mainly to change the AI difficulty, but I guess it'll work for resetting the village
		gc.SelectLocalGame(false);

	}

  public void DemoTwoPlayerGame () {
    Destroy (mainMenuIsland);
    gc.difficulty = 2;      //this is mainly to change the AI difficulty, but I guess it'll work for resetting the village
    gc.SelectTwoPlayerGame ();
  }

	public void SelectBeginnerLocalGame () {
		gc.difficulty = 1;
		if (gc.numberOfPlayers == 1) {
			gc.SelectLocalGame(false);
		}
		else {
			gc.SelectTwoPlayerGame();
		}
	}
	public void SelectAdvancedLocalGame () {
		gc.difficulty = 2;
		if (gc.numberOfPlayers == 1) {
			gc.SelectLocalGame(false);
		}
		else {
			gc.SelectTwoPlayerGame();
		}
	}
	public void SelectProLocalGame () {
		gc.difficulty = 3;
		if (gc.numberOfPlayers == 1) {
			gc.SelectLocalGame(false);
		}
		else {
			gc.SelectTwoPlayerGame();
		}
	}

  public void RandomizeIsland () {
    gc.RandomizeBuildingPosition (true);
    RebuildIsland (true);
  }

  public void RebuildIsland (bool customizeLevel = false){

    //destroy the itemholder gameobject
    Destroy (islandItemHolder);

    islandItemHolder = new GameObject ("itemHolder");
    islandItemHolder.transform.parent = mainMenuIsland.transform;
    islandItemHolder.transform.localPosition = Vector3.zero;
    islandItemHolder.transform.localEulerAngles = Vector3.zero;
    islandItemHolder.transform.localScale = new Vector3 (1f, 1f, 1f);

    FillMainMenuIsland (customizeLevel);
    RefreshBuildingIcons ();
  }

  private void FillMainMenuIsland (bool customizeLevel = false) {

    AudioSource tempIslandSFX;

    //Get the level data and random position...
    if (customizeLevel == false) {

      switch (CryptoPlayerPrefs.GetInt ("selectedLevelNumber", 6)) {

        case 1:
          if (CryptoPlayerPrefsX.GetIntArray ("levelData1") == null) {
            gc.RandomizeBuildingPosition (true);
          }
          else {
            gc.redBuildingsHex = CryptoPlayerPrefsX.GetIntArray ("levelData1");
          }
          break;

        case 2:
          if (CryptoPlayerPrefsX.GetIntArray ("levelData2") == null) {
            gc.RandomizeBuildingPosition (true);
          }
          else {
            gc.redBuildingsHex = CryptoPlayerPrefsX.GetIntArray ("levelData2");
          }
          break;

        case 3:
          if (CryptoPlayerPrefsX.GetIntArray ("levelData3") == null) {
            gc.RandomizeBuildingPosition (true);
          }
          else {
            gc.redBuildingsHex = CryptoPlayerPrefsX.GetIntArray ("levelData3");
          }
          break;

        case 4:
          if (CryptoPlayerPrefsX.GetIntArray ("levelData4") == null) {
            gc.RandomizeBuildingPosition (true);
          }
          else {
            gc.redBuildingsHex = CryptoPlayerPrefsX.GetIntArray ("levelData4");
          }
          break;

        case 5:
          if (CryptoPlayerPrefsX.GetIntArray ("levelData5") == null) {
            gc.RandomizeBuildingPosition (true);
          }
          else {
            gc.redBuildingsHex = CryptoPlayerPrefsX.GetIntArray ("levelData5");
          }
          break;

        case 6:
          gc.RandomizeBuildingPosition (true);
          break;
      }
    }

    //islands
    gc.redChosenIsland = "island" + CryptoPlayerPrefs.GetInt ("selectedIsland", 0);

    //instantiate the islands badass buildings

    //Place the gun shop
    if (gc.redBuildingsHex [0] != 999) {
      IslandGameobjects [0] = Instantiate (Resources.Load ("prefabs/island0/redTeam/mm_gunTower")) as GameObject;
    }

    if (gc.redBuildingsHex [1] != 999) {
        IslandGameobjects [1] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_building1")) as GameObject;
      }

    if (gc.redBuildingsHex [2] != 999) {
      IslandGameobjects [2] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_building2")) as GameObject;
    }

    if (gc.redBuildingsHex [3] != 999) {
      IslandGameobjects [3] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_farm1")) as GameObject;
    }

    if (gc.redBuildingsHex [4] != 999) {
      IslandGameobjects [4] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_farm2")) as GameObject;
    }

    if (gc.redBuildingsHex [5] != 999) {
      IslandGameobjects [5] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_smallTower1")) as GameObject;
    }

    if (gc.redBuildingsHex [6] != 999) {
      IslandGameobjects [6] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_smallTower2")) as GameObject;
    }

    if (gc.redBuildingsHex [7] != 999) {
      IslandGameobjects [7] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_smallTower3")) as GameObject;
    }

    if (gc.redBuildingsHex [8] != 999) {
      IslandGameobjects [8] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_tower1")) as GameObject;
    }

    if (gc.redBuildingsHex [9] != 999) {
      IslandGameobjects [9] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_tower2")) as GameObject;
    }

    cornerTileCount = 0;

    //Place on the island...
    c_tilesGroup.BroadcastMessage ("ResetTile", SendMessageOptions.DontRequireReceiver);
    for (int i = 0; i < 10; i ++) {
      if (gc.redBuildingsHex [i] != 999) {
        cornerTileCount++;
        IslandGameobjects [i].transform.parent = islandItemHolder.transform;
        IslandGameobjects [i].transform.localPosition = new Vector3(gc.cliffHexPositions [gc.redBuildingsHex [i]].x, 3.6f, gc.cliffHexPositions [gc.redBuildingsHex [i]].y);
        if (cornerCam) {
          if (i == 0) {
            IslandGameobjects [i].transform.localEulerAngles = new Vector3 (0, 180, 0);
          }
          else {
            IslandGameobjects [i].transform.localEulerAngles = new Vector3 (90, 90, 0);
          }
        }
        else {
          if (i == 0) {
            IslandGameobjects [i].transform.localEulerAngles = new Vector3 (0, -20, 0);
          } else {
            IslandGameobjects [i].transform.localEulerAngles = new Vector3 (90, -126.6f, 0);
          }
        }
        IslandGameobjects [i].transform.localScale = new Vector3 (1f, 1f, 1f);
        IslandGameobjects [i].SendMessage ("UpdateMMSortingOrder", (int)(transform.position.z * 100));
        gc.redBricks [gc.redBuildingsHex [i]] = true;
        if (cornerCam) {
          c_tiles [gc.redBuildingsHex [i]].SendMessage ("OrangeLight");
        }
      }
    }

    GameObject tempTile = null;
    GameObject tempDoubleSidedObj = null;
    gc.PlaceTiles (true, false, false);
    for (int i = 0; i < 35; i ++) {
      if (gc.redTileNumber [i] < 0) {
        if (cornerCam) {
          tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_00")) as GameObject;
        }
        else {
          switch (gc.redTileNumber [i]) {

            case -1:
              //use this section to place sheep etc
              tempDoubleSidedObj = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_sheepGroup")) as GameObject;
              tempIslandSFX = tempDoubleSidedObj.GetComponent<AudioSource> ();
              tempIslandSFX.enabled = false;
              tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_00")) as GameObject;
              break;
            case -2:
              tempDoubleSidedObj = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_hayGroup")) as GameObject;
              tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_31")) as GameObject;
              break;
            case -3:
              tempDoubleSidedObj = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_cornGroup")) as GameObject;
              tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_31")) as GameObject;
              break;
          }

          tempDoubleSidedObj.transform.parent = islandItemHolder.transform;
          tempDoubleSidedObj.transform.localPosition = new Vector3 (gc.cliffHexPositions [i].x, 3.6f, gc.cliffHexPositions [i].y);
          tempDoubleSidedObj.transform.position += new Vector3 (0.5f, 0f, -1.5f);
          tempDoubleSidedObj.transform.localEulerAngles = new Vector3 (0, -126.6f, 0);
          tempDoubleSidedObj.transform.localScale = new Vector3 (1f, 1f, 1f);
          tempDoubleSidedObj.SendMessage ("UpdateMMSortingOrder", (int)(transform.position.z * -100));
        }
      }
      else if (gc.redTileNumber [i] < 10) {
        tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_0" + gc.redTileNumber [i])) as GameObject;
      }
      else if (gc.redTileNumber [i] == 999) {
        tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_01")) as GameObject;
      }
      else {
        tempTile = Instantiate (Resources.Load ("prefabs/cliff/hexTile_" + gc.redTileNumber [i])) as GameObject;
      }

      tempTile.transform.parent = islandItemHolder.transform;
      tempTile.transform.localPosition = new Vector3 (gc.cliffHexPositions [i].x, 3.5f, gc.cliffHexPositions [i].y);
      tempTile.transform.localEulerAngles = new Vector3 (0, 0, 0);
      tempTile.transform.localScale = new Vector3 (1f, 1f, 1f);

      if (i < 10) {
        tempTile.name = "ground0" + i;
      }
      else {
        tempTile.name = "ground" +  i;
      }
    }

    for (int i = 0; i < 35; i ++) {
      gc.redBricks [i] = false;
    }

    tempTile = null;
  }

  public void AddBuilding (int type) {

    //first, delete if there is another building here
    for (int i = 0; i < 10; i ++) {
      if (gc.redBuildingsHex[i] == chosenTile) {
        Destroy (IslandGameobjects [i]);
        c_buildingColliders [i].enabled = true;
        c_buildingOK [i].enabled = false;
        gc.redBuildingsHex [i] = 999;
      }
    }

    //then instantiate it on the island...
    gc.redChosenIsland = "island" + CryptoPlayerPrefs.GetInt ("selectedIsland", 0);

    //instantiate the islands badass buildings
    switch (type) {
      case 0:
        IslandGameobjects [0] = Instantiate (Resources.Load ("prefabs/island0/redTeam/mm_gunTower")) as GameObject;
        break;

      case 1:
        IslandGameobjects [1] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_building1")) as GameObject;
        break;

      case 2:
        IslandGameobjects [2] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_building2")) as GameObject;
        break;

      case 3:
        IslandGameobjects [3] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_farm1")) as GameObject;
        break;

      case 4:
        IslandGameobjects [4] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_farm2")) as GameObject;
        break;

      case 5:
        IslandGameobjects [5] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_smallTower1")) as GameObject;
        break;

      case 6:
        IslandGameobjects [6] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_smallTower2")) as GameObject;
        break;

      case 7:
        IslandGameobjects [7] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_smallTower3")) as GameObject;
        break;

      case 8:
        IslandGameobjects [8] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_tower1")) as GameObject;
        break;

      case 9:
        IslandGameobjects [9] = Instantiate (Resources.Load ("prefabs/island0/redTeam/R_tower2")) as GameObject;
        break;
    }

    IslandGameobjects [type].transform.parent = islandItemHolder.transform;
    IslandGameobjects [type].transform.localPosition = new Vector3(gc.cliffHexPositions [chosenTile].x, 3.6f, gc.cliffHexPositions [chosenTile].y);

    if (type == 0) {
      IslandGameobjects [type].transform.localEulerAngles = new Vector3(0, -80, 0);
    }
    else {
      IslandGameobjects [type].transform.localEulerAngles = new Vector3 (90, -180, 0);
    }

    IslandGameobjects [type].transform.localScale = new Vector3(1f, 1f, 1f);
    IslandGameobjects [type].SendMessage ("UpdateMMSortingOrder", (int)(transform.position.z * -100));

    gc.redBricks [chosenTile] = true;

    c_tiles [chosenTile].SendMessage ("OrangeLight");

    c_buildingColliders[type].enabled = false;
    c_buildingOK[type].enabled = true;

    //stash the value of the building
    gc.redBuildingsHex[type] = chosenTile;

    chosenTile = -1;

    RebuildIsland (true);

  }

  public void RemoveBuilding (int building) {


    for (int i = 0; i < 10; i ++) {
      if (gc.redBuildingsHex[i] == building) {

        Destroy (IslandGameobjects [i]);
        c_buildingColliders[i].enabled = true;
        c_buildingOK[i].enabled = false;
        gc.redBuildingsHex [i] = 999;
        break;
      }
    }

    RefreshBuildingIcons ();

    chosenTile = -1;

    RebuildIsland (true);

  }

  public void ShowLoadLevelMenu () {
    loadLevelMenu.SetActive (true);
    loadLevelText [0].text = CryptoPlayerPrefs.GetString ("levelName1", "[Empty]");
    loadLevelText [1].text = CryptoPlayerPrefs.GetString ("levelName2", "[Empty]");
    loadLevelText [2].text = CryptoPlayerPrefs.GetString ("levelName3", "[Empty]");
    loadLevelText [3].text = CryptoPlayerPrefs.GetString ("levelName4", "[Empty]");
    loadLevelText [4].text = CryptoPlayerPrefs.GetString ("levelName5", "[Empty]");
  }

  public void HideLoadLevelMenu () {
    loadLevelMenu.SetActive (false);
  }

  public void LoadLevelSelected (int number) {

    int[] savedLevel = CryptoPlayerPrefsX.GetIntArray ("levelData" + number, -1, 0);
    if (savedLevel.Length == 10) {
      gc.redBuildingsHex = CryptoPlayerPrefsX.GetIntArray ("levelData" + number);
      RebuildIsland (true);
      HideLoadLevelMenu ();
    }
  }

  public void ShowSaveLevelMenu () {

    int placedBuildings = 0;
    for (int i = 0; i < 10; i ++) {
      if (gc.redBuildingsHex [i] != 999) {
        placedBuildings++;
      }
    }
    if (placedBuildings < 10) {
      ShowCantSaveMessage ("Please place all 10 buildings first");
    }
    else {
      saveLevelMenu.SetActive (true);
      saveLevelText [0].text = CryptoPlayerPrefs.GetString ("levelName1", "[Empty]");
      saveLevelText [1].text = CryptoPlayerPrefs.GetString ("levelName2", "[Empty]");
      saveLevelText [2].text = CryptoPlayerPrefs.GetString ("levelName3", "[Empty]");
      saveLevelText [3].text = CryptoPlayerPrefs.GetString ("levelName4", "[Empty]");
      saveLevelText [4].text = CryptoPlayerPrefs.GetString ("levelName5", "[Empty]");
    }
  }


  public void HideSaveLevelMenu () {
    saveLevelMenu.SetActive (false);
  }

  public void SaveLevelNow (int number) {

    string saveDataString = string.Empty;

    CryptoPlayerPrefsX.SetIntArray ("levelData" + number, gc.redBuildingsHex);

    //Use the date as the level name
    string levelName = ("" + DateTime.Now);                              //convert it to a string

    CryptoPlayerPrefs.SetString ("levelName" + number, levelName);
    CryptoPlayerPrefs.SetInt ("selectedLevelNumber", number);

    if (Combu.CombuManager.instance.isAuthenticated) {
      saveDataString = levelName + ",";
      for (int k = 0; k < gc.redBuildingsHex.Length; k ++) {
        saveDataString += gc.redBuildingsHex [k] + ",";
      }
      Combu.CombuManager.localUser.customData ["levelData" + number] = saveDataString;
      Combu.CombuManager.localUser.Update ((bool a, string b) => {});
    }

    saveLevelMenu.SetActive (false);
    ExitCustomizeLevel ();
  }

  public void ShowCantSaveMessage (string theMessage) {
    cantSaveMessage.SetActive (true);
    cantSaveText.text = theMessage;
    cantSaveMessage.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
    cantSaveMessage.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
    DOTween.To (UpdateBackTransparent, 0f, 0f, 0f).SetDelay (1.5f).OnComplete (HideCantSaveMessage);
  }

  public void HideCantSaveMessage () {
    cantSaveMessage.SetActive (false);
  }

  public void ShowOnlineGameMenu () {

    mainMenuElements.SetActive (false);
    vvLogo.SetActive (false);
    selectOnlineGameMenu.SetActive (true);
    mmBackground.color = new Vector4 (0.588f, 0.86f, 1f, 1);

    mainMenuIsland.SetActive (false);

    onlineGameCoinsText.text = "" +  Combu.CombuManager.localUser.customData ["Coins"].ToString ();
  }

  public void HideOnlineGameMenu () {
    mainMenuIsland.SetActive (true);
    mainMenuElements.SetActive (true);
    vvLogo.SetActive (true);
    selectOnlineGameMenu.SetActive (false);
    mmBackground.color = new Vector4 (0.588f, 0.86f, 1f, 0.25f);
    blockInput.SetActive (false);
  }

  public void ShowWiFiGameMenu () {

    gc.wifiGame = true;

    //the local lobby lists the games hosted on this network
    if (lobbyModel) {
      DestroyImmediate (lobbyModel);
    }
    lobbyModel = Instantiate (lobbyLocalPrefab);
    tnetScript.UpdateLobby (lobbyModel);

    vvLogo.SetActive (false);
    topButtons.SetActive (false);
    bottomButtons.SetActive (false);

    localWiFiMenu.SetActive (true);
    mmBackground.color = new Vector4 (0.588f, 0.86f, 1f, 1);

    StartCoroutine (tnetScript.CheckForOldHostGame ());
  }

  public void HideWiFiHostingMenu () {

    tnetScript.StopServer ();
    CryptoPlayerPrefs.SetString ("wifiGameName", "_unused");

    hostWiFiWaitingMenu.SetActive (false);
    ShowWiFiGameMenu ();

    //check if server creation was successful
    if (tnetScript.IsServerActive()) {
      previousHostGameMessage.SetActive (false);
      UpdateServerList ();
      hostWiFiGameButton.SetActive (true);
    }
  }

  public void HideWiFiGameMenu () {

    gc.wifiGame = false;

    //fix for 0.6.2 bug
    if (tnetScript.serverCrerated) {
      tnetScript.StopServer ();
    }

    if (wifiGameSelectionObjects != null) {
      //server host info objects
      for (int i = 0; i < wifiGameSelectionObjects.Length; i ++) {
        Destroy (wifiGameSelectionObjects [i]);
      }
    }

    //in case the player got here from the tutorial with no island...
    if (IslandGameobjects == null) {
      //place the buildings
      IslandGameobjects = new GameObject[10];
      IslandActiveBuildings = new bool[35];
      FillMainMenuIsland ();
    }

    vvLogo.SetActive (true);
    topButtons.SetActive (true);
    bottomButtons.SetActive (true);

    localWiFiMenu.SetActive (false);
    mmBackground.color = new Vector4 (0.588f, 0.86f, 1f, 0.25f);

    if (lobbyModel) {
      DestroyImmediate (lobbyModel);  //It makes sure when tnet remove, it won't need the tnet interface
    }

    //restore menu buttons
    onlineButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    onlineButtonCollider.enabled = false;

    leaderboardButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    leaderboardButtonCollider.enabled = false;

    achievementsButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    achievementsButtonCollider.enabled = false;

    freeCoinsButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    freeCoinsButtonCollider.enabled = false;

    tnetScript.ConnectToServer ();

  }

  public void HostWiFiGame () {

    localWiFiMenu.SetActive (false);
    hostWiFiWaitingMenu.SetActive (true);
    hostWiFiWaitingtext.text = "Creating game...";

    string theServerName = hostGameNameInput.text;
    if (theServerName == string.Empty) {
      theServerName = "myGame";
    }
    CryptoPlayerPrefs.SetString ("serverName", theServerName);

    StartCoroutine (StartServer (theServerName));
  }

  IEnumerator StartServer (string theServerName) {
    //this is super stupid, but it allows the server to start in host mode...
    yield return new WaitForFixedUpdate();
    tnetScript.StartServer (theServerName);
  }

  public void UpdateServerList () {

    if (wifiGameSelectionObjects != null) {
      for (int i = 0; i < wifiGameSelectionObjects.Length; i ++) {
        Destroy (wifiGameSelectionObjects [i]);
      }
    }

    //check if there are any servers at all before creating the button array...

    tnetScript.GetListOfGames ();
    if (tnetScript.totalServers > 0) {
      wifiGameSelectionObjects = new GameObject[tnetScript.totalServers];
      wifiGameSelectionInfo = new UILabel[tnetScript.totalServers];
      for (int i = 0; i < tnetScript.totalServers; i ++) {
        if (tnetScript.serverListInfo[i].playerCount < 2) {
          wifiGameSelectionObjects [i] = Instantiate (wifiGameSelectionObject);
          wifiGameSelectionObjects [i].transform.parent = wifiGameSelectionGrid.transform;
          wifiGameSelectionObjects [i].transform.localPosition = new Vector3 (-wifiGameSelectionGrid.transform.localPosition.x, -60 * i, 0f);
          wifiGameSelectionObjects [i].transform.localScale = new Vector3 (1f, 1f, 1f);
          wifiGameSelectionInfo [i] = wifiGameSelectionObjects [i].GetComponentInChildren<UILabel> ();
          wifiGameSelectionInfo [i].text = (tnetScript.serverListInfo [i].name.Substring (0, tnetScript.serverListInfo [i].name.Length - 8));
          wifiGameSelectionObjects [i].name = tnetScript.serverListInfo [i].name;
        }
      }
    }
  }

  public void JoinWiFiGame (string TheServerName) {

    localWiFiMenu.SetActive (false);
    guestWiFiWaitingMenu.SetActive (true);
    guestWiFiWaitingtext.text = "Connecting to\nhost game";
    guestWiFiWaitingCancelButton.SetActive (true);

    tnetScript.JoinHostedGame (TheServerName);
  }

	public void SelectDemoMode () {
		HideMainMenuIsland ();
		gc.SelectDemoGame ();


	}

	public IEnumerator DemoTimer () {
		demoTimerActive = true;

		demoModeTimer = Time.time + 20;

		while (demoTimerActive && demoModeTimer > Time.time) {

			demoModeText.text = "Demo mode in\n" + ((int)(demoModeTimer - Time.time) + 1) + " seconds.";
			yield return null;

		}
		if (demoTimerActive) {
			HideMainMenuIsland();
			gc.SelectDemoGame();
		}
	}

	public void SelectOnlineMatch (GameObject newWager) {
    StartCoroutine (SelectOnlineMatchNow (newWager));
  }

  IEnumerator SelectOnlineMatchNow (GameObject newWager) {

    bool isOnline = true;

    CryptoPlayerPrefs.SetString ("isOnline", "pending");
    blockInput.SetActive (true);

    if (CryptoPlayerPrefs.GetString ("loginChoice") == "GooglePlay" || CryptoPlayerPrefs.GetString ("loginChoice") == "GameCenter") {
      combuScript.OnlineCheck ();
      while (CryptoPlayerPrefs.GetString ("isOnline") == "pending") {
        yield return new WaitForFixedUpdate ();
      }

      if (CryptoPlayerPrefs.GetString ("isOnline") == "false") {
        blockInput.SetActive (false);
        isOnline = false;
      }
      else if (CryptoPlayerPrefs.GetString ("isOnline") == "true") {
        blockInput.SetActive (false);
      }
      else {
        blockInput.SetActive (false);
        isOnline = false;
      }
    }


    if (isOnline) {

      int newWagerInt = int.Parse (newWager.gameObject.name.ToString ());
      int possession = int.Parse (Combu.CombuManager.localUser.customData ["Coins"].ToString ());
      if (newWagerInt > possession) {
        insufficientCoinsObject.SetActive (true);
        insufficientCoinsObject.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
        insufficientCoinsObject.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBack);
        insufficientCoinsObject.transform.DOScale (new Vector3 (1f, 1f, 1f), 0f).SetDelay (2).OnComplete (HideInsufficientCoins);
      }
      else {
        selectOnlineGameMenu.SetActive (false);
        findingOpponentMenu.SetActive (true);

        CryptoPlayerPrefs.SetInt ("Wager", newWagerInt);
        availableMatches.Sort ();

        if (availableMatches.Count > 0) {
          if (availableMatches [0].Wager == newWagerInt) {
            Vector3 potentialOpponents = new Vector3 (availableMatches [0].Index, -1, -1);
            if (availableMatches.Count > 1 && availableMatches [1].Wager == newWagerInt)
              potentialOpponents.y = availableMatches [1].Index;
            if (availableMatches.Count > 2 && availableMatches [2].Wager == newWagerInt)
              potentialOpponents.z = availableMatches [2].Index;

            StartCoroutine (JoinMatchRequest (potentialOpponents));
          }
          else {
            //there are matches, but not for this wager level, so create your own match...
#if UNITY_TVOS
#else
					gc.tnetRFCscript.CreateMatchRequest (CryptoPlayerPrefs.GetInt ("Level", 1), newWagerInt);
#endif
					}
				}
				else {
					//there are no matches
#if UNITY_TVOS
#else
          gc.tnetRFCscript.CreateMatchRequest (CryptoPlayerPrefs.GetInt ("Level", 1), newWagerInt);
#endif
				}

				gc.randomMatch = true;
			}

		}
  }

	void HideInsufficientCoins () {
    insufficientCoinsObject.SetActive (false);
  }

	public void CancelOnlineMatch () {

		//cancel the match...
#if UNITY_TVOS
#else
		gc.tnetRFCscript.CancelMatchRequest ();
#endif

    selectOnlineGameMenu.SetActive (true);
    findingOpponentMenu.SetActive (false);

    blockInput.SetActive (false);
	}

	public void IncomingMatchRequest (int wager, int rememberMe, int gamerID) {
	}

  IEnumerator JoinMatchRequest (Vector3 potentialOpponents) {

    lastPendingRequest = "pending";
#if UNITY_TVOS
#else
    gc.tnetRFCscript.SendRequestToJoinMatch ((int)potentialOpponents.x);
#endif
    yield return null;
  }

	public void DeleteMatchRequest (int wager, int gamerID) {
	}


  public void ShowVersusMenu(string otherPlayer, int level, string islandType, string opponentMascot) {



    Vector3 tempIcon = CryptoPlayerPrefsX.GetVector3 ("selectedIcon", new Vector3 (0, 1, 1));
    Vector3 opponentIcon = CryptoPlayerPrefsX.GetVector3 ("opponentIcon");


    if (gc.onlineSimulated) {
      CryptoPlayerPrefsX.SetVector3 ("opponentIcon", new Vector3(CryptoPlayerPrefs.GetInt ("selectedIsland", 0), UnityEngine.Random.Range (1, 6), UnityEngine.Random.Range (1, 6)));
    }

    StartCoroutine (WaitForOpponentIcon ());

    myCamera.SetActive (false);
    vsCamera.SetActive (true);

    findingOpponentMenu.SetActive (false);
    mainMenuBaseElements.SetActive (false);
   	mainMenuElements.SetActive (false);

    freeCoinsMenu.SetActive (false);
    bonusCoinMenu.SetActive (false);
    buyCoinsMenu.SetActive (false);
    buyJemsMenu.SetActive (false);

    customizeMenu.SetActive (false);
    selectIconMenu.SetActive (false);
    selectVillagersMenu.SetActive (false);
    selectLauncherMenu.SetActive (false);
    leaderboardCashMenu.SetActive (false);
    selectOnlineGameMenu.SetActive (false);
    customLevelContent.SetActive (false);
    optionsMenu.SetActive (false);
    playerInfoMenu.SetActive (false);
    buyCoinsMenu.SetActive (false);
    buyJemsMenu.SetActive (false);

		vsMenu.SetActive (true);
    friendMenu.SetActive (false);
    challengeSentElements.SetActive(false);
    generalMainMenuMessageGroup.SetActive (false);


    int wager = CryptoPlayerPrefs.GetInt ("Wager") * 2;

    vsMatchValueText.text = wager.ToString ();

    vsRotator.SetActive (true);
    if (gc.host) {
      vsRotator.transform.localEulerAngles = new Vector3(0, -151, 0);

      vsRedNameText.text = "YOU";
      vsBlueNameText.text = string.Empty;

      vsRedOpponentNameText.text = string.Empty;
      if (otherPlayer.Substring (0, 5) != "Guest") {
        vsBlueOpponentNameText.text = otherPlayer.Substring (0, otherPlayer.IndexOf ("_"));
      }
      else {
        vsBlueOpponentNameText.text = otherPlayer;
      }

      vsRedLevelText.text = "Level " + level.ToString();
      vsBlueLevelText.text = "Level " + CryptoPlayerPrefs.GetInt ("Level", 1).ToString ();
    }

    else {
      vsRotator.transform.localEulerAngles = new Vector3(0, 29, 0);

      vsBlueNameText.text = "YOU";
      vsRedNameText.text = string.Empty;

      if (otherPlayer.Substring (0, 5) != "Guest") {
        vsRedOpponentNameText.text = otherPlayer.Substring (0, otherPlayer.IndexOf ("_"));
      }
      else {
        vsRedOpponentNameText.text = otherPlayer;
      }

      vsBlueOpponentNameText.text = string.Empty;
    }



    string redMascotEntry = CryptoPlayerPrefs.GetString ("redMascot", "mascot1");

    if (gc.onlineSimulated && !gc.host) {
      switch (CryptoPlayerPrefs.GetInt ("Level", 1)) {
        case 1:
        case 2:
          redMascotEntry = "mascot1";
          break;

        case 3:
        case 4:
          redMascotEntry = "mascot" + UnityEngine.Random.Range (1, 3);       //note that this is NOT the opponents level but they will be close
          break;

        case 5:
          redMascotEntry = "mascot" + UnityEngine.Random.Range (1, 4);       //note that this is NOT the opponents level but they will be close
          break;

        case 6:
          redMascotEntry = "mascot" + UnityEngine.Random.Range (1, 5);       //note that this is NOT the opponents level but they will be close
          break;

        default:
          redMascotEntry = "mascot" + UnityEngine.Random.Range (1, 6);       //note that this is NOT the opponents level but they will be close
          break;
      }
    }

    string redFolder = "island" + CryptoPlayerPrefs.GetInt ("redIsland", 0);
    gc.redMascotObject = Instantiate (Resources.Load ("prefabs/" + redFolder + "/redTeam/villagers/" + redMascotEntry)) as GameObject;
    GameObject redMascotParent = GameObject.Find ("redMascotPosition");
    gc.redMascotObject.transform.parent = redMascotParent.transform;
    gc.redMascotObject.transform.localPosition = Vector3.zero;
    gc.redMascotObject.transform.localEulerAngles = Vector3.zero;

    if (gc.host) {
      gc.redMascotObject.SendMessage ("RotateVillager", gc.host);
    }

    string blueMascotentry = CryptoPlayerPrefs.GetString ("blueMascot", "mascot1");

    if (gc.onlineSimulated) {
      if (!gc.host) {
        blueMascotentry = CryptoPlayerPrefs.GetString ("redMascot", "mascot1");
      }
      else {
        switch (CryptoPlayerPrefs.GetInt ("Level", 1)) {
          case 1:
          case 2:
            blueMascotentry = "mascot1";
            break;

          case 3:
          case 4:
            blueMascotentry = "mascot" + UnityEngine.Random.Range (1, 3);     //note that this is NOT the opponents level but they will be close
            break;

          case 5:
            blueMascotentry = "mascot" + UnityEngine.Random.Range (1, 4);     //note that this is NOT the opponents level but they will be close
            break;

          case 6:
            blueMascotentry = "mascot" + UnityEngine.Random.Range (1, 5);     //note that this is NOT the opponents level but they will be close
            break;

          default:
            blueMascotentry = "mascot" + UnityEngine.Random.Range (1, 6);     //note that this is NOT the opponents level but they will be close
            break;
        }
      }
    }

    string blueFolder = "island" + CryptoPlayerPrefs.GetInt ("blueIsland", 0);
    gc.blueMascotObject = Instantiate (Resources.Load ("prefabs/" + blueFolder + "/blueTeam/villagers/" + blueMascotentry)) as GameObject;
    GameObject blueMascotParent = GameObject.Find ("blueMascotPosition");
    gc.blueMascotObject.transform.parent = blueMascotParent.transform;
    gc.blueMascotObject.transform.localPosition = Vector3.zero;
    gc.blueMascotObject.transform.localEulerAngles = Vector3.zero;

    if (gc.host) {
      gc.blueMascotObject.SendMessage ("RotateVillager", gc.host);
    }

    //rotate if fake gameplay....
    if (gc.onlineSimulated && !gc.host) {
      gc.redMascotObject.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
      gc.blueMascotObject.transform.localEulerAngles = new Vector3 (0f, 90f, 0f);
    }



    vsRedLevelText.text = "Level " + (gc.host ? CryptoPlayerPrefs.GetInt ("Level", 1) : level).ToString ();
    vsBlueLevelText.text = "Level " + (gc.host ? level : CryptoPlayerPrefs.GetInt ("Level", 1)).ToString ();

    StartCoroutine (LoadIcon (0, 1));
  }

  IEnumerator WaitForOpponentIcon () {

    Vector3 opponentIcon = CryptoPlayerPrefsX.GetVector3 ("opponentIcon");

    while (opponentIcon.x == -1) {
      yield return new WaitForSeconds (0.1f);
      opponentIcon = CryptoPlayerPrefsX.GetVector3 ("opponentIcon");
    }
    StartCoroutine (LoadOpponentIcon (0, 2));
  }

	public void HideVersusMenu (){
		vsCamera.SetActive (false);
		vsMenu.SetActive (false);
    vsRotator.SetActive (false);
	}

	public void GoOnline () {

		//setup for another combu
		GameObject tempCombu = GameObject.Find("CombuManager");
		if (tempCombu) {
			Destroy (tempCombu);
		}

    CryptoPlayerPrefs.SetInt ("gameStarting", 0);
    CryptoPlayerPrefs.SetString ("loginChoice", "none");
    #if UNITY_TVOS
		#else
    SceneManager.LoadScene ("volleyVillage");
    #endif
	}


  public void ShowOptionsMenu () {

    optionsMenu.SetActive (true);

    //show graphics option...
    if (CryptoPlayerPrefs.GetString ("graphicQuality", "quality") == "quality") {
      qualityButtonMaterial.color = new Vector4 (1f, 1f, 1f, 1f);
      performanceButtonMaterial.color = new Vector4 (1f, 1f, 1f, 0.5f);
    }
    else {
      performanceButtonMaterial.color = new Vector4 (1f, 1f, 1f, 1f);
      qualityButtonMaterial.color = new Vector4 (1f, 1f, 1f, 0.5f);
    }

    UpdateSFXVolumeText ();
    UpdateMusicVolumeText ();
  }

  public void SetGraphicsToQuality () {
    if (CryptoPlayerPrefs.GetString ("graphicQuality", "quality") != "quality") {
      CryptoPlayerPrefs.SetString ("graphicQuality", "quality");
      qualityButtonMaterial.color = new Vector4 (1f, 1f, 1f, 1f);
      performanceButtonMaterial.color = new Vector4 (1f, 1f, 1f, 0.5f);

      //change depth script
      TCP2_CameraDepth depthScript = myCamera.GetComponent<TCP2_CameraDepth> ();
      depthScript.RenderDepth = true;
      depthScript.enabled = false;
      depthScript.enabled = true;

    }
  }

  public void SetGraphicsToPerformance () {
    if (CryptoPlayerPrefs.GetString ("graphicQuality", "quality") != "performance") {
      CryptoPlayerPrefs.SetString ("graphicQuality", "performance");
      qualityButtonMaterial.color = new Vector4 (1f, 1f, 1f, 0.5f);
      performanceButtonMaterial.color = new Vector4 (1f, 1f, 1f, 1f);

      //change depth script
      TCP2_CameraDepth depthScript = myCamera.GetComponent<TCP2_CameraDepth> ();
      depthScript.RenderDepth = false;
      depthScript.enabled = false;
      depthScript.enabled = true;
    }
  }

  public void ToggleFreeCoinsMenu () {
    if (!freeCoinsMenu.activeSelf) {
      freeCoinsMenu.SetActive (true);
      nextFreeCoinsText.text = "Free Coins\n25 coins!";
      freeCoinsVideoText.text = "Watch a\nvideo for\n" + CryptoPlayerPrefs.GetInt ("rewardedVideoValue", 25).ToString () + " coins!";

      freeCoinsMenu.transform.localScale = new Vector3 (1f, 0.01f, 1f);
      freeCoinsMenu.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);
      StartCoroutine (UpdateFreeCoinsTimer ());
    }
    else {
      freeCoinsMenu.SetActive (false);
    }
  }

  public void HideOptionsMenu () {
    optionsMenu.SetActive (false);
  }

  public void ShowIncomingChallengeMenu (string theName, int theWager) {

    incomingChallengerName = theName;
    incomingChallengeMenu.SetActive (true);
    incomingChallengeText.text = "You've been\nchallenged by\n" + theName + "!\nThe match costs\n" + theWager + " coins.";

    declineChallengeButton.SetActive (false);
    acceptChallengeButton.SetActive (false);
    blockPlayerChallengeButton.SetActive (false);

    StartCoroutine (ShowIncomingChallengeButtons ());
  }

  IEnumerator ShowIncomingChallengeButtons () {

    yield return new WaitForSeconds (2f);

    declineChallengeButton.SetActive (true);
    declineChallengeButton.transform.localScale = new Vector3 (1f, 0f, 1f);
    declineChallengeButton.transform.DOScaleY (1f, 0.2f).SetEase (Ease.OutBack);

    acceptChallengeButton.SetActive (true);
    acceptChallengeButton.transform.localScale = new Vector3 (1f, 0f, 1f);
    acceptChallengeButton.transform.DOScaleY (1f, 0.2f).SetEase (Ease.OutBack);

    blockPlayerChallengeButton.SetActive (true);
    blockPlayerChallengeButton.transform.localScale = new Vector3 (1f, 0f, 1f);
    blockPlayerChallengeButton.transform.DOScaleY (1f, 0.2f).SetEase (Ease.OutBack).SetDelay (0.5f);
  }

  public void HideIncomingChallengeMenu () {

    if (!incomingChallengeMenu.activeSelf) {
      return;
    }
    incomingChallengeMenu.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuCollider.enabled = false;
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    generalMainMenuMessageText.text = "Sorry.\nThe challenge is no longer available.";

    StartCoroutine (HideIncomingChallengeMenuNow ());
  }

  public IEnumerator HideIncomingChallengeMenuNow (int delay = 3) {
    yield return new WaitForSeconds (delay);
    generalMainMenuMessageGroup.SetActive (false);

  }

  public void AcceptFriendChallenge () {
    #if UNITY_TVOS
		#else
    gc.tnetRFCscript.AcceptFriendChallenge ();
    #endif

    incomingChallengeMenu.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuCollider.enabled = false;
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    generalMainMenuMessageText.text = "You ACCEPTED\nthe challenge!\nPrepare for battle!!!";

    StartCoroutine (HideIncomingChallengeMenuNow ());

  }

  public void DeclineFriendChallenge () {
    #if UNITY_TVOS
		#else
    gc.tnetRFCscript.DeclineFriendChallenge ();
    #endif
    incomingChallengeMenu.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    generalMainMenuMessageText.text = "You declined\nthe challenge.";

    StartCoroutine (HideIncomingChallengeMenuNow ());
  }

  public void ChallengeDeclined () {
    challengeSentElements.SetActive (false);
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuCollider.enabled = false;
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    generalMainMenuMessageText.text = "Sorry.\nThey declined\nthe challenge.";

    StartCoroutine (HideIncomingChallengeMenuNow ());
  }

  public void FriendChallengeBlock () {

#if UNITY_TVOS
    #else
    gc.tnetRFCscript.BlockFriendChallenge ();
    #endif
    incomingChallengeMenu.SetActive (false);
    for (int i = 0; i < Combu.CombuManager.localUser.friends.Length; i ++) {
      if (Combu.CombuManager.localUser.friends[i].userName == incomingChallengerName) {

        Combu.CombuManager.localUser.AddContact (incomingChallengerName, Combu.eContactType.Ignore, (bool a, string b) => {
          if (a) {
            generalMainMenuMessageGroup.SetActive (true);
            generalMainMenuCollider.enabled = false;
            generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
            generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

            generalMainMenuMessageText.text = "Friend \n" + incomingChallengerName + "\nwas blocked.";

            StartCoroutine (HideIncomingChallengeMenuNow ());
          }
          else {
            generalMainMenuMessageGroup.SetActive (true);
            generalMainMenuCollider.enabled = false;
            generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
            generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

            generalMainMenuMessageText.text = "Failed\nto block\n" + incomingChallengerName + ".";

            StartCoroutine (HideIncomingChallengeMenuNow ());
          }
        });
        break;
      }
    }
  }

  public void CancelFriendChallenge () {
    #if UNITY_TVOS
		#else
    gc.tnetRFCscript.CancelFriendChallenge ();
    #endif

    challengeSentElements.SetActive (false);
  }



  public void LogOut() {

    Combu.CombuManager.platform.Logout (null);

    topButtons.SetActive (false);

    //restore menu buttons
    onlineButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    onlineButtonCollider.enabled = false;

    leaderboardButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    leaderboardButtonCollider.enabled = false;

    achievementsButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    achievementsButtonCollider.enabled = false;

    freeCoinsButtonSprite.color = new Vector4 (1f, 1f, 1f, 0.5f);
    freeCoinsButtonCollider.enabled = false;

    optionsMenu.SetActive (false);

    gc.tnetMultiplayerScript.DisconnectFromServer ();

    CryptoPlayerPrefs.SetString ("loginChoice", "LoggedOut");
    combuScript.offlineButton.SetActive (true);

    //delete levels and island preferences
    CryptoPlayerPrefs.SetInt ("selectedLevelNumber", 6);
    for (int i = 1; i < 6; i ++) {

      CryptoPlayerPrefs.DeleteKey ("levelData" + i);
      CryptoPlayerPrefs.DeleteKey ("levelName" + i);
    }
	}

  public void UpdateSFXVolume () {
    int newVolValue = CryptoPlayerPrefs.GetInt ("sfxVolume", 100);
    switch (newVolValue) {
      case 0:
      case 1:
        newVolValue = 33;
        break;
      case 33:
        newVolValue = 66;
        break;
      case 66:
        newVolValue = 100;
        break;
      case 100:
        newVolValue = 0;
        break;
    }

    CryptoPlayerPrefs.SetInt ("sfxVolume", newVolValue);

    gc.audioCenter.volume = newVolValue / 100f;
    gc.audioLeft.volume = newVolValue / 100f;
    gc.audioRight.volume = newVolValue / 100f;
    gc.splashCenter.volume = newVolValue / 100f;
    gc.splashLeft.volume = newVolValue / 100f;
    gc.splashRight.volume = newVolValue / 100f;

    UpdateSFXVolumeText ();
  }

  void UpdateSFXVolumeText () {
    switch (CryptoPlayerPrefs.GetInt ("sfxVolume", 100)) {
      case 0:
        sfxVolumeText.text = "SFX OFF";
        break;

      case 33:
        sfxVolumeText.text = "SFX LOW";
        break;

      case 66:
        sfxVolumeText.text = "SFX MID";
        break;

      case 100:
        sfxVolumeText.text = "SFX FULL";
        break;
    }
  }

  public void UpdateMusicVolume () {

    int newVolValue = CryptoPlayerPrefs.GetInt ("musicVolume", 100);
    switch (newVolValue) {
      case 0:
        newVolValue = 33;
        break;
      case 33:
        newVolValue = 66;
        break;
      case 66:
        newVolValue = 100;
        break;
      case 100:
        newVolValue = 0;
        break;
    }

    gc.music.volume = newVolValue / 100f;
    CryptoPlayerPrefs.SetInt ("musicVolume", newVolValue);
    UpdateMusicVolumeText ();
  }

  void UpdateMusicVolumeText () {
    switch (CryptoPlayerPrefs.GetInt ("musicVolume", 100)) {
      case 0:
        musicVolumeText.text = "MUSIC OFF";
        break;

      case 33:
        musicVolumeText.text = "MUSIC LOW";
        break;

      case 66:
        musicVolumeText.text = "MUSIC MID";
        break;

      case 100:
        musicVolumeText.text = "MUSIC FULL";
        break;
    }
  }

  public IEnumerator LostServerContact () {
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    generalMainMenuMessageText.text = "Sorry.\nCan't connect to server.";

    Combu.CombuManager.localUser.Update ((bool a,string b) => {});

    yield return new WaitForSeconds (3f);
    generalMainMenuMessageGroup.SetActive (false);
  }
  public IEnumerator DuplicateLogin () {
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuCollider.enabled = false;
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    generalMainMenuMessageText.text = "Duplicate login\n was detected.\nLogging out.";
    Combu.CombuManager.localUser.Update ((bool a,string b) => {});

    yield return new WaitForSeconds (3f);
    LogOut ();
    CryptoPlayerPrefs.SetInt ("gameStarting", 0);
#if UNITY_TVOS
		#else
		SceneManager.LoadScene("volleyVillage");
#endif
  }

  public void RunTutorial () {
    Destroy (mainMenuIsland);
    gc.SelectTutorial ();
  }

  public void ShowCashLeaderboard () {
    leaderboardGroup.SetActive (true);
    leaderboardLoadingtext.SetActive (true);
    leaderboardIndex = 1;
    leaderboardTitleText.text = "Top Cash Winners";
    leaderboardButtontext.text = "SHOW MOST WINS";
    showMode = "cash";

    for (int i = 0; i < 10; i ++) {
      playerCashCell [i].SetActive (false);
      playerTotalWinsCell [i].SetActive (false);
    }

    //find players original rank
    Combu.CombuManager.platform.LoadScoresByUser ("1", Combu.CombuManager.localUser, eLeaderboardInterval.Total, 1, (Combu.Score score, int rank, string error) => {

      leaderboardReset = rank;
      leaderboardIndex = 1 + (rank - 1) / 5 * 5;
      LoadCashLeaderboard ();});
  }

  public void LoadCashLeaderboard () {

    leaderboardForCash = null;

    leaderboardForCash = new Combu.Leaderboard ();
    leaderboardForCash.id = "1";
    leaderboardForCash.timeScope = UnityEngine.SocialPlatforms.TimeScope.AllTime;
    leaderboardForCash.range = new UnityEngine.SocialPlatforms.Range (leaderboardIndex, 5);

    leaderboardForCash.LoadScores ( (bool success) => {RefreshCashLeaderboard ();});
  }

  private void RefreshCashLeaderboard () {

    for (int i = 0; i < leaderboardForCash.scores.Length; i ++) {
      playerCashCell [i].SetActive (true);
      playerCashCell [i].transform.localScale = new Vector3 (1f, 1f, 1f);

      Score tempScore = (Score)leaderboardForCash.scores [i];
      playerCashCellNameText [i].text = tempScore.user.userName;
      playerCashCellValueText [i].text = leaderboardForCash.scores [i].value.ToString ();
      playerCashCellRankText [i].text = leaderboardForCash.scores [i].rank.ToString ();

      leaderboardCashMenu.transform.localPosition = new Vector3 (8, 0, 0);

      if (leaderboardForCash.scores [i].userID == Combu.CombuManager.localUser.id) {
        playerCashCellColor [i].color = currentPlayerCashCellColor;
      }
      else {
        playerCashCellColor [i].color = normalPlayerCashCellColor;
      }

    }
    leaderboardCashMenuGrid.Reposition ();
    leaderboardLoadingtext.SetActive (false);


  }

  public void ShowWinsLeaderboard () {
    leaderboardGroup.SetActive (true);
    leaderboardLoadingtext.SetActive (true);
    leaderboardIndex = 1;
    leaderboardTitleText.text = "Most Victories";
    leaderboardButtontext.text = "SHOW MOST CASH";
    showMode = "wins";

    for (int i = 0; i < 10; i ++) {
      playerCashCell [i].SetActive (false);
      playerTotalWinsCell [i].SetActive (false);
    }

    //find players original rank
    Combu.CombuManager.platform.LoadScoresByUser ("4", Combu.CombuManager.localUser, eLeaderboardInterval.Total, 1, (Combu.Score score, int rank, string error) => {
      leaderboardReset = rank;
      leaderboardIndex = 1 + (rank - 1) / 5 * 5;
      LoadWinsLeaderboard ();});
  }

  public void LoadWinsLeaderboard () {

    leaderboardForWins = null;

    leaderboardForWins = new Combu.Leaderboard ();
    leaderboardForWins.id = "4";
    leaderboardForWins.timeScope = UnityEngine.SocialPlatforms.TimeScope.AllTime;
    leaderboardForWins.range = new UnityEngine.SocialPlatforms.Range (leaderboardIndex, 5);

    leaderboardForWins.LoadScores ( (bool success) => {RefreshWinsLeaderboard ();});
  }

  private void RefreshWinsLeaderboard () {

    for (int i = 0; i < leaderboardForWins.scores.Length; i ++) {
      playerCashCell [i].SetActive (true);
      playerCashCell [i].transform.localScale = new Vector3 (1f, 1f, 1f);

      Score tempScore = (Score)leaderboardForWins.scores [i];
      playerCashCellNameText [i].text = tempScore.user.userName;
      playerCashCellValueText [i].text = leaderboardForWins.scores [i].value.ToString ();
      playerCashCellRankText [i].text = leaderboardForWins.scores [i].rank.ToString ();

      leaderboardCashMenu.transform.localPosition = new Vector3 (8, 0, 0);

      if (leaderboardForWins.scores [i].userID == Combu.CombuManager.localUser.id) {
        playerCashCellColor [i].color = currentPlayerCashCellColor;
      }
      else {
        playerCashCellColor [i].color = normalPlayerCashCellColor;
      }
    }
    leaderboardWinsMenuGrid.Reposition ();
    leaderboardLoadingtext.SetActive (false);
  }

  public void PageLeaderboardUp () {

    if (leaderboardIndex > 1) {
      switch (showMode) {
        case "cash":
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }

          leaderboardIndex -= 1;
          leaderboardLoadingtext.SetActive (true);
          LoadCashLeaderboard ();
          break;

        case "wins":
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }

          leaderboardIndex -= 1;
          leaderboardLoadingtext.SetActive (true);
          LoadWinsLeaderboard ();
          break;
      }
    }
  }

  public void PageLeaderboardUp5 () {

    if (leaderboardIndex != 1) {
      switch (showMode) {
        case "cash":
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }

          leaderboardIndex -= 5;
          if (leaderboardIndex < 1) {
            leaderboardIndex = 1;
          }
          leaderboardLoadingtext.SetActive (true);
          LoadCashLeaderboard ();
          break;

        case "wins":

          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }

          leaderboardIndex -= 5;
          if (leaderboardIndex < 1) {
            leaderboardIndex = 1;
          }
          leaderboardLoadingtext.SetActive (true);
          LoadWinsLeaderboard ();
          break;
      }
    }
  }

  public void PageLeaderboardUpTop () {

    if (leaderboardIndex != 1) {
      switch (showMode) {

        case "cash":
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }

          leaderboardIndex = 1;
          leaderboardLoadingtext.SetActive (true);
          LoadCashLeaderboard ();
          break;

        case "wins":
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }

          leaderboardIndex = 1;
          leaderboardLoadingtext.SetActive (true);
          LoadWinsLeaderboard ();
          break;
      }
    }
  }

  public void PageLeaderboardDown () {

    switch (showMode) {
      case "cash":
        if (leaderboardIndex < leaderboardForCash.maxRange) {
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }
          leaderboardIndex += 1;
          leaderboardLoadingtext.SetActive (true);
          LoadCashLeaderboard ();
        }
        break;

      case "wins":
        if (leaderboardIndex < leaderboardForWins.maxRange) {
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }
          leaderboardIndex += 1;
          leaderboardLoadingtext.SetActive (true);
          LoadWinsLeaderboard ();
        }
        break;
    }
  }

  public void PageLeaderboardDown5 () {

    switch (showMode) {
      case "cash":
        if (leaderboardIndex != leaderboardForCash.maxRange) {
          leaderboardIndex = Mathf.Clamp (leaderboardIndex + 5, 1, (int)leaderboardForCash.maxRange);
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }
          leaderboardLoadingtext.SetActive (true);
          LoadCashLeaderboard ();

        }
        break;

      case "wins":
        if (leaderboardIndex != leaderboardForWins.maxRange) {
          leaderboardIndex = Mathf.Clamp (leaderboardIndex + 5, 1, (int)leaderboardForWins.maxRange);
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }
          leaderboardLoadingtext.SetActive (true);
          LoadWinsLeaderboard ();
        }
        break;
    }
  }

  public void PageLeaderboardDownBottom () {

    switch (showMode) {
      case "cash":
        if (leaderboardIndex != leaderboardForCash.maxRange) {
          leaderboardIndex = (int)leaderboardForCash.maxRange;
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }
          leaderboardLoadingtext.SetActive (true);
          LoadCashLeaderboard ();
        }
        break;

      case "wins":
        if (leaderboardIndex != leaderboardForWins.maxRange) {
          leaderboardIndex = (int)leaderboardForWins.maxRange;
          for (int i = 0; i < 10; i ++) {
            playerCashCell [i].SetActive (false);
          }
          leaderboardLoadingtext.SetActive (true);
          LoadWinsLeaderboard ();
        }
        break;
    }
  }

  public void ToggleLeaderboards () {

    switch (showMode) {

      case "cash":

        for (int i = 0; i < 10; i ++) {
          playerCashCell [i].SetActive (false);
        }

        showMode = "wins";
        ShowWinsLeaderboard ();
        break;

      case "wins":

        for (int i = 0; i < 10; i ++) {
          playerTotalWinsCell [i].SetActive (false);
        }

        showMode = "cash";
        ShowCashLeaderboard ();
        break;
    }
  }

  public void ExitLeaderboard() {
    leaderboardGroup.SetActive (false);
  }

  public void ForgotPassword(string userName) {

    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageText.text = "Processing request...";
    generalMainMenuMessageObject.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageObject.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);

    CryptoPlayerPrefs.SetString ("resetPasswordFor", userName);
    Combu.User.ResetPassword (userName, (bool success, string error) => {
      if (success) {
        generalMainMenuMessageText.text = "A code was sent to\nyour registered email.\n\nTap here when ready.";
        StartCoroutine (ShowResetPasswordMenu ());
      }
      else {

        if (error == "This user does not exist") {
          generalMainMenuMessageText.text = "User name:\n" + userName + "\ndoes not exist.";
          StartCoroutine (CloseGeneralMessage (2));
        }

        else if (error == "User has no email address") {
          generalMainMenuMessageText.text = "Sorry, there is no email associated with this player.";
          StartCoroutine (CloseGeneralMessage (2));
        }


        else {
          generalMainMenuMessageText.text = "Sorry, cannot reset password.\n" + error;
          StartCoroutine (CloseGeneralMessage (2));
        }
      }
    });
  }

  IEnumerator ShowResetPasswordMenu () {

    while (generalMainMenuMessageGroup.activeSelf) {
      yield return null;
    }
    loginMenu.SetActive (false);
    resetPasswordGroup.SetActive (true);
  }

  public void ShowAccountOptionsMenu () {

    switch (CryptoPlayerPrefs.GetString ("loginChoice")) {
      case "GooglePlay":
      case "Guest":
      case "Facebook":
        optionsMenu.SetActive (false);
        playerOptionsMenu.SetActive (true);
        break;

      case "LoggedOut":
      case "none":
        GoOnline ();
        break;
    }
  }

  public void HideAccountOptionsMenu () {
    playerOptionsMenu.SetActive (false);
    guestOptionsMenu.SetActive (false);
    optionsMenu.SetActive (true);
  }


  public void GeneralMessageTapped () {
    if (generalMessageClosable) {
      generalMainMenuMessageGroup.SetActive (false);
    }
  }

  public IEnumerator CloseGeneralMessage (float delay = 2f) {
    yield return new WaitForSeconds (delay);
    generalMainMenuMessageGroup.SetActive (false);
  }

  public void ReturnToDemoLauncher () {

    bool exitFailed = false;
    string packageName = "com.melritro.demolauncher";
    AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
    AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
    AndroidJavaObject intent = null;

    try {
      intent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", packageName); 
    }
    catch (Exception) {
      exitFailed = true;
    }

    if (exitFailed || intent == null) {
    }
    else {
      currentActivity.Call ("startActivity", intent);
      unity.Dispose ();
      currentActivity.Dispose ();
      packageManager.Dispose ();
      intent.Dispose ();
    }
  }

  IEnumerator SpinVillagers () {
    while (customizeMenu.activeSelf) {
      villagerSpinner.transform.localEulerAngles = new Vector3 (0, 0, -Time.time * 30f % 360f);
      launcherSpinner.transform.localEulerAngles = new Vector3 (0, 0, -Time.time * 30f % 360f);
      for (int i = 0; i < 5; i ++) {
        spinningVillagerSprite [i].transform.localEulerAngles = new Vector3 (0, 0, -launcherSpinner.transform.localEulerAngles.z);
        spinningVillagerSprite [i].depth = 500 - Mathf.RoundToInt (spinningVillagerSprite [i].transform.position.y * 10);
      }
      for (int i = 0; i < 4; i ++) {
        spinningLauncherSprite [i].transform.localEulerAngles = new Vector3 (0, 0, -launcherSpinner.transform.localEulerAngles.z);
        spinningLauncherSprite [i].depth = 500 - Mathf.RoundToInt (spinningLauncherSprite [i].transform.position.y * 10);
      }
      yield return new WaitForFixedUpdate ();
    }
  }

  public void GetFreeCoins () {
    string theTime = TNManager.serverTime.ToString ();
    theTime = theTime.Substring (0, theTime.Length - 3);

    //check for first time...
    if (Combu.CombuManager.localUser.customData ["freeCoinTimer"] == null) {
      Combu.CombuManager.localUser.customData ["freeCoinTimer"] = theTime;
      AwardCoins ();
      return;
    }

    else {
      long endTimer = long.Parse (Combu.CombuManager.localUser.customData ["freeCoinTimer"].ToString ());
      if (long.Parse (theTime) - endTimer >= 3600) {
        Combu.CombuManager.localUser.customData ["freeCoinTimer"] = theTime;
        AwardCoins ();
        return;
      }
      ToggleBonusCoinMenu ();
    }
  }

  public void AwardCoins (int coinAward = 25) {
    string theTime = TNManager.serverTime.ToString ();
    theTime = theTime.Substring (0, theTime.Length - 3);

    Combu.CombuManager.localUser.customData ["Coins"] = int.Parse (Combu.CombuManager.localUser.customData ["Coins"].ToString ()) + coinAward;
    coinsText.text = "" + Combu.CombuManager.localUser.customData["Coins"];
    onlineGameCoinsText.text = "" + Combu.CombuManager.localUser.customData["Coins"];

    ShowGenericMessage ("CONGRATS!\nYou were awarded " + coinAward +" coins!\nThanks for playing\nVolley Village!!!", 3);

    Combu.CombuManager.localUser.Update ((bool a, string b) => { });

    //update icons menu after award
    if (selectIconMenu.activeSelf) {
      selectIconMenu.SendMessage ("UpdateCoins");
    }
    if (selectVillagersMenu.activeSelf) {
      selectVillagersMenu.SendMessage ("UpdateCoins");
    }
    if (selectLauncherMenu.activeSelf) {
      selectLauncherMenu.SendMessage ("UpdateCoins");
    }
  }

  IEnumerator UpdateFreeCoinsTimer () {

    int localStartTime = Mathf.RoundToInt (Time.time);

    string theTime = TNManager.serverTime.ToString ();
    theTime = theTime.Substring (0, theTime.Length - 3);

    while (freeCoinsMenu.activeSelf) {
      if (Combu.CombuManager.localUser.customData ["freeCoinTimer"] == null) {
        nextFreeCoinsText.text = "Free Coins\n25 coins!";
        Combu.CombuManager.localUser.Update ((bool a, string b) => { });
      }
      else {
        theTime = TNManager.serverTime.ToString ();
        theTime = theTime.Substring (0, theTime.Length - 3);
        int timePassed = Mathf.RoundToInt (long.Parse (theTime) - long.Parse (Combu.CombuManager.localUser.customData ["freeCoinTimer"].ToString ()));

        int minutes = Mathf.FloorToInt (3600 - timePassed) / 60;
        int seconds = Mathf.FloorToInt (((3600f - timePassed) / 60f - minutes) * 60);

        if (minutes <= 0 && seconds <= 0) {
          nextFreeCoinsText.text = "Free Coins\n25 coins!";
        }
        else {
          if (seconds < 10) {
            nextFreeCoinsText.text = "Free Coins\nin " + minutes + ":0" + seconds;
          }
          else {
            nextFreeCoinsText.text = "Free Coins\nin " + minutes + ":" + seconds;
          }
          bonusCoinText.text = "Come back in " + minutes + "m " + seconds + "s\nfor 25 more free coins!\n\nOr watch a video now and\nearn more free coins!";
        }
      }
      yield return new WaitForSeconds (1f);
    }
  }

  public void ToggleBonusCoinMenu () {
    if(!bonusCoinMenu.activeSelf) {
      bonusCoinMenu.SetActive (true);
      bonusVideoText.text = "Watch a\nvideo for\n"  + CryptoPlayerPrefs.GetInt ("rewardedVideoValue", 25).ToString () + " coins!";
    }
    else {
      bonusCoinMenu.SetActive (false);
    }
  }

  public void ShowGenericMessage (string message, int messageDisplayTime = 3) {
    generalMainMenuMessageGroup.SetActive (true);
    generalMainMenuMessageGroup.transform.localScale = new Vector3 (1f, 0.01f, 1f);
    generalMainMenuMessageGroup.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);
    generalMainMenuMessageText.text = message;
    if (messageDisplayTime >= 0) {
      StartCoroutine (HideIncomingChallengeMenuNow (messageDisplayTime));
    }
  }

  public void SuccessfulPurchase (string productID) {

    int theCoinValue = -1;
    int theJemsValue = -1;

    if (productID != null) {

      switch (productID) {
        case "com.melritro.volleyvillage.coins_01":
          theCoinValue = 6200;
          break;
        case "com.melritro.volleyvillage.coins_02":
          theCoinValue = 12500;
          break;
        case "com.melritro.volleyvillage.coins_03":
          theCoinValue = 32500;
          break;
        case "com.melritro.volleyvillage.coins_04":
          theCoinValue = 70000;
          break;
        case "com.melritro.volleyvillage.coins_05":
          theCoinValue = 160000;
          break;
        case "com.melritro.volleyvillage.coins_06":
          theCoinValue = 500000;
          break;
        case "com.melritro.volleyvillage.jems_01":
          theJemsValue = 60;
          break;
        case "com.melritro.volleyvillage.jems_02":
          theJemsValue = 125;
          break;
        case "com.melritro.volleyvillage.jems_03":
          theJemsValue = 355;
          break;
        case "com.melritro.volleyvillage.jems_04":
          theJemsValue = 800;
          break;
        case "com.melritro.volleyvillage.jems_05":
          theJemsValue = 1800;
          break;
        case "com.melritro.volleyvillage.jems_06":
          theJemsValue = 5750;
          break;
      }
    }

    if (theCoinValue > -1) {
      ShowGenericMessage ("Thanks for the purchase!!!\nEnjoy your " + theCoinValue + " new coins!",3);
      Combu.CombuManager.localUser.customData ["Coins"] = int.Parse(Combu.CombuManager.localUser.customData ["Coins"].ToString()) + theCoinValue;
      Combu.CombuManager.localUser.Update ((bool a, string b) => { });
      coinsText.text = "" + Combu.CombuManager.localUser.customData["Coins"];
    }
    else {
      ShowGenericMessage ("Thanks for the purchase!!!\nEnjoy your " + theJemsValue + " new jems!",3);
      Combu.CombuManager.localUser.customData ["Jems"] = int.Parse(Combu.CombuManager.localUser.customData ["Jems"].ToString()) + theJemsValue;
      Combu.CombuManager.localUser.Update ((bool a, string b) => {});
      jemsText.text = "" + Combu.CombuManager.localUser.customData["Jems"];
    }
  }

  public void ToggleBuyCoinsMenu () {
    if (!buyCoinsMenu.activeSelf) {
      buyCoinsMenu.SetActive (true);
      buyCoinsMenu.transform.localScale = new Vector3 (1f, 0.01f, 1f);
      buyCoinsMenu.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);
      iapScript.GetCoinList ();
    }
    else {
      buyCoinsMenu.SetActive (false);
    }
  }

  public void ToggleBuyJemsMenu () {
    if (!buyJemsMenu.activeSelf) {
      buyJemsMenu.SetActive (true);
      buyJemsMenu.transform.localScale = new Vector3 (1f, 0.01f, 1f);
      buyJemsMenu.transform.DOScaleY (1f, 0.5f).SetEase (Ease.OutBack);
      iapScript.GetJemsList ();
    }
    else {
      buyJemsMenu.SetActive (false);
    }
  }

  //Wifi icons
  public void ToggleSelectIconMenu () {

    if (!selectIconMenu.activeSelf) {
      customizeMenu.SetActive (false);
      selectIconMenu.SetActive (true);
      selectIconMenu.SendMessage ("SetupIconSelections");
    }
    else {
      customizeMenu.SetActive (true);
      selectIconMenu.SetActive (false);
      StartCoroutine (SpinVillagers ());
    }
  }

  public void ToggleSelectVillagersMenu () {

    if (!selectVillagersMenu.activeSelf) {
      customizeMenu.SetActive (false);
      selectVillagersMenu.SetActive (true);
      selectVillagersMenu.SendMessage ("SetupVillagerSelections");
    }
    else {
      customizeMenu.SetActive (true);
      selectVillagersMenu.SetActive (false);
      StartCoroutine (SpinVillagers ());
    }
  }

  public void ToggleSelectLauncherMenu () {

    if (!selectLauncherMenu.activeSelf) {
      customizeMenu.SetActive (false);
      selectLauncherMenu.SetActive (true);
      selectLauncherMenu.SendMessage ("SetupLauncherSelection");
    }
    else {
      customizeMenu.SetActive (true);
      selectLauncherMenu.SetActive (false);
      StartCoroutine (SpinVillagers ());
    }
  }

  public void ToggleFeedbackMenu () {
    if (feedbackMenu.activeSelf) {
      feedbackMenu.SetActive (false);
    }
    else {
      feedbackMenu.SetActive (true);
      feedbackInputText.value = string.Empty;
      feedbackInputText.isSelected = true;
    }
  }

  public void SendFeedback (string theBody) {
    theBody = "Sender: " + Combu.CombuManager.localUser.id + "\n" + theBody;
    CombuForm feedbackForm = Combu.CombuManager.instance.CreateForm ();
    feedbackForm.AddField ("subject", "Volley Village Feeback form");
    feedbackForm.AddField ("body", theBody);
    Combu.CombuManager.instance.CallWebservice (Combu.CombuManager.instance.GetUrl ("send_email.php"), feedbackForm, (string text, string error) => {
      bool success = false;
      if (string.IsNullOrEmpty (error)) {
        Hashtable data = Combu.MiniJsonExtensions.hashtableFromJson (text);
        if (data != null) {
          if (data.ContainsKey ("success")) {
            bool.TryParse (data["success"].ToString(), out success);
            if (success) ShowGenericMessage ("The feedback was sent. Thanks!", 3);
          }
          if (!success) {
            ShowGenericMessage ("Failed to send the feedback. Please retry", 3);
            error = "" + data["message"];
          }
        }
      }
      else {
        ShowGenericMessage ("Failed to send the feedback. Please retry", 3);
      }
    });

    feedbackMenu.SetActive (false);
  }

  public void SimulatedOnlinGameTest () {
    HideMainMenuIsland ();
    gc.host = true;
    gc.ExtractVillagers (true, 0, Combu.CombuManager.localUser.customData ["selectedVillagers"].ToString());
    CryptoPlayerPrefs.SetString ("blueMascot", "mascot" + UnityEngine.Random.Range (1, 6));
    ShowVersusMenu ("Test_Opp", 7, "island0", CryptoPlayerPrefs.GetString ("blueMascot"));
    Invoke ("StartLocalGameTest", 7f);
  }

  void StartLocalGameTest () {
    gc.SelectLocalGame (true);
    HideVersusMenu ();
  }

  public void TesterAddCoins () {
  }

  IEnumerator LoadIcon (float delay = 0f, int destination = 0) {

    GameObject iconToDelete = null;
    Vector3 iconData = Vector3.zero;

    if (destination == 0) {
      iconToDelete = GameObject.Find ("iconMainMenu");
      iconData = CryptoPlayerPrefsX.GetVector3 ("selectedIcon", new Vector3 (0, 1, 1));
    }
    else if (destination == 1) {
      iconToDelete = GameObject.Find ("versusIconLeft");
      iconData = CryptoPlayerPrefsX.GetVector3 ("selectedIcon", new Vector3 (0, 1, 1));
    }
    else if (destination == 2) {
      iconToDelete = GameObject.Find ("versusIconRight");
      iconData = CryptoPlayerPrefsX.GetVector3 ("opponentIcon", new Vector3 (0, 1, 1));
    }

    if (iconToDelete != null) {
      Destroy (iconToDelete);
    }

    yield return new WaitForSeconds (delay);

    vsIconGroup = null;

    string suffix = string.Empty ;

    switch ((int)iconData.z) {
      case 1:
        suffix = "A";
        break;
      case 2:
        suffix = "B";
        break;
      case 3:
        suffix = "C";
        break;
      case 4:
        suffix = "D";
        break;
      case 5:
        suffix = "E";
        break;
    }
    vsIconGroup = Instantiate (Resources.Load ("prefabs/island" +  (int)iconData.x + "/iconGroup")) as GameObject;

    if (destination == 0) {
      vsIconGroup.name = "iconMainMenu";
      vsIconGroup.transform.parent = iconPositioner.transform;
    }
    else if (destination == 1) {
      vsIconGroup.name = "versusIconLeft";
      vsIconGroup.transform.parent = leftVersusIconGroup.transform;
    }
    else if (destination == 2) {
      vsIconGroup.name = "versusIconRight";
      vsIconGroup.transform.parent = rightVersusIconGroup.transform;
    }

    vsIconGroup.transform.localPosition = Vector3.zero;
    vsIconGroup.transform.localScale = new Vector3 (0.01f, 0.01f, 1f);
    vsIconGroup.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBack);

    yield return new WaitForFixedUpdate();

    Transform iconTransform = vsIconGroup.transform.Find ("icon");
    vsIcon = iconTransform.gameObject.GetComponent<UISprite> ();
    Transform iconShadowTransform = iconTransform.Find ("iconShadow");
    vsIconShadow = iconShadowTransform.gameObject.GetComponent<UISprite> ();

    vsIcon.spriteName = "villager" + (int)iconData.y + "_" + suffix;
    vsIconShadow.spriteName = "villager" + (int)iconData.y + "_" + suffix;
  }

  IEnumerator LoadOpponentIcon (float delay = 0f, int destination = 0) {

    GameObject iconToDelete = null;
    Vector3 iconData = Vector3.zero;

    if (destination == 0) {
      iconToDelete = GameObject.Find ("iconMainMenu");
      iconData = CryptoPlayerPrefsX.GetVector3 ("selectedIcon", new Vector3 (0, 1, 1));
    }
    else if (destination == 1) {
      iconToDelete = GameObject.Find ("versusIconLeft");
      iconData = CryptoPlayerPrefsX.GetVector3 ("selectedIcon", new Vector3 (0, 1, 1));
    }
    else if (destination == 2) {
      iconToDelete = GameObject.Find ("versusIconRight");
      iconData = CryptoPlayerPrefsX.GetVector3 ("opponentIcon", new Vector3 (0, 1, 1));
    }

    if (iconToDelete != null) {
      Destroy (iconToDelete);
    }

    yield return new WaitForSeconds (delay);

    vsIconGroup = null;

    string suffix = string.Empty ;

    switch ((int)iconData.z) {
      case 1:
        suffix = "A";
        break;
      case 2:
        suffix = "B";
        break;
      case 3:
        suffix = "C";
        break;
      case 4:
        suffix = "D";
        break;
      case 5:
        suffix = "E";
        break;
    }

    if (destination == 0) {
      vsIconGroup = Instantiate (Resources.Load ("prefabs/island" +  (int)iconData.x + "/iconGroup")) as GameObject;
      vsIconGroup.name = "iconMainMenu";
      vsIconGroup.transform.parent = iconPositioner.transform;
    }
    else if (destination == 1) {

      vsIconGroup = Instantiate (Resources.Load ("prefabs/island" +  (int)iconData.x + "/iconGroup")) as GameObject;
      vsIconGroup.name = "versusIconLeft";
      vsIconGroup.transform.parent = leftVersusIconGroup.transform;
    }
    else if (destination == 2) {
      vsIconGroup = Instantiate (Resources.Load ("prefabs/island" +  (int)iconData.x + "/opponentIconGroup")) as GameObject;
      vsIconGroup.name = "versusIconRight";
      vsIconGroup.transform.parent = rightVersusIconGroup.transform;
    }

    vsIconGroup.transform.localPosition = Vector3.zero;
    vsIconGroup.transform.localScale = new Vector3 (0.01f, 0.01f, 1f);
    vsIconGroup.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBack);

    yield return new WaitForFixedUpdate();

    Transform iconTransform = vsIconGroup.transform.Find ("icon");

    if (destination != 2) {
      vsIcon = GameObject.Find ("icon").GetComponent<UISprite> ();
      vsIconShadow = GameObject.Find ("iconShadow").GetComponent<UISprite> ();
    }
    else {
      vsIcon = GameObject.Find ("opponentIcon").GetComponent<UISprite> ();
      vsIconShadow = GameObject.Find ("opponentIconShadow").GetComponent<UISprite> ();
    }

    vsIcon.spriteName = "villager" + (int)iconData.y + "_" + suffix;
    vsIconShadow.spriteName = "villager" + (int)iconData.y + "_" + suffix;
  }

  public void IconPressed () {
    mainMenuIsland.SetActive (false);
    customizeMenu.SetActive (true);
    ToggleSelectIconMenu ();
    mainMenuElements.SetActive (false);
    mainMenuBaseElements.SetActive (false);
  }

  public void ToggleCreditsMenu () {
    if (creditsMenu.activeSelf) {
      creditsMenu.SetActive (false);
    }
    else {
      creditsMenu.SetActive (true);
    }
  }

  public void ToggleNewsMenu () {
    if(newsGroup.activeSelf) {
      newsGroup.SetActive (false);
    }
    else {
      newsGroup.SetActive (true);
    }
  }

  private static int passNumber = 1;
  private static int passKeyword1 = 2;
  private static int passKeyword2 = 3;
  private static int passKeyword3 = 4;
  private static int passKeyword4 = 5;
  private static int passKeyword5 = 6;


  public void ShowMelriTroPrivacyPolicy() {
    Application.OpenURL ("https://www.melritro.com/vv/privacyPolicy.html");
  }

  public void RequestUnityPrivacyPolicy () {
    DataPrivacy.FetchPrivacyUrl (OnURLReceived, OnUnityFailure);
  }

  void OnURLReceived(string theURL) {
    Application.OpenURL (theURL);
  }

  void OnUnityFailure (string error) {
    ShowGenericMessage ("Failed to load the Unity Privacy Policy. Please try again later.", 3);
  }

  public void TogglePrivacyPolicyMenu () {
    if (privacyPolicyMenu.activeSelf) {
      optionsMenu.SetActive (true);
      privacyPolicyMenu.SetActive (false);
    }
    else {
      optionsMenu.SetActive (false);
      privacyPolicyMenu.SetActive (true);
    }
  }

  public void ToggleDeleteAccountMenu() {
    if (deleteAccountMenu.activeSelf) {
      privacyPolicyMenu.SetActive (true);
      deleteAccountMenu.SetActive (false);
    }
    else {
      privacyPolicyMenu.SetActive (false);
      deleteAccountMenu.SetActive (true);
    }

  }
}
