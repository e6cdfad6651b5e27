/*
 * Plays the red and blue particle effects (splashes, cannon smoke, hits, building explosions) and
 * sets up the three local match modes: two players on one device, a bot-versus-bot demo, and one
 * player against a bot. Each effect method activates its effect object, gives its renderers a
 * sorting order, moves it to the given position and restarts its particle system. The sorting
 * order comes from the effect's z position when local2PlayerGame is true, and otherwise from its x
 * position scaled by sortingFixer. The three setup methods set local2PlayerGame and sortingFixer,
 * so one of them must run before any effect plays. They also load villager selections from Combu
 * user data when signed in, or from CryptoPlayerPrefs otherwise, set camera, UI and side
 * ownership, and start the bot and countdown coroutines.
 */
using Combu;
using UnityEngine;

public partial class gameController : MonoBehaviour
{
    private void BuildingHit(GameObject building, Renderer buildingRenderer)
    {
    }

    /// <summary>
    /// Simulate(0f, true, true) resets the system and its children to time zero before Play, so a
    /// splash still playing from an earlier call restarts from the start. Unlike the coloured
    /// effects, this one leaves the sorting order as it is.
    /// </summary>
    public void BigWaterSplash(Vector3 waterSplashPos)
    {
        bigWaterSplash.SetActive(true);
        bigWaterSplash.transform.position = waterSplashPos;
        bigWaterSplashParticles.Simulate(0f, true, true);
        bigWaterSplashParticles.Play();
    }

    /// <summary>
    /// The whichparticle argument is not read; there is one shared red splash object, so a new call
    /// moves and restarts it rather than adding a second splash.
    /// </summary>
    private void RedWaterSplash(int whichparticle, Vector3 waterSplashPos)
    {
        redWaterSplash.SetActive(true);
        if (local2PlayerGame)
        {
            for (int i = 0; i < 5; i++)
            {
                // Higher z gives a lower order, and the int cast truncates. For z = -20: (−20 +
                // 100) × 10 = 800, so the order is 2040 − 800 = 1240. For z = 0 it is 1040. The
                // loop expects at least five renderers in redWaterSplashElements.
                redWaterSplashElements[i].sortingOrder = 2040 - (int)((waterSplashPos.z + 100f) * 10f);
            }
        }
        else
        {
            for (int j = 0; j < 5; j++)
            {
                // sortingFixer is set to 1 or -1 by the setup methods below and flips which way x
                // raises the order. For x = 5: with sortingFixer 1 the order is 50 + 335 = 385,
                // and with -1 it is −50 + 335 = 285.
                redWaterSplashElements[j].sortingOrder =
                    ((int)(waterSplashPos.x * 10f * sortingFixer) + 335);
            }
        }

        redWaterSplash.transform.position = waterSplashPos;
        redWaterSplashParticles.Simulate(0f, true, true);
        redWaterSplashParticles.Play();
    }

    private void RedCannonBallSmoke(int whichparticle, Vector3 effectPos)
    {
        // Smoke uses base values of 2010 and 305, 30 below the 2040 and 335 used by splashes, hits
        // and explosions. At the same position, smoke therefore always sorts 30 below those
        // effects.
        redSmoke.SetActive(true);
        if (local2PlayerGame)
        {
            redSmokeElements.sortingOrder = (2010 - (int)((effectPos.z + 100f) * 10f));
        }
        else
        {
            redSmokeElements.sortingOrder = ((int)(effectPos.x * 10f * sortingFixer) + 305);
        }

        redSmoke.transform.position = effectPos;
        redSmokeParticles.Simulate(0f, true, true);
        redSmokeParticles.Play();
    }

    private void RedCannonBallExplosion(int whichparticle, Vector3 effectPos)
    {
        // Same pattern as the splash, but with one renderer for the burst and a second for its
        // smoke.
        redHit.SetActive(true);
        if (local2PlayerGame)
        {
            redHitElements.sortingOrder = (2040 - (int)((effectPos.z + 100f) * 10f));
        }
        else
        {
            redHitElements.sortingOrder = ((int)(effectPos.x * 10f * sortingFixer) + 335);
        }

        // Copies the value just computed, so this line must stay after the branch; the hit's smoke
        // renderer then shares the hit's order exactly.
        redHitSmoke.sortingOrder = redHitElements.sortingOrder;
        redHit.transform.position = effectPos;
        redHitParticles.Simulate(0f, true, true);
        redHitParticles.Play();
    }

