// The game's one scene as Unity loads it: the scene's scripts on objects named as the code finds
// them, their serialized fields filled as the scene held them (blank placeholders for the missing art), and the
// Resources prefabs the code loads. A reflection pass, not a per-field scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Combu;
using TNet;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	// The scene's scripts, on objects named as the code finds them (GameObject.Find, or the field that holds them).
	// Not here: scripts that live on Resources prefabs or instantiated objects (buildings, sideItem, villager, the
	// artillery cannonballs, mascots' villagerMenuVersion, tnetRFC, unlock cards, list rows); the Apple TV menu
	// (mainMenuTVOS); other scenes (phpRegisterPlayer's tester gate, reloadVVScene's reload scene); samples and
	// leftovers nothing finds (BadGuyTest, aaa_deleteme, demoScriptReference, myLeaderboard, IconSelectionManager,
	// a stale copy of launcherSelectionManager; SRF's Unselectable; 001_part's
	// effects); cosmetic scripts no field or name reaches (clouds, turn). The sharks, fog banks and the ocean (Water)
	// are the named objects the code finds, their scripts put on in Life().
	static readonly (string name, Type type)[] scripts = new[] {
		("mainMenu", typeof(mainMenu)), ("gameController", typeof(gameController)), ("tnetMultiplayer", typeof(tnetMultiplayer)),
		("combu", typeof(combu)), ("CombuManager", typeof(CombuManager)), ("InternetReachabilityVerifier", typeof(InternetReachabilityVerifier)),
		("ads", typeof(ads)), ("MyIAP", typeof(MyIAP)), ("myGameSparks", typeof(myGameSparks)),
		("friendsPage", typeof(friendsMenu)), ("selectVillagers", typeof(villagerSelectionManager)),
		("selectLauncher", typeof(launcherSelectionManager)), ("selectIconMenu", typeof(IconSelectionMenu)),
		("cannonBallMotion", typeof(cannonBallMotion)), ("keyboardControl", typeof(keyboardControl)),
		("launcherTouchLeft", typeof(launcherControl)), ("launcherTouchRight", typeof(launcherControl)),
		("tnet", typeof(tnetHolder)), ("calvinButton", typeof(guestButton)), ("fireButton", typeof(guestButton)),
		("nessieButton", typeof(guestButton)), ("sonnyButton", typeof(guestButton)),
		("layoutController", typeof(layoutController)), ("redLauncher_09_extra", typeof(layoutControlDragObjects)), // the layout editor
	}.Concat(Enumerable.Range(0, 10).SelectMany(i => new[] {
		("redCannonBallColliderScripts" + i, typeof(cannonball)), ("blueCannonBallColliderScripts" + i, typeof(cannonball)) }))
		.Concat(Enumerable.Range(0, 9).Select(i => ("layoutPiece" + i, typeof(layoutControlDragObjects)))).ToArray();

	// Plain scene objects the code finds by name (positions, goals, gears, sharks, the island editor's circles).
	static readonly string[] named = new[] { "redMascotPosition", "blueMascotPosition", "unlockCardPosition", "redRebuildStatus", "blueRebuildStatus" }
		.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "redGoal0" + i, "blueGoal0" + i, "redGear" + i, "blueGear" + i, "redShark" + i, "blueShark" + i }))
		.Concat(new[] { "ocean", "islandLeft", "islandRight" }) // the sea the losing villagers swim in, the islands a ball lands on
		.Concat(Enumerable.Range(0, 35).Select(i => "circletest" + i.ToString("00"))).ToArray();

	// Fields that name a scene object by another name.
	static readonly Dictionary<string, string> alias = new Dictionary<string, string> {
		["launcherControlLeftScript"] = "launcherTouchLeft", ["launcherControlRightScript"] = "launcherTouchRight",
		["launcherScript"] = "launcherTouchLeft", // the keyboard plays blue, the left launcher
		["selectVillagersMenu"] = "selectVillagers", ["selectLauncherMenu"] = "selectLauncher", ["friendMenu"] = "friendsPage",
		["audioMusic"] = "music", // the ads mute the game's music
		["powerUpGroupRight"] = "crateRightGroup", ["powerUpGroupLeft"] = "crateLeftGroup", // a ball lands on the crate by that name
	};

	// What the code fetches from an object besides what its field is typed as (x.GetComponent<T>()): the object had it.
	static readonly Dictionary<string, Type[]> extra = new Dictionary<string, Type[]> {
		["customizeButton"] = new[] { typeof(UISprite), typeof(Collider) }, ["leaderboardButton"] = new[] { typeof(UISprite), typeof(Collider) },
		["achievementsButton"] = new[] { typeof(UISprite), typeof(Collider) }, ["quitButton"] = new[] { typeof(UISprite), typeof(Collider) },
		["topButtons"] = new[] { typeof(UIWidget) }, ["bottomButtons"] = new[] { typeof(UIWidget) }, ["myCamera"] = new[] { typeof(TCP2_CameraDepth) },
		["friendListObject"] = new[] { typeof(UIGrid) }, ["buildingSprite"] = new[] { typeof(SpriteRenderer) },
		["responseRespectButton"] = new[] { typeof(Collider) }, ["responseNeutralButton"] = new[] { typeof(Collider) },
		["responseDisrespectButton"] = new[] { typeof(Collider) }, ["c_tiles"] = new[] { typeof(c_tile), typeof(UISprite), typeof(Collider) },
		["circletest"] = new[] { typeof(UISprite) }, ["redGear"] = new[] { typeof(Animator) }, ["blueGear"] = new[] { typeof(Animator) },
		["c_buildingColliders"] = new[] { typeof(c_buildings) },
		["tiles"] = new[] { typeof(layoutControlTilePiece), typeof(SpriteRenderer), typeof(Collider) },
	};

	// Prefab fields (assets, not scene objects) and the scripts the code expects on the copies.
	static readonly Dictionary<string, Type[]> prefabFields = new Dictionary<string, Type[]> {
		["tnetRFCprefab"] = new[] { typeof(tnetRFC) }, ["lobbyOnlinePrefab"] = new[] { typeof(TNUdpLobbyClient) },
		["lobbyLocalPrefab"] = new[] { typeof(TNUdpLobbyClient) }, ["unlockCardIcon"] = new[] { typeof(unlockCardIcons) },
		["unlockCardLauncher"] = new[] { typeof(unlockCardLaunchers) }, ["unlockCardVillager"] = new[] { typeof(unlockCardVillagers) },
		["friendNamePrefab"] = new[] { typeof(friendsSelectionButton) }, ["wifiGameSelectionObject"] = new[] { typeof(selectWiFiHost), typeof(UILabel) },
		["challengeFriendPrefab"] = new Type[0], ["leaderboardCashPrefab"] = new Type[0], ["tnetPrefab"] = new Type[0],
	};

	// Array sizes the code indexes, where not 10 (read from the loops and indexes of the code).
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int> {
		["coinPricesText"] = 6, ["jemsPricesText"] = 6, ["c_tiles"] = 35, ["loadLevelText"] = 5, ["saveLevelText"] = 5,
		["spinningVillagerSprite"] = 5, ["spinningLauncherSprite"] = 4, ["musicTracks"] = 4, ["cannonBallLong"] = 181, ["cannonBallShort"] = 181,
		["redPositions"] = 35, ["bluePositions"] = 35, ["redPosOnePlayer"] = 35, ["cliffHexPositions"] = 35, ["targetLoc"] = 35,
		["tileGridLocation"] = 35, ["redBricks"] = 35, ["blueBricks"] = 35, ["redTileNumber"] = 35, ["blueTileNumber"] = 35,
		["redCompleted"] = 35, ["blueCompleted"] = 35, ["hexQuads"] = 9, ["redSideItems"] = 9, ["blueSideItems"] = 9,
		["redSideItemPosition"] = 9, ["blueSideItemPosition"] = 9, ["allBuildingInfo"] = 42, ["redTowerForceFieldLayers"] = 2,
		["blueTowerForceFieldLayers"] = 2, ["redWaterSplashElements"] = 5, ["blueWaterSplashElements"] = 5,
		["redExplosionElements"] = 9, ["blueExplosionElements"] = 9, ["selectedVillagerIcon"] = 5,
		["tiles"] = 35,
		["redTargets"] = 12, ["blueTargets"] = 12,
	};

	// Objects the scene holds hidden: the code only ever shows them (the offline button, the menus it toggles open).
	static readonly string[] hidden = { "offlineButton", "friendsPage", "selectVillagers", "selectLauncher", "selectIconMenu",
		"buyCoinsMenu", "buyJemsMenu", "creditsMenu", "privacyPolicyMenu",
		"customizeMenu", "saveLevelMenu", "loadLevelMenu", "selectLevemMenu", "cantSaveMessage",
		"crateLeftGroup", "crateRightGroup", "quitYesButton", "quitNoButton", // crates pop in, the quit button shows yes/no
		"firstRegistrationMenuGooglePlay", "firstRegistrationMenuGameCenter", "playerRegistrationMenu",
		"loginMenu", "resetPasswordGroup", "playerInfoMenu", "playerOptionsMenu", "generalMainMenuMessageGroup", "leaderboardGroup",
		"newsGroup", "newsUpdateButton", "bonusCoinMenu", "feedbackMenu", "optionsMenu", "guestOptionsMenu", "vsMenu",
		"findingOpponentMenu", "selectOnlineGameMenu", "challengeSentElements", "incomingChallengeMenu", "notAvailableMenu",
		"comingSoonMenu", "notLoggedInMenu", "localWiFiMenu", "previousHostGameMessage", "hostWiFiWaitingMenu",
		"guestWiFiWaitingMenu", "localDifficultyMenu", "reg_messageGroup", "login_messageGroup", "deleteAccountMenu", "freeCoinsMenu",
		"mpCountdownMenu", "howToPlayMenu", "generalMessageGroup", "winningMenu", "levelUpMenu", "losingVillagersGroup", "demoGameMenu",
		"onlineMenu", "localMenu", "howToPlayGUI", "insufficientCoinsObject", "customLevelContent", "pairGuestWithGoogleButton", "friendInfoMenu",
		"insufficientCoinsMenu", "gamePlayGUI", "multiplayerMenuGUI", "gameOverGUI", "onlineGameOverGUI", "gameOverButton", "pauseGameButton",
		"leftPlayerCoinsgroup", "rightPlayerCoinsgroup", "leftPlayerSmallBG", "rightPlayerSmallBG", "leftPlayerLargeBG", "rightPlayerLargeBG",
		"selectRed", "selectBlue", "redRebuilderSelectButton", "blueRebuilderSelectButton", "redRepairIconObject", "blueRepairIconObject",
		"readySetFireObject", "mpChooseSideText", "powerUpIslandLeft", "powerUpIslandRight" };
	// Array elements the scene numbered (their id field held the index), under the group object the code broadcasts to.
	static readonly (string array, string id, string group)[] numbered = { ("c_tiles", "tileID", "c_tilesGroup"), ("c_buildingColliders", "buildingID", null),
		("tiles", "tileNumber", null), ("layoutPiece", "buildingNumber", null) };
	// The online menu's wager buttons: a click sends the button itself, its name the wager.
	static readonly string[] wagers = { "25", "100", "500", "2500", "10000" };
	// Labels whose text the code int.Parse's: the scene held "0", each in the group the code shows it by.
	static readonly (string label, string group)[] zeros = { ("redCoinTotalText", "rightPlayerCoinsgroup"), ("blueCoinTotalText", "leftPlayerCoinsgroup"),
		("friendInfoCoins", "friendInfoMenu"), ("friendInfoMatchValue", "friendInfoMenu") };
	// Placeholder names that are tags the code looks objects up by.
	static readonly string[] tags = { "rotator" };
	// Numbers and switches the scene's objects and the prefabs held, where the code only reads them: (a part of the
	// scene object's name or of the prefab's Resources path, field, value).
	static readonly (string at, string field, object value)[] settings = {
		("gameController", "redBuildingHealth", Enumerable.Repeat(1, 10).ToArray()), ("gameController", "redBuildingsActive", 10), // every building
		("gameController", "blueBuildingHealth", Enumerable.Repeat(1, 10).ToArray()), ("gameController", "blueBuildingsActive", 10), // standing
		("gameController", "redTargetList", Enumerable.Range(0, 10).ToArray()), ("gameController", "blueTargetList", Enumerable.Range(0, 10).ToArray()),
		("gameController", "redPosOnePlayer", Enumerable.Range(0, 35).Select(Hex).ToArray()), ("gameController", "hexQuads", Quads()),
		("gameController", "bluePositions", Enumerable.Range(0, 35).Select(Blue).ToArray()), ("gameController", "targetLoc", Aim(Enumerable.Range(0, 35).Select(h => World(Blue(h), -1)))),
		("gameController", "cliffHexPositions", Enumerable.Range(0, 35).Select(h => new Quaternion(Hex(h).x, Hex(h).z, 0, 0)).ToArray()), // a hex's tile (x, z)
		("launcherTouchRight", "playerSide", 1), ("launcherTouchLeft", "playerSide", -1), ("CannonBallColliderScripts", "weAreCollider", true),
		("redCannonBallColliderScripts", "playerSide", 1), ("blueCannonBallColliderScripts", "playerSide", -1),
		("redTeam/", "playerSide", 1), ("blueTeam/", "playerSide", -1), ("redTeam/villagers/", "redVillager", true),
		("villagers/villager", "runSpeed", 3.5f), ("villagers/villager", "buildSpeed", 0.2f), ("villagers/villager", "loadingSpeed", 0.2f),
		("villagers/villager", "myNavAgent.enabled", false), // they start loading at the launcher
		("Artillery", "myCollider.enabled", false), ("CannonBallColliderScripts", "myCollider.enabled", false), // a ball hits only once launched
		("building1", "id", 1), ("building2", "id", 2), ("farm1", "id", 3), ("farm2", "id", 4), ("smallTower1", "id", 5),
		("smallTower2", "id", 6), ("smallTower3", "id", 7), ("tower1", "id", 8), ("tower2", "id", 9),
		("sheepGroup", "canSpeak", true), // sheep bleat (hay and corn do not)
		("gameController", "redTargets", new Quaternion[10].Concat(Aim(new[] { Crate(1), Crate(-1) })).ToArray()), // the aims at the crates
		("gameController", "blueTargets", new Quaternion[10].Concat(Aim(new[] { Crate(-1), Crate(1) })).ToArray()), // (10 right, 11 left; 0-9 the code sets)
	};
	// Children the code finds by name on the copies of a prefab ("path/to/child:Component"), by the prefab name's start.
	static readonly (string prefab, string[] paths)[] children = {
		("R_gunTower_", new[] { "R_launcherRotator/launcherCharacterRight:Animator", "R_launcherRotator/arrowRightGroup/arrowRight/redMarkerRight:Renderer", "artilleryPlacerRight@0,3,0" }
			.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "redPosition" + i, "redPosition2P" + i })).ToArray()),
		("B_gunTower_", new[] { "B_launcherRotator/launcherCharacterLeft:Animator", "B_launcherRotator/arrowLeftGroup/arrowLeft/blueMarkerRight:Renderer", "artilleryPlacerLeft@0,3,0" }
			.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "bluePosition" + i, "bluePosition2P" + i })).ToArray()),
	};

	// The islands, plainly: 35 hexes a side in 7 rows of 5 in their side's group (playerGroupRight/Left), red on the right (x > 0)
	// with the tower hexes 14, 19 and 24 at the back, the ground at 8.1 (villager.cs:1001); blue mirrored through the centre; boxes
	// for the islands and the ocean. The scene holds the groups at x ±10, y -1.5: where a two-player game puts them, less the wide
	// screen's margin (gameController.EffectsAndLocalGames.cs:275), so there the islands are only that margin further apart.
	static Vector3 Group(int side) => new Vector3(10 * side, -1.5f, 0);
	static Vector3 Hex(int h) => new Vector3(h % 5 * 3.5f, 9.6f, (h / 5 - 3) * 2.5f);
	static Vector3 Blue(int h) => Vector3.Scale(Hex(h), new Vector3(-1, 1, -1));
	static Vector3 World(Vector3 at, int side) => Vector3.Scale(at, new Vector3(1, 1, 1.1f)) + Group(side); // the buildings' groups are stretched in z (gameController.EffectsAndLocalGames.cs:338)
	static readonly (string name, Vector3 at, Vector3 size)[] boxes = {
		("islandRight", new Vector3(17, 7.1f, 0), new Vector3(18, 2, 19)), ("islandLeft", new Vector3(-17, 7.1f, 0), new Vector3(18, 2, 19)),
		("ocean", new Vector3(0, 5.1f, 0), new Vector3(400, 2, 400)),
		("crateRightGroup", Crate(1), new Vector3(2.5f, 2, 2.5f)), ("crateLeftGroup", Crate(-1), new Vector3(2.5f, 2, 2.5f)),
	};
	static Vector3 Crate(int side) => new Vector3(4 * side, 8.1f, 0); // on its power-up island between the two, on its side

	/// <summary>The building spots in fours (a three has w = -1), every hex but the tower's.</summary>
	static Quaternion[] Quads()
	{
		int[] free = Enumerable.Range(0, 35).Except(new[] { 10, 14, 19, 24 }).ToArray();
		return Enumerable.Range(0, 9).Select(i => i < 4 ? free.Skip(i * 4).Take(4).ToArray() : free.Skip(16 + (i - 4) * 3).Take(3).Append(-1).ToArray())
			.Select(q => new Quaternion(q[0], q[1], q[2], q[3])).ToArray();
	}

	/// <summary>The bots' aim at each hex (x power, y yaw less the red side's 180): the ball's path (cannonBallMotion's
	/// tables) from the red tower in hex 14 (or the given start) to each point on the ground (a hex of the blue island), and so from blue to red.</summary>
	public static Quaternion[] Aim(IEnumerable<Vector3> to, Vector3? from = null)
	{
		var g = StandIn.Asset("aim", typeof(gameController), typeof(cannonBallMotion));
		var t = g.GetComponent<gameController>();
		(t.cannonBallLong, t.cannonBallShort) = (new Vector2[181], new Vector2[181]);
		g.GetComponent<cannonBallMotion>().gc = t;
		typeof(cannonBallMotion).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g.GetComponent<cannonBallMotion>(), null);
		return to.Select(at =>
		{
			Vector3 d = at - (from ?? World(Hex(14), 1) + new Vector3(0, 3, 0)); // the red tower's balls start 3 up (artilleryPlacerRight)
			float yaw = Enumerable.Range(0, 3600).Select(a => a / 10f).OrderBy(a => (Quaternion.Euler(0, a, 0) * new Vector3(-1, 0, 0) - new Vector3(d.x, 0, d.z).normalized).sqrMagnitude).First();
			float power = Enumerable.Range(0, 1250).Select(p => p / 10f).OrderBy(p =>
			{
				int f = Enumerable.Range(1, 157).First(i => i == 157 || t.cannonBallShort[i].y + t.cannonBallLong[i].y * p / 125 < d.y + 1.5f);
				return Math.Abs(t.cannonBallShort[f].x + t.cannonBallLong[f].x * p / 125 - new Vector2(d.x, d.z).magnitude);
			}).First();
			return new Quaternion(power, yaw - 270, 0, 0);
		}).ToArray();
	}

	static readonly Assembly game = typeof(mainMenu).Assembly;
	static Dictionary<string, Object> sceneObjects;

	/// <summary>Host settings, the Resources prefabs, the builder for SceneManager.LoadScene, then the scene itself.</summary>
	public static void Start()
	{
		CryptoPlayerPrefs.SetString("serverIP", "127.0.0.1:5127");
		RegisterResources();
		StandIn.Scene(Build);
		StandIn.Load(Build);
	}

	/// <summary>The scene's objects (run as a scene build, so Awake waits until every field is set).</summary>
	public static void Build()
	{
		sceneObjects = new Dictionary<string, Object>();
		foreach (string n in named) sceneObjects[n] = Placeholder(typeof(GameObject), n, Prefix(n), null);
		var all = scripts.Select(s => (MonoBehaviour)New(s.name).AddComponent(s.type)).ToArray();
		foreach (MonoBehaviour s in all.Where(s => s.GetType().Assembly == game))
			if (all.Count(o => o.GetType() == s.GetType()) == 1) Fill(s, sceneObjects, null, true);
			else Fill(s, new Dictionary<string, Object>(), s.transform, true); // one of several: its own parts where the scene has none
		Life();
		foreach (MonoBehaviour s in all) Set(s, s.name);
		foreach (string n in hidden) ((GameObject)sceneObjects[n]).SetActive(false);
		foreach (var (l, g) in zeros) ((GameObject)sceneObjects[l]).transform.SetParent(((GameObject)sceneObjects[g]).transform, false);
		foreach (var (a, id, g) in numbered)
			for (int i = 0; sceneObjects.TryGetValue(a + i, out Object o); i++)
			{
				var go = (GameObject)o;
				if (g != null) go.transform.SetParent(((GameObject)sceneObjects[g]).transform, false);
				foreach (MonoBehaviour s in go.GetComponentsInChildren<MonoBehaviour>()) s.GetType().GetField(id)?.SetValue(s, i);
			}
		// The layout editor's camera, and its tiles showing the green hex (the art named "hexGreen").
		GameObject cam = New("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		foreach (layoutControlTilePiece t in ((GameObject)sceneObjects["layoutController"]).GetComponent<layoutController>().tiles.Select(t => t.GetComponent<layoutControlTilePiece>()))
		{
			t.greenHex.name = "hexGreen";
			t.GetComponent<SpriteRenderer>().sprite = t.greenHex;
		}
		var upLeft = ((GameObject)sceneObjects["powerUpIslandLeft"]).transform; // the left crate in its power-up island, which stands so that
		upLeft.position = Crate(-1) - new Vector3(-0.22f, 3.64f, 0); // the crate's spot is where a two-player game sets it (gameController.EffectsAndLocalGames.cs:309)
		((GameObject)sceneObjects["crateLeftGroup"]).transform.SetParent(upLeft, false);
		foreach (var (n, at, size) in boxes)
		{
			var b = sceneObjects.TryGetValue(n, out Object o) ? (GameObject)o : New(n);
			b.transform.position = at;
			StandIn.Box(b.AddComponent<Collider>(), size);
		}
		// The lobby's RFC object (match requests, challenges; offline play calls it too, villager.cs:1003) that gc holds until a match loads its own.
		((GameObject)sceneObjects["gameController"]).GetComponent<gameController>().tnetRFCscript = New("tnetRFC").AddComponent<tnetRFC>();
		foreach (var (launcher, team) in new[] { ("Right", "red"), ("Left", "blue") }) // each launcher's collider balls (online shots) are its side's
			((GameObject)sceneObjects["launcherTouch" + launcher]).GetComponent<launcherControl>().cannonBallColliders = Enumerable.Range(0, 10).Select(i => ((GameObject)sceneObjects[team + "CannonBallColliderScripts" + i]).GetComponent<cannonball>()).ToArray();
		foreach (launcherControl l in new[] { "Right", "Left" }.Select(s => ((GameObject)sceneObjects["launcherTouch" + s]).GetComponent<launcherControl>())) // the touch and its mirrored
			foreach (GameObject m in new[] { l.targetObject, l.targetMarkerObject }) m.transform.SetParent(l.targetObjectGroup.transform, false); // marker sit in the group the code centres on the launcher
		foreach (string l in new[] { "lobbyOnline", "lobbyLocal" }) sceneObjects[l + "Prefab"].name = l; // the prefabs' names: the code finds their copies by them
		foreach (string w in wagers) new GameObject(w).transform.SetParent(((GameObject)sceneObjects["selectOnlineGameMenu"]).transform, false);
	}

	/// <summary>A script the code finds by no name or field in this build (the TV menu, samples, other scenes' scripts): put into the
	/// built scene on an object of that name, its fields filled as the scene's are.</summary>
	public static T Add<T>(string name) where T : MonoBehaviour
	{
		T s = null;
		StandIn.Load(() => Fill(s = New(name).AddComponent<T>(), sceneObjects, null, true));
		return s;
	}

	static GameObject New(string name) { var go = new GameObject(name); sceneObjects[name] = go; return go; }
	static string Prefix(string n) => n.TrimEnd("0123456789".ToCharArray());

	/// <summary>The sharks' and fog banks' scripts on their named objects, with the plainest values their code reads: id and
	/// side from the name, each side's sharks in its group on one 8-point ring; a fog bank is its own cloud, hidden until the
	/// code shows it.</summary>
	static void Life()
	{
		foreach (var (side, team, s) in new[] { ("Left", "blue", -1), ("Right", "red", 1) })
		{
			Transform g = ((GameObject)sceneObjects["playerGroup" + side]).transform;
			g.position = Group(s);
			foreach (string n in new[] { team + "Group", team + "SideItemGroup", team + "LauncherOffset", "cliff" + side + "Group", "island" + side })
				((GameObject)sceneObjects[n]).transform.SetParent(g, false); // the buildings, props, launcher, tiles and island sit in their side's group (and sink with it)
		}
		((GameObject)sceneObjects["cliffLeftGroup"]).transform.localEulerAngles = new Vector3(0, 180, 0); // blue's tiles mirrored, as its hexes
		foreach (string n in named.Where(n => n.Contains("Shark")))
		{
			var g = (GameObject)sceneObjects[n];
			g.transform.SetParent(((GameObject)sceneObjects[Prefix(n) + "s"]).transform, false);
			shark s = g.AddComponent<shark>();
			(s.id, s.redVillager, s.anim, s.sharkWake) = (n[^1] - '0', n.StartsWith("red"), g.AddComponent<Animator>(), g.AddComponent<ParticleSystem>());
			s.waypoints = Enumerable.Range(0, 8).Select(i => Quaternion.Euler(0, 45 * i, 0) * new Vector3(0, 0, 20)).ToArray();
		}
		foreach (string n in new[] { "", "2P", "Transp" }.SelectMany(k => new[] { "leftFogBank" + k, "rightFogBank" + k }))
		{
			var g = (GameObject)sceneObjects[n];
			g.AddComponent<SpriteRenderer>();
			fog f = g.AddComponent<fog>();
			(f.gc, f.ourParent, f.playerSide, f.isTransparent, f.id) = (((GameObject)sceneObjects["gameController"]).GetComponent<gameController>(), g, n.StartsWith("left") ? -1 : 1, n.EndsWith("Transp"), 1);
			g.SetActive(false);
		}
		var sea = (GameObject)sceneObjects["ocean"];
		sea.AddComponent<Water>().waterTexture = sea.AddComponent<Renderer>();
	}

	/// <summary>A villager's model: its villagerAnim hands the ducking clip's end (an animation event, a plain second in) to the villager.</summary>
	static GameObject Ducks(GameObject p)
	{
		var v = p.GetComponent<villager>();
		v.anim.gameObject.AddComponent<villagerAnim>().controllerScript = v;
		StandIn.ClipEvent(v.anim, "ducking", 1, "FinishedDucking");
		return p;
	}

	/// <summary>Every public or [SerializeField] object field and array of the script, as the scene (or prefab) held it.</summary>
	static void Fill(MonoBehaviour script, Dictionary<string, Object> own, Transform parent, bool inScene)
	{
		for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(script) != null) continue;
				Type e = f.FieldType.GetElementType();
				if (f.FieldType.IsArray && (e.IsValueType || typeof(Object).IsAssignableFrom(e)))
				{
					var a = Array.CreateInstance(e, sizes.TryGetValue(f.Name, out int n) ? n : 10);
					if (!e.IsValueType) for (int i = 0; i < a.Length; i++) a.SetValue(Ref(script, e, f.Name + i, f.Name, own, parent, inScene), i);
					f.SetValue(script, a);
				}
				else if (typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(script, Ref(script, f.FieldType, f.Name, f.Name, own, parent, inScene));
			}
	}

	/// <summary>What a field of that type and name points at.</summary>
	static Object Ref(MonoBehaviour script, Type type, string name, string field, Dictionary<string, Object> own, Transform parent, bool inScene)
	{
		if (alias.TryGetValue(name, out string a)) name = a;
		if (own.TryGetValue(name, out Object o) || inScene && sceneObjects.TryGetValue(name, out o)) return As(o, type);
		if (typeof(Component).IsAssignableFrom(type) && script.GetComponent(type) is Component mine) return mine; // the object's own
		var of = scripts.Where(s => s.type == type).ToArray();
		if (inScene && of.Length == 1) return As(sceneObjects[of[0].name], type); // the scene's one script of that type
		if (type.Assembly == game) return null; // set by the code at run time, or not in this scene
		if (prefabFields.TryGetValue(name, out Type[] carried)) return own[name] = Prefab(name, carried);
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) // an asset: Material, AudioClip, Sprite…
		{
			o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return own[name] = o;
		}
		return As(own[name] = Placeholder(type, name, field, parent, inScene), type);
	}

	static Object As(Object o, Type type)
	{
		if (type == typeof(GameObject) || !(o is GameObject g)) return o;
		return g.GetComponent(type) ?? g.AddComponent(type);
	}

	/// <summary>A blank object named after the field: with the component it is typed as and what the code fetches from it.</summary>
	static GameObject Placeholder(Type type, string name, string field, Transform parent, bool inScene = true)
	{
		GameObject go = inScene ? new GameObject(name) : StandIn.Asset(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tags.Contains(name)) go.tag = name;
		foreach (Type t in (extra.TryGetValue(field, out Type[] ts) ? ts : new Type[0]).Append(type).Where(t => t != typeof(GameObject) && go.GetComponent(t) == null))
			if (go.AddComponent(t) is MonoBehaviour s && t.Assembly == game) Fill(s, new Dictionary<string, Object>(), go.transform, inScene);
		if (zeros.Any(z => z.label == name) && go.GetComponent<UILabel>() is UILabel l) l.text = "0";
		return go;
	}

	/// <summary>A prefab (outside the scene) carrying the scripts, their fields filled as the prefab held them: its parts are its children.</summary>
	static GameObject Prefab(string name, params Type[] carried)
	{
		GameObject p = StandIn.Asset(name, carried);
		foreach (Type t in carried.Where(t => t.Assembly == game)) Fill((MonoBehaviour)p.GetComponent(t), new Dictionary<string, Object>(), p.transform, false);
		return p;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject c = StandIn.Asset(name, typeof(UISprite));
		c.transform.SetParent(parent.transform, false);
		return c;
	}

	static void Set(MonoBehaviour s, string at)
	{
		foreach (var (a, field, v) in settings.Where(e => at.Contains(e.at)))
		{
			string[] f = field.Split('.');
			object o = f.Length > 1 ? s.GetType().GetField(f[0])?.GetValue(s) : s;
			if (o != null && o.GetType().GetField(f[^1]) is FieldInfo fi) fi.SetValue(o, v is Array c ? c.Clone() : v); else o?.GetType().GetProperty(f[^1])?.SetValue(o, v);
		}
	}

	/// <summary>The child at the path (made where missing), with its component.</summary>
	static void Kid(Transform t, string path)
	{
		string[] pc = path.Split(':'), at = pc[0].Split('@');
		foreach (string n in at[0].Split('/'))
		{
			Transform c = t.Find(n) ?? StandIn.Asset(n).transform;
			c.SetParent(t, false);
			t = c;
		}
		if (at.Length > 1) { float[] v = at[1].Split(',').Select(float.Parse).ToArray(); t.localPosition = new Vector3(v[0], v[1], v[2]); }
		if (pc.Length > 1) t.gameObject.AddComponent(game.GetType(pc[1]) ?? typeof(Object).Assembly.GetType("UnityEngine." + pc[1]));
	}

	/// <summary>A prefab for each path Resources.Load is given, carrying the scripts the code expects on it
	/// (islands 0-1: a selected island above 1 falls back to 1; launcher types 1-4; villagers 1-10; mascots 1-6).</summary>
	static void RegisterResources()
	{
		GameObject Add(string path, params Type[] carried)
		{
			GameObject p = Prefab(path.Substring(path.LastIndexOf('/') + 1), carried);
			StandIn.Resource(path, p);
			foreach (Type t in carried) if (p.GetComponent(t) is MonoBehaviour s) Set(s, path);
			if (p.GetComponent<Collider>() is Collider box && p.GetComponent<cannonball>() == null) StandIn.Box(box, new Vector3(2.5f, 2, 2.5f)); // a building's or prop's size
			foreach (var c in children.Where(c => p.name.StartsWith(c.prefab))) foreach (string k in c.paths) Kid(p.transform, k);
			return p;
		}
		string[] buildingNames = { "building1", "building2", "farm1", "farm2", "smallTower1", "smallTower2", "smallTower3", "tower1", "tower2", "gunTower_1", "gunTower_2", "gunTower_3", "gunTower_4" };
		for (int i = 0; i <= 1; i++)
		{
			string island = "prefabs/island" + i;
			foreach (string team in new[] { "red", "blue" })
			{
				string dir = island + "/" + team + "Team/", side = team == "red" ? "R_" : "B_";
				foreach (string b in buildingNames) Add(dir + side + b, typeof(buildings), typeof(Collider));
				Add(dir + side + "sheepGroup", typeof(sideItem), typeof(AudioSource), typeof(Collider));
				Add(dir + side + "hayGroup", typeof(sideItem), typeof(Collider));
				Add(dir + side + "cornGroup", typeof(sideItem), typeof(Collider));
				Add(dir + team + "Artillery", typeof(cannonball), typeof(Collider), typeof(Rigidbody));
				for (int v = 1; v <= 10; v++) Ducks(Add(dir + "villagers/villager" + v, typeof(villager), typeof(UnityEngine.AI.NavMeshAgent))).tag = team + "Villager";
				for (int m = 1; m <= 6; m++) Add(dir + "villagers/mascot" + m, typeof(villagerMenuVersion));
			}
			Add(island + "/villagerSelection");
			Add(island + "/launcherSelection");
			Add(island + "/villagerIconSelection", typeof(iconSelectionBridge));
			Child(Child(Add(island + "/iconGroup"), "icon"), "iconShadow");
			Child(Child(Add(island + "/opponentIconGroup"), "opponentIcon"), "opponentIconShadow");
		}
		Add("prefabs/island0/redTeam/mm_gunTower", typeof(buildings));
		for (int t = 0; t <= 31; t++) if (t < 28 || t == 31) Add("prefabs/cliff/hexTile_" + t.ToString("00"));
		StandIn.Resource("Sounds/ButtonGeneric", new AudioClip { name = "ButtonGeneric" }); // loaded untyped, cast to AudioClip
		for (int i = 0; i <= 1; i++) MenuParts("prefabs/island" + i + "/");
	}

	/// <summary>The parts the selection menus find on their prefabs by name (labels where the code reads or sets text),
	/// and their numbered buttons and tiles.</summary>
	static void MenuParts(string island)
	{
		void Part(string prefab, string name, Type t, string id = null, int value = 0)
		{
			GameObject c = StandIn.Asset(name, t, t == typeof(UILabel) ? typeof(UILabel) : typeof(UISprite));
			c.transform.SetParent(((GameObject)Resources.Load(island + prefab)).transform, false);
			if (id != null) t.GetField(id).SetValue(c.GetComponent(t), value);
			if (c.GetComponent(t) is MonoBehaviour s && t.Assembly == game) Fill(s, new Dictionary<string, Object>(), c.transform, false);
		}
		Part("villagerSelection", "currentVillagerSelection", typeof(UISprite));
		for (int i = 1; i <= 5; i++)
		{
			Part("villagerSelection", "chosenVillager" + i, typeof(selectedVillagerTile), "ourID", i - 1);
			Part("villagerSelection", "villagerChoice" + i, typeof(selectVillager), "villagerNumber", i - 1);
			Part("villagerSelection", "selectedVillager" + i, typeof(UISprite));
			Part("villagerSelection", "mascotVillager" + i, typeof(UISprite));
			for (int j = 1; j <= 4; j++) Part("villagerSelection", j + "selectedVillager" + i, typeof(UISprite));
			for (int v = 1; v <= 5; v++)
			{
				Part("villagerIconSelection", "lockVillager" + v + "_icon" + i, typeof(UISprite));
				Part("villagerIconSelection", "villager" + v + "_unlockedText_icon" + i, typeof(UISprite));
				if (i > 1) Part("villagerIconSelection", "lockTextVillager" + v + "_icon" + i, typeof(UILabel));
			}
			if (i == 5) continue;
			foreach (string n in new[] { "unlockVillagerPrice", "lockText" }) Part("villagerSelection", n + i, typeof(UILabel));
			Part("villagerSelection", "lock" + i, typeof(UISprite));
			Part("launcherSelection", "launcherChosenText" + i, typeof(UISprite));
			Part("launcherSelection", "launcher" + i, typeof(launcherSelect), "id", i);
			if (i == 4) continue;
			foreach (string n in new[] { "lockText", "launcherText", "launcherPriceText" }) Part("launcherSelection", n + i, typeof(UILabel));
			Part("launcherSelection", "lock" + i, typeof(UISprite));
		}
	}
}
