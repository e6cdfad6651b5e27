/*
 * Works out what happens when a fired cannonball lands. CannonBallHit takes the shooter's colour
 * (1 for red, -1 for blue), the landing point and the name of the object struck. It switches on
 * that name to play smoke, explosions, splashes and sounds, to damage buildings, destroy side
 * props, grant a crate power-up, or end the game when a gun tower falls. It reads and changes
 * state shared across the partial class: building health and counts, shield flags, power-up
 * fields, the launcher touch objects that get a hit or miss animation message, and the village
 * groups that get a CannonHit broadcast. After most cases a side's tower force field is dropped
 * once that side is down to one active building, and only then can the gun tower take damage.
 * ResendCannonBallHit sends a landing through the same path again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;
using System;

using UnityEngine.UI;

public partial class gameController : MonoBehaviour {
	// Round state
	private float redAimPower;
	private float redAimAngle;
	private float blueAimPower;
	private float blueAimAngle;
	public string redAimShotType;
	public string blueAimShotType;
	private int redShotsAtTarget;
	private int blueShotsAtTarget;
	private int redItemTarget = -1;
	private int blueItemTarget = -1;
	private bool nh;
	private bool redIsAiming;
	private bool blueIsAiming;
	private bool toldOpponentWeQuit;
	private bool botRepairRunning;
	private bool ns;
	/// <summary>
	/// Set true by the closing check in CannonBallHit when the red force field is switched off.
	/// Nothing in that method sets it back to false.
	/// </summary>
	private bool redShieldDown;
	private bool blueShieldDown;
	private float redSideItemsDestroyed;
	private float blueSideItemsDestroyed;
	public GameObject tnetRFCobject;
	/// <summary>
	/// Copied from nextPowerUpType when a crate is hit, just before ActivatePowerUp runs.
	/// </summary>
	private int activePowerUpType;
	private int activePowerUpSide;
	private float powerUpEndTime;
	private double onlinePowerUpEndTime;
	private int leftFogActive;
	private int rightFogActive;
	private int botSkillTier;
	private bool leveledUp;

	// Audio
	public AudioSource audioCenter;
	public AudioSource audioLeft;
	public AudioSource audioRight;
	public AudioSource hexagon;
	public AudioSource music;
	public AudioClip music_lose;
	public AudioClip music_win;
	public AudioClip[] musicTracks;
	public AudioClip snd_explode;
	public AudioClip snd_forcefield;
	public AudioClip snd_ground;
	public AudioClip snd_hit;
	public AudioClip snd_splat;
	/// <summary>
	/// Water splashes play through splashCenter near the middle and through splashLeft or
	/// splashRight beyond x = -10 or x = 10. Each gets a random pitch between 0.9 and 1.1 before it
	/// plays.
	/// </summary>
	public AudioSource splashCenter;
	public AudioSource splashLeft;
	public AudioSource splashRight;

	// Online / multiplayer / networking
	public GameObject cancelMultiplayerButton;
	public combu combuScript;
	public GameObject friendsMenuGUI;
	private int guest;
	private bool guestBuildingsPlaced;
	public UISprite guestSprite;
	/// <summary>
	/// Decides which village group hears of a landing. Offline, both groups get CannonHit
	/// broadcasts. Online, the host sends them only to redVillagers and the guest only to
	/// blueVillagers.
	/// </summary>
	public bool host;
	private bool hostBuildingsPlaced;
	public GameObject mpChooseSideText;
	public GameObject mpCountdownMenu;
	public UILabel mpCountdownText;
	private bool mpCountingDown;
	public GameObject multiplayerMenuGUI;
	public UILabel multiplayerMenuText;
	public bool onlineGame;
	public GameObject onlineGameOverGUI;
	private bool onlineGameStarting;
	public bool onlineSimulated;
	public long onlineStartTime;
	private bool onlineStateFlag;
	public GameObject onlineYouLostBG;
	public GameObject onlineYouLostText;
	public GameObject onlineYouWonBG;
	public GameObject onlineYouWonText;
	public long opponentCrateTime;
	public int opponentID;
	public string opponentName;
	private bool opponentQuit;
	public GameObject opponentQuitText;
	public bool randomMatch;
	public tnetHolder tnet;
	public tnetMultiplayer tnetMultiplayerScript;
	public GameObject tnetRFCprefab;
	public tnetRFC tnetRFCscript;
	public bool wifiGame;

	// Power-ups & crates
	private int nextPowerUpSide;
	/// <summary>
	/// Handed to activePowerUpType at the moment a crate is hit.
	/// </summary>
	private int nextPowerUpType;
	private bool powerupActive;
	public GameObject powerUpFogAltLeft;
	public GameObject powerUpFogAltRight;
	public GameObject powerUpFogLeft;
	public GameObject powerUpFogRight;
	/// <summary>
	/// The two crate groups. A crate hit grants a power-up only while at least one of them is
	/// active, and both are hidden right after.
	/// </summary>
	public GameObject powerUpGroupLeft;
	public GameObject powerUpGroupRight;
	public GameObject powerUpIconFogLeft;
	public GameObject powerUpIconFogRight;
	public GameObject powerUpIconSleepLeft;
	public GameObject powerUpIconSleepRight;
	public GameObject powerUpIconSpeedUpLeft;
	public GameObject powerUpIconSpeedUpRight;
	public GameObject powerUpIslandLeft;
	public GameObject powerUpIslandRight;
	public GameObject powerUpMeterGroupLeft;
	public GameObject powerUpMeterGroupRight;
	public ParticleSystem powerUpPoofLeft;
	public ParticleSystem powerUpPoofRight;
	public GameObject powerUpSleepAltLeft;
	public GameObject powerUpSleepAltRight;
	public GameObject powerUpSleepLeft;
	public GameObject powerUpSleepRight;
	public GameObject powerUpSpeedAltLeft;
	public GameObject powerUpSpeedAltRight;
	public GameObject powerUpSpeedLeft;
	public GameObject powerUpSpeedRight;
	public UILabel powerUpTimertextLeft;
	public UILabel powerUpTimertextRight;

	// Game mode / match state flags
	private bool aiCanRepair;
	private string blueChosenIsland;
	/// <summary>
	/// Chooses which coroutine a crate hit starts: PowerUpGoneForRed when true, PowerUpGoneForBlue
	/// when false, whichever colour fired.
	/// </summary>
	private bool bluePlayer;
	private bool blueSleepingActive;
	public int currentIsland;
	public bool demoGame;
	public int difficulty;
	/// <summary>
	/// When false, most landings fall back to smoke and sound. Props and buildings take no damage,
	/// crates grant nothing, and launcher hit or miss messages are skipped.
	/// </summary>
	public bool gameActive;
	private bool gameOver;
	private bool hardGameSelected;
	public bool local2PlayerGame;
	public int numberOfPlayers;
	public bool pregameActive;
	public string redChosenIsland;
	private bool redPlayer;
	private bool redSleepingActive;
	public bool singlePlayerGame;
	public float unPauseTime;
	private int winner;

	// Villagers / builders / mascots
	public GameObject blueMascotObject;
	public GameObject blueRebuilderSelectButton;
	public GameObject blueRebuildStats;
	public GameObject blueVillager1;
	public GameObject blueVillager2;
	public GameObject blueVillager3;
	public GameObject blueVillager4;
	/// <summary>
	/// Receives CannonHit with the landing point packed into a Vector4 whose w is 0.
	/// DontRequireReceiver lets the broadcast pass children that have no such method without an
	/// error.
	/// </summary>
	public GameObject blueVillagers;
	public GameObject losingVillagersGroup;
	public GameObject losingVillagersObject;
	public UILabel losingVillagersText;
	public GameObject redMascotObject;
	public GameObject redRebuilderSelectButton;
	public GameObject redRebuildStats;
	public GameObject redVillager1;
	public GameObject redVillager2;
	public GameObject redVillager3;
	public GameObject redVillager4;
	/// <summary>
	/// Red counterpart, told of landings on the right island, on red props and on red buildings.
	/// </summary>
	public GameObject redVillagers;
	public GameObject selectBlue;
	public UILabel selectBlueBuilders;
	public GameObject selectRed;
	public UILabel selectRedBuilders;
	public int totalBlueBuilders;
	public UILabel totalBlueBuildersText;
	public int totalRedBuilders;
	public UILabel totalRedBuildersText;
	public GameObject unlockCardVillager;
	public Vector4 villagerData1C;
	public Vector4 villagerData2C;
	public Vector4 villagerData3C;
	public Vector4 villagerData4C;
	public Vector4 villagerData5C;
	public GameObject winningVillagersObject;
	public UILabel winningVillagersText;

	// Launchers, cannonballs, aiming & targets
	public GameObject blueArrow;
	public GameObject blueArrowGroup;
	public cannonball[] blueCannonBallColliderScripts;
	public GameObject[] blueCannonBallGroups;
	/// <summary>
	/// Set true by CannonBallHit for every landing whose shooter value is not 1. The method never
	/// resets it.
	/// </summary>
	public bool blueCannonBallHit;
	public cannonball[] blueCannonBallScripts;
	public bool blueIsReloading;
	public GameObject blueLauncher;
	/// <summary>
	/// Plays "lose" or "winIntro" when a gun tower falls.
	/// </summary>
	public Animator blueLauncherAnim;
	public GameObject blueLauncherOffset;
	public GameObject blueLauncherRotation;
	private int blueLauncherType;
	/// <summary>
	/// Indexed by hex slot through blueBuildingsHex. The slot's z times 100, cast to int, is the
	/// first argument to that building's effect calls; a slot at z = 0.5 gives 50.
	/// </summary>
	public Vector3[] bluePositions;
	public float blueReloadValue;
	public GameObject blueSideItemGroup;
	public int[] blueSideItemPosition;
	/// <summary>
	/// Nine props, addressed by name. One1 to One3 map to 0 to 2, Two1 to Two3 to 3 to 5, and
	/// Three1 to Three3 to 6 to 8.
	/// </summary>
	public GameObject[] blueSideItems;
	public int[] blueTargetList;
	public Quaternion[] blueTargets;
	public Vector2[] cannonBallLong;
	public Vector2[] cannonBallShort;
	public Quaternion[] cliffHexPositions;
	private int currentBlueTarget;
	private int currentRedTarget;
	/// <summary>
	/// Marker moved to a blue ball's landing point on either island, only while the round is
	/// active.
	/// </summary>
	public GameObject hitPointBlue;
	public GameObject hitPointRed;
	public launcherControl launcherControlLeftScript;
	public launcherControl launcherControlRightScript;
	/// <summary>
	/// Blue's launcher. PlayIdleArmedHit and PlayIdleArmedMiss reach it by SendMessage with default
	/// options, so a missing receiver method is reported as an error.
	/// </summary>
	public GameObject launcherTouchLeft;
	public Collider launcherTouchLeftCollider;
	/// <summary>
	/// Red's launcher. Tutorial target and missedCollider landings send their messages here whoever
	/// fired.
	/// </summary>
	public GameObject launcherTouchRight;
	public Collider launcherTouchRightCollider;
	public GameObject redArrow;
	public GameObject redArrowGroup;
	public cannonball[] redCannonBallColliderScripts;
	public GameObject[] redCannonBallGroups;
	/// <summary>
	/// Set true by CannonBallHit for every red landing (first == 1). The method never resets it.
	/// </summary>
	public bool redCannonBallHit;
	public cannonball[] redCannonBallScripts;
	public bool redIsReloading;
	public GameObject redLauncher;
	public Animator redLauncherAnim;
	public GameObject redLauncherOffset;
	public GameObject redLauncherRotation;
	private int redLauncherType;
	/// <summary>
	/// Red hex slot positions. Their z is multiplied by -100, so a slot at z = -0.25 gives an
	/// effect argument of 25.
	/// </summary>
	public Vector3[] redPositions;
	public Vector3[] redPosOnePlayer;
	public float redReloadValue;
	public GameObject redSideItemGroup;
	public int[] redSideItemPosition;
	public GameObject[] redSideItems;
	public int[] redTargetList;
	public Quaternion[] redTargets;
	public GameObject rightReloadMeterObject;
	public UIWidget rightReloadMeterWidget;
	public Quaternion[] targetLoc;
	public GameObject turretOffset;
	public GameObject tutorialArrow;
	/// <summary>
	/// Hidden by any ball that lands on it, even in an inactive round.
	/// </summary>
	public GameObject tutorialTarget;
	public GameObject unlockCardLauncher;

	// Buildings, island layout, repair & shields
	public int[] allBuildingInfo;
	public bool[] blueBricks;
	/// <summary>
	/// Index 0 is the gun tower and 1 to 9 are the other buildings. CannonBallHit treats a red hit
	/// on a slot at -1 as a miss, and the gun tower ends the game only when it is lowered to
	/// exactly 0.
	/// </summary>
	public int[] blueBuildingHealth;
	/// <summary>
	/// Once this equals 1, the closing check in CannonBallHit drops the blue force field.
	/// Destroying the gun tower sets it to 0.
	/// </summary>
	public int blueBuildingsActive;
	public GameObject[] blueBuildingsGroup;
	/// <summary>
	/// Maps building index to hex slot in bluePositions.
	/// </summary>
	public int[] blueBuildingsHex;
	public int blueBuildingToRepair = -1;
	public int[] blueCompleted;
	public Collider blueRepairCollider;
	public Material blueRepairIconMaterial;
	public GameObject blueRepairIconObject;
	public GameObject blueRepairStatusObject;
	public GameObject blueRepairStatusSlider;
	public int[] blueTileNumber;
	/// <summary>
	/// While active, red shots at B_gunTower only make smoke. Its activeSelf is also the guard that
	/// keeps the shield drop from running twice.
	/// </summary>
	public GameObject blueTowerForceField;
	public SpriteRenderer[] blueTowerForceFieldLayers;
	public GameObject cliffLeftBase;
	public GameObject cliffLeftGroup;
	public GameObject cliffRightBase;
	public GameObject cliffRightGroup;
	public bool[] redBricks;
	public int[] redBuildingHealth;
	public int redBuildingsActive;
	public GameObject[] redBuildingsGroup;
	public int[] redBuildingsHex;
	public int redBuildingToRepair = -1;
	public int[] redCompleted;
	public Collider redRepairCollider;
	public Material redRepairIconMaterial;
	public GameObject redRepairIconObject;
	public GameObject redRepairStatusObject;
	public GameObject redRepairStatusSlider;
	public int[] redTileNumber;
	public GameObject redTowerForceField;
	public SpriteRenderer[] redTowerForceFieldLayers;
	public UILabel shieldsLeftText;
	public GameObject shieldsMenuBlue;
	public GameObject shieldsMenuRed;
	public UILabel shieldsRightText;
	public Quaternion[] tileGridLocation;

	// Effects, environment & rendering
	public GameObject bigWaterSplash;
	public ParticleSystem bigWaterSplashParticles;
	public GameObject blueExplosion;
	public SpriteRenderer[] blueExplosionElements;
	public ParticleSystem blueExplosionParticles;
	public GameObject blueHit;
	public SpriteRenderer blueHitElements;
	public ParticleSystem blueHitParticles;
	public SpriteRenderer blueHitSmoke;
	/// <summary>
	/// Receives JumpTheShark with the shark's number, taken from the last character of its name (1
	/// to 4).
	/// </summary>
	public GameObject blueSharks;
	public GameObject blueSmoke;
	public SpriteRenderer blueSmokeElements;
	public ParticleSystem blueSmokeParticles;
	public GameObject blueWaterSplash;
	public SpriteRenderer[] blueWaterSplashElements;
	public ParticleSystem blueWaterSplashParticles;
	public Quaternion[] hexQuads;
	public GameObject highQualityOcean;
	public GameObject leftFogBank;
	public GameObject leftFogBank2P;
	public GameObject leftFogBankTransp;
	public GameObject lightController;
	public GameObject lowQualityOcean;
	public GameObject ocean;
	public GameObject redExplosion;
	public SpriteRenderer[] redExplosionElements;
	public ParticleSystem redExplosionParticles;
	public GameObject redHit;
	public SpriteRenderer redHitElements;
	public ParticleSystem redHitParticles;
	public SpriteRenderer redHitSmoke;
	public GameObject redSharks;
	public GameObject redSmoke;
	public SpriteRenderer redSmokeElements;
	public ParticleSystem redSmokeParticles;
	public GameObject redWaterSplash;
	public SpriteRenderer[] redWaterSplashElements;
	public ParticleSystem redWaterSplashParticles;
	public GameObject rightFogBank;
	public GameObject rightFogBank2P;
	public GameObject rightFogBankTransp;
	public int sortingFixer;
	public GameObject warningLight;

	// Camera
	public GameObject mmCameraObject;
	public Camera myCamera;
	public GameObject myCameraController;
	public GameObject myCameraObject;
	public GameObject playerGroupLeft;
	public GameObject playerGroupRight;
	public GameObject vsCameraObject;

	// UI: menus, texts, buttons, messages (NGUI objects/labels)
	public UILabel blueCoinTotalText;
	public GameObject blueCoinTotalTextObject;
	public GameObject blueGroup;
	public guestButton calvinButton;
	public GameObject chooseResponseText;
	public UILabel deletemeText;
	public GameObject demoGameMenu;
	public guestButton fireButton;
	public GameObject gameOverBG;
	public GameObject gameOverButton;
	public GameObject gameOverGUI;
	public UILabel gameOverText;
	public UILabel gameOverText2;
	public UILabel gameOverText3;
	public UILabel gameOverText5;
	public GameObject gameOverTextObject;
	public GameObject gameOverTextObject2;
	public GameObject gameOverTextObject3;
	public GameObject gameOverTextObject5;
	public GameObject gamePlayGUI;
	public Collider generalMainMenuCollider;
	public GameObject generalMessageBG;
	public GameObject generalMessageGroup;
	public GameObject generalMessageObject;
	public UILabel generalMessageText;
	private bool gotGeneralMessageConfirm;
	public GameObject howToPlayMenu;
	public GameObject leftPlayerCoinsgroup;
	public GameObject leftPlayerGUI;
	public GameObject leftPlayerLargeBG;
	public GameObject leftPlayerSmallBG;
	public GameObject levelUpMenu;
	public UILabel levelUpValue;
	public GameObject mainMenuGUI;
	public GameObject mainMenuIsland;
	public guestButton nessieButton;
	public GameObject pauseGameButton;
	public Material quitButtonMaterial;
	public GameObject quitNoButton;
	public GameObject quitOptionsMenu;
	public GameObject quitYesButton;
	public GameObject readySetFireObject;
	public UILabel readySetFireText;
	public UILabel redCoinTotalText;
	public GameObject redCoinTotalTextObject;
	public GameObject redGroup;
	public GameObject responseDisrespectButton;
	public GameObject responseNeutralButton;
	public GameObject responseRespectButton;
	public GameObject rightButtonsObject;
	public UIWidget rightButtonsWidget;
	public GameObject rightPlayerCoinsgroup;
	public GameObject rightPlayerGUI;
	public GameObject rightPlayerLargeBG;
	public GameObject rightPlayerSmallBG;
	public guestButton sonnyButton;
	public GameObject unlockCardIcon;
	public villagerMenuVersion vsBlueScript;
	public GameObject vsGroup;
	public GameObject vsMenu;
	public villagerMenuVersion vsRedScript;
	public GameObject vsRotator;
	public GameObject winningChestObject;
	public UISprite winningChestSprite;
	public GameObject winningCoinsObject;
	public UILabel winningCoinsText;
	public GameObject winningDestructionCoinsObject;
	public UILabel winningDestructionCoinsText;
	public GameObject winningMenu;
	public GameObject winningNewCoinsObject;
	public UILabel winningNewCoinsText;

	/// <summary>
	/// Handles one landing. first is 1 for a red ball and -1 for a blue one, and some branches test
	/// for 1 while others test for -1. hitName is the exact name of the object struck. Cases that
	/// return early skip the force-field check at the end.
	/// </summary>
	public void CannonBallHit(int first, Vector3 hitPosition, string hitName, Vector3 fromPosition)
	{
		// The landed flag for the colour is set before anything else, even for a null name or an
		// inactive round. Here any value other than 1 counts as blue.
		if (first == 1) {redCannonBallHit = true;}
		else {blueCannonBallHit=true;}

		// A null name skips the switch and goes to the smoke fallback at the bottom. The shield
		// check still runs after it.
		if (hitName!=null){
			// Names are matched exactly, case included. Any name not listed falls to default.
			switch (hitName){
			case "crateRightGroup" :
			case "crateLeftGroup" :
				// A crate pays out only while the round is active and a crate group is still
				// showing. A ball that arrives after both groups are hidden takes the smoke branch
				// instead.
				if ((gameActive)&&(powerUpGroupLeft.activeSelf||powerUpGroupRight.activeSelf))
				{
					// The coroutine is chosen from bluePlayer, not from the colour that fired.
					if (!bluePlayer) {StartCoroutine(PowerUpGoneForBlue());}
					else {StartCoroutine(PowerUpGoneForRed());}

					// The building explosion plays at the struck crate group's position. The ball
					// explosion, activePowerUpSide and the hit animation follow the shooter.
					if (hitName == "crateRightGroup"){
						if (first == 1) {
							// activePowerUpSide records who took the crate: 1 for red and -1 for blue. The code
							// after this reads it when granting the power-up.
							activePowerUpSide = 1;
							RedCannonBallExplosion(0,hitPosition);
							RedBuildingExplosionPlay(0,powerUpGroupRight.transform.position);
							if (gameActive) {launcherTouchRight.SendMessage("PlayIdleArmedHit");}
						}
						else {
							activePowerUpSide = -1;
							BlueCannonBallExplosion(0,hitPosition);
							BlueBuildingExplosionPlay(0,powerUpGroupRight.transform.position);
							if (gameActive) {launcherTouchLeft.SendMessage("PlayIdleArmedHit");}
						}
					} else {
						if (first == 1) {
							activePowerUpSide = 1;
							RedCannonBallExplosion(0,hitPosition);
							RedBuildingExplosionPlay(0,powerUpGroupLeft.transform.position);
							if (gameActive) {launcherTouchRight.SendMessage("PlayIdleArmedHit");}
						}
						else {
							activePowerUpSide = -1;
							BlueCannonBallExplosion(0,hitPosition);
							BlueBuildingExplosionPlay(0,powerUpGroupLeft.transform.position);
							if (gameActive) {launcherTouchLeft.SendMessage("PlayIdleArmedHit");}
						}

					}



					audioCenter.PlayOneShot (snd_hit);
					// DOTween calls DelayHitSound with each value between 0 and 1 over 0.1
					// seconds.
					DOTween.To(x=>DelayHitSound(x), 0, 1, 0.1f);

					// The power-up is granted before the crates are hidden, while activePowerUpSide still holds
					// this shot's colour.
					activePowerUpType = nextPowerUpType;
					ActivatePowerUp ();

					// Both crates are hidden together, so hitting either one ends the offer on
					// both sides.
					powerUpGroupLeft.SetActive(false);
					powerUpGroupRight.SetActive(false);

				} else {

					// Round inactive or no crate showing: smoke in the shooter's colour with
					// argument 0. The sound always plays on audioRight, whichever crate was hit.
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}

					audioRight.PlayOneShot (snd_hit);
				}

				break;

			case "islandLeft" : 

				// Ground impact sound plays on the left source whoever fired.
				audioLeft.PlayOneShot (snd_ground);
				int leftZBand = 0; 
				// The z position is mapped to an even band from 0 to 16, with lower z giving a
				// higher number. For example, z = -5 lies between -7.9 and -4, so leftZBand = 10, and z =
				// 20 gives 0. The band is passed as the first argument to the smoke effect.
				if (hitPosition.z < -19f) {leftZBand=16;}
				else if (hitPosition.z < -12f) {leftZBand=14;}
				else if (hitPosition.z < -7.9) {leftZBand=12;}
				else if (hitPosition.z < -4f) {leftZBand=10;}
				else if (hitPosition.z < 0f) {leftZBand=8;}
				else if (hitPosition.z < 5.6) {leftZBand=6;}
				else if (hitPosition.z < 9.8) {leftZBand=4;}
				else if (hitPosition.z < 15.8) {leftZBand=2;}
				else {leftZBand=0;}

				// The smoke uses the z band, and it and the landing marker follow the shooter.
				// hitPointRed is shown and moved only while the round is active.
				if (first == 1) {
					RedCannonBallSmoke (leftZBand, hitPosition);
					if (gameActive) {
						hitPointRed.SetActive(true);
						hitPointRed.transform.position = hitPosition;
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
					}
				}
				if (first == -1) {
					BlueCannonBallSmoke (leftZBand, hitPosition);
					if (gameActive) {
						hitPointBlue.SetActive(true);
						hitPointBlue.transform.position = hitPosition;
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
					}
				}
				// Left-island landings go to blueVillagers offline, or online only on the guest.
				// The broadcast happens whether or not the round is active.
				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					break;

			case "islandRight" : 

				// Right-island ground sound, for either colour.
				audioRight.PlayOneShot (snd_ground);

				int rightZBand = 0; 
				// The bands differ from the left island's. Only z from 5.2 up to just below 5.6
				// gives rightZBand = 4. For example, z = 3 gives 6 and z = 10 gives 2.
				if (hitPosition.z < -19.3) {rightZBand=16;}
				else if (hitPosition.z < -12.9) {rightZBand=14;}
				else if (hitPosition.z < -10.8) {rightZBand=12;}
				else if (hitPosition.z < -5.4) {rightZBand=10;}
				else if (hitPosition.z < 0.8) {rightZBand=8;}
				else if (hitPosition.z < 5.2) {rightZBand=6;}
				else if (hitPosition.z < 5.6) {rightZBand=4;}
				else if (hitPosition.z < 15.2) {rightZBand=2;}
				else {rightZBand=0;}

				// Same handling as the left island, with the right island's bands and the red
				// marker for a red ball.
				if (first == 1) {
					RedCannonBallSmoke (rightZBand, hitPosition);
					if (gameActive) {
						hitPointRed.SetActive(true);
						hitPointRed.transform.position = hitPosition;
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
					}
				}
				if (first == -1) {
					BlueCannonBallSmoke (rightZBand, hitPosition);
					if (gameActive) {
						hitPointBlue.SetActive(true);
						hitPointBlue.transform.position = hitPosition;
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
					}
				}
				// Right-island landings go to redVillagers offline, or online only on the host.
				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					break;

			// Red side props can only be destroyed by blue. A red ball on a red prop only smokes, as
			// in an inactive round.
			case "redSideItemOne1" :
				// A red ball or an inactive round gives smoke in the shooter's colour and no
				// damage. Only an active blue ball reaches the else branch.
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					// The index comes from the name's last character: "redSideItemOne1" gives 1,
					// and 1 - 1 = 0.
					int hit0 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit0--;
					// redSideItemsDestroyed counts red props destroyed and blueSideItemsDestroyed counts blue props destroyed. Both rise
					// only while the round is active.
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					// The ball explosion plays at the impact point and the building explosion at
					// the prop's own position.
					BlueBuildingExplosionPlay(0,redSideItems[hit0].transform.position);
					redSideItems [hit0].SetActive (false);
					audioRight.PlayOneShot (snd_splat);
					// UpdateBlueCoins runs after redSideItemsDestroyed has been incremented for
					// this prop.
					UpdateBlueCoins();
					DOTween.To(x=>DelayHitSound(x), 0, 1, 0.1f);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}
				// The broadcast sits outside both branches, so a smoke-only landing on a red prop
				// also reaches redVillagers.
				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Same handling as redSideItemOne1, with index 2 - 1 = 1.
			case "redSideItemOne2" :
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit1 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit1--;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit1].transform.position);
					redSideItems [hit1].SetActive (false);
					audioRight.PlayOneShot (snd_splat);
					UpdateBlueCoins();
					DOTween.To(x=>DelayHitSound(x), 0, 1, 0.1f);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}			
				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Same handling, with index 3 - 1 = 2, the last of the One props.
			case "redSideItemOne3" :
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit2 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit2--;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit2].transform.position);
					redSideItems [hit2].SetActive (false);
					audioRight.PlayOneShot (snd_splat);
					UpdateBlueCoins();
					DOTween.To(x=>DelayHitSound(x), 0, 1, 0.1f);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}			

				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// The Two props play snd_hit rather than snd_splat and start no DelayHitSound tween.
			// The index is the digit plus 2, so "redSideItemTwo1" gives 3.
			case "redSideItemTwo1" : 
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit3 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit3 = hit3+2;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit3].transform.position);
					redSideItems [hit3].SetActive (false);
					UpdateBlueCoins();
					audioRight.PlayOneShot (snd_hit);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}			

				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 2 + 2 = 4.
			case "redSideItemTwo2" : 
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit4 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit4= hit4+2;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit4].transform.position);
					redSideItems [hit4].SetActive (false);
					UpdateBlueCoins();
					audioRight.PlayOneShot (snd_hit);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}			

				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 3 + 2 = 5.
			case "redSideItemTwo3" : 
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit5 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit5= hit5+2;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit5].transform.position);
					redSideItems [hit5].SetActive (false);
					UpdateBlueCoins();
					audioRight.PlayOneShot (snd_hit);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}				

				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// The Three props add 5 to the digit, so "redSideItemThree1" gives 6 and Three3 gives
			// 8, the last of nine slots.
			case "redSideItemThree1" : 
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit6 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit6 = hit6+5;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit6].transform.position);
					redSideItems [hit6].SetActive (false);
					UpdateBlueCoins();
					audioRight.PlayOneShot (snd_hit);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}			
				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 2 + 5 = 7. Handling matches the Two props.
			case "redSideItemThree2" :
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit7 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit7 = hit7+5;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit7].transform.position);
					redSideItems [hit7].SetActive (false);
					UpdateBlueCoins();
					audioRight.PlayOneShot (snd_hit);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}
				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 3 + 5 = 8.
			case "redSideItemThree3" : 
				if (!gameActive || first == 1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioRight.PlayOneShot (snd_hit);
				} else {
					int hit8 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit8 = hit8+5;
					redSideItemsDestroyed++;

					BlueCannonBallExplosion(0,hitPosition);
					BlueBuildingExplosionPlay(0,redSideItems[hit8].transform.position);
					redSideItems [hit8].SetActive (false);
					UpdateBlueCoins();
					audioRight.PlayOneShot (snd_hit);

					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
					}
				}

				if ((!onlineGame) || (host)){
					redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Blue side props can only be taken out by red, and the payout goes through
			// UpdateRedCoins. A blue ball on a blue prop only smokes, as in an inactive round.
			case "blueSideItemOne1" :
				// Mirror of the red props. A blue ball or an inactive round only smokes, and an
				// active red ball destroys the prop and credits red through UpdateRedCoins.
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
					// For the blue "One" props only, an inactive round (or blue's own ball) returns here. That skips
					// the villager broadcast and the shield check at the end of the method.
					return;
				} else {
					// "blueSideItemOne1" gives 1 - 1 = 0 in blueSideItems.
					int hit9 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit9--;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit9].transform.position);
					blueSideItems [hit9].SetActive (false);
					// This tween runs from 0 to -1, while the red props and the crate tween to 1,
					// so DelayHitSound receives negative values here.
					DOTween.To(x=>DelayHitSound(x), 0, -1, 0.1f);


					audioLeft.PlayOneShot (snd_splat);
					UpdateRedCoins();
					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}
				// For the One props only the destroy branch gets here, because the smoke branch
				// has already returned.
				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					break;

			// Index 2 - 1 = 1, with the same early return on the smoke branch.
			case "blueSideItemOne2" : 
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
					return;
				} else {
					int hit10 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit10--;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit10].transform.position);
					blueSideItems [hit10].SetActive (false);

					DOTween.To(x=>DelayHitSound(x), 0, -1, 0.1f);

					audioLeft.PlayOneShot (snd_splat);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 3 - 1 = 2, with the same early return.
			case "blueSideItemOne3" :
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
					return;
				} else {
					int hit11 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit11--;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit11].transform.position);
					blueSideItems [hit11].SetActive (false);

					DOTween.To(x=>DelayHitSound(x), 0, -1, 0.1f);

					audioLeft.PlayOneShot (snd_splat);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Two props take the digit plus 2, giving 3 to 5. Unlike the One props, the smoke
			// branch falls through to the broadcast and the shield check.
			case "blueSideItemTwo1" : 
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
				} else {
					int hit12 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit12 = hit12+2;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit12].transform.position);
					blueSideItems [hit12].SetActive (false);
					// snd_hit rather than snd_splat, and no delayed tween, as on the red Two
					// props.
					audioLeft.PlayOneShot (snd_hit);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}			

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 2 + 2 = 4.
			case "blueSideItemTwo2" :
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
				} else {
					int hit13 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit13 = hit13+2;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit13].transform.position);
					blueSideItems [hit13].SetActive (false);
					audioLeft.PlayOneShot (snd_hit);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}			

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 3 + 2 = 5.
			case "blueSideItemTwo3" :
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
				} else {
					int hit14 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit14 = hit14+2;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit14].transform.position);
					blueSideItems [hit14].SetActive (false);
					audioLeft.PlayOneShot (snd_hit);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}				

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Three props take the digit plus 5, giving 6 to 8, and follow the Two pattern.
			case "blueSideItemThree1" :
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
				} else {
					int hit15 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit15 = hit15+5;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit15].transform.position);
					blueSideItems [hit15].SetActive (false);
					audioLeft.PlayOneShot (snd_hit);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}				

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 2 + 5 = 7.
			case "blueSideItemThree2" :
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
				} else {
					int hit16 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit16 = hit16+5;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit16].transform.position);
					blueSideItems [hit16].SetActive (false);
					audioLeft.PlayOneShot (snd_hit);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}				

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;

			// Index 3 + 5 = 8.
			case "blueSideItemThree3" :
				if (!gameActive || first == -1) {
					if (first == 1) {RedCannonBallSmoke(0,hitPosition);}
					else {BlueCannonBallSmoke(0,hitPosition);}
					audioLeft.PlayOneShot (snd_hit);
				} else {
					int hit17 = int.Parse (hitName.Substring (hitName.Length-1, 1));
					hit17 = hit17+5;
					blueSideItemsDestroyed++;

					RedCannonBallExplosion(0,hitPosition);
					RedBuildingExplosionPlay(0,blueSideItems[hit17].transform.position);
					blueSideItems [hit17].SetActive (false);
					audioLeft.PlayOneShot (snd_hit);
					UpdateRedCoins();

					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedHit");
					}
				}				

				if ((!onlineGame) || (!host)){
					blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
				break;
				//Blue Buildings

			case "B_gunTower" : 
				// A blue ball on its own tower only gets a miss animation: no effect and no sound.
				if (first == -1) {
					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				} else {
					
					// blueShieldDown turns true only once the blue shield has been removed at the end of a
					// landing. Until then red shots at the tower produce smoke and do no damage.
					if ((blueShieldDown) &&( gameActive)) {
						// Health is lowered before the zero test, and only the step that lands
						// exactly on 0 ends the game.
						blueBuildingHealth [0]--;
						// The effect argument is the tower's hex z times 100, cast to int; a slot
						// at z = 0.5 gives 50.
						RedCannonBallExplosion((int)(bluePositions [blueBuildingsHex [0]].z * 100f), hitPosition);
						if (blueBuildingHealth [0] == 0) {
							audioLeft.PlayOneShot (snd_explode);
							RedBuildingExplosionPlay((int)(bluePositions [blueBuildingsHex [0]].z * 100f), blueBuildingsGroup [0].transform.position);
							blueBuildingsGroup [0].SendMessage ("BuildingDestroyed");
							// With the count at 0, the closing shield check, which tests for 1,
							// does nothing on this landing.
							blueBuildingsActive = 0;
							UpdateRedCoins ();
							redLauncherAnim.Play ("winIntro");
							blueLauncherAnim.Play ("lose");
							// StartGameOver gets 1, the same value that marks a red ball, when
							// blue's tower falls.
							StartGameOver (1);
						} else {
							
							audioLeft.PlayOneShot (snd_hit);
							// Tower survived: hit sound, TowerHit on the building group, and the
							// hit animation while active.
							blueBuildingsGroup [0].SendMessage ("TowerHit");

							RedCannonBallExplosion((int)(bluePositions [blueBuildingsHex [0]].z * 100f), hitPosition);
							if (gameActive) {
								launcherTouchRight.SendMessage ("PlayIdleArmedHit");
							}
						}
					} else {
						// Shield still up or round inactive: smoke with the same z-based argument
						// and a ground sound. The miss animation is sent only when the shield is
						// up and the round is active.
						RedCannonBallSmoke((int)(bluePositions [blueBuildingsHex [0]].z * 100f), hitPosition);
						audioLeft.PlayOneShot (snd_ground);
						if ((!blueShieldDown) &&( gameActive)) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
					}
				}
				break;

			// All three names, plain, destroyed and alt destroyed, resolve to building index 1, so
			// a ball landing on a destroyed model is still handled against that slot.
			case "alt_B_building1_destroyed" :
			case "B_building1_destroyed" :
			case "B_building1" :
				// A blue ball, or any ball in an inactive round, gives only smoke and a ground
				// sound. The smoke is the blue variant even when red fired during an inactive
				// round.
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [1]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					
					// Villagers are told before the health test, so they hear of the hit even when
					// the slot is at -1.
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					// Health -1 takes the miss path and returns, which skips the closing shield
					// check.
					if (blueBuildingHealth [1] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [1].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [1]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						// BlueBuildingHit gets the index, the landing point and true. Here it is
						// called before ShakeLeftIsland, while the other blue building cases shake
						// first.
						BlueBuildingHit (1, hitPosition, true);
						ShakeLeftIsland ();
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Building index 2, handled the same way.
			case "alt_B_building2_destroyed" :
			case "B_building2_destroyed" :
			case "B_building2" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [2]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
						
					if (blueBuildingHealth [2] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [2].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [2]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (2, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Farm 1 uses slot 3.
			case "alt_B_farm1_destroyed" :
			case "B_farm1_destroyed" :
			case "B_farm1" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [3]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [3] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [3].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [3]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (3, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Farm 2 uses slot 4.
			case "alt_B_farm2_destroyed" :
			case "B_farm2_destroyed" :
			case "B_farm2" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [4]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [4] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [4].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [4]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (4, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Small tower 1 uses slot 5.
			case "alt_B_smallTower1_destroyed" :
			case "B_smallTower1_destroyed" :
			case "B_smallTower1" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [5]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [5] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [5].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [5]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (5, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Small tower 2 uses slot 6.
			case "alt_B_smallTower2_destroyed" :
			case "B_smallTower2_destroyed" :
			case "B_smallTower2" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [6]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [6] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [6].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [6]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (6, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Small tower 3 uses slot 7.
			case "alt_B_smallTower3_destroyed" :
			case "B_smallTower3_destroyed" :
			case "B_smallTower3" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [7]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [7] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [7].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [7]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (7, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Tower 1 uses slot 8.
			case "alt_B_tower1_destroyed" :
			case "B_tower1_destroyed" :
			case "B_tower1" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [8]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [8] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [8].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [8]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (8, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Tower 2 uses slot 9, the highest index this method touches in blueBuildingHealth.
			case "alt_B_tower2_destroyed" :
			case "B_tower2_destroyed" :
			case "B_tower2" :
				if ((first == -1)|| (!gameActive)) {
					audioLeft.PlayOneShot (snd_ground);
					BlueCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [9]].z * 100f), hitPosition);
					if ((first == -1)&&(gameActive)) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (!host)){
						blueVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (blueBuildingHealth [9] == -1 ) {
						audioLeft.PlayOneShot (snd_ground);
						blueBuildingsGroup [9].SendMessage ("BuildingHit");
						RedCannonBallSmoke ((int)(bluePositions [blueBuildingsHex [9]].z * 100f), hitPosition);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeLeftIsland ();
						BlueBuildingHit (9, hitPosition, true);
						if (gameActive) {
							launcherTouchRight.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Mirror of B_gunTower with the colours swapped. The test is first != 1, so any value
			// other than red is handled as blue.
			case "R_gunTower" : 
				if (first != 1) {
					// redShieldDown is set true only when the red shield drops. Until then blue shots at the
					// tower produce smoke only.
					if ((!redShieldDown) ||( !gameActive)) {
						audioRight.PlayOneShot (snd_ground);
						// Red slots use z times -100: a slot at z = -0.25 gives 25, the same sign
						// the blue side produces.
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [0]].z * -100f), hitPosition);
						if ((!redShieldDown)&&(gameActive)) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
					} else {
						// Lowered before the test, so only the step that reaches exactly 0
						// destroys the tower.
						redBuildingHealth [0]--;
						BlueCannonBallExplosion ((int)(redPositions [redBuildingsHex [0]].z * -100f), hitPosition);
						if (redBuildingHealth [0] == 0) {
							audioRight.PlayOneShot (snd_explode);
							BlueBuildingExplosionPlay ((int)(redPositions [redBuildingsHex [0]].z * -100f), redBuildingsGroup [0].transform.position);
							redBuildingsGroup [0].SendMessage ("BuildingDestroyed");
							redBuildingsActive = 0;
							UpdateBlueCoins ();
							// StartGameOver(-1) is called here before the launcher animations,
							// while the blue tower case plays them first.
							StartGameOver (-1);
							redLauncherAnim.Play ("lose");
							blueLauncherAnim.Play ("winIntro");
						} else {
							audioRight.PlayOneShot (snd_hit);
							redBuildingsGroup [0].SendMessage ("TowerHit");
							BlueCannonBallExplosion ((int)(redPositions [redBuildingsHex [0]].z * -100f), hitPosition);
							if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
							}
						}
					}
				} else {
					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
					break;

			// Red buildings use the same slot layout as blue: building1 at 1 through tower2 at 9.
			// The plain, destroyed and alt names share a slot.
			case "alt_R_building1_destroyed" :
			case "R_building1_destroyed" :
			case "R_building1" :
				// A red ball or an inactive round gives red smoke and a ground sound. Only an
				// active blue ball goes on to damage.
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [1]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					// Broadcast to redVillagers offline or on the host, before the health test.
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					// Health -1 counts as a miss for blue and returns, skipping the shield check.
					if (redBuildingHealth [1] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [1].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [1]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						// Red cases shake the island before calling RedBuildingHit, this one
						// included.
						ShakeRightIsland ();
						RedBuildingHit (1, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Building index 2.
			case "alt_R_building2_destroyed" :
			case "R_building2_destroyed" :
			case "R_building2" : 
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [2]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [2] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [2].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [2]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (2, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Farm 1, slot 3.
			case "alt_R_farm1_destroyed" :
			case "R_farm1_destroyed" :
			case "R_farm1" :
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [3]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [3] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [3].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [3]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (3, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Farm 2, slot 4.
			case "alt_R_farm2_destroyed" :
			case "R_farm2_destroyed" :
			case "R_farm2" :
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [4]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [4] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [4].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [4]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (4, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Small tower 1, slot 5.
			case "alt_R_smallTower1_destroyed" :
			case "R_smallTower1_destroyed" :
			case "R_smallTower1" : 
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [5]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [5] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [5].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [5]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (5, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Small tower 2, slot 6.
			case "alt_R_smallTower2_destroyed" :
			case "R_smallTower2_destroyed" :
			case "R_smallTower2" : 
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [6]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [6] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [6].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [6]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (6, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Small tower 3, slot 7.
			case "alt_R_smallTower3_destroyed" :
			case "R_smallTower3_destroyed" :
			case "R_smallTower3" :
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [7]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [7] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [7].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [7]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (7, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Tower 1, slot 8.
			case "alt_R_tower1_destroyed" :
			case "R_tower1_destroyed" :
			case "R_tower1" : 
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [8]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [8] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [8].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [8]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (8, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

			// Tower 2, slot 9.
			case "alt_R_tower2_destroyed" :
			case "R_tower2_destroyed" :
			case "R_tower2" :
				if ((first == 1)|| (!gameActive)) {
					audioRight.PlayOneShot (snd_ground);
					RedCannonBallSmoke ((int)(redPositions [redBuildingsHex [9]].z * -100f), hitPosition);
					if ((first == 1)&&(gameActive)) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				}
				else{
					if ((!onlineGame) || (host)){
						redVillagers.BroadcastMessage("CannonHit",new Vector4(hitPosition.x,hitPosition.y,hitPosition.z,0),SendMessageOptions.DontRequireReceiver);}
					if (redBuildingHealth [9] == -1 ) {
						audioRight.PlayOneShot (snd_ground);
						redBuildingsGroup [9].SendMessage ("BuildingHit");
						BlueCannonBallSmoke ((int)(redPositions [redBuildingsHex [9]].z * -100f), hitPosition);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
						}
						return;
					} else {
						ShakeRightIsland ();
						RedBuildingHit (9, hitPosition, true);
						if (gameActive) {
							launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
						}
					}
				}
				break;

				//Oceans
			case "ocean" : 
				// Each colour plays its own splash effect. The audio uses the centre source inside
				// x = -10 or x = 10 and the shooter's side source beyond it; a red ball at x = -12
				// plays splashLeft.
				if (first == 1) {
					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
					RedWaterSplash (0, hitPosition);
					if (hitPosition.x > -10f) {
						// Pitch is set again on the shared source just before Play, so each splash
						// sounds slightly different. Play restarts a source that is still playing.
						splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
						splashCenter.Play ();
					} else {
						splashLeft.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
						splashLeft.Play ();
					}
				} else {
					if (gameActive) {
						launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
					BlueWaterSplash (0, hitPosition);
						// For blue, a landing at x = 12 plays splashRight.
						if (hitPosition.x < 10f) {
						splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
						splashCenter.Play ();
					} else {
						splashRight.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
						splashRight.Play ();
					}
				}
				break;

			// A blue shark hit plays the blue splash whoever fired, and counts as a hit animation
			// for the shooter in an active round. "blueShark1" sends 1.
			case "blueShark1" : 
				blueSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				BlueWaterSplash (0, hitPosition);
				if (hitPosition.x < 10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashRight.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashRight.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Sends 2 to the blue sharks.
			case "blueShark2" : 
				blueSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				BlueWaterSplash (0, hitPosition);
				if (hitPosition.x < 10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashRight.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashRight.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Sends 3.
			case "blueShark3" : 
				blueSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				BlueWaterSplash (0, hitPosition);
				if (hitPosition.x < 10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashRight.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashRight.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Sends 4.
			case "blueShark4" :
				blueSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				BlueWaterSplash (0, hitPosition);
				if (hitPosition.x < 10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashRight.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashRight.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Red sharks use the red splash, with the centre source inside x = -10 and splashLeft
			// beyond it, whoever fired.
			case "redShark1" :
				redSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				RedWaterSplash (0, hitPosition);
				if (hitPosition.x > -10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashLeft.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashLeft.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Sends 2 to the red sharks.
			case "redShark2" :
				redSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				RedWaterSplash (0, hitPosition);
				if (hitPosition.x > -10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashLeft.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashLeft.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Sends 3.
			case "redShark3" :
				redSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				RedWaterSplash (0, hitPosition);
				if (hitPosition.x > -10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashLeft.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashLeft.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Sends 4.
			case "redShark4" :
				redSharks.BroadcastMessage("JumpTheShark",int.Parse(hitName.Substring(hitName.Length-1,1)),SendMessageOptions.DontRequireReceiver);
				RedWaterSplash (0, hitPosition);
				if (hitPosition.x > -10f) {
					splashCenter.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashCenter.Play ();
				} else {
					splashLeft.pitch = UnityEngine.Random.Range (0.9f, 1.1f);
					splashLeft.Play ();
				}
				if ((first == 1) &&  (gameActive)) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				if ((first == -1) &&  (gameActive)) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Always red smoke and the right launcher's hit animation, whichever colour fired.
			case "tutorialTarget" : 
				RedCannonBallSmoke (0, hitPosition);
				tutorialTarget.SetActive(false);
								if (gameActive) {
					launcherTouchRight.SendMessage ("PlayIdleArmedHit");
				}
				break;

			// Only the right launcher's miss animation, with no effect and no sound.
			case "missedCollider" :
				if (gameActive) {
					launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
				}
				break;

			// Any other name: smoke in the shooter's colour with argument 0, and a miss animation
			// while active.
			default :
				if (first == 1) {
					RedCannonBallSmoke (0, hitPosition);
					if (gameActive) {
						launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
					}
				} else {
					BlueCannonBallSmoke (0, hitPosition);
					if (gameActive) {
					launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
					}
				}
				break;
			}

		} else {
			// Null name: the same outcome as the default case.
			if (first == 1) {
				RedCannonBallSmoke (0, hitPosition);
				if (gameActive) {
					launcherTouchRight.SendMessage ("PlayIdleArmedMiss");
				}
			} else {
				BlueCannonBallSmoke (0, hitPosition);
				if (gameActive) {
				launcherTouchLeft.SendMessage ("PlayIdleArmedMiss");
				}
			}
		}
		// Runs after every case that does not return. Once the red side is down to one active
		// building with its field still showing, the field is hidden, redShieldDown is set and the
		// force-field sound plays. The activeSelf test keeps this from running again on later
		// landings.
		if ((redBuildingsActive == 1) && (redTowerForceField.activeSelf)) {
			redTowerForceField.SetActive (false);
			redShieldDown = true;
			audioRight.PlayOneShot (snd_forcefield);
		}
		// This is the blue counterpart. Setting blueShieldDown here is what lets red shots damage B_gunTower.
		if ((blueBuildingsActive == 1) && (blueTowerForceField.activeSelf)) {
			blueTowerForceField.SetActive (false);
			blueShieldDown = true;
			audioLeft.PlayOneShot (snd_forcefield);
		}
	}

	/// <summary>
	/// Reports the same landing once more, for a ball whose resendCollision flag is set.
	/// </summary>
	public void ResendCannonBallHit(int first, Vector3 hitPosition, string hitName, Vector3 fromPosition)
	{
		// The handler keeps no record of earlier calls, so a repeat applies its effects again. For
		// example, a second call on a red prop increments redSideItemsDestroyed and calls
		// UpdateBlueCoins again.
		CannonBallHit(first, hitPosition, hitName, fromPosition);
	}
}