    private void RedBuildingExplosionPlay(int whichparticle2, Vector3 effectPos)
    {
        // The effect is placed one unit lower in z than effectPos, but the sorting orders below
        // use the unshifted effectPos. Play is called before the orders are assigned. Both happen
        // in the same call, so the new orders are in place before the frame is drawn.
        redExplosion.transform.position = new Vector3(effectPos.x, effectPos.y, effectPos.z - 1f);
        redExplosionParticles.Simulate(0f, true, true);
        redExplosionParticles.Play();
        if (local2PlayerGame)
        {
            // Nine renderers make up the explosion; both loops expect redExplosionElements to hold
            // at least nine.
            for (int i = 0; i < 9; i++)
            {
                redExplosionElements[i].sortingOrder = 2040 - (int)((effectPos.z + 100f) * 10f);
            }
        }
        else
        {
            for (int j = 0; j < 9; j++)
            {
                redExplosionElements[j].sortingOrder =
                    ((int)(effectPos.x * 10f * sortingFixer) + 335);
            }
        }
    }

    /// <summary>
    /// Blue counterpart of RedWaterSplash, with the same sorting formulas, so red and blue effects
    /// at the same spot get equal orders.
    /// </summary>
    private void BlueWaterSplash(int whichparticle, Vector3 waterSplashPos)
    {
        blueWaterSplash.SetActive(true);
        if (local2PlayerGame)
        {
            for (int i = 0; i < 5; i++)
            {
                blueWaterSplashElements[i].sortingOrder = 2040 - (int)((waterSplashPos.z + 100f) * 10f);
            }
        }
        else
        {
            for (int j = 0; j < 5; j++)
            {
                blueWaterSplashElements[j].sortingOrder =
                    ((int)(waterSplashPos.x * 10f * sortingFixer) + 335);
            }
        }

        blueWaterSplash.transform.position = waterSplashPos;
        blueWaterSplashParticles.Simulate(0f, true, true);
        blueWaterSplashParticles.Play();
    }

    private void BlueCannonBallSmoke(int whichparticle, Vector3 effectPos)
    {
        // Blue counterpart of RedCannonBallSmoke: the same 2010 and 305 bases keep it 30 below
        // blue hits at the same position.
        blueSmoke.SetActive(true);
        if (local2PlayerGame)
        {
            blueSmokeElements.sortingOrder = (2010 - (int)((effectPos.z + 100f) * 10f));
        }
        else
        {
            blueSmokeElements.sortingOrder = ((int)(effectPos.x * 10f * sortingFixer) + 305);
        }

        blueSmoke.transform.position = effectPos;
        blueSmokeParticles.Simulate(0f, true, true);
        blueSmokeParticles.Play();
    }

    private void BlueCannonBallExplosion(int whichparticle, Vector3 effectPos)
    {
        blueHit.SetActive(true);
        // Here the position is set before the sorting order, the reverse of the red version. The
        // order formulas read only effectPos, not the transform, so the result is the same.
        blueHit.transform.position = effectPos;
        if (local2PlayerGame)
        {
            blueHitElements.sortingOrder = (2040 - (int)((effectPos.z + 100f) * 10f));
        }
        else
        {
            blueHitElements.sortingOrder = ((int)(effectPos.x * 10f * sortingFixer) + 335);
        }

        // Must follow the branch above so the hit's smoke takes the freshly computed order.
        blueHitSmoke.sortingOrder = blueHitElements.sortingOrder;
        blueHitParticles.Simulate(0f, true, true);
        blueHitParticles.Play();
    }

    private void BlueBuildingExplosionPlay(int whichparticle2, Vector3 effectPos)
    {
        // Same one-unit z shift and nine-renderer loop as RedBuildingExplosionPlay.
        blueExplosion.transform.position = new Vector3(effectPos.x, effectPos.y, effectPos.z - 1f);
        blueExplosionParticles.Simulate(0f, true, true);
        blueExplosionParticles.Play();
        if (local2PlayerGame)
        {
            for (int i = 0; i < 9; i++)
            {
                blueExplosionElements[i].sortingOrder = 2040 - (int)((effectPos.z + 100f) * 10f);
            }
        }
        else
        {
            for (int j = 0; j < 9; j++)
            {
                blueExplosionElements[j].sortingOrder =
                    ((int)(effectPos.x * 10f * sortingFixer) + 335);
            }
        }
    }

