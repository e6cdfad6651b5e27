/*
 * Carries the networked messages of a two-player match over TNet. Each public method sends a
 * remote call with tno.Send, and the matching [RFC] method runs on the other client. Matches start
 * either from a friend challenge or from a public match request that joins a channel. The host and
 * guest then repeat their announcements (name, level, island, mascot) until the other side
 * acknowledges. After that come the ready flags, board setup and in-game events such as shots,
 * hits, repairs, launcher angles and villager actions. Handlers mostly write into the
 * gameController and main menu found in Awake, and a pair of heartbeat coroutines ends the match
 * when the opponent falls silent.
 */
using Combu;
using System;
using System.Collections;
using System.Collections.Generic;
using TNet;
using UnityEngine;
/// <summary>
/// ExecuteInEditMode makes Unity run Awake in the editor as well, so the scene objects looked up
/// there are needed in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class tnetRFC : TNBehaviour
{
    /// <summary>
    /// Cached once in Awake and dereferenced by nearly every handler; PlaceOpponentPieces is the
    /// only handler that checks it for null first.
    /// </summary>
    gameController gameControl;
    GameObject mainMenuObject;
    mainMenu mainMenuScript;
    friendsMenu friendsMenuScript;
    /// <summary>
    /// These four flags are set true only by the RFC the other client sends, and nothing in this
    /// class sets them back to false.
    /// </summary>
    public bool hostReadyToStartInit = false;
    public bool guestReadyToStartInit = false;
    public bool hostReadyToStartGame = false;
    public bool guestReadyToStartGame = false;
    /// <summary>
    /// Filled by FindRedVillagerScripts and FindBlueVillagerScripts; the villager RFCs pick one of
    /// these by its number 1 to 4.
    /// </summary>
    public villager redVillager1;
    public villager redVillager2;
    public villager redVillager3;
    public villager redVillager4;
    public villager blueVillager1;
    public villager blueVillager2;
    public villager blueVillager3;
    public villager blueVillager4;
    /// <summary>
    /// Time.time at which the last heartbeat arrived; StartHeartbeatCheck measures the silence from
    /// this value.
    /// </summary>
    public float lastHeartbeat = 0;
    /// <summary>
    /// TNet player id of the opponent, used as the direct target of SendHostedMatchIsWaiting.
    /// </summary>
    private int opponentPlayerID;
    /// <summary>
    /// True while our public match request is open; a cancel or the first accepted join request
    /// clears it, and CreatedMatchTimeOut stops waiting once it is false.
    /// </summary>
    public bool requestingOpponent = false;
    private int matchChannelID;
    /// <summary>
    /// Server time captured once when the host starts announcing, so every repeated HostLoadedRFC
    /// carries the same value.
    /// </summary>
    private long hostAnnounceTime;
    /// <summary>
    /// Plays two roles: on the host it ends the announce loop once the guest acknowledges, and on
    /// the guest it makes only the first HostLoadedRFC take effect. guestInfoReceived mirrors this
    /// for the guest's announcement.
    /// </summary>
    private bool hostInfoReceived = false;
    private bool guestInfoReceived = false;
    /// <summary>
    /// The other player in a friend challenge, used as the direct target of the accept, decline,
    /// block and cancel replies.
    /// </summary>
    private int challengePlayerID;
    /// <summary>
    /// CreatedMatchTimeOut resets this to false when it starts and ends its wait early if it turns
    /// true.
    /// </summary>
    private bool matchFound = false;
    /// <summary>
    /// Our own game-over choice is stored here as it is sent; the opponent's choice lands in
    /// opponentGameOverResponse through its RFC.
    /// </summary>
    public string ourGameOverResponse = string.Empty;
    public string opponentGameOverResponse = string.Empty;
    /// <summary>
    /// GameObject.Find only returns active objects. If either named object is missing or inactive,
    /// the result is null and the GetComponent call that follows throws.
    /// </summary>
    void Awake()
    {
        gameControl = GameObject.Find("gameController").GetComponent<gameController>();
        mainMenuObject = GameObject.Find("mainMenu");
        mainMenuScript = mainMenuObject.GetComponent<mainMenu>();
    }
    void Start()
    {
    }
    /// <summary>
    /// Records the friend both as challenge target and as opponent, saves the wager locally, and
    /// sends the challenge to that one player through TNet's player-id overload. Our own id goes
    /// along so the friend can reply directly.
    /// </summary>
    public void SendChallengeToFriend(int friendID, int wagerAmount)
    {
        challengePlayerID = friendID;
        opponentPlayerID = friendID;
        CryptoPlayerPrefs.SetInt("Wager", wagerAmount); // the stake the match charges and pays
        tno.Send("IncomingFriendChallenge", friendID, wagerAmount, TNManager.playerID);
    }
    [RFC]
    void IncomingFriendChallenge(int wagerAmount, int challengerID)
    {
        bool challengeAllowed = true;
        // While the main menu is hidden, such as during a match, the challenge is dropped without
        // any reply, so the challenger gets no decline.
        if (!mainMenuObject.activeSelf) return;
        // Opponent id and wager are stored before the challenger is searched for, so they are kept
        // even when no connected player has that id.
        opponentPlayerID = challengerID;
        CryptoPlayerPrefs.SetInt("Wager", wagerAmount);
        // If no connected player matches challengerID, the loop ends without showing anything.
        for (int i = 0; i < TNManager.players.Count; i++) { 
            if (TNManager.players[i].id == challengerID)
            {
                challengePlayerID = challengerID;
                string challengerName = TNManager.players[i].name;
                // The friend list loads asynchronously, so the callback uses the name read here.
                Combu.CombuManager.localUser.LoadFriends(eContactType.Ignore, (bool loaded) =>
                {
                    // When the ignore list loaded, each ignored user name is compared with the
                    // challenger's name, and a match sends an automatic decline.
                    if (loaded)
                    {
                        for (int j = 0; j < Combu.CombuManager.localUser.ignored.Length; j++)
                        {
                            if (Combu.CombuManager.localUser.ignored[j].userName == challengerName)
                            {
                                challengeAllowed = false;
                                // The decline uses the same RFC as a manual decline, so the
                                // challenger sees an ordinary refusal.
                                tno.Send("IncomingChallengeDeclined", challengePlayerID);
                            }
                        }
                        // challengeAllowed is captured by the lambda, so it stays true unless some
                        // ignored name matched.
                        if (challengeAllowed)
                        {
                            mainMenuScript.ShowIncomingChallengeMenu(challengerName, wagerAmount);
                        }
                    }
                    else
                    {
                        // If the ignore list could not be loaded, the challenge is shown without
                        // filtering.
                        mainMenuScript.ShowIncomingChallengeMenu(challengerName, wagerAmount);
                    }
                });
                // Stops at the first player whose id matches.
                break;
            }
        }
    }
    /// <summary>
    /// The accepting side becomes the guest. The challenger turns host in
    /// IncomingChallengeAccepted, so the roles are settled before the channel exists.
    /// </summary>
    public void AcceptFriendChallenge()
    {
        gameControl.host = false;
        tno.Send("IncomingChallengeAccepted", challengePlayerID);
    }
    [RFC]
    void IncomingChallengeAccepted()
    {
        // Runs on the challenger, which becomes host and opens the match channel through
        // tnetMultiplayerScript.
        gameControl.host = true;
        gameControl.tnetMultiplayerScript.HostChannel();
    }
    public void DeclineFriendChallenge()
    {
        tno.Send("IncomingChallengeDeclined", challengePlayerID);
    }
    [RFC]
    void IncomingChallengeDeclined()
    {
        mainMenuScript.ChallengeDeclined();
    }
    /// <summary>
    /// Both this and DeclineFriendChallenge land on handlers that call ChallengeDeclined, so the
    /// challenger cannot tell a block from a decline.
    /// </summary>
    public void BlockFriendChallenge()
    {
        tno.Send("IncomingBlockedChallenge", challengePlayerID);
    }
    [RFC]
    void IncomingBlockedChallenge()
    {
        mainMenuScript.ChallengeDeclined();
    }
    public void CancelFriendChallenge()
    {
        // Sent by the challenger to withdraw; the receiver hides the challenge prompt only while
        // its main menu is active.
        tno.Send("IncomingChallengeCanceled", challengePlayerID);
    }
    [RFC]
    void IncomingChallengeCanceled()
    {
        if (!mainMenuObject.activeSelf) return;
        mainMenuScript.HideIncomingChallengeMenu();
    }
    /// <summary>
    /// Sends a random number in 1 to 9999 to all players, with the next send 5 to 10 seconds later.
    /// Random.Range with int bounds excludes the upper bound.
    /// </summary>
    IEnumerator SendOutMessage()
    {
        int randomNumber = UnityEngine.Random.Range(1, 10000);
        // delay holds the next send time rather than a duration. Starting at 0.1 makes the first
        // send happen on the first frame after 0.1 seconds of play. Because later values are
        // Time.time plus a positive amount, the loop keeps running until the coroutine is stopped.
        float delay = 0.1f;
        while (delay > 0)
        {
            if (delay < Time.time)
            {
                tno.Send("IncomingRandomNumber", Target.All, randomNumber);
                randomNumber = UnityEngine.Random.Range(1, 10000);
                delay = Time.time + UnityEngine.Random.Range(5f, 10f);
            }
            yield return null;
        }
    }
    [RFC]
    void IncomingRandomNumber(int randomNumber)
    {
    }
    public void AnnounceGuestLoadedRFC()
    {
        // The false flag is the same one the host passes when it extracts the guest's villagers in
        // OpponentSelectedVillagers, so it selects the guest side. int.Parse throws if the stored
        // island is missing or not numeric.
        gameControl.ExtractVillagers(false, int.Parse(CombuManager.localUser.customData["selectedIsland"].ToString()), CombuManager.localUser.customData["selectedVillagers"].ToString());
        // The island name is built from the stored number, for example blueIsland 3 gives
        // "island3"; without a stored value it is "island0" and the mascot is "mascot1".
        string theIsland = "island" + CryptoPlayerPrefs.GetInt("blueIsland", 0).ToString();
        string mascot = CryptoPlayerPrefs.GetString("blueMascot", "mascot1");
        // Cleared before the loop starts so it runs until the host's acknowledgement arrives.
        guestInfoReceived = false;
        StartCoroutine(RepeatGuestLoadedRFC(theIsland, mascot));
    }
    /// <summary>
    /// Resends the icon and info to the host once per second until HostGotGuestInfoNow sets
    /// guestInfoReceived, so a message the host misses is sent again.
    /// </summary>
    IEnumerator RepeatGuestLoadedRFC(string theIsland, string mascot)
    {
        while (!guestInfoReceived)
        {
            // The icon goes in a separate RFC just before the info, and the host stores it as
            // opponentIcon.
            tno.Send("GuestIconSent", Target.Host, CryptoPlayerPrefsX.GetVector3("selectedIcon", new Vector3(0, 1, 1)));
            tno.Send("GuestLoadedRFC", Target.Host, CombuManager.localUser.userName.ToString(), int.Parse(CombuManager.localUser.customData["Level"].ToString()), theIsland, mascot);
            yield return new WaitForSeconds(1f);
        }
    }
    [RFC]
    public void GuestIconSent(Vector3 icon)
    {
        CryptoPlayerPrefsX.SetVector3("opponentIcon", icon);
    }
    [RFC]
    public void GuestLoadedRFC(string opponentName, int opponentLevel, string island, string mascot)
    {
        if (!guestInfoReceived)
        {
            guestInfoReceived = true;
            CryptoPlayerPrefs.SetString("blueMascot", mascot);
            mainMenuScript.ShowVersusMenu(opponentName, opponentLevel, island, mascot);
            // This acknowledgement is what stops the guest's resend loop.
            tno.Send("HostGotGuestInfoNow", Target.Others);
            // The online game starts on the host as soon as the guest's details are shown.
            gameControl.StartOnlineGame(true);
        }
    }
    [RFC]
    public void HostGotGuestInfoNow()
    {
        guestInfoReceived = true;
    }
    /// <summary>
    /// Mirror of AnnounceGuestLoadedRFC for the host: the villagers go to the host side (true), and
    /// DoHostAnnounceNow repeats the announcement.
    /// </summary>
    public void AnnounceHostLoadedRFC()
    {
        gameControl.ExtractVillagers(true, int.Parse(CombuManager.localUser.customData["selectedIsland"].ToString()), CombuManager.localUser.customData["selectedVillagers"].ToString());
        StartCoroutine(DoHostAnnounceNow());
    }
    IEnumerator DoHostAnnounceNow()
    {
        string theIsland = "island" + CryptoPlayerPrefs.GetInt("redIsland", 0).ToString();
        string mascot = CryptoPlayerPrefs.GetString("redMascot", "mascot1");
        hostAnnounceTime = TNManager.serverTime;
        hostInfoReceived = false;
        // Loops once per second until GuestGotHostInfoNow sets hostInfoReceived on this host.
        while (!hostInfoReceived)
        {
            tno.Send("HostIconSent", Target.Others, CryptoPlayerPrefsX.GetVector3("selectedIcon", new Vector3(0, 1, 1)));
            tno.Send("HostLoadedRFC", Target.Others, CombuManager.localUser.userName.ToString(), int.Parse(CombuManager.localUser.customData["Level"].ToString()), hostAnnounceTime, theIsland, mascot);
            yield return new WaitForSeconds(1f);
        }
    }
    [RFC]
    public void HostIconSent(Vector3 icon)
    {
        CryptoPlayerPrefsX.SetVector3("opponentIcon", icon);
    }
    [RFC]
    public void HostLoadedRFC(string opponentName, int opponentLevel, long announceTime, string island, string mascot)
    {
        if (!hostInfoReceived)
        {
            hostInfoReceived = true;
            CryptoPlayerPrefs.SetString("redMascot", mascot);
            mainMenuScript.ShowVersusMenu(opponentName, opponentLevel, island, mascot);
            tno.Send("GuestGotHostInfoNow", Target.Others);
            gameControl.StartOnlineGame(true);
        }
    }
    [RFC]
    public void GuestGotHostInfoNow()
    {
        hostInfoReceived = true;
    }
    /// <summary>
    /// Both coroutines end as soon as gameActive and pregameActive are both false, so this has to
    /// be called after one of them is true, or they exit at once.
    /// </summary>
    public void InitializeHeartbeat()
    {
        StartCoroutine(StartHeartbeat());
        StartCoroutine(StartHeartbeatCheck());
    }
    /// <summary>
    /// Each announcement sets the flag only on the other client; the sender's own flag for its role
    /// stays unchanged.
    /// </summary>
    public void AnnounceHostReadyToInit()
    {
        tno.Send("HostReadyToInit", Target.Others);
    }
    [RFC]
    public void HostReadyToInit()
    {
        hostReadyToStartInit = true;
    }
    public void AnnounceGuestReadyToInit()
    {
        tno.Send("GuestReadyToInit", Target.Others);
    }
    [RFC]
    public void GuestReadyToInit()
    {
        guestReadyToStartInit = true;
    }
    public void AnnounceHostReadyToStartGame()
    {
        tno.Send("HostReadyToStartGame", Target.Others);
    }
    [RFC]
    public void HostReadyToStartGame()
    {
        hostReadyToStartGame = true;
    }
    public void AnnounceGuestReadyToStartGame()
    {
        tno.Send("GuestReadyToStartGame", Target.Others);
    }
    [RFC]
    public void GuestReadyToStartGame()
    {
        guestReadyToStartGame = true;
    }
    /// <summary>
    /// Sends our building positions so the opponent can place them as the opposing side's
    /// buildings.
    /// </summary>
    public void SendOutOurGamePieces(int[] buildingPositions)
    {
        tno.Send("PlaceOpponentPieces", Target.Others, buildingPositions);
    }
    [RFC]
    public void PlaceOpponentPieces(int[] buildingPositions)
    {
        if (gameControl != null)
        {
            if (gameControl.host)
            {
                gameControl.blueBuildingsHex = buildingPositions;
                StartCoroutine(gameControl.WaitForGuestBuildings());
            }
            else
            {
                gameControl.redBuildingsHex = buildingPositions;
                StartCoroutine(gameControl.WaitForHostBuildings());
            }
        }
        else
        {
            // Without a gameController reference yet, the placement is deferred to a coroutine
            // instead of being dropped.
            StartCoroutine(WaitToPlaceOpponentPieces(buildingPositions));
        }
    }
    /// <summary>
    /// Polls once per frame until gameControl is set, then applies the same host or guest branch as
    /// PlaceOpponentPieces.
    /// </summary>
    IEnumerator WaitToPlaceOpponentPieces(int[] buildingPositions)
    {
        while (gameControl == null)
        {
            yield return null;
        }
        if (gameControl.host)
        {
            gameControl.blueBuildingsHex = buildingPositions;
            StartCoroutine(gameControl.WaitForGuestBuildings());
        }
        else
        {
            gameControl.redBuildingsHex = buildingPositions;
            StartCoroutine(gameControl.WaitForHostBuildings());
        }
    }
    /// <summary>
    /// Shares the server time, side and index of the next power-up so both clients run the same
    /// timer.
    /// </summary>
    public void SendNextPowerUpInfo(long serverTime, int rightOrLeft, int powerUpIndex)
    {
        tno.Send("IncomingNextPowerUpInfo", Target.Others, serverTime, rightOrLeft, powerUpIndex);
    }
    [RFC]
    public void IncomingNextPowerUpInfo(long serverTime, int rightOrLeft, int powerUpIndex)
    {
        // The timer coroutine is started on this behaviour, not on the gameController.
        StartCoroutine(gameControl.NextPowerUpTimer(serverTime, rightOrLeft, powerUpIndex));
    }
    public void AnnouncePowerup(int powerUpType, int powerUpSide)
    {
        tno.Send("AnnouncingPowerup", Target.Others, powerUpType, powerUpSide);
    }
    /// <summary>
    /// The start time is sent as a long matching TNManager.serverTime; the receiver just stores it
    /// in onlineStartTime.
    /// </summary>
    public void SendGameStartTime(long startTime)
    {
        tno.Send("SetOnlineStartTime", Target.Others, startTime);
    }
    [RFC]
    public void SetOnlineStartTime(long startTime)
    {
        gameControl.onlineStartTime = startTime;
    }
    /// <summary>
    /// Sends the launch parameters of a shot from the right launcher so the other client can replay
    /// it.
    /// </summary>
    public void RightOpponentFiring(long launchTime, float launchForce, float launchAngle, Vector3 launchPosition, int shotIndex)
    {
        tno.Send("RightOpponentFired", Target.Others, launchTime, launchForce, launchAngle, launchPosition, shotIndex);
    }
    [RFC]
    public void RightOpponentFired(long launchTime, float launchForce, float launchAngle, Vector3 launchPosition, int shotIndex)
    {
        // A reload still running on the replicated launcher is ended first, so the launcher is out
        // of its reload state when the opponent's shot is applied.
        if (gameControl.launcherControlRightScript.reloading)
        {
            gameControl.launcherControlRightScript.ReloadingComplete();
        }
        gameControl.launcherControlRightScript.LaunchCannonBall(launchTime, launchForce, launchAngle, launchPosition, 0);
    }
    public void LeftOpponentFiring(long launchTime, float launchForce, float launchAngle, Vector3 launchPosition, int shotIndex)
    {
        tno.Send("LeftOpponentFired", Target.Others, launchTime, launchForce, launchAngle, launchPosition, shotIndex);
    }
    [RFC]
    public void LeftOpponentFired(long launchTime, float launchForce, float launchAngle, Vector3 launchPosition, int shotIndex)
    {
        if (gameControl.launcherControlLeftScript.reloading)
        {
            gameControl.launcherControlLeftScript.ReloadingComplete();
        }
        gameControl.launcherControlLeftScript.LaunchCannonBall(launchTime, launchForce, launchAngle, launchPosition, 0);
    }
    /// <summary>
    /// Tells the other client where and on which frame our right-side shot will land, stamped with
    /// our current server time.
    /// </summary>
    public void RightShotPreHit(string targetName, int hitFrame, int cannonBallIndex, Vector3 hitPosition)
    {
        tno.Send("WhereRightShotWillHit", Target.Others, targetName, hitFrame, cannonBallIndex, hitPosition, TNManager.serverTime);
    }
    [RFC]
    public void WhereRightShotWillHit(string targetName, int hitFrame, int cannonBallIndex, Vector3 hitPosition, long hitTime)
    {
        // Hits on either crate group record the sender's time in opponentCrateTime. This runs
        // before the index check, so it happens even when the index is rejected.
        if (targetName == "crateRightGroup" || targetName == "crateLeftGroup")
        {
            gameControl.opponentCrateTime = hitTime;
        }
        // Rejects indexes outside the array, for example index 5 on an array of length 5.
        // Right-side shots map to red cannon balls, left-side shots to blue ones.
        if (cannonBallIndex < 0 || cannonBallIndex >= gameControl.redCannonBallScripts.Length)
        {
            return;
        }
        gameControl.redCannonBallScripts[cannonBallIndex].WeWillHit(targetName, hitFrame, hitPosition);
    }
    public void LeftShotPreHit(string targetName, int hitFrame, int cannonBallIndex, Vector3 hitPosition)
    {
        tno.Send("WhereLeftShotWillHit", Target.Others, targetName, hitFrame, cannonBallIndex, hitPosition, TNManager.serverTime);
    }
    [RFC]
    public void WhereLeftShotWillHit(string targetName, int hitFrame, int cannonBallIndex, Vector3 hitPosition, long hitTime)
    {
        if (targetName == "crateRightGroup" || targetName == "crateLeftGroup")
        {
            gameControl.opponentCrateTime = hitTime;
        }
        if (cannonBallIndex < 0 || cannonBallIndex >= gameControl.blueCannonBallScripts.Length)
        {
            return;
        }
        gameControl.blueCannonBallScripts[cannonBallIndex].WeWillHit(targetName, hitFrame, hitPosition);
    }
    /// <summary>
    /// Tells the opponent that one of our building areas was repaired, along with the starting
    /// value for its bar.
    /// </summary>
    public void AlertThatBuildingRestored(int buildingArea, double initialBarAmount)
    {
        tno.Send("OpponentsBuildingRestored", Target.Others, buildingArea, initialBarAmount);
    }
    [RFC]
    public void OpponentsBuildingRestored(int buildingArea, double initialBarAmount)
    {
        if (gameControl.host)
        {
            if (buildingArea < 0 || buildingArea >= gameControl.blueBuildingHealth.Length || buildingArea >= gameControl.blueBuildingsGroup.Length)
            {
                return;
            }
            gameControl.blueBuildingHealth[buildingArea] = 1;
            gameControl.blueRepairStatusObject.SetActive(false);
            // Recounts the buildings whose health equals exactly 1, for example entries 0, 2 and 7
            // at 1 and the rest lower gives 3 active. Partly damaged buildings are not counted.
            int howMany = 0;

            // The count covers indices 0 to 9 whatever the array length.
            for (int i = 0; i < 10; i++)
            {
                if (gameControl.blueBuildingHealth[i] == 1)
                {
                    ++howMany;
                }
            }
            gameControl.blueBuildingsActive = howMany;
            // SendMessage calls OpponentRestoredBuilding on the components of that area's object,
            // passing the initial bar amount.
            gameControl.blueBuildingsGroup[buildingArea].SendMessage("OpponentRestoredBuilding", initialBarAmount);
            gameControl.UpdateBlueShieldText();
            gameControl.UpdateRedCoins();
        }
        else
        {
            if (buildingArea < 0 || buildingArea >= gameControl.redBuildingHealth.Length || buildingArea >= gameControl.redBuildingsGroup.Length)
            {
                return;
            }
            gameControl.redBuildingHealth[buildingArea] = 1;
            gameControl.redRepairStatusObject.SetActive(false);
            int howMany = 0;

            for (int i = 0; i < 10; i++)
            {
                if (gameControl.redBuildingHealth[i] == 1)
                {
                    ++howMany;
                }
            }
            gameControl.redBuildingsActive = howMany;
            gameControl.redBuildingsGroup[buildingArea].SendMessage("OpponentRestoredBuilding", initialBarAmount);
            gameControl.UpdateRedShieldText();
            gameControl.UpdateBlueCoins();
        }
    }
    /// <summary>
    /// The island has to be sent before SendSelectedVillagers. OpponentSelectedVillagers reads the
    /// stored island and otherwise falls back to 0 or to a value left from an earlier match.
    /// </summary>
    public void SendSelectedIsland(int selectedIsland)
    {
        tno.Send("OpponentSelectedIsland", Target.Others, selectedIsland);
    }
    [RFC]
    public void OpponentSelectedIsland(int selectedIsland)
    {
        CryptoPlayerPrefs.SetInt("opponentSelectedIsland", selectedIsland);
    }
    public void SendSelectedLauncher(int selectedLauncher)
    {
        tno.Send("OpponentSelectedLauncher", Target.Others, selectedLauncher);
    }
    [RFC]
    public void OpponentSelectedLauncher(int selectedLauncher)
    {
        CryptoPlayerPrefs.SetInt("opponentSelectedLauncher", selectedLauncher);
    }
    public void SendSelectedVillagers(string selectedVillagers)
    {
        tno.Send("OpponentSelectedVillagers", Target.Others, selectedVillagers);
    }
    [RFC]
    public void OpponentSelectedVillagers(string selectedVillagers)
    {
        CryptoPlayerPrefs.SetString("opponentSelectedVillagers", selectedVillagers);

        if (gameControl.host)
        {
            gameControl.ExtractVillagers(false, CryptoPlayerPrefs.GetInt("opponentSelectedIsland", 0), selectedVillagers);
        }
        else
        {
            gameControl.ExtractVillagers(true, CryptoPlayerPrefs.GetInt("opponentSelectedIsland", 0), selectedVillagers);
        }
    }
    /// <summary>
    /// Sends the host's tile layout as a string, which the guest applies through
    /// gameController.PlaceHostTiles; SendGuestTiles does the reverse.
    /// </summary>
    public void SendHostTiles(string hostTilesString)
    {
        tno.Send("PlaceHostTiles", Target.Others, hostTilesString);
    }
    [RFC]
    public void PlaceHostTiles(string hostTilesString)
    {
        gameControl.PlaceHostTiles(hostTilesString);
    }
    public void SendGuestTiles(string guestTilesString)
    {
        tno.Send("PlaceGuestTiles", Target.Others, guestTilesString);
    }
    [RFC]
    public void PlaceGuestTiles(string guestTilesString)
    {
        gameControl.PlaceGuestTiles(guestTilesString);
    }
    /// <summary>
    /// The same OpponentHasQuit RFC is sent from OnApplicationQuit and OnApplicationPause.
    /// </summary>
    public void TellOpponentWeQuit()
    {
        tno.Send("OpponentHasQuit", Target.Others);
    }
    [RFC]
    public void OpponentHasQuit()
    {
        gameControl.OpponentHasQuit();
    }
    public void KillServerFile()
    {
    }
    /// <summary>
    /// Shows the red repair meter on the other client and moves it to the sender's position; the
    /// blue pair below works the same way.
    /// </summary>
    public void SendRedRebuildMeterPosition(Vector3 position)
    {
        tno.Send("PositionRedRebuildMeter", Target.Others, position);
    }
    [RFC]
    public void PositionRedRebuildMeter(Vector3 position)
    {
        gameControl.redRepairStatusObject.SetActive(true);
        gameControl.redRepairStatusObject.transform.position = position;
    }
    public void SendBlueRebuildMeterPosition(Vector3 position)
    {
        tno.Send("PositionBlueRebuildMeter", Target.Others, position);
    }
    [RFC]
    public void PositionBlueRebuildMeter(Vector3 position)
    {
        gameControl.blueRepairStatusObject.SetActive(true);
        gameControl.blueRepairStatusObject.transform.position = position;
    }
    public void SendRedRebuildMeterUpdate(float redMeterSize)
    {
        tno.Send("UpdateRedMeterProgress", Target.Others, redMeterSize);
    }
    [RFC]
    public void UpdateRedMeterProgress(float redMeterSize)
    {
        // The meter value is divided by 100 to form the x scale, so 50 becomes half width and the
        // sender works in a 0 to 100 range.
        gameControl.redRepairStatusSlider.transform.localScale = new Vector3(redMeterSize / 100, 1, 1);
    }
    public void SendBlueRebuildMeterUpdate(float blueMeterSize)
    {
        tno.Send("UpdateBlueMeterProgress", Target.Others, blueMeterSize);
    }
    [RFC]
    public void UpdateBlueMeterProgress(float blueMeterSize)
    {
        gameControl.blueRepairStatusSlider.transform.localScale = new Vector3(blueMeterSize / 100, 1, 1);
    }
    public void SendRedLauncherUpdate(float angle)
    {
        tno.Send("UpdateRedLauncher", Target.Others, angle);
    }
    [RFC]
    public void UpdateRedLauncher(float angle)
    {
        // Only the Y rotation is copied; X and Z are reset to 0.
        gameControl.redLauncher.transform.localEulerAngles = new Vector3(0, angle, 0);
    }
    public void SendBlueLauncherUpdate(float angle)
    {
        tno.Send("UpdateBlueLauncher", Target.Others, angle);
    }
    [RFC]
    public void UpdateBlueLauncher(float angle)
    {
        gameControl.blueLauncher.transform.localEulerAngles = new Vector3(0, angle, 0);
    }
    /// <summary>
    /// The villager messages identify a villager by team (red true) and number 1 to 4.
    /// </summary>
    public void TellOtherStartLoading(bool red, int villagerNum)
    {
        tno.Send("VillagerStartLoading", Target.Others, red, villagerNum);
    }
    [RFC]
    void VillagerStartLoading(bool red, int villagerNum)
    {
        if (red)
        {
            switch (villagerNum)
            {
                case 1:
                    redVillager1.StartLoading();
                    break;

                case 2:
                    redVillager2.StartLoading();
                    break;

                case 3:
                    redVillager3.StartLoading();
                    break;

                case 4:
                    redVillager4.StartLoading();
                    break;
            }
        }
        else
        {
            switch (villagerNum)
            {
                case 1:
                    blueVillager1.StartLoading();
                    break;

                case 2:
                    blueVillager2.StartLoading();
                    break;

                case 3:
                    blueVillager3.StartLoading();
                    break;

                case 4:
                    blueVillager4.StartLoading();
                    break;
            }
        }
    }
    public void TellOtherNewGoal(bool red, int villagerNum, Vector3 villagerPosition, Vector3 goalPosition)
    {
        // Unlike the other villager messages, a new goal is only sent while the game is active.
        if (gameControl.gameActive)
        {
            tno.Send("VillagerNewGoal", Target.Others, red, villagerNum, villagerPosition, goalPosition);
        }
    }
    [RFC]
    public void VillagerNewGoal(bool red, int villagerNum, Vector3 villagerPosition, Vector3 goalPosition)
    {
        if (red)
        {
            switch (villagerNum)
            {
                case 1:
                    redVillager1.NewGoal(villagerPosition, goalPosition);
                    break;

                case 2:
                    redVillager2.NewGoal(villagerPosition, goalPosition);
                    break;

                case 3:
                    redVillager3.NewGoal(villagerPosition, goalPosition);
                    break;

                case 4:
                    redVillager4.NewGoal(villagerPosition, goalPosition);
                    break;
            }
        }
        else
        {
            switch (villagerNum)
            {
                case 1:
                    blueVillager1.NewGoal(villagerPosition, goalPosition);
                    break;

                case 2:
                    blueVillager2.NewGoal(villagerPosition, goalPosition);
                    break;

                case 3:
                    blueVillager3.NewGoal(villagerPosition, goalPosition);
                    break;

                case 4:
                    blueVillager4.NewGoal(villagerPosition, goalPosition);
                    break;
            }
        }
    }
    public void TellOtherStartBuilding(bool red, int villagerNum, Vector3 villagerPosition, int whatTileWeRebuild)
    {
        tno.Send("VillagerStartBuilding", Target.Others, red, villagerNum, villagerPosition, whatTileWeRebuild);
    }
    [RFC]
    public void VillagerStartBuilding(bool red, int villagerNum, Vector3 villagerPosition, int whatTileWeRebuild)
    {
        if (red)
        {
            switch (villagerNum)
            {
                case 1:
                    redVillager1.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;

                case 2:
                    redVillager2.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;

                case 3:
                    redVillager3.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;

                case 4:
                    redVillager4.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;
            }
        }
        else
        {
            switch (villagerNum)
            {
                case 1:
                    blueVillager1.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;

                case 2:
                    blueVillager2.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;

                case 3:
                    blueVillager3.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;

                case 4:
                    blueVillager4.ToldToStartBuilding(villagerPosition, whatTileWeRebuild);
                    break;
            }
        }
    }
    public void TellOtherReturnToLauncher(bool red, int villagerNum, Vector3 villagerPosition)
    {
        tno.Send("VillagerReturnToLauncher", Target.Others, red, villagerNum, villagerPosition);
    }
    [RFC]
    public void VillagerReturnToLauncher(bool red, int villagerNum, Vector3 villagerPosition)
    {
        if (red)
        {
            switch (villagerNum)
            {
                case 1:
                    redVillager1.ToldToReturnToLauncher(villagerPosition);
                    break;

                case 2:
                    redVillager2.ToldToReturnToLauncher(villagerPosition);
                    break;

                case 3:
                    redVillager3.ToldToReturnToLauncher(villagerPosition);
                    break;

                case 4:
                    redVillager4.ToldToReturnToLauncher(villagerPosition);
                    break;
            }
        }
        else
        {
            switch (villagerNum)
            {
                case 1:
                    blueVillager1.ToldToReturnToLauncher(villagerPosition);
                    break;

                case 2:
                    blueVillager2.ToldToReturnToLauncher(villagerPosition);
                    break;

                case 3:
                    blueVillager3.ToldToReturnToLauncher(villagerPosition);
                    break;

                case 4:
                    blueVillager4.ToldToReturnToLauncher(villagerPosition);
                    break;
            }
        }
    }
    public void TellOtherToDuck(bool red, int villagerNum, Vector3 villagerPosition)
    {
        tno.Send("VillagerTimeToDuck", Target.Others, red, villagerNum, villagerPosition);
    }
    [RFC]
    public void VillagerTimeToDuck(bool red, int villagerNum, Vector3 villagerPosition)
    {
        if (red)
        {
            switch (villagerNum)
            {
                case 1:
                    redVillager1.TimeToDuck(villagerPosition);
                    break;

                case 2:
                    redVillager2.TimeToDuck(villagerPosition);
                    break;

                case 3:
                    redVillager3.TimeToDuck(villagerPosition);
                    break;

                case 4:
                    redVillager4.TimeToDuck(villagerPosition);
                    break;
            }
        }
        else
        {
            switch (villagerNum)
            {
                case 1:
                    blueVillager1.TimeToDuck(villagerPosition);
                    break;

                case 2:
                    blueVillager2.TimeToDuck(villagerPosition);
                    break;

                case 3:
                    blueVillager3.TimeToDuck(villagerPosition);
                    break;

                case 4:
                    blueVillager4.TimeToDuck(villagerPosition);
                    break;
            }
        }
    }
    /// <summary>
    /// The player who opens a public request becomes host. The request with level, wager and our id
    /// goes to everyone else, and a timeout starts.
    /// </summary>
    public void CreateMatchRequest(int level, int wager)
    {
        gameControl.host = true;
        tno.Send("IncomingMatchRequest", Target.Others, level, wager, TNManager.playerID);
        requestingOpponent = true;
        StartCoroutine(CreatedMatchTimeOut());
    }
    /// <summary>
    /// Waits a random 3.5 to 5 seconds until a match is found, the request is closed or the time
    /// runs out. If no match was found, it sets up a simulated match.
    /// </summary>
    public IEnumerator CreatedMatchTimeOut()
    {
        float timeOut = Time.time + UnityEngine.Random.Range(3.5f, 5);

        matchFound = false;
        while (!matchFound && timeOut > Time.time && requestingOpponent)
        {
            yield return null;
        }
        // A closed request means a join was accepted or the player cancelled, and that path takes
        // over from here.
        if (!requestingOpponent)
        {
            yield break;
        }
        if (!matchFound)
        {
            // The cancel removes our entry from other clients' lists and sets host to false, which
            // the coin flip below overwrites.
            CancelMatchRequest();
            mainMenuScript.findingOpponentMenu.SetActive(false);
            //Fake opponent
            int opponentFakeID = UnityEngine.Random.Range(-800, 800);
            int fakeLevel = UnityEngine.Random.Range(0, 5);
            if (opponentFakeID < 0)
            {
                fakeLevel *= -1;
            }
            gameControl.ExtractVillagers(true, 0, CombuManager.localUser.customData["selectedVillagers"].ToString());
            opponentFakeID += int.Parse(CombuManager.localUser.id.ToString());
            // Our level shifted by -5 to 4 and clamped to at least 1; for example level 3 with -5
            // gives -2, which becomes 1.
            fakeLevel = Mathf.Clamp(int.Parse(CombuManager.localUser.customData["Level"].ToString()) + UnityEngine.Random.Range(-5, 5), 1, 10000);
            CryptoPlayerPrefs.SetInt("aiLevel", fakeLevel);
            string theIsland = "island" + CryptoPlayerPrefs.GetInt("redIsland", 0).ToString();
            // onlineSimulated is set, and Random.Range(0, 2) returns 0 or 1, so each role comes up
            // about half the time.
            gameControl.onlineSimulated = true;
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                gameControl.host = true;
            }
            else
            {
                gameControl.host = false;
            }
            mainMenuScript.ShowVersusMenu("Guest_" + opponentFakeID, fakeLevel, theIsland, "mascot1");
            // Invoke calls StartLocalGame by name after 5 seconds, so renaming that method breaks
            // this call.
            Invoke("StartLocalGame", 5);
        }
    }
    void StartLocalGame()
    {
        gameControl.SelectLocalGame(true);
    }
    [RFC]
    public void IncomingMatchRequest(int levelFinder, int wagerFinder, int idFinder)
    {
        mainMenuScript.availableMatches.Add(new WagerLevel(levelFinder, wagerFinder, idFinder));
    }
    /// <summary>
    /// Target.All makes our own handler run too, which clears requestingOpponent and removes our
    /// own entry locally.
    /// </summary>
    public void CancelMatchRequest()
    {
        gameControl.host = false;
        tno.Send("CancelingMatchRequest", Target.All, TNManager.playerID);
    }
    [RFC]
    public void CancelingMatchRequest(int idFinder)
    {
        // Only the cancelling player's own request stops waiting for an opponent.
        if (idFinder == TNManager.playerID)
        {
            requestingOpponent = false;
        }
        // The index steps back after each removal so the element that moved into slot i is checked
        // too; every entry with that id is removed.
        for (int i = 0; i < mainMenuScript.availableMatches.Count; i++)
        {
            if (mainMenuScript.availableMatches[i].Index == idFinder)
            {
                mainMenuScript.availableMatches.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// The joining player becomes guest and sends its own id straight to the request's owner.
    /// </summary>
    public void SendRequestToJoinMatch(int theirID)
    {
        gameControl.host = false;
        tno.Send("IncomingRequestToJoinMatch", theirID, TNManager.playerID);
    }
    [RFC]
    public void IncomingRequestToJoinMatch(int requestingID)
    {
        if (requestingOpponent)
        {
            requestingOpponent = false;
            opponentPlayerID = requestingID;
            // The channel number is random in 10 to 99999, and the host's own id string is passed
            // when joining; the guest later receives the same string through HostedMatchIsWaiting.
            matchChannelID = UnityEngine.Random.Range(10, 100000);
            TNManager.JoinChannel(matchChannelID, null, false, 2, TNManager.playerID.ToString(), true);
        }
    }
    public void SendHostedMatchIsWaiting(int channelID)
    {
        // Sent directly to the accepted opponent with the host's id string, so the guest joins the
        // channel with the same data.
        tno.Send("HostedMatchIsWaiting", opponentPlayerID, channelID, TNManager.playerID.ToString());
    }
    [RFC]
    public void HostedMatchIsWaiting(int channelID, string channelData)
    {
        TNManager.JoinChannel(channelID, null, false, 2, channelData, true);
    }
    public void DeleteMatchRequest(int levelFinder, int wagerFinder)
    {
        // Unlike CancelMatchRequest this goes only to others, so our own request state and list
        // stay unchanged.
        tno.Send("DeleteingMatchRequest", Target.Others, TNManager.playerID);
    }
    [RFC]
    public void DeleteingMatchRequest(int idFinder)
    {
        for (int i = 0; i < mainMenuScript.availableMatches.Count; i++)
        {
            if (mainMenuScript.availableMatches[i].Index == idFinder)
            {
                mainMenuScript.availableMatches.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Sends a heartbeat about once per second while the game or pregame is active.
    /// nextHeartbeatTime starts at 0, so the first one goes out at once.
    /// </summary>
    IEnumerator StartHeartbeat()
    {
        float nextHeartbeatTime = 0;
        while (gameControl.gameActive || gameControl.pregameActive)
        {
            if (Time.time > nextHeartbeatTime)
            {
                nextHeartbeatTime = Time.time + 1;
                tno.Send("IncomingHeartbeat", Target.Others);
            }
            yield return null;
        }
    }
    [RFC]
    public void IncomingHeartbeat()
    {
        lastHeartbeat = Time.time;
    }
    /// <summary>
    /// Ends the match as quit when more than 10 seconds pass without a heartbeat, for example last
    /// beat at 100 s and the check at 110.1 s.
    /// </summary>
    IEnumerator StartHeartbeatCheck()
    {
        bool lostOpponent = false;
        // The silence window is measured from the time of this call, so a stale value from an
        // earlier match does not count.
        lastHeartbeat = Time.time;
        while ((gameControl.gameActive || gameControl.pregameActive) && !lostOpponent)
        {
            if (Time.time - lastHeartbeat > 10)
            {
                lostOpponent = true;
            }
            yield return null;
        }
        if (lostOpponent)
        {
            gameControl.OpponentHasQuit();
        }
    }
    /// <summary>
    /// Leaving the app during an active game tells the opponent we quit.
    /// </summary>
    void OnApplicationQuit()
    {
        if (gameControl.gameActive)
        {
            tno.Send("OpponentHasQuit", Target.Others);
        }
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        // Only pausing (pauseStatus true) during an active game is reported; resuming sends
        // nothing.
        if (pauseStatus && gameControl.gameActive)
        {
            tno.Send("OpponentHasQuit", Target.Others);
        }
    }
    /// <summary>
    /// Has to run before any villager RFC for the red side arrives, as those handlers dereference
    /// these fields; GetComponent returns null for an object with no villager component.
    /// </summary>
    public void FindRedVillagerScripts(GameObject one, GameObject two, GameObject three, GameObject four)
    {
        redVillager1 = one.GetComponent<villager>();
        redVillager2 = two.GetComponent<villager>();
        redVillager3 = three.GetComponent<villager>();
        redVillager4 = four.GetComponent<villager>();
    }
    public void FindBlueVillagerScripts(GameObject one, GameObject two, GameObject three, GameObject four)
    {
        blueVillager1 = one.GetComponent<villager>();
        blueVillager2 = two.GetComponent<villager>();
        blueVillager3 = three.GetComponent<villager>();
        blueVillager4 = four.GetComponent<villager>();
    }

    /// <summary>
    /// Stores our choice locally and sends it so the opponent fills opponentGameOverResponse.
    /// </summary>
    public void OurGameOverResponse(string response)
    {
        ourGameOverResponse = response;
        tno.Send("OpponentGameOverResponse", Target.Others, response);
    }
    [RFC]
    public void OpponentGameOverResponse(string response)
    {
        opponentGameOverResponse = response;
    }
    public void DoHostTestServerTime()
    {
        StartCoroutine(HostTestServerTime());
    }
    /// <summary>
    /// Sends three numbered server-time samples half a second apart; the guest version below does
    /// the same in the other direction.
    /// </summary>
    public IEnumerator HostTestServerTime()
    {
        tno.Send("GettingHostServerTime", Target.Others, 1, TNManager.serverTime);
        yield return new WaitForSeconds(.5f);
        tno.Send("GettingHostServerTime", Target.Others, 2, TNManager.serverTime);
        yield return new WaitForSeconds(.5f);
        tno.Send("GettingHostServerTime", Target.Others, 3, TNManager.serverTime);
        yield return new WaitForSeconds(.5f);
    }
    [RFC]
    public void GettingHostServerTime(int which, long servertime)
    {
    }
    public void DoGuestTestServerTime()
    {
        StartCoroutine(GuestTestServerTime());
    }
    public IEnumerator GuestTestServerTime()
    {
        tno.Send("GettingGuestServerTime", Target.Others, 1, TNManager.serverTime);
        yield return new WaitForSeconds(.5f);
        tno.Send("GettingGuestServerTime", Target.Others, 2, TNManager.serverTime);
        yield return new WaitForSeconds(.5f);
        tno.Send("GettingGuestServerTime", Target.Others, 3, TNManager.serverTime);
        yield return new WaitForSeconds(.5f);
    }
    [RFC]
    public void GettingGuestServerTime(int which, long servertime)
    {
    }
}
