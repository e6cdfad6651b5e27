/*
 * Handles TNet networking for the menus through a persistent single instance. It connects to a
 * remote lobby server or hosts a local one, joins lobby channel 0, hosts or joins match channels
 * numbered 10 and above, and keeps the main menu in step through TNManager callbacks. Awake
 * chooses the listening interface, keeps only the first instance, and starts fetching the server
 * address that ConnectToServer later reads. A successful connection makes OnConnect join channel
 * 0, and joining that channel calls PlayerLoggedIn. Hosts call HostChannel, which joins a random
 * match channel and retries while hostingGame is true. Server lists come from
 * TNLobbyClient.knownServers.
 */
using System;
using System.Collections;
using System.Net;
using UnityEngine;
using TNet;
using UnityEngine.UI;

/// <summary>
/// Because the component also runs in edit mode, the isPlaying check in Awake keeps singleton and
/// listener setup to play mode. The IP fetch coroutine starts in both modes.
/// </summary>
[ExecuteInEditMode]
public class tnetMultiplayer : TNBehaviour {

    /// <summary>
    /// Set to the first instance together with mInstance; Awake checks this field to decide whether
    /// a later copy is destroyed.
    /// </summary>
    static tnetMultiplayer _eventManager;
    private string serverName;
    private int peerCount;
    public int serverTcpPort = 5127;
    public bool serverCrerated;
    private TNServerInstance server;
    public AddressFamily addressFamily;
    public ServerList.Entry[] serverListInfo;
    public int totalServers;
    public bool updatingList;
    private bool hostingGame;
    public mainMenu mainMenuScript;
    public gameController gc;
    protected static tnetMultiplayer mInstance;
    villager villagerScript;
    villager villagerScript2;
    villager villagerScript3;
    villager villagerScript4;
    villager villagerScript5;
    villager villagerScript6;
    villager villagerScript7;
    villager villagerScript8;

    public TNUdpLobbyClient lobby;

    public bool trackMatches;
    public float lastHeartbeat;
    bool firstServerMatch;
    bool joinedChannel;

    public int chosenChannel;
    int randomChannelToJoin;

    tnetRFC tnetRFCscript;
    
    /// <summary>
    /// Returns the first kept instance, or null until one has run Awake in play mode.
    /// </summary>
    public static tnetMultiplayer instance {        
	    get { return mInstance;	}
    }

    public enum AddressFamily {IP_v_4, IP_v_6}   

    void Awake () {
        if (Application.isPlaying) {
            // Must be set before TNServerInstance.Start so the TCP listener binds to the IPv6 or
            // IPv4 any-address.
            TcpProtocol.defaultListenerInterface = (addressFamily == AddressFamily.IP_v_6) ? IPAddress.IPv6Any : IPAddress.Any;
            if (_eventManager == null) {
                _eventManager = this;
                mInstance = this;
                DontDestroyOnLoad(gameObject);
            } else {
                // Later copies, such as one in a reloaded scene, remove themselves so only one set
                // of callbacks stays registered.
                Destroy(gameObject);
            }
        }
        
        StartCoroutine(UpdateIP());
    }

    void Start() {
        Tools.ResolveIPs(null);
    }

    public void ListPlayersInLobby() {
        TNet.List<Player> players = TNManager.GetPlayers(0);
    }

    void OnEnable() {        
        // Handlers are added here and removed in OnDisable, so a disabled or destroyed copy
        // receives no TNet events.
        TNManager.onConnect += OnConnect;
        TNManager.onJoinChannel += OnJoinChannel;
        TNManager.onPlayerJoin += OnPlayerJoin;
        TNManager.onPlayerLeave += OnPlayerLeave;
        TNManager.onDisconnect += OnDisconnect;
        TNManager.onLeaveChannel += OnLeaveChannel;
    }

    void OnDisable() {
        TNManager.onConnect -= OnConnect;
        TNManager.onJoinChannel -= OnJoinChannel;
        TNManager.onPlayerJoin -= OnPlayerJoin;
        TNManager.onPlayerLeave -= OnPlayerLeave;
        TNManager.onDisconnect -= OnDisconnect;
        TNManager.onLeaveChannel -= OnLeaveChannel;
    }

    public bool IsServerActive() {
        return TNServerInstance.isActive;
    }

    public void UpdateLobby(GameObject lobbyObject) {
        lobby = null;
        lobby = lobbyObject.GetComponent<TNUdpLobbyClient>();
    }