    /// <summary>
    /// Sets up a match for two people on one device. Both sides load the same villager selection,
    /// and the opponent's launcher and island are copied from the player's own choices, so each
    /// side gets the same setup. local2PlayerGame is set here, so every effect in this mode takes
    /// the z-based sorting branch.
    /// </summary>
    public void SelectTwoPlayerGame()
    {
        turretOffset.transform.localEulerAngles = Vector3.zero;
        local2PlayerGame = true;
        InitializeBuildings();
        mmCameraObject.SetActive(false);
        myCameraObject.SetActive(true);
        // When signed in, the selections come from Combu custom data under the keys shown;
        // otherwise they come from CryptoPlayerPrefs.
        if (CombuManager.localUser.authenticated)
        {
            // The first argument selects which side is filled (true, then false); both calls are
            // given the same string.
            ExtractVillagers(true, 0,
                CombuManager.localUser.customData["selectedVillagers"].ToString());
            ExtractVillagers(false, 0,
                CombuManager.localUser.customData["selectedVillagers"].ToString());
            CombuManager.localUser.customData["opponentSelectedLauncher"] =
                CombuManager.localUser.customData["selectedLauncher"];
            CombuManager.localUser.customData["opponentSelectedIsland"] =
                CombuManager.localUser.customData["selectedIsland"];
        }
        else
        {
            // The long literal is used only when no "selectedVillagers" value is saved on the
            // device.
            ExtractVillagers(true, 0,
                CryptoPlayerPrefs.GetString("selectedVillagers",
                    "A,0,0,0,0,0,B,0,0,0,0,0,C,0,0,0,0,0,D,0,0,0,0,0,E,0,0,0,0,0,F,0,0,0,0,0,G,0,0,0,0,0,H,0,0,0,0,0,I,0,0,0,0,0,J,0,0,0,0,0,K,0,0,0,0,0,L,0,0,0,0,0,M,0,0,0,0,0,N,0,0,0,0,0,O,0,0,0,0,0,P,0,0,0,0,0,Q,0,0,0,0,0,R,0,0,0,0,0,S,0,0,0,0,0,T,0,0,0,0,0,U,0,0,0,0,0,V,0,0,0,0,0,W,0,0,0,0,0,X,0,0,0,0,0,Y,0,0,0,0,0,Z,0,0,0,0,0,"));
            ExtractVillagers(false, 0,
                CryptoPlayerPrefs.GetString("selectedVillagers",
                    "A,0,0,0,0,0,B,0,0,0,0,0,C,0,0,0,0,0,D,0,0,0,0,0,E,0,0,0,0,0,F,0,0,0,0,0,G,0,0,0,0,0,H,0,0,0,0,0,I,0,0,0,0,0,J,0,0,0,0,0,K,0,0,0,0,0,L,0,0,0,0,0,M,0,0,0,0,0,N,0,0,0,0,0,O,0,0,0,0,0,P,0,0,0,0,0,Q,0,0,0,0,0,R,0,0,0,0,0,S,0,0,0,0,0,T,0,0,0,0,0,U,0,0,0,0,0,V,0,0,0,0,0,W,0,0,0,0,0,X,0,0,0,0,0,Y,0,0,0,0,0,Z,0,0,0,0,0,"));
            // Both the launcher and the island default to 0 when nothing is saved.
            CryptoPlayerPrefs.SetInt("opponentSelectedLauncher", CryptoPlayerPrefs.GetInt("selectedLauncher", 0));
            CryptoPlayerPrefs.SetInt("opponentSelectedIsland", CryptoPlayerPrefs.GetInt("selectedIsland", 0));
        }

        myCameraObject.transform.localPosition = new Vector3(0f, 118f, -82.9f);
        myCameraObject.transform.localEulerAngles = new Vector3(54f, 0f, 0f);
        // Only geometry between 100 and 200 units from the camera is drawn.
        myCamera.nearClipPlane = 100f;
        myCamera.farClipPlane = 200f;
        // A missing "graphicQuality" key defaults to "quality", so the high-quality ocean and the
        // camera depth texture are on by default.
        if (CryptoPlayerPrefs.GetString("graphicQuality", "quality") == "quality")
        {
            highQualityOcean.SetActive(true);
            lowQualityOcean.SetActive(false);
            myCamera.GetComponent<TCP2_CameraDepth>().RenderDepth = true;
        }
        else
        {
            highQualityOcean.SetActive(false);
            lowQualityOcean.SetActive(true);
            myCamera.GetComponent<TCP2_CameraDepth>().RenderDepth = false;
        }

        // The layout widens only above an aspect ratio of 1.4. At 16:9 (1.778), sideShift = 0.178 /
        // 0.44 * 3.75 ≈ 1.52 and the field of view ≈ 23 - 0.278 * 3.75 ≈ 21.96.
        float aspect = Screen.width / (float)Screen.height;
        if (aspect > 1.4f)
        {
            // sideShift reaches its cap of 3.75 at aspect ratio 2.04 and above.
            float sideShift = Mathf.Clamp(aspect - 1.6f, 0f, 0.44f) / 0.44f * 3.75f;
            myCamera.fieldOfView = 23f - (aspect - 1.5f) * 3.75f;
            // The right player group and its launcher touch area move by sideShift in opposite x
            // directions, and the left group moves outward by the same amount. launcherTouchLeft
            // stays at x = 60.
            playerGroupRight.transform.localPosition = new Vector3(10f + sideShift, -1.5f, 0f);
            launcherTouchRight.transform.localPosition = new Vector3(60f - sideShift, 11.4f, 0f);
            playerGroupLeft.transform.localPosition = new Vector3(-10f - sideShift, -1.5f, 0f);
            launcherTouchLeft.transform.localPosition = new Vector3(60f, 11.4f, 0f);
        }
        else
        {
            // On screens with an aspect ratio of 1.4 or less, only the field of view and the touch
            // areas are set. The player groups keep whatever local positions they already had.
            myCamera.fieldOfView = 26f;
            launcherTouchRight.transform.localPosition = new Vector3(60f, 11.4f, 0f);
            launcherTouchLeft.transform.localPosition = new Vector3(60f, 11.4f, 0f);
        }

        ocean.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        // Turns off combuScript's checkingForChallenge flag for the length of the local match.
        combuScript.checkingForChallenge = false;

        singlePlayerGame = false;
        onlineGame = false;
        mainMenuGUI.SetActive(false);
        gamePlayGUI.SetActive(true);
        selectRed.SetActive(true);
        selectBlue.SetActive(true);
        gameOverButton.SetActive(false);
        nh = false;
        redRepairStatusObject.transform.localEulerAngles = new Vector3(35f, 0f, 0f);
        blueRepairStatusObject.transform.localEulerAngles = new Vector3(35f, 180f, 0f);
        quitOptionsMenu.transform.localPosition = new Vector3(-130f, 60f, 0f);
        leftPlayerCoinsgroup.SetActive(false);
        rightPlayerCoinsgroup.SetActive(false);
        leftPlayerLargeBG.SetActive(false);
        rightPlayerLargeBG.SetActive(false);
        leftPlayerSmallBG.SetActive(true);
        rightPlayerSmallBG.SetActive(true);
        powerUpIslandLeft.SetActive(true);
        powerUpIslandRight.SetActive(true);
        powerUpGroupLeft.transform.localPosition = new Vector3(-0.22f, 3.64f, 0f);
        powerUpGroupLeft.transform.localEulerAngles = Vector3.zero;
        powerUpGroupRight.transform.localEulerAngles = Vector3.zero;
        redRepairIconObject.transform.localPosition = new Vector3(-133f, -64f, 0f);
        blueRepairIconObject.transform.localPosition = new Vector3(133f, -64f, 0f);
        // Rebuilder buttons are shown only when difficulty is above 1; otherwise this method
        // leaves them as they are.
        if (difficulty > 1)
        {
            blueRebuilderSelectButton.SetActive(true);
            redRebuilderSelectButton.SetActive(true);
        }

        // Random.Range with int arguments excludes the upper bound, so this picks index 0 to 3,
        // and musicTracks needs at least four clips.
        music.clip = musicTracks[UnityEngine.Random.Range(0, 4)];
        music.Play();
        SelectingRed(false);
        SelectingBlue();
        PlaceTiles(true, true, true);
        host = true;
        // In this mode the effect methods take the z-based branch, so this sortingFixer value is
        // not read by them.
        sortingFixer = -1;
        // Only the first cannon ball of each side is prepared; both sides get one ready before
        // play starts.
        redCannonBallScripts[0].PrepForLaunch();
        blueCannonBallScripts[0].PrepForLaunch();
        host = true;
        launcherControlRightScript.RotateGreenPlusses(true);
        launcherControlLeftScript.RotateGreenPlusses(true);
        pauseGameButton.SetActive(true);
        redGroup.transform.localScale = new Vector3(1f, 1f, 1.1f);
        // Re-parents the four villagers of each side under its villager container; the same block
        // appears in the other two setup methods.
        redVillager1.transform.parent = redVillagers.transform;
        redVillager2.transform.parent = redVillagers.transform;
        redVillager3.transform.parent = redVillagers.transform;
        redVillager4.transform.parent = redVillagers.transform;
        blueGroup.transform.localScale = new Vector3(1f, 1f, 1.1f);
        blueVillager1.transform.parent = blueVillagers.transform;
        blueVillager2.transform.parent = blueVillagers.transform;
        blueVillager3.transform.parent = blueVillagers.transform;
        blueVillager4.transform.parent = blueVillagers.transform;
        // The shark z offsets used here (−0.14 and 0.32) differ from those used in SelectLocalGame
        // (−1.33 and 0.68).
        redSharks.transform.localPosition = new Vector3(0f, redSharks.transform.localPosition.y, -0.14f);
        redSharks.transform.localEulerAngles = Vector3.zero;
        blueSharks.transform.localPosition = new Vector3(0f, blueSharks.transform.localPosition.y, 0.32f);
        blueSharks.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Sets up a demo in which bots play both sides. redPlayer and bluePlayer are both false, the
    /// red layout is randomised and mirrored to blue, and the countdown and both bot coroutines are
    /// started at the end.
    /// </summary>
    public void SelectDemoGame()
    {
        turretOffset.transform.localEulerAngles = Vector3.zero;
        local2PlayerGame = true;
        InitializeBuildings();
        mmCameraObject.SetActive(false);
        myCameraObject.transform.localPosition = new Vector3(0f, 78f, -74f);
        myCameraObject.transform.localEulerAngles = new Vector3(44.4f, 0f, 0f);
        myCamera.fieldOfView = 24f;
        redRepairStatusObject.transform.localEulerAngles = new Vector3(35f, 0f, 0f);
        blueRepairStatusObject.transform.localEulerAngles = new Vector3(35f, 180f, 0f);
        demoGame = true;
        demoGameMenu.SetActive(true);
        mmCameraObject.SetActive(false);
        myCameraObject.SetActive(true);

        combuScript.checkingForChallenge = false;
        singlePlayerGame = true;
        onlineGame = false;
        mainMenuGUI.SetActive(false);
        gamePlayGUI.SetActive(true);
        gameOverButton.SetActive(false);
        nh = false;
        // Each side starts with two builders, matching the "2" labels set further down.
        totalBlueBuilders = 2;
        totalRedBuilders = 2;
        // The red (host) buildings are randomised and placed first, because blue's layout is
        // copied from redBuildingsHex below.
        RandomizeBuildingPosition(true);
        PlaceHostBuildings();
        music.clip = musicTracks[UnityEngine.Random.Range(0, 4)];
        music.Play();
        powerUpIslandLeft.SetActive(true);
        powerUpIslandRight.SetActive(true);
        // Copies the first ten red hex entries to blue, so both sides start from the same
        // arrangement.
        for (int i = 0; i < 10; i++)
        {
            blueBuildingsHex[i] = redBuildingsHex[i];
        }

        // onlineGame and singlePlayerGame were just set to false and true, so in practice only the
        // hex test matters. The loop swaps 14 into slot 0. For example, [3, 7, 14, …] becomes [14,
        // 7, 3, …]. If no slot from 1 to 9 holds 14, slot 0 is still overwritten with 14 and its
        // old value is dropped.
        if (!onlineGame && singlePlayerGame && blueBuildingsHex[0] != 14)
        {
            for (int j = 1; j < 10; j++)
            {
                if (blueBuildingsHex[j] == 14)
                {
                    blueBuildingsHex[j] = blueBuildingsHex[0];
                    break;
                }
            }

            blueBuildingsHex[0] = 14;
        }

        // Must come after the swap above so the blue buildings are placed from the adjusted array.
        PlaceGuestBuildings();
        selectRed.SetActive(false);
        mpChooseSideText.SetActive(false);
        bluePlayer = false;
        redPlayer = false;
        launcherTouchRight.SetActive(false);
        blueArrowGroup.SetActive(false);
        redArrowGroup.SetActive(false);
        PlaceTiles(true, true, true);
        host = true;
        sortingFixer = -1;
        redCannonBallScripts[0].PrepForLaunch();
        blueCannonBallScripts[0].PrepForLaunch();
        totalRedBuildersText.text = "2";
        totalBlueBuildersText.text = "2";
        pauseGameButton.SetActive(true);
        launcherControlRightScript.RotateGreenPlusses(true);
        // The countdown coroutine starts here, and the bot coroutines at the end of the method,
        // after the remaining scene setup in this call.
        StartCoroutine(StartGameCountdown());
        launcherControlLeftScript.RotateGreenPlusses(true);
        redGroup.transform.localScale = new Vector3(1f, 1f, 1.1f);
        redVillager1.transform.parent = redVillagers.transform;
        redVillager2.transform.parent = redVillagers.transform;
        redVillager3.transform.parent = redVillagers.transform;
        redVillager4.transform.parent = redVillagers.transform;
        blueGroup.transform.localScale = new Vector3(1f, 1f, 1.1f);
        blueVillager1.transform.parent = blueVillagers.transform;
        blueVillager2.transform.parent = blueVillagers.transform;
        blueVillager3.transform.parent = blueVillagers.transform;
        blueVillager4.transform.parent = blueVillagers.transform;
        redSharks.transform.localPosition = new Vector3(0f, redSharks.transform.localPosition.y, -0.14f);
        redSharks.transform.localEulerAngles = Vector3.zero;
        blueSharks.transform.localPosition = new Vector3(0f, blueSharks.transform.localPosition.y, 0.32f);
        blueSharks.transform.localEulerAngles = Vector3.zero;
        StartCoroutine(BlueBotPlaying());
        StartCoroutine(RedBotPlaying());
    }

    /// <summary>
    /// Sets up a one-player match against a bot. With chosenCustom, the wager is charged and the
    /// current value of host decides which side the bot plays. Without it, the player is always
    /// host (red) against a blue bot with default villagers. local2PlayerGame is set to false, so
    /// effects sort by x using the sortingFixer chosen below.
    /// </summary>
    public void SelectLocalGame(bool chosenCustom = false)
    {
        singlePlayerGame = true;
        if (chosenCustom)
        {
            mmCameraObject.SetActive(false);
            leftPlayerCoinsgroup.SetActive(true);
            rightPlayerCoinsgroup.SetActive(true);
            leftPlayerLargeBG.SetActive(true);
            rightPlayerLargeBG.SetActive(true);
            leftPlayerSmallBG.SetActive(false);
            rightPlayerSmallBG.SetActive(false);
            powerUpMeterGroupLeft.transform.localPosition = new Vector3(0f, -88f, 0f);
            powerUpMeterGroupRight.transform.localPosition = new Vector3(0f, -88f, 0f);

            FindMascots();
            vsCameraObject.SetActive(false);
            vsRotator.SetActive(false);
            // Subtracts the saved "Wager" from the Combu "Coins" value and adds one to
            // "GamesPlayed". int.Parse throws if either stored value is not an integer string. The
            // Update callback ignores its result.
            CombuManager.localUser.customData["Coins"] =
                int.Parse(CombuManager.localUser.customData["Coins"].ToString()) -
                CryptoPlayerPrefs.GetInt("Wager");
            CombuManager.localUser.customData["GamesPlayed"] =
                int.Parse(CombuManager.localUser.customData["GamesPlayed"].ToString()) + 1;
            CombuManager.localUser.Update(delegate(bool u, string b)
            {
            });
            // host is not set in this branch, so the value left from earlier decides whether the
            // bot manages the blue or the red villagers.
            if (host)
            {
                StartCoroutine(VillagerManagementForBlueBot());
            }
            else
            {
                StartCoroutine(VillagerManagementForRedBot());
            }
        }
        else
        {
            // Without a custom match the player is always host. Only the host side's villagers are
            // loaded, and the blue bot's four villagers and launcher are reset to fixed defaults
            // in CryptoPlayerPrefs.
            host = true;
            leftPlayerCoinsgroup.SetActive(false);
            rightPlayerCoinsgroup.SetActive(false);
            leftPlayerLargeBG.SetActive(false);
            rightPlayerLargeBG.SetActive(false);
            leftPlayerSmallBG.SetActive(true);
            rightPlayerSmallBG.SetActive(true);
            if (CombuManager.localUser.authenticated)
            {
                ExtractVillagers(true, 0,
                    CombuManager.localUser.customData["selectedVillagers"].ToString());
            }
            else
            {
                ExtractVillagers(true, 0,
                    CryptoPlayerPrefs.GetString("selectedVillagers",
                        "A,0,0,0,0,0,B,0,0,0,0,0,C,0,0,0,0,0,D,0,0,0,0,0,E,0,0,0,0,0,F,0,0,0,0,0,G,0,0,0,0,0,H,0,0,0,0,0,I,0,0,0,0,0,J,0,0,0,0,0,K,0,0,0,0,0,L,0,0,0,0,0,M,0,0,0,0,0,N,0,0,0,0,0,O,0,0,0,0,0,P,0,0,0,0,0,Q,0,0,0,0,0,R,0,0,0,0,0,S,0,0,0,0,0,T,0,0,0,0,0,U,0,0,0,0,0,V,0,0,0,0,0,W,0,0,0,0,0,X,0,0,0,0,0,Y,0,0,0,0,0,Z,0,0,0,0,0,"));
            }

            CryptoPlayerPrefs.GetInt("blueIsland", 0);
            CryptoPlayerPrefs.SetString("blueVillager1", "villager1");
            CryptoPlayerPrefs.SetString("blueVillager2", "villager1");
            CryptoPlayerPrefs.SetString("blueVillager3", "villager1");
            CryptoPlayerPrefs.SetString("blueVillager4", "villager1");
            CryptoPlayerPrefs.SetInt("opponentSelectedLauncher", 0);
            StartCoroutine(VillagerManagementForBlueBot());
        }

        if (CryptoPlayerPrefs.GetString("graphicQuality", "quality") == "quality")
        {
            highQualityOcean.SetActive(true);
            lowQualityOcean.SetActive(false);
            myCamera.GetComponent<TCP2_CameraDepth>().RenderDepth = true;
        }
        else
        {
            highQualityOcean.SetActive(false);
            lowQualityOcean.SetActive(true);
            myCamera.GetComponent<TCP2_CameraDepth>().RenderDepth = false;
        }

        local2PlayerGame = false;
        // Host plays red with sortingFixer 1; guest plays blue with sortingFixer -1, which mirrors
        // the x-based effect sorting for a camera turned to the other side.
        if (host)
        {
            host = true;
            sortingFixer = 1;
            // Restores host after InitializeBuildings and SelectingRed, so neither call can change
            // which side the player owns.
            bool savedHost = host;
            InitializeBuildings();
            SelectingRed(false);
            host = savedHost;
        }
        else
        {
            sortingFixer = -1;
            InitializeBuildings();
            // As guest, the blue side is set up through the BlueSelectedWithAI coroutine instead
            // of the direct SelectingRed call used for the host.
            StartCoroutine(BlueSelectedWithAI(false));
        }

        powerUpIslandLeft.SetActive(true);
        powerUpIslandRight.SetActive(true);
        // Host: the player controls red through the right launcher touch area, and the blue bot
        // starts with zero builders. Both repair colliders stay enabled, but only red's builder
        // selection and repair icon are active.
        if (host)
        {
            lightController.transform.localEulerAngles = new Vector3(0f, -50f, 0f);
            redPlayer = true;
            bluePlayer = false;
            redRepairCollider.enabled = true;
            selectRedBuilders.enabled = true;
            blueRepairCollider.enabled = true;
            selectBlueBuilders.enabled = false;
            redRepairIconObject.SetActive(true);
            blueRepairIconObject.SetActive(false);
            redRebuilderSelectButton.SetActive(true);
            blueRebuilderSelectButton.SetActive(false);
            if (blueArrowGroup != null)
            {
                blueArrowGroup.SetActive(false);
            }

            launcherTouchRight.SetActive(true);
            launcherTouchRight.transform.localPosition = new Vector3(0f, 11.4f, 0f);
            launcherTouchRightCollider.enabled = true;
            launcherTouchLeft.SetActive(true);
            launcherTouchLeftCollider.enabled = false;
            totalBlueBuilders = 0;
            totalBlueBuildersText.text = "0";
            StartCoroutine(BlueBotPlaying());
            ReverseButtons();
            mainMenuIsland.SetActive(false);
            SwapPlayerGUI();
        }
        else
        {
            // Guest: the player controls blue through the left touch area. The camera controller
            // turns 180° and the light yaw moves from −50° to 130°, which is also 180° apart, so
            // the view and lighting mirror the host setup.
            launcherControlRightScript.RotateGreenPlusses(false);
            launcherControlLeftScript.RotateGreenPlusses(false);
            redRepairStatusObject.transform.localEulerAngles = new Vector3(35f, 90f, 0f);
            blueRepairStatusObject.transform.localEulerAngles = new Vector3(35f, -90f, 0f);
            lightController.transform.localEulerAngles = new Vector3(0f, 130f, 0f);
            redPlayer = false;
            bluePlayer = true;
            redRepairCollider.enabled = true;
            selectRedBuilders.enabled = false;
            blueRepairCollider.enabled = true;
            selectBlueBuilders.enabled = true;
            redRepairIconObject.SetActive(false);
            blueRepairIconObject.SetActive(true);
            redRebuilderSelectButton.SetActive(false);
            blueRebuilderSelectButton.SetActive(true);
            if (redArrowGroup != null)
            {
                redArrowGroup.SetActive(false);
            }

            myCameraController.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            totalRedBuilders = 2;
            launcherTouchRight.SetActive(true);
            launcherTouchRightCollider.enabled = false;
            launcherTouchLeft.SetActive(true);
            launcherTouchLeft.transform.localPosition = new Vector3(0f, 11.4f, 0f);
            launcherTouchLeftCollider.enabled = true;
            totalRedBuilders = 2;
            totalRedBuildersText.text = "2";
            StartCoroutine(RedBotPlaying());
        }

        mmCameraObject.SetActive(false);
        myCameraObject.SetActive(true);
        // The value widthModifier is 0 at 16:9 (1.778) and 1 at 1.25 (1.778 - 0.528), so the field of view
        // runs from 9.3 to 10.5 on narrower screens.
        float widthModifier = Mathf.Clamp((1.778f - Screen.width / (float)Screen.height) / 0.528f, 0f, 1f);
        // The camera sits on the +x side at yaw −90°, looking across the board along −x; this
        // differs from the two-player layout above.
        myCameraObject.transform.localPosition = new Vector3(208.7f, 121.4f, 0f);
        myCameraObject.transform.localEulerAngles = new Vector3(29.1f, -90f, 0f);
        myCamera.fieldOfView = 9.3f + 1.2f * widthModifier;
        combuScript.checkingForChallenge = false;
        onlineGame = false;
        mainMenuGUI.SetActive(false);
        gamePlayGUI.SetActive(true);
        selectRed.SetActive(true);
        selectBlue.SetActive(true);
        gameOverButton.SetActive(false);
        nh = false;
        PlaceTiles(true, true, true);
        music.clip = musicTracks[UnityEngine.Random.Range(0, 4)];
        music.Play();
        redCannonBallScripts[0].PrepForLaunch();
        blueCannonBallScripts[0].PrepForLaunch();
        pauseGameButton.SetActive(true);
        redGroup.transform.localScale = new Vector3(1f, 1f, 1.1f);
        redVillager1.transform.parent = redVillagers.transform;
        redVillager2.transform.parent = redVillagers.transform;
        redVillager3.transform.parent = redVillagers.transform;
        redVillager4.transform.parent = redVillagers.transform;
        blueGroup.transform.localScale = new Vector3(1f, 1f, 1.1f);
        blueVillager1.transform.parent = blueVillagers.transform;
        blueVillager2.transform.parent = blueVillagers.transform;
        blueVillager3.transform.parent = blueVillagers.transform;
        blueVillager4.transform.parent = blueVillagers.transform;
        redSharks.transform.localPosition = new Vector3(0f, redSharks.transform.localPosition.y, -1.33f);
        redSharks.transform.localEulerAngles = Vector3.zero;
        blueSharks.transform.localPosition = new Vector3(0f, blueSharks.transform.localPosition.y, 0.68f);
        blueSharks.transform.localEulerAngles = Vector3.zero;
        // For a guest, every object tagged "rotator" gets its y scale flipped to −1.
        // FindGameObjectsWithTag returns only active objects, so rotators that are inactive at
        // this point are left unflipped.
        if (!host)
        {
            GameObject[] rotators = GameObject.FindGameObjectsWithTag("rotator");
            Vector3 flippedScale = new Vector3(1f, -1f, 1f);
            for (int k = 0; k < rotators.Length; k++)
            {
                rotators[k].transform.localScale = flippedScale;
            }
        }
    }
}
