/*
 * Sets up three kinds of match start on the gameController: the scripted tutorial, the online
 * lobby and online match, and the side-selection coroutines used by local games. SelectTutorial
 * lays out a red-only scene and hands off to StartTutorial, which moves step by step. Most steps
 * wait on gotGeneralMessageConfirm, which GeneralMessageWasClicked sets. Other steps wait on game
 * state, such as tutorialTarget going inactive, redRepairCollider being switched off or
 * redBuildingsActive changing. Online play goes from SelectOnlineGame (the waiting screen) to
 * StartOnlineGame, which picks the local island by host or guest role and sends it through
 * tnetRFCscript. WaitForPlacedBuildings then agrees a server-time start before StartGameCountdown.
 * The methods share flags such as host, redPlayer, bluePlayer, onlineGame and singlePlayerGame,
 * and the building layouts held in redBuildingsHex and blueBuildingsHex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Combu;
using DG.Tweening;
using TNet;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public partial class gameController : MonoBehaviour
{
    /// <summary>
    /// Builds the tutorial scene. The player is red and host, and blue's buildings, villagers,
    /// launcher and side items all start hidden, so StartTutorial can reveal them one lesson at a
    /// time.
    /// </summary>
    public void SelectTutorial()
    {
        singlePlayerGame = true;
        local2PlayerGame = false;
        host = true;
        sortingFixer = 1;
        
        // host is captured before InitializeBuildings and SelectingRed run and is written back
        // afterwards, so the tutorial keeps host true whatever those calls leave in it.
        bool savedHost = host;
        InitializeBuildings();
        // With skipCountdown true, RedSelected contains no yield at all, so its whole body runs
        // inside StartCoroutine. Both islands are placed before the next line runs.
        SelectingRed(true);
        host = savedHost;
        
        powerUpIslandLeft.SetActive(true);
        powerUpIslandRight.SetActive(true);
        lightController.transform.localEulerAngles = new Vector3(0, -50, 0);
        redPlayer = true;
        bluePlayer = false;
        // The red repair collider starts off. StartTutorial turns it on for the repair lesson and
        // waits until it is switched off again.
        redRepairCollider.enabled = false;
        selectRedBuilders.enabled = true;
        blueRepairCollider.enabled = true;
        selectBlueBuilders.enabled = false;

        redRepairIconObject.SetActive(true);
        blueRepairIconObject.SetActive(false);
        redRebuilderSelectButton.SetActive(true);
        blueRebuilderSelectButton.SetActive(false);

        if (blueArrowGroup)
        {
            blueArrowGroup.SetActive(false);
        }
        
        // Both launcher touch objects are shown with their colliders off, so nothing can be aimed
        // until StartTutorial enables the right collider for target practice.
        launcherTouchRight.SetActive(true);
        launcherTouchRight.transform.localPosition = new Vector3(0, 11.4f, 0);
        launcherTouchRightCollider.enabled = false;
        launcherTouchLeft.SetActive(true);
        launcherTouchLeftCollider.enabled = false;

        totalBlueBuilders = 0;
        totalBlueBuildersText.text = "0";

        // ReverseButtons sets absolute anchors and positions, so the second call in StartTutorial
        // produces the same layout rather than moving the buttons back.
        ReverseButtons();
        
        mmCameraObject.SetActive(false);
        myCameraObject.SetActive(true);
        // The key defaults to "quality" when it is missing, so a first run gets the high-quality
        // ocean and camera depth rendering.
        if (CryptoPlayerPrefs.GetString("graphicQuality", "quality") == "quality")
        {

            highQualityOcean.SetActive(true);
            lowQualityOcean.SetActive(false);
            
            TCP2_CameraDepth camDepth = myCamera.GetComponent<TCP2_CameraDepth>();
            camDepth.RenderDepth = true;
        }
        else
        {

            highQualityOcean.SetActive(false);
            lowQualityOcean.SetActive(true);
            
            
            TCP2_CameraDepth camDepth = myCamera.GetComponent<TCP2_CameraDepth>();
            camDepth.RenderDepth = false;
        }

        // Aspect 1.778 (16:9) or wider clamps to 0, giving a field of view of 9.3. At 4:3 (1.333)
        // the value is 0.445 / 0.528 ≈ 0.84, giving about 10.31. Aspect 1.25 or narrower clamps to
        // 1, giving 10.5, so narrower screens see more of the field.
        float widthModifier = Mathf.Clamp((1.778f - (Screen.width /(float)Screen.height)) / (1.778f-1.25f), 0, 1);
        myCameraObject.transform.localPosition = new Vector3(208.7f, 121.4f, 0);
        myCameraObject.transform.localEulerAngles = new Vector3(29.1f, -90, 0);
        myCamera.fieldOfView = 9.3f + 1.2f *  widthModifier;

        combuScript.checkingForChallenge = false;
        
        onlineGame = false;
        mainMenuGUI.SetActive(false);
        selectRed.SetActive(true);
        selectBlue.SetActive(true);
        gameOverButton.SetActive(false);
        hardGameSelected = false;
        
        // The tutorial passes true for both of the first two flags, where the online host passes
        // (true, false, true) and the guest passes (false, true, true).
        PlaceTiles(true, true, true);
        leftPlayerCoinsgroup.SetActive(false);
        rightPlayerCoinsgroup.SetActive(false);
        leftPlayerLargeBG.SetActive(false);
        rightPlayerLargeBG.SetActive(false);
        leftPlayerSmallBG.SetActive(true);
        rightPlayerSmallBG.SetActive(true);
        
        // Random.Range with integers excludes the upper bound, so only tracks 0 to 3 are picked
        // and musicTracks must hold at least four clips.
        music.clip = musicTracks[UnityEngine.Random.Range(0, 4)];
        music.Play();

        redCannonBallScripts[0].PrepForLaunch();
        blueCannonBallScripts[0].PrepForLaunch();

        pauseGameButton.SetActive(true);
        
        //adjust positions
        redGroup.transform.localScale = new Vector3(1,1,1.1f);
        // Reparenting the villagers under their group means that toggling redVillagers or
        // blueVillagers also hides or shows all four villagers, as blueVillagers does below and in
        // StartTutorial.
        redVillager1.transform.parent = redVillagers.transform;
        redVillager2.transform.parent = redVillagers.transform;
        redVillager3.transform.parent = redVillagers.transform;
        redVillager4.transform.parent = redVillagers.transform;
        
        blueGroup.transform.localScale = new Vector3(1,1,1.1f);
        blueVillager1.transform.parent = blueVillagers.transform;
        blueVillager2.transform.parent = blueVillagers.transform;
        blueVillager3.transform.parent = blueVillagers.transform;
        blueVillager4.transform.parent = blueVillagers.transform;

        redSharks.transform.localPosition = new Vector3(0,redSharks.transform.localPosition.y, -1.33f);
        redSharks.transform.localEulerAngles = Vector3.zero;
        blueSharks.transform.localPosition = new Vector3(0, blueSharks.transform.localPosition.y, 0.68f);
        blueSharks.transform.localEulerAngles = Vector3.zero;

        // All ten blue buildings are hidden, but only red buildings 1 to 9. Red index 0 stays
        // visible, and StartTutorial brings back 1 to 9 after target practice.
        for (int aa = 0; aa < 10; aa++)
        {
            blueBuildingsGroup[aa].SetActive(false);
            if (aa != 0)
            {
                redBuildingsGroup[aa].SetActive(false);
            }
        }

        // Both sides have nine side items each; they reappear together in the scoring lesson.
        for (int aa = 0; aa < 9; aa++)
        {
            redSideItems[aa].SetActive(false);
            blueSideItems[aa].SetActive(false);
        }
        
        // Only the red launcher is shown. The blue one appears when StartTutorial stages the
        // opponent's first shot.
        redLauncher.SetActive(true);
        blueLauncher.SetActive(false);
        
        redTowerForceField.SetActive(false);
        blueTowerForceField.SetActive(false);
        
        blueVillagers.SetActive(false);

        StartCoroutine(StartTutorial());
    }
    
    /// <summary>
    /// Runs the tutorial as a fixed script. Each message step clears gotGeneralMessageConfirm,
    /// shows the text and polls the flag once per frame. Action steps instead poll scene state. The
    /// script finishes by starting the real match against the bot.
    /// </summary>
    IEnumerator StartTutorial()
    {
        // The flag is cleared before the one-second pause and again after it, so a tap during the
        // pause cannot skip the first message.
        gotGeneralMessageConfirm = false;
        yield return new WaitForSeconds(1);
        
        generalMainMenuCollider.enabled = true;
        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("This is your CATAPULT!\nUse it to attack the ENEMY!\n\nTap here to continue.", true, false);
        //show explanation about launcher, enable control
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }

        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("Drag your finger to aim.\nLet's try it out!\nHit the RED TARGET.\n\nTap here to continue.", true, false);
        //show explanation about GUI and interaction with launcher
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }
        // Target practice starts here. The loop below ends only when tutorialTarget becomes
        // inactive, and no timeout applies.
        tutorialTarget.SetActive(true);
        generalMessageGroup.SetActive(false);
        generalMessageGroup.SetActive(false);
        launcherTouchRightCollider.enabled = true;
        
        // gameActive is true from target practice until the end of the script, where it is reset
        // to false before StartGameCountdown.
        gameActive = true;
        gamePlayGUI.SetActive(true);
        
        ReverseButtons();
        
        // The shield menus and both repair buttons are hidden during practice. Repair returns for
        // the repair lesson, and the shields return at the very end.
        shieldsMenuBlue.SetActive(false);
        shieldsMenuRed.SetActive(false);
        blueRepairIconObject.SetActive(false);
        redRepairIconObject.SetActive(false);
        redRebuilderSelectButton.SetActive(false);
        blueRebuilderSelectButton.SetActive(false);

        pauseGameButton.SetActive(true);

        while (tutorialTarget.activeSelf)
        {
            yield return null;
        }
        
        // The explosion sound for the target hit is played here, once the target has gone
        // inactive.
        audioRight.PlayOneShot(snd_explode);
        launcherTouchRightCollider.enabled = false;
        gotGeneralMessageConfirm = false;
        tutorialTarget.SetActive(false);

        ShowGeneralMessage("GREAT SHOT!!\n\nOk, let's go over the rules.\n\nTap here to continue.", true, false);
        //when they hit the target, pop in and let them know they have a forcefield, and it works like this
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }
        // Red buildings 1 to 9 reappear with the forcefield. SendMessage uses Unity's default
        // RequireReceiver, so each building needs a TutorialBuildings method or Unity logs an
        // error.
        redTowerForceField.SetActive(true);
        for (int aa = 1; aa < 10; aa++)
        {
            redBuildingsGroup[aa].SetActive(true);
            redBuildingsGroup[aa].SendMessage("TutorialBuildings");
        }

        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("This forcefield protects your\ncatapult. The village's bouncing\nbuildings power the forcefield.\n\nTap here to continue.", true, false);
        //pop in buildings and forcefield
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }

        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("The forcefield drops if all of\nyour buildings are destoyed.\nIf your catapult is hit...\nIT'S GAME OVER!\n\nTap here to continue.", true, false);
        //explain how forcefield status relates to buildings and catapult hit
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }

        blueReloadValue = 100;
        generalMessageGroup.SetActive(false);
        blueTowerForceField.SetActive(true);
        blueLauncher.SetActive(true);
        // Blue index 0 is activated but receives no TutorialBuildings message, which matches red
        // index 0 being left out of that call as well.
        for (int aa = 0; aa < 10; aa++)
        {
            blueBuildingsGroup[aa].SetActive(true);
            if (aa != 0)
            {
                blueBuildingsGroup[aa].SendMessage("TutorialBuildings");
            }
        }

        blueVillagers.SetActive(true);
        blueVillager1.SetActive(true);
        blueVillager2.SetActive(true);
        blueVillager3.SetActive(true);
        blueVillager4.SetActive(true);
        // BroadcastMessage reaches blueVillagers and all its children, which now include the four
        // reparented villagers.
        blueVillagers.BroadcastMessage("SyncWithGear");
        //pop in blue triggers
        for (int x = 0; x < 10; x++)
        {
            // Each of blue's ten targets is found in three lookups: blueTargetList picks a red
            // building slot, redBuildingsHex gives that slot's hex index, and targetLoc gives the
            // aim. For example, slot 2 holding hex 7 makes the target targetLoc[7].
            blueTargets[x] = targetLoc[redBuildingsHex[blueTargetList[x]]];
        }

        // The staged shot uses target 3, with y as the turret's yaw and x as the launch power. The
        // "blueTurret" id lets DOTween find or kill this tween by id.
        blueAimAngle = blueTargets[3].y;
        blueAimPower = blueTargets[3].x;
        blueLauncher.transform.DORotate(new Vector3(0, blueAimAngle, 0), 1).SetEase(Ease.InOutSine).SetId("blueTurret");
        
        // The one-second wait matches the rotation tween's duration, so the ball leaves only after
        // the turret has finished turning.
        yield return new WaitForSeconds(1);
        
        // Blue fires through the left launcher script, which also reloads it and plays its launch
        // sound, as in a bot turn.
        launcherControlLeftScript.cannonBalls[launcherControlLeftScript.currentCannonBall].Launch(-1, blueAimPower, blueAimAngle, Vector3.zero,0);
        launcherControlLeftScript.Reloading();
        launcherControlLeftScript.audioLeft.PlayOneShot(launcherControlLeftScript.snd_launch);

        // The three seconds give the ball time to land and damage a red building before the repair
        // lesson begins.
        yield return new WaitForSeconds(3);

        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("They hit your building!\n\nSend some villagers to repair\nit by pressing the button\nin the lower left corner.", true, false);
        //show repair status button and small arrow pointing at it
        
        redRepairIconObject.SetActive(true);
        redRebuilderSelectButton.SetActive(true);
        redRepairCollider.enabled = true;
        tutorialArrow.SetActive(true);
        tutorialArrow.transform.localPosition = new Vector3(140, -63, 0);
        
        // The arrow bounces between x 140 and 100 in steps of 5, one step per physics step. It
        // takes 8 steps each way, and because both ends are multiples of 5 the equality checks
        // always hit. At Unity's default 0.02 s fixed step, each sweep takes 0.16 s. The loop
        // lasts until something turns redRepairCollider off.
        int buttonDirection = -1;
        int buttonValue = 140;
        
        while (redRepairCollider.enabled)
        {
            buttonValue += 5 * buttonDirection;
            tutorialArrow.transform.localPosition = new Vector3(buttonValue, -63, 0);
            if (buttonDirection == -1 && buttonValue == 100)
            {
                buttonDirection = 1;
            }
            if (buttonDirection == 1 && buttonValue == 140)
            {
                buttonDirection = -1;
            }
            yield return new WaitForFixedUpdate();
        }
        //say, tap on plus sign to add more villagers from team
        ShowGeneralMessage("Repeatedly tap the '+'\nicon to speed up\nthe repairs.", true, false);
        
        // The '+' hint has no tap step. The arrow keeps bouncing for three seconds of game time
        // and is then hidden.
        float timeOut = Time.time + 3;
        
        while (timeOut > Time.time)
        {
            buttonValue += 5 * buttonDirection;
            tutorialArrow.transform.localPosition = new Vector3(buttonValue, 63, 0);
            if (buttonDirection == -1 && buttonValue == 100)
            {
                buttonDirection = 1;
            }
            if (buttonDirection == 1 && buttonValue == 140)
            {
                buttonDirection = -1;
            }
            yield return new WaitForFixedUpdate();
        }
        tutorialArrow.SetActive(false);

        // This message also closes by itself after three seconds.
        ShowGeneralMessage("IMPORTANT:\nThe more villagers you\nsend out, the longer\nit takes to reload\nthe catapult!", true, false);
        yield return new WaitForSeconds(3);
        generalMessageGroup.SetActive(false);
        
        // Waits as long as redBuildingsActive is exactly 9, and moves on as soon as the count
        // changes in either direction.
        while (redBuildingsActive == 9)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2);

        // All nine side items per side appear together for the scoring lesson.
        for (int aa = 0; aa < 9; aa++)
        {
            redSideItems[aa].SetActive(true);
            blueSideItems[aa].SetActive(true);
        }
        
        yield return new WaitForSeconds(1);

        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("Target your opponent's\nsheep, corn and hay to win more coins! Hit all of your\nopponent's items and you'll\nDOUBLE YOUR WINNINGS!\nTap here to continue.", true, false);
        //cover items with explanation
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }

        generalMessageGroup.SetActive(false);

        yield return new WaitForSeconds(1);
        
        gotGeneralMessageConfirm = false;
        // Each crate pops in with squash and stretch: it starts flat at (1.25, 0.1, 0.75) and
        // stretches to (0.6, 1.5, 0.75) over 0.3 s. A second tween, delayed 0.3 s so the two run
        // back to back, settles it at 0.75 with an OutBack overshoot.
        ShowGeneralMessage("There are also 3\nPOWER UP crates:\nSPEED accelerates your villagers. They run, build and\nload faster for 15 seconds.\nTap here to continue.", true, false);
        powerUpGroupLeft.SetActive(true);
        powerUpGroupLeft.transform.localScale = new Vector3(1.25f, .1f, .75f);
        powerUpGroupLeft.transform.DOScale(new Vector3(.6f, 1.5f, .75f), .3f);
        powerUpGroupLeft.transform.DOScale(new Vector3(.75f, .75f, .75f), .3f).SetDelay(.3f).SetEase(Ease.OutBack);

        powerUpSpeedLeft.SetActive(true);
        // Simulate(0, true, true) rewinds the particle system and its children to time zero before
        // Play, so the poof starts over for each crate.
        powerUpPoofLeft.Simulate(0,true,true);
        powerUpPoofLeft.Play();
        
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }

        // Hiding the group and reactivating it replays the pop from flat scale. Swapping the
        // active child changes the icon from speed to sleep, and later from sleep to fog.
        powerUpGroupLeft.SetActive(false);
        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("SLEEP will put your\nopponent's villagers to\nsleep for 15 seconds.\n\nTap here to continue.", true, false);
        //POW it a sleepy crate
        powerUpGroupLeft.SetActive(true);
        powerUpGroupLeft.transform.localScale = new Vector3(1.25f, .1f, .75f);
        powerUpGroupLeft.transform.DOScale(new Vector3(.6f, 1.5f, .75f), .3f);
        powerUpGroupLeft.transform.DOScale(new Vector3(.75f, .75f, .75f), .3f).SetDelay(.3f).SetEase(Ease.OutBack);
        
        powerUpSpeedLeft.SetActive(false);
        powerUpSleepLeft.SetActive(true);
        powerUpPoofLeft.Simulate(0,true,true);
        powerUpPoofLeft.Play();
        
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }
        
        powerUpGroupLeft.SetActive(false);
        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("FOG will hide all of\nyour buildings in fog\nfor 15 seconds.\n\nTap here to continue.", true, false);
        
        powerUpGroupLeft.SetActive(true);
        powerUpGroupLeft.transform.localScale = new Vector3(1.25f, .1f, .75f);
        powerUpGroupLeft.transform.DOScale(new Vector3(.6f, 1.5f, .75f), .3f);
        powerUpGroupLeft.transform.DOScale(new Vector3(.75f, .75f, .75f), .3f).SetDelay(.3f).SetEase(Ease.OutBack);
        
        powerUpSleepLeft.SetActive(false);
        powerUpFogLeft.SetActive(true);
        powerUpPoofLeft.Simulate(0,true,true);
        powerUpPoofLeft.Play();
        
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }
        
        powerUpGroupLeft.SetActive(false);
        
        generalMessageGroup.SetActive(false);
        
        yield return new WaitForSeconds(1);
        
        gotGeneralMessageConfirm = false;
        ShowGeneralMessage("You're ready to go!\nNow get ready to play.\nGOOD LUCK!\n\nTap here to continue.", true, false);
        
        while (!gotGeneralMessageConfirm)
        {
            yield return null;
        }

        // Hands over to a real match. Red gets 4 builders, both building counts are set to 10, and
        // the blue bot coroutine starts.
        totalRedBuilders = 4;
        UpdateRedBuilders();
        redBuildingsActive = 10;
        blueBuildingsActive = 10;
        launcherTouchRightCollider.enabled = true;
        StartCoroutine(BlueBotPlaying());
        generalMessageGroup.SetActive(false);
        // gameActive is reset before StartGameCountdown starts. BlueBotPlaying has already started
        // by this point.
        gameActive = false;
        StartCoroutine(StartGameCountdown());
        pauseGameButton.SetActive(true);
        
        totalBlueBuilders = 2;
        shieldsMenuRed.SetActive(true);
        shieldsMenuBlue.SetActive(true);
    }
    
    /// <summary>
    /// Only sets the flag. A tap made while no tutorial step is waiting stays latched until the
    /// next step clears it.
    /// </summary>
    public void GeneralMessageWasClicked()
    {
        gotGeneralMessageConfirm = true;
    }

    /// <summary>
    /// The create and join paths do the same thing: both show the waiting screen with the
    /// challenger's name and set slot 9 of both layouts to -1, as SelectOnlineGame also does.
    /// </summary>
    public void CreateChallengeGame(string chId, string chName)
    {
        singlePlayerGame = false;
        onlineGame = true;
        mainMenuGUI.SetActive(false);
        friendsMenuGUI.SetActive(false);
        multiplayerMenuGUI.SetActive(true);
        cancelMultiplayerButton.SetActive(true);
        multiplayerMenuText.text = "Prepare for battle\nwith " + chName + "!";
        gamePlayGUI.SetActive(true);
        blueBuildingsHex[9] = -1;
        redBuildingsHex[9] = -1;
    }
    
    public void JoinChallengeGame (string chId, string chName)
    {
        singlePlayerGame = false;
        onlineGame = true;
        mainMenuGUI.SetActive(false);
        friendsMenuGUI.SetActive(false);
        multiplayerMenuGUI.SetActive(true);
        cancelMultiplayerButton.SetActive(true);
        multiplayerMenuText.text = "Prepare for battle\nwith " + chName + "!";
        gamePlayGUI.SetActive(true);
        blueBuildingsHex[9] = -1;
        redBuildingsHex[9] = -1;
    }
    
    
    /// <summary>
    /// Opens the online waiting screen. The actual match setup happens later in StartOnlineGame.
    /// </summary>
    public void SelectOnlineGame()
    {
        mmCameraObject.SetActive(false);
        myCameraObject.SetActive(true);

        singlePlayerGame = false;
        // The stored opponent choices are reset to -1, an empty string and (-1, -1, -1), so
        // nothing from an earlier opponent remains in them.
        CryptoPlayerPrefs.SetInt("opponentSelectedIsland", -1);
        CryptoPlayerPrefs.SetInt("opponentSelectedLauncher", -1);
        CryptoPlayerPrefs.SetString("opponentSelectedVillagers", string.Empty);
        CryptoPlayerPrefsX.SetVector3("opponentIcon", new Vector3(-1,-1,-1));
        onlineGame = true;
        mainMenuGUI.SetActive(false);
        multiplayerMenuGUI.SetActive(true);
        cancelMultiplayerButton.SetActive(true);
        multiplayerMenuText.text = "Hunting down an \nopponent...";
        gamePlayGUI.SetActive(true);
        blueBuildingsHex[9] = -1;
        redBuildingsHex[9] = -1;
        powerUpIslandLeft.SetActive(true);
        powerUpIslandRight.SetActive(true);
        
        redGroup.transform.localScale = new Vector3(1,1,1.1f);
        blueGroup.transform.localScale = new Vector3(1,1,1.1f);
        
        powerUpMeterGroupLeft.transform.localPosition = new Vector3(0, -88, 0);
        powerUpMeterGroupRight.transform.localPosition = new Vector3(0, -88, 0);
        
        // 0.528 is 1.778 − 1.25, so the clamp matches SelectTutorial. The field of view here
        // ranges from 9.1 to 10.3.
        float widthModifier = Mathf.Clamp((1.778f - (Screen.width /(float)Screen.height)) / (0.528f), 0, 1);
        
        myCameraObject.transform.localPosition = new Vector3(208.7f, 121.4f, 0);
        myCameraObject.transform.localEulerAngles = new Vector3(29.1f, -90, 0);
        myCamera.fieldOfView = 9.1f + 1.2f *  widthModifier;
    }
    
    /// <summary>
    /// Clears the online flags, stops the TNet server and hands over to ReloadGame.
    /// </summary>
    public void CancelOnlineGame()
    {
        onlineGame = false;
        PlayerPrefsX.SetBool("onlineGameActive", false);
        tnetMultiplayerScript.StopServer();
        ReloadGame();
    }

    /// <summary>
    /// Polls by name once per second. GameObject.Find only returns active objects, so the loop
    /// keeps going until an active "redRebuildStatus" exists. It also waits one more second after
    /// finding it.
    /// </summary>
    IEnumerator FindRedRebuildStatusObject()
    {
        while (redRebuildStats == null)
        {
            redRebuildStats = GameObject.Find("redRebuildStatus");
            yield return new WaitForSeconds(1);
        }
    }
    
    IEnumerator FindBlueRebuildStatusObject()
    {
        while (blueRebuildStats == null)
        {
            blueRebuildStats = GameObject.Find("blueRebuildStatus");
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Writes the start time and the current server time to deletemeText on every physics step for
    /// as long as the coroutine runs.
    /// </summary>
    IEnumerator ShowServerTime()
    {
        bool looping = true;
        while (looping)
        {
            yield return new WaitForFixedUpdate();
            deletemeText.text = onlineStartTime + ", " + TNManager.serverTime;
        }
    }
    
    /// <summary>
    /// Starts an online match. It charges the wager, resets the start state, loads or randomizes
    /// the local island according to role, sends it to the opponent, and then waits in
    /// WaitForPlacedBuildings.
    /// </summary>
    public void StartOnlineGame(bool isNewGame, bool rematch = false)
    {
        ((Profile)CombuManager.localUser).customData["Coins"] = int.Parse(((Profile)CombuManager.localUser).customData["Coins"].ToString()) - CryptoPlayerPrefs.GetInt("Wager");
        ((Profile)CombuManager.localUser).customData["GamesPlayed"] = int.Parse(((Profile)CombuManager.localUser).customData["GamesPlayed"].ToString()) + 1;
        // The wager is taken from Coins and GamesPlayed goes up by one before the save (for
        // example, 500 coins with a 100 wager leaves 400). The callback ignores both success and
        // the error. int.Parse throws if either stored value is not an integer.
        CombuManager.localUser.Update((bool success, string error) => { });
        pregameActive = true;
        singlePlayerGame = false;
        onlineSimulated = false;
        InitializeBuildings();
        onlineGameStarting = true;
        // Both placed flags are cleared so that WaitForPlacedBuildings waits for this match's
        // placements and not an earlier match's.
        hostBuildingsPlaced = false;
        guestBuildingsPlaced = false;
        
        mmCameraObject.SetActive(false);
        float widthModifier = Mathf.Clamp((1.778f - (Screen.width / (float)Screen.height)) / (0.528f), 0, 1);
        myCameraObject.transform.localPosition = new Vector3(208.7f, 121.4f, 0);
        myCameraObject.transform.localEulerAngles = new Vector3(29.1f, -90, 0);
        myCamera.fieldOfView = 9.3f + 1.2f *  widthModifier;
        onlineGame = true;
        selectRed.SetActive(true);
        selectBlue.SetActive(true);
        gameOverButton.SetActive(false);
        tnetRFCscript.InitializeHeartbeat();
        
        music.clip = musicTracks[UnityEngine.Random.Range(0, 4)];
        music.Play();
        powerUpIslandLeft.SetActive(true);
        powerUpIslandRight.SetActive(true);
        FindMascots();
        if (CryptoPlayerPrefs.GetString("graphicQuality", "quality") == "quality")
        {

            highQualityOcean.SetActive(true);
            lowQualityOcean.SetActive(false);
            
            TCP2_CameraDepth camDepth = myCamera.GetComponent<TCP2_CameraDepth>();
            camDepth.RenderDepth = true;
        }
        else
        {

            highQualityOcean.SetActive(false);
            lowQualityOcean.SetActive(true);
            
            
            TCP2_CameraDepth camDepth = myCamera.GetComponent<TCP2_CameraDepth>();
            camDepth.RenderDepth = false;
        }
        // The host always plays red and the guest blue. Only a new game loads a layout and places
        // it. A rematch keeps the current islands.
        if (host)
        {
            sortingFixer = 1;
            redPlayer = true;
            bluePlayer = false;
            
            if (isNewGame)
            {
                // A missing setting reads as 6, which randomizes the layout. A number outside 1 to
                // 6 matches no case, so redBuildingsHex keeps what it held after
                // InitializeBuildings.
                int currentSelectedLevelNumber = CryptoPlayerPrefs.GetInt("selectedLevelNumber", 6);
                
                switch (currentSelectedLevelNumber)
                {
                    case 1: //red level 1
                        redBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData1");
                        break;
                    case 2: //red level 2
                        redBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData2");
                        break;
                    case 3: //red level 3
                        redBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData3");
                        break;
                    case 4: //red level 4
                        redBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData4");
                        break;
                    case 5: //red level 5
                        redBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData5");
                        break;
                    case 6: //random hex is last preloaded item
                        RandomizeBuildingPosition(true);
                        break;
                }
                
                PlaceHostBuildings();
                // The local layout is sent to the opponent right after being placed. The
                // opponent's layout arrives the same way, and WaitForPlacedBuildings waits on
                // both.
                tnetRFCscript.SendOutOurGamePieces(redBuildingsHex);
                
                StartCoroutine(LocateBlueVillagers());
                PlaceTiles(true, false, true);
            }
            
            SwapPlayerGUI();
        }
        else
        {
            // The guest sees the board from the other side, so the sorting sign, the plus icons
            // and both repair status objects are turned the other way.
            sortingFixer = -1; //rotate GUI counter clockwise
            launcherControlRightScript.RotateGreenPlusses(false); //rotate GUI counter clockwise
            launcherControlLeftScript.RotateGreenPlusses(false); //rotate GUI counter clockwise
            redRepairStatusObject.transform.localEulerAngles = new Vector3(35, 90, 0);
            blueRepairStatusObject.transform.localEulerAngles = new Vector3(35, -90, 0);

            redPlayer = false;
            bluePlayer = true;
            
            if (isNewGame)
            {
                int currentSelectedLevelNumber = CryptoPlayerPrefs.GetInt("selectedLevelNumber", 6);
                switch (currentSelectedLevelNumber)
                {
                    case 1: //blue level 1
                        blueBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData1");
                        break;
                    case 2: //blue level 2
                        blueBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData2");
                        break;
                    case 3: //blue level 3
                        blueBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData3");
                        break;
                    case 4: //blue level 4
                        blueBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData4");
                        break;
                    case 5: //blue level 5
                        blueBuildingsHex = CryptoPlayerPrefsX.GetIntArray("levelData5");
                        break;
                    case 6: //random hex is last preloaded item
                        RandomizeBuildingPosition(false);
                        break;
                }
                PlaceGuestBuildings();
                tnetRFCscript.SendOutOurGamePieces(blueBuildingsHex);
                
                StartCoroutine(LocateRedVillagers());
                PlaceTiles(false, true, true);
                
            }
        }
        
        // Whichever side the branch chose, both player flags are true from here on.
        hardGameSelected = false;
        redPlayer = true;
        bluePlayer = true;
        onlineStateFlag = false;
        
        redSharks.transform.localPosition = new Vector3(0,redSharks.transform.localPosition.y, -1.33f);
        redSharks.transform.localEulerAngles = Vector3.zero;
        blueSharks.transform.localPosition = new Vector3(0, blueSharks.transform.localPosition.y, 0.68f);
        blueSharks.transform.localEulerAngles = Vector3.zero;

        // For a rematch, isNewGame is false, so the building wait is skipped and only the start
        // time is synchronized.
        StartCoroutine(WaitForPlacedBuildings(isNewGame));
    }
    
    /// <summary>
    /// Waits until both islands are placed: our own in StartOnlineGame, the opponent's once its
    /// layout has arrived. Then the host stamps the start in server time and sends it, the guest
    /// waits for it, and both count down from that same moment.
    /// </summary>
    IEnumerator WaitForPlacedBuildings(bool isNewGame)
    {
        // Only a new game places buildings, so only a new game waits for them.
        if (isNewGame)
        {
            while (!hostBuildingsPlaced || !guestBuildingsPlaced)
            {
                yield return null;
            }
        }
        
        if (host)
        {
            // Both sides count down from this single server-time stamp instead of from their own
            // clocks.
            onlineStartTime = TNManager.serverTime;
            tnetRFCscript.SendGameStartTime(onlineStartTime);
        }
        else
        {
            // SetOnlineStartTime fills this in when the host's time arrives.
            while (onlineStartTime == 0)
            {
                yield return null;
            }
        }
        
        onlineGameStarting = false;
        // The versus screen comes off as the match starts, as in the simulated online game.
        vsCameraObject.SetActive(false);
        vsRotator.SetActive(false);
        StartCoroutine(StartGameCountdown());
    }
    
    /// <summary>
    /// Moves the right-hand buttons and reload meter to the left edge. The right anchor's absolute
    /// offset of 108 makes the button widget 108 wide, and the meter spans from -60 to 124, 184
    /// wide.
    /// </summary>
    void ReverseButtons()
    {
        rightButtonsWidget.leftAnchor.Set(0, 0);
        rightButtonsWidget.rightAnchor.Set(0, 108);
        rightButtonsObject.transform.localPosition = new Vector3(-586, -243, 0);
        rightReloadMeterObject.transform.localPosition = new Vector3(-608, 3, 0);
        rightReloadMeterWidget.leftAnchor.Set(0, -60);
        rightReloadMeterWidget.rightAnchor.Set(0, 124);
    }
    
    public void SendPlayerName()
    {
        
    }
    
    /// <summary>
    /// Waits until the text component is enabled, then writes opponentName as it stands at that
    /// moment.
    /// </summary>
    IEnumerator WaitForOpponentName()
    {
        while (!multiplayerMenuText.enabled)
        {
            yield return null;
        }
        multiplayerMenuText.text = "We found you a\nworthy adversary!\n" + opponentName +"\nPrepare for battle!";
    }
    

    
    public void RefreshOpponent()
    {
        StartCoroutine(RefreshingOpponent());
    }
    
    /// <summary>
    /// Packs the board into allBuildingInfo. Slots 0–9 hold red health, 10–19 blue health, 20–29
    /// red layout and 30–39 blue layout (so blueBuildingsHex[4] lands in slot 34). Slot 40 holds
    /// red's active count and slot 41 blue's, so the array needs at least 42 slots.
    /// </summary>
    IEnumerator RefreshingOpponent()
    {
        for (int i = 0; i < 10; i++)
        {
            allBuildingInfo[i] = redBuildingHealth[i];
            allBuildingInfo[i + 10] = blueBuildingHealth[i];
            allBuildingInfo[i + 20] = redBuildingsHex[i];
            allBuildingInfo[i + 30] = blueBuildingsHex[i];
        }
        
        allBuildingInfo[40] = redBuildingsActive;
        allBuildingInfo[41] = blueBuildingsActive;
        
        // Each side sends TransferOwnership with opponentID to building 0 of the opponent's
        // colour: the host to blue, the guest to red.
        if (host)
        {
            blueBuildingsGroup[0].SendMessage("TransferOwnership", opponentID);
        }
        else
        {
            redBuildingsGroup[0].SendMessage("TransferOwnership", opponentID);
        }
        yield return null;
    }

    /// <summary>
    /// Opens side selection for a hard game. Every other start path shown here sets
    /// hardGameSelected back to false.
    /// </summary>
    void SelectHardGame()
    {
        mainMenuGUI.SetActive(false);
        gamePlayGUI.SetActive(true);
        mpChooseSideText.SetActive(true);
        selectRed.SetActive(true);
        selectBlue.SetActive(true);
        gameOverButton.SetActive(false);
        hardGameSelected = true;
    }
    
    
    void SelectingRed(bool skipCountdown = false)
    {
        StartCoroutine(RedSelected(skipCountdown));
    }

    void SelectingBlue()
    {
        StartCoroutine(BlueSelected());
    }
    
    /// <summary>
    /// Claims blue. If red is already taken, both launchers are enabled at once. Otherwise a
    /// five-second countdown runs, unless one is already in progress.
    /// </summary>
    IEnumerator BlueSelected()
    {
        selectBlue.SetActive(false);
        mpChooseSideText.SetActive(false);
        bluePlayer = true;
        launcherTouchLeft.SetActive(true);
        if (blueArrowGroup)
        {
            blueArrowGroup.SetActive(true);
        }
        
        if (redPlayer)
        {
            launcherTouchRight.SetActive(true);
            if (redArrowGroup)
            {
                redArrowGroup.SetActive(true);
            }
            bluePlayer = true;
        }
        else if (!mpCountingDown)
        {
            mpCountdownMenu.SetActive(true);
            mpCountingDown = true;
            // The display rounds up, so 4.2 seconds left shows "5". The loop also ends early if
            // red is chosen, and that exit still reaches the check below, which starts the game
            // countdown.
            float theTimer = Time.time + 5;
            while (theTimer > Time.time && !redPlayer)
            {
                mpCountdownText.text = string.Empty + Mathf.Ceil(theTimer - Time.time);
                yield return null;
            }
            if (mpCountdownMenu.activeSelf)
            {
                mpCountdownMenu.SetActive(false);
                StartCoroutine(StartGameCountdown());
            }
        }
    }

    /// <summary>
    /// Claims the red side for the single-player, two-player and tutorial starts, which have
    /// already initialized the buildings. Both islands are laid out and placed before the first
    /// yield, because the callers go straight on to the tiles and the villagers. With red taken,
    /// BlueSelected hands out both launchers without a wait. The tutorial skips the countdown and
    /// starts its own at the end.
    /// </summary>
    IEnumerator RedSelected(bool skipCountdown)
    {
        RandomizeBuildingPosition(true);
        PlaceHostBuildings();
        RandomizeBuildingPosition(false);
        PlaceGuestBuildings();
        redPlayer = true;

        if (!skipCountdown)
        {
            // The caller shows the side buttons after this, and the countdown hides them, so it
            // starts a frame later.
            yield return null;
            StartCoroutine(StartGameCountdown());
        }
    }

    /// <summary>
    /// The blue-side counterpart of RedSelected, for a single-player game where the player is blue
    /// and the bot plays red: the player's island is placed first, then the bot's.
    /// </summary>
    IEnumerator BlueSelectedWithAI(bool skipCountdown)
    {
        // Nothing yields before both layouts are placed, so a caller finds both islands placed as
        // soon as StartCoroutine returns.
        RandomizeBuildingPosition(false);
        PlaceGuestBuildings();
        RandomizeBuildingPosition(true);
        PlaceHostBuildings();

        if (!skipCountdown)
        {
            yield return null;
            StartCoroutine(StartGameCountdown());
        }
    }

}