    public void ConnectToServer() {
        if (TNManager.isConnected) {
            // Already connected: inside the lobby channel 0 that is logged in; outside it the
            // lobby is joined.
            if (TNManager.IsInChannel(0)) {
                mainMenuScript.PlayerLoggedIn();
            } else {
                TNManager.JoinChannel(0, true, true);
            }
        } else {        
            // serverIP is written by UpdateIP. Until it is stored, a fallback address in host:port
            // form is used.
            TNManager.Connect(CryptoPlayerPrefs.GetString("serverIP", "203.0.113.10:5127"));
        }
    }

    public void DisconnectFromServer() {
        TNManager.Disconnect();
    }

    public void StartServer(string userName) {
        hostingGame = true;
        // The UDP port falls between 10000 and 39999. The server name adds a seven-digit random
        // number to the user name, for example "ann_4821733", which CheckForOldHostGame later
        // searches for.
        int UDPport = UnityEngine.Random.Range(10000, 40000);
        serverName = userName + "_" + UnityEngine.Random.Range(1000000, 9000000);
        // Without a lobby client the server starts without lobby registration. In the else branch
        // lobby is non-null, so serverType is always Udp and the lobby's remote port is passed.
        if (lobby == null) {
            TNServerInstance.serverName = serverName;
            if (TNServerInstance.Start(serverTcpPort, UDPport, null, true)) {
                TNManager.Connect();
            }
        } else {
            TNServerInstance.serverName = serverName;
            TNServerInstance.Type serverType = (lobby == null) ? TNServerInstance.Type.Tcp : TNServerInstance.Type.Udp;
            if (TNServerInstance.Start(serverTcpPort, UDPport, lobby.remotePort, null, serverType, true)) {
                TNManager.Connect();
            }
        }
    }

    /// <summary>
    /// Polls about once a second while the previous-host message is shown. Once this host's
    /// serverName is gone from the known servers, or the list is empty, it hides the message,
    /// refreshes the list and shows the host button again.
    /// </summary>
    public IEnumerator CheckForOldHostGame() {
        mainMenuScript.previousHostGameMessage.SetActive(true);
        mainMenuScript.hostWiFiGameButton.SetActive(false);
        bool oldGameExists = true;
        float nextCheck = Time.time + 1.0f;

        while (oldGameExists) {
            if (Time.time > nextCheck) {
                if (TNLobbyClient.knownServers.list.size > 0) {
                    oldGameExists = false;
                    // The whole list is scanned, and any entry with the same name keeps the wait
                    // going.
                    for (int i = TNLobbyClient.knownServers.list.size - 1; i > -1; i--) {
                        if (TNLobbyClient.knownServers.list[i].name == serverName) {                            
                            oldGameExists = true;
                        }
                    }

                    if(oldGameExists == false) {
                        mainMenuScript.previousHostGameMessage.SetActive(false);
                        mainMenuScript.UpdateServerList();
                        mainMenuScript.hostWiFiGameButton.SetActive(true);
                    }

                } else {
                    mainMenuScript.previousHostGameMessage.SetActive(false);
                    mainMenuScript.UpdateServerList();
                    mainMenuScript.hostWiFiGameButton.SetActive(true);
                    oldGameExists = false;
                }
            }        
            yield return new WaitForSeconds(1.0f);
        }      
    }

    /// <summary>
    /// Copies the known servers into serverListInfo. On an empty list it returns early, leaving the
    /// old array and updatingList unchanged.
    /// </summary>
    public void GetListOfGames() {
        totalServers = TNLobbyClient.knownServers.list.size;

        if (totalServers == 0) {
            return;
        }

        serverListInfo = new ServerList.Entry[totalServers];

        for (int i = TNLobbyClient.knownServers.list.size - 1; i > -1; i--) {
            serverListInfo[i] = TNLobbyClient.knownServers.list[i];
        }
        updatingList = false;
    }

    /// <summary>
    /// Takes the first entry whose name matches and connects to its internal address on the fixed
    /// port 5127 rather than serverTcpPort.
    /// </summary>
    public void JoinHostedGame(string serverName) {
        int serverIndex = -1;
        for (int i = 0; i < serverListInfo.Length; i++) {
            if (serverName == serverListInfo[i].name) {
                TNManager.Connect(serverListInfo[i].internalAddress.ToString(), 5127);
                serverIndex = i;
                break;
            }            
        }

        // If the game is no longer listed, a message is shown without a cancel button, and the
        // view returns to the list after two seconds.
        if(serverIndex == -1) {
            mainMenuScript.guestWiFiWaitingtext.text = "That game is\nno longer\navailable.";
            mainMenuScript.guestWiFiWaitingCancelButton.SetActive(false);
            StartCoroutine(HideGameNotFoundMessage());
        }
    }

    /// <summary>
    /// Polls every frame until two seconds have passed, then shows the local WiFi menu, refreshes
    /// the list and hides both waiting menus.
    /// </summary>
    IEnumerator HideGameNotFoundMessage() { 
        float delay = Time.time + 2.0f;
        while(delay > Time.time){
            yield return null;
        }

        mainMenuScript.localWiFiMenu.SetActive(true);
        mainMenuScript.UpdateServerList();
        mainMenuScript.guestWiFiWaitingMenu.SetActive(false);
        mainMenuScript.hostWiFiWaitingMenu.SetActive(false);     
    }

    #region callbackMethods
    void OnConnect(bool success, string message) {
        if (success) {
            // Every successful connection, whether hosting or joining, goes straight into lobby
            // channel 0.
            TNManager.JoinChannel(0, true, true);
        } else {
            mainMenuScript.guestWiFiWaitingtext.text = "We failed\nto contact\nthat host.";          
            mainMenuScript.guestWiFiWaitingCancelButton.SetActive(false);
            StartCoroutine(HideGameNotFoundMessage());
        }
    }
    
    void OnJoinChannel(int channelID, bool success, string message) {
        if (success) {
            // IDs below 10 count as the lobby, and 10 and above are match channels from
            // HostChannel's range. A host announces its waiting match before loading the RFC
            // script; a guest records the channel first.
            if (channelID < 10) {
                joinedChannel = true;
                mainMenuScript.PlayerLoggedIn();
                chosenChannel = 0;
            } else {
                if (gc.host) {
                    gc.tnetRFCscript.SendHostedMatchIsWaiting(channelID);
                    gc.LoadRFCscript(false, true);
                } else {                    
                    mainMenuScript.selectOnlineGameMenu.SetActive(false);
                    gc.tnetMultiplayerScript.chosenChannel = channelID;
                    gc.LoadRFCscript(true, true);
                }
            }

        } else {
            if (channelID < 10) {
                gc.ShowGeneralMessage("FAILED TO JOIN THE LOBBY. ERROR: " + message, false, false);
            } else {
                // A failed match join makes a host pick a new random channel and retry, until
                // StopServer clears hostingGame.
                if (hostingGame) {
                    HostChannel();
                }
            }
        }
    }
    
    void OnDisconnect() {
        // Reconnects only when no game is active, which restarts the connect and lobby flow.
        if (!gc.gameActive) {
            ConnectToServer();
        }
    }

    void OnLeaveChannel(int channelID) {

    }

    void onPlayerLeave(int playerID, Player player) {
    }

    void OnPlayerJoin(int channelID, Player p) {
        // When anyone joins a match channel, the online game selection menu closes.
        if (channelID != 0) {
            mainMenuScript.selectOnlineGameMenu.SetActive(false);
        }
    }

    void OnPlayerLeave(int playerID, Player player) {        
    }
    #endregion

    public void HostChannel() {
        // Match IDs run from 10 to 499999, so they never fall into the lobby range below 10. The
        // player's ID string is passed in the join call.
        chosenChannel = UnityEngine.Random.Range(10, 500000);
        TNManager.JoinChannel(chosenChannel, (string)null, false, 2, TNManager.playerID.ToString(), true);
    }

    public void StopServer() {
        // hostingGame is cleared first so a later failed match join no longer calls HostChannel
        // again.
        hostingGame = false;
        serverCrerated = false;
        if (TNServerInstance.isActive) {
            TNServerInstance.Stop();
        }
    }

    /// <summary>
    /// Exact name match over the current players. GetFriendID uses the same scan and returns -1
    /// when no player matches.
    /// </summary>
    public bool IsFriendInRoom(string friend) {
        for (int i = 0; i < TNManager.players.Count; i++) {
            if (TNManager.players[i].name == friend) {
                return true;
            }
        }
        return false;
    }

    public int GetFriendID(string friend) {
        for (int i = 0; i < TNManager.players.Count; i++) {
            if (TNManager.players[i].name == friend) {
                return TNManager.players[i].id;
            }
        }
        return -1;
    }

    public void UpdatePlayerName(string pName) {        
        TNManager.playerName = pName;
    }

    IEnumerator UpdateIP() {
        // On success the response text is stored as serverIP for ConnectToServer. On error it is
        // only printed, so any previously stored value is kept.
        WWW w = new WWW("https://www.game-host.example/bbb/php/ipAddress.php?check=YOUR_CHECK_KEY");
        yield return w; 
        if( !string.IsNullOrEmpty (w.error) ) { 
            print(w.error); 
        } else { 
            CryptoPlayerPrefs.SetString("serverIP", w.text);
        }
    }
}
