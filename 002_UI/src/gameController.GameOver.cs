//**************
//Game Controller |
//**************

#pragma warning disable 1587
#pragma warning disable 1591
#pragma warning disable 1633


using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine.Purchasing;

using TNet;

using Combu;

using TNManager = TNet.TNManager;

public partial class gameController : MonoBehaviour
{






    //game over
    public IEnumerator GameOver()
    {
        // The match flags change first: gameOver becomes true and gameActive false before any
        // yield. Other code that reads them therefore sees the match as over from the first frame
        // of this coroutine, while the result presentation below runs across several seconds of
        // waiting.
        music.Stop();
        gameOver = true;
        gameActive = false;

        if (onlineGame)
        {
            // For a networked match, TNet's player limit is set to one before any of the result UI
            // is built.
            TNManager.SetPlayerLimit(1);
        }

        // The two-player fog banks are an either/or pair. If the right bank is active, only it is
        // told to hide, and the left bank is checked only when the right one is inactive.
        // DontRequireReceiver lets the broadcast pass quietly over children that have no HideCloud
        // method.
        if (rightFogBank2P.activeSelf)
        {
            rightFogBank2P.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
        }
        else if (leftFogBank2P.activeSelf)
        {
            leftFogBank2P.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
        }


        // The single and transparent fog banks are each checked on their own, unlike the
        // two-player pair, so both sides of either pair can be hidden in the same call.
        if (rightFogBank.activeSelf)
        {
            rightFogBank.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
        }
        if (leftFogBank.activeSelf)
        {
            leftFogBank.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
        }

        if (rightFogBankTransp.activeSelf)
        {
            rightFogBankTransp.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
        }
        if (leftFogBankTransp.activeSelf)
        {
            leftFogBankTransp.BroadcastMessage("HideCloud", SendMessageOptions.DontRequireReceiver);
        }


        // The saved onlineGameActive flag is cleared in every mode, offline ones included.
        PlayerPrefsX.SetBool("onlineGameActive", false);

        // The in-match controls and markers are switched off next, so no launch input or hit
        // feedback stays visible over the result screen.
        launcherTouchRight.SetActive(false);
        launcherTouchLeft.SetActive(false);

        // The arrow groups go through Unity's object truth check first, so a missing or destroyed
        // group is skipped instead of being touched; the objects after them are deactivated
        // without that check.
        if (redArrowGroup)
        {
            redArrowGroup.SetActive(false);
        }

        if (blueArrowGroup)
        {
            blueArrowGroup.SetActive(false);
        }

        hitPointBlue.SetActive(false);
        hitPointRed.SetActive(false);

        blueRepairStatusObject.SetActive(false);
        redRepairStatusObject.SetActive(false);

        blueTowerForceField.SetActive(false);
        redTowerForceField.SetActive(false);

        // The gameplay GUI is hidden before either result panel is shown.
        gamePlayGUI.SetActive(false);

        // Networked and simulated-online matches use their own result panel, and the staggered
        // pop-in below applies only to the local panel.
        if (onlineGame || onlineSimulated)
        {
            onlineGameOverGUI.SetActive(true);
        }
        else
        {
            gameOverGUI.SetActive(true);
            gameOverBG.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            gameOverBG.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.5f);
            gameOverTextObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            gameOverTextObject.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(3.0f);
            gameOverText2.text = "";
            gameOverTextObject2.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            gameOverTextObject2.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(4f);
            gameOverText3.text = "";
            gameOverTextObject3.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            gameOverTextObject3.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(5f);
            gameOverText5.text = "";
            gameOverTextObject5.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            gameOverTextObject5.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(6f);
        }








        // Both damage values start at zero and are computed only inside the winner branches, where
        // they feed the local result texts.
        int blueDamage = 0;
        int redDamage = 0;



        // winner == 1 is the red-victory path, going by the "RED WON!" text, and every other
        // value, zero included, takes the blue-victory path after the else.
        if (winner == 1)
        {
            // The versus menu is hidden only on this red-win path.
            vsMenu.SetActive(false);

            // Damage is a percentage built from integer-truncated fractions. The loser starts at
            // 66 and adds up to 33 by blueSideItemsDestroyed out of 9, so blueSideItemsDestroyed = 9 gives 66 + 33 = 99 and blueSideItemsDestroyed = 4 gives
            // 66 + (int)14.67 = 80.
            blueDamage = 66 + (int)(33.0f * (blueSideItemsDestroyed / 9.0f));
            // The winner loses 6.6 points per building still standing and gains up to 33 by redSideItemsDestroyed.
            // With redBuildingsActive = 5 and redSideItemsDestroyed = 3 this gives 66 - 33 + (int)11 = 44. Ten
            // standing buildings and redSideItemsDestroyed = 0 give 0.
            redDamage = 66 - (int)(66.0f * (redBuildingsActive / 10.0f)) + (int)(33.0f * (redSideItemsDestroyed / 9.0f));

            // A local two-player match shares one screen, so the texts name the colours instead of
            // saying "you" and "they".
            if (local2PlayerGame)
            {
                gameOverText.text = "RED WON!";
                gameOverText2.text = "RED DAMAGE: " + redDamage + "%";
                gameOverText3.text = "BLUE DAMAGE: " + blueDamage + "%";
                // AddWinLoseText receives the winner's damage first and the loser's second, the
                // same order as the text lines above.
                AddWinLoseText(true, redDamage, blueDamage);



                audioCenter.PlayOneShot(music_win);

                // Red's launcher turns to 90° on the y axis over one second with an eased tween,
                // while blue's snaps straight to -90°. The truth checks skip a launcher that is
                // missing.
                if (redLauncher)
                {
                    redLauncher.transform.DORotate(new Vector3(0, 90, 0), 1).SetEase(Ease.InOutSine);
                }


                if (blueLauncher)
                {
                    blueLauncher.transform.localEulerAngles = new Vector3(0, -90, 0);
                }
            }
            else
            {

                // The launchers get the same poses as on the two-player path, and they are set
                // before the online/local split so both cases show them.
                if (blueLauncher)
                {
                    blueLauncher.transform.localEulerAngles = new Vector3(0, -90, 0);
                }

                if (redLauncher)
                {
                    redLauncher.transform.DORotate(new Vector3(0, 90, 0), 1).SetEase(Ease.InOutSine);
                }

                //if online
                if (onlineGame || onlineSimulated)
                {
                    // On this red-win path the host is treated as the winner, so the host plays
                    // red. The blue-win branch below swaps the two roles.
                    if (host)
                    {
                        audioCenter.PlayOneShot(music_win);

                        // The amount passed to the winner's stats is the sum of the saved
                        // "blueCoinsWon" and "Wager" values read through CryptoPlayerPrefs. The
                        // blue-win path reads the same keys.
                        int blueMoney = CryptoPlayerPrefs.GetInt("blueCoinsWon") + CryptoPlayerPrefs.GetInt("Wager");
                        combuScript.UpdateWinnerStats(blueMoney);

                        // Villagers are added only in random matches, with true on the winning
                        // side and false on the losing side.
                        if (randomMatch)
                        {
                            AddNewVillagers(true);
                        }




                        // The win banner pops in with a bounce after half a second. The text
                        // starts squashed to 0.001 wide and 1.5 tall, stretches to 1.5 by 0.75
                        // over 0.3 s, then settles at 1 by 1 from 0.8 s. That is exactly when the
                        // first tween ends (0.5 + 0.3), so the two play back to back.
                        onlineYouWonBG.SetActive(true);
                        onlineYouWonText.SetActive(true);
                        onlineYouWonBG.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                        onlineYouWonBG.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBounce).SetDelay(0.5f);
                        onlineYouWonText.transform.localScale = new Vector3(0.001f, 1.5f, 1);
                        onlineYouWonText.transform.DOScale(new Vector3(1.5f, 0.75f, 1), 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
                        onlineYouWonText.transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.8f);

                        // If the opponent quit, the winner sees only the quit notice. Otherwise
                        // the response prompt and its three buttons appear one after another at 2,
                        // 2.25, 2.5 and 2.75 s, each unfolding from a flat height of 0.001.
                        if (opponentQuit)
                        {
                            opponentQuitText.SetActive(true);
                            opponentQuitText.transform.localScale = new Vector3(1, 0.001f, 1);
                            opponentQuitText.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2f);
                        }
                        else
                        {
                            //respect button
                            chooseResponseText.SetActive(true);
                            chooseResponseText.transform.localScale = new Vector3(1, 0.001f, 1);
                            chooseResponseText.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2f);

                            responseDisrespectButton.SetActive(true);
                            responseDisrespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                            responseDisrespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.25f);

                            responseNeutralButton.SetActive(true);
                            responseNeutralButton.transform.localScale = new Vector3(1, 0.001f, 1);
                            responseNeutralButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.5f);

                            responseRespectButton.SetActive(true);
                            responseRespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                            responseRespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.75f);
                        }
                    }
                    else
                    {
                        // The losing side always gets the response prompt and buttons, with no
                        // opponent-quit check, and its stats are updated as a loss only after the
                        // UI is set up.
                        audioCenter.PlayOneShot(music_lose);

                        if (randomMatch)
                        {
                            AddNewVillagers(false);
                        }

                        onlineYouLostBG.SetActive(true);
                        onlineYouLostText.SetActive(true);
                        onlineYouLostBG.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                        onlineYouLostBG.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBounce).SetDelay(0.5f);
                        onlineYouLostText.transform.localScale = new Vector3(0.001f, 1.5f, 1);
                        onlineYouLostText.transform.DOScale(new Vector3(1.5f, 0.75f, 1), 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
                        onlineYouLostText.transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.8f);

                        //respect button
                        chooseResponseText.SetActive(true);
                        chooseResponseText.transform.localScale = new Vector3(1, 0.001f, 1);
                        chooseResponseText.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2f);

                        responseDisrespectButton.SetActive(true);
                        responseDisrespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                        responseDisrespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.25f);

                        responseNeutralButton.SetActive(true);
                        responseNeutralButton.transform.localScale = new Vector3(1, 0.001f, 1);
                        responseNeutralButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.5f);

                        responseRespectButton.SetActive(true);
                        responseRespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                        responseRespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.75f);

                        // UpdateLoserStats takes no amount, unlike the winner call, which receives
                        // the coin sum.
                        combuScript.UpdateLoserStats();
                    }

                    // Both online outcomes end by asking Combu to update the local user. The
                    // callback ignores its flag and message, so the result of that update changes
                    // nothing here.
                    Combu.CombuManager.localUser.Update(delegate (bool a, string b)
                    {
                        return;
                    });
                }
                else //local game
                {
                    // In the local game that does not share a screen, the host plays red, so on
                    // this path the host is told it won and sees red damage as its own. The other
                    // player sees the same two numbers swapped.
                    if (host)
                    {
                        audioCenter.PlayOneShot(music_win);
                        gameOverText.text = "YOU WON!";
                        gameOverText2.text = "YOUR DAMAGE: " + redDamage + "%";
                        gameOverText3.text = "THEIR DAMAGE: " + blueDamage + "%";
                        AddWinLoseText(true, redDamage, blueDamage);

                    }
                    else
                    {
                        audioCenter.PlayOneShot(music_lose);
                        gameOverText.text = "YOU LOST!";
                        gameOverText2.text = "YOUR DAMAGE: " + blueDamage + "%";
                        gameOverText3.text = "THEIR DAMAGE: " + redDamage + "%";
                        // The losing call passes false with the player's own damage first, keeping
                        // the own/their order used in the texts.
                        AddWinLoseText(false, blueDamage, redDamage);
                    }
                }
            }



        }
        else // blue won
        {
            // This mirrors the red-win formula with the colours swapped. The loser gets 66 plus up
            // to 33 from redSideItemsDestroyed out of 9.
            redDamage = 66 + (int)(33.0f * (redSideItemsDestroyed / 9.0f));
            // The winner, blue, loses 6.6 points per standing blue building. For example,
            // blueBuildingsActive = 10 and blueSideItemsDestroyed = 9 give 66 - 66 + 33 = 33.
            blueDamage = 66 - (int)(66.0f * (blueBuildingsActive / 10.0f)) + (int)(33.0f * (blueSideItemsDestroyed / 9.0f));

            // Blue's two-player result mirrors red's, with the colours swapped in the texts and in
            // the AddWinLoseText order.
            if (local2PlayerGame)
            {
                audioCenter.PlayOneShot(music_win);
                gameOverText.text = "BLUE WON!";
                gameOverText2.text = "BLUE DAMAGE: " + blueDamage + "%";
                gameOverText3.text = "RED DAMAGE: " + redDamage + "%";
                AddWinLoseText(true, blueDamage, redDamage);

                // On a blue win, red's launcher snaps to 90° and blue's turns to 45° over one
                // second.
                redLauncher.transform.localEulerAngles = new Vector3(0, 90, 0);
                blueLauncher.transform.DORotate(new Vector3(0, 45, 0), 1).SetEase(Ease.InOutSine);
            }
            else
            {
                // The launcher poses are applied before the online/local split, the same as on the
                // red-win path.
                redLauncher.transform.localEulerAngles = new Vector3(0, 90, 0);
                blueLauncher.transform.DORotate(new Vector3(0, 45, 0), 1).SetEase(Ease.InOutSine);

                if (onlineGame || onlineSimulated)
                {

                    // With blue winning, the roles flip: the host loses and the non-host wins,
                    // which matches the host-is-red mapping used above.
                    if (host)
                    {
                        audioCenter.PlayOneShot(music_lose);

                        if (randomMatch)
                        {
                            AddNewVillagers(false);
                        }


                        onlineYouLostBG.SetActive(true);
                        onlineYouLostText.SetActive(true);
                        onlineYouLostBG.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                        // This loss banner grows over one second instead of the half second used
                        // on the red-win path, while the text's squash-and-stretch timing stays
                        // the same.
                        onlineYouLostBG.transform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutBounce).SetDelay(0.5f);
                        onlineYouLostText.transform.localScale = new Vector3(0.001f, 1.5f, 1);
                        onlineYouLostText.transform.DOScale(new Vector3(1.5f, 0.75f, 1), 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
                        onlineYouLostText.transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.8f);

                        //respect button
                        chooseResponseText.SetActive(true);
                        chooseResponseText.transform.localScale = new Vector3(1, 0.001f, 1);
                        chooseResponseText.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2f);

                        responseDisrespectButton.SetActive(true);
                        responseDisrespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                        responseDisrespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.25f);

                        responseNeutralButton.SetActive(true);
                        responseNeutralButton.transform.localScale = new Vector3(1, 0.001f, 1);
                        responseNeutralButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.5f);

                        responseRespectButton.SetActive(true);
                        responseRespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                        responseRespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.75f);

                        combuScript.UpdateLoserStats();
                    }
                    else
                    {
                        // The non-host winner gets the same sequence as the red-win host block:
                        // win music, stats with the coin sum, villagers for random matches, then
                        // the banner and either the quit notice or the response buttons.
                        audioCenter.PlayOneShot(music_win);

                        int blueMoney = CryptoPlayerPrefs.GetInt("blueCoinsWon") + CryptoPlayerPrefs.GetInt("Wager");
                        combuScript.UpdateWinnerStats(blueMoney);

                        if (randomMatch)
                        {
                            AddNewVillagers(true);
                        }


                        onlineYouWonBG.SetActive(true);
                        onlineYouWonText.SetActive(true);
                        onlineYouWonBG.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                        onlineYouWonBG.transform.DOScale(new Vector3(1, 1, 1), 1f).SetEase(Ease.OutBounce).SetDelay(0.5f);
                        onlineYouWonText.transform.localScale = new Vector3(0.001f, 1.5f, 1);
                        onlineYouWonText.transform.DOScale(new Vector3(1.5f, 0.75f, 1), 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
                        onlineYouWonText.transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBack).SetDelay(0.8f);

                        if (opponentQuit)
                        {
                            opponentQuitText.SetActive(true);
                            opponentQuitText.transform.localScale = new Vector3(1, 0.001f, 1);
                            opponentQuitText.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2f);
                        }
                        else
                        {
                            //respect button
                            chooseResponseText.SetActive(true);
                            chooseResponseText.transform.localScale = new Vector3(1, 0.001f, 1);
                            chooseResponseText.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2f);

                            responseDisrespectButton.SetActive(true);
                            responseDisrespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                            responseDisrespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.25f);

                            responseNeutralButton.SetActive(true);
                            responseNeutralButton.transform.localScale = new Vector3(1, 0.001f, 1);
                            responseNeutralButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.5f);

                            responseRespectButton.SetActive(true);
                            responseRespectButton.transform.localScale = new Vector3(1, 0.001f, 1);
                            responseRespectButton.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(2.75f);
                        }
                    }

                    Combu.CombuManager.localUser.Update(delegate (bool a, string b)
                    {
                        return;
                    });
                }
                else //local game
                {
                    // In the local game the host plays red, and red loses on this path, so red
                    // damage is shown as the player's own.
                    if (host)
                    {
                        audioCenter.PlayOneShot(music_lose);
                        gameOverText.text = "YOU LOST!";
                        gameOverText2.text = "YOUR DAMAGE: " + redDamage + "%";
                        gameOverText3.text = "THEIR DAMAGE: " + blueDamage + "%";
                        AddWinLoseText(false, redDamage, blueDamage);

                    }
                    else
                    {
                        // The non-host plays blue, wins here and sees blue damage as its own.
                        audioCenter.PlayOneShot(music_win);
                        gameOverText.text = "YOU WON!";
                        gameOverText2.text = "YOUR DAMAGE: " + blueDamage + "%";
                        gameOverText3.text = "THEIR DAMAGE: " + redDamage + "%";
                        AddWinLoseText(true, blueDamage, redDamage);

                    }
                }

            }


        }





        // Online results stay on screen for seven seconds. The loop checks Time.time once per
        // frame, and because it compares with <=, it always yields at least once.
        if (onlineGame || onlineSimulated)
        {
            float delay = Time.time + 7f;
            while (Time.time <= delay)
            {
                yield return null;
            }

            // After the wait, the match camera is swapped for the versus camera and rotator. All
            // response and quit UI is hidden whether or not it was shown.
            myCameraObject.SetActive(false);
            vsCameraObject.SetActive(true);
            vsRotator.SetActive(true);
            opponentQuitText.SetActive(false);
            chooseResponseText.SetActive(false);
            responseDisrespectButton.SetActive(false);
            responseNeutralButton.SetActive(false);
            responseRespectButton.SetActive(false);




            // On a red win, the versus group is moved to a fixed point and turned 90°, and the
            // light faces 130°. On a blue win, the group stays where it is and only the light is
            // turned half a circle, to 130 - 180 = -50°.
            if (winner == 1)
            {
                vsGroup.transform.position = new Vector3(-58.3f, 10.5f, -43.0f);
                vsGroup.transform.localEulerAngles = new Vector3(0, 90, 0);
                lightController.transform.localEulerAngles = new Vector3(0, 130, 0);
                // The winner menu runs as a coroutine while the loser menu is a plain call. The
                // host gets the winner menu on a red win and the loser menu on a blue win, and the
                // non-host gets the reverse.
                if (host)
                {
                    StartCoroutine(ShowWinnerMenu());
                }
                else
                {
                    ShowLoserMenu();
                }
            }
            else
            {
                lightController.transform.localEulerAngles = new Vector3(0, 130 - 180, 0);
                if (!host)
                {
                    StartCoroutine(ShowWinnerMenu());
                }
                else
                {
                    ShowLoserMenu();
                }
            }

            // In a simulated online match on the non-host side, both mascots are reset to zero
            // rotation after the menus are started.
            if (onlineSimulated && !host)
            {
                redMascotObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                blueMascotObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Offline results wait three seconds, checked each frame the same way as the online
            // wait, before the game-over button appears.
            float delay = Time.time + 3f;
            while (Time.time <= delay)
            {
                yield return null;
            }
            gameOverButton.SetActive(true);


        }

        // 1v1 unlock
        if (randomMatch)
        {
            // cardType stays empty unless a branch below sets it. An empty value makes the switch
            // match nothing and also stops the countdown from being reset afterwards.
            string cardType = "";
            float waitDelay = 3.5f;

            // This 3.5 s wait comes after the 7 s or 3 s result wait above. In an online random
            // match, the card step therefore begins about 10.5 s after this coroutine starts.
            yield return new WaitForSeconds(waitDelay);

            // The card anchor is looked up by object name on every pass, and each card created
            // below is parented to it.
            GameObject waitPoint = GameObject.Find("unlockCardPosition");

            // A missing key reads as -1. With no countdown stored yet, the first random match goes
            // straight to a villager card without decrementing, and the reset after the switch
            // then stores a fresh countdown of 3 to 5.
            int currentCardCount = CryptoPlayerPrefs.GetInt("currentCardCount", -1);

            if (currentCardCount == -1)
            {
                cardType = "villager";

            }
            else
            {

                // The countdown is lowered and stored. When the result is still above zero, cardType
                // stays empty, no case in the switch matches, and no card is shown.
                currentCardCount--;
                // The decremented value is written at once so the countdown carries over between
                // matches. For example, a stored 2 becomes 1 and no card is drawn; in the next
                // match 1 becomes 0, a card is drawn and the count is reset.
                CryptoPlayerPrefs.SetInt("currentCardCount", currentCardCount);

                if (currentCardCount <= 0)
                {
                    // Range(0, 10) on ints gives 0 to 9. The values 0 to 4 pick an icon (5 in 10),
                    // 5 to 7 a villager (3 in 10) and 8 to 9 a launcher (2 in 10), so a roll of 6
                    // gives a villager.
                    int chance = UnityEngine.Random.Range(0, 10);

                    if (chance < 5)
                    {
                        cardType = "icon";
                    }
                    else if (chance < 8)
                    {
                        cardType = "villager";
                    }
                    else
                    {
                        cardType = "launcher";
                    }
                }
            }






                // Each card type looks for a locked item of its own kind first and falls back on
                // the others when none is left; an x of -1 means a search found nothing. The order
                // is icon, villager, launcher for icons; villager, icon, launcher for villagers;
                // and launcher, villager, icon for launchers. If all three searches return -1, no
                // card is made, but the countdown is still reset because the reset depends only on
                // cardType.
                switch (cardType)
                {
                    case "icon":
                        {
                            // The icon search returns a Vector3, while the villager and launcher
                            // searches return a Vector2. Each result is passed unchanged to the
                            // new card.
                            Vector3 randomIconPosition = FindLockedIcon();

                            if (randomIconPosition.x != -1)
                            {
                                //create easter egg card
                                GameObject newCard = Instantiate(unlockCardIcon);
                                // Assigning parent keeps the card's world pose, so its local
                                // position is zeroed afterwards to place it exactly at the anchor.
                                newCard.transform.parent = waitPoint.transform;
                                newCard.transform.localPosition = Vector3.zero;

                                // ShowCardNow is invoked by name through SendMessage on the new
                                // card, with the found position as its only argument.
                                newCard.SendMessage("ShowCardNow", randomIconPosition);
                            }
                            else
                            {
                                Vector2 randomFrontBackPartPosition = FindLockedVillager();
                                if (randomFrontBackPartPosition.x != -1)
                                {
                                    //create villager card
                                    GameObject newCard = Instantiate(unlockCardVillager);
                                    newCard.transform.parent = waitPoint.transform;
                                    newCard.transform.localPosition = Vector3.zero;

                                    newCard.SendMessage("ShowCardNow", randomFrontBackPartPosition);
                                }
                                else
                                {
                                    Vector2 randomLauncherPosition = FindLockedLauncher();

                                    if (randomLauncherPosition.x != -1)
                                    {
                                        //create launcher card
                                        GameObject newCard = Instantiate(unlockCardLauncher);
                                        newCard.transform.parent = waitPoint.transform;
                                        newCard.transform.localPosition = Vector3.zero;

                                        newCard.SendMessage("ShowCardNow", randomLauncherPosition);
                                    }

                                }
                            }

                            break;
                        }
                    // A villager draw tries icons before launchers when no villager is left
                    // locked.
                    case "villager":
                        {
                            Vector2 randomFrontBackPartPosition = FindLockedVillager();
                            if (randomFrontBackPartPosition.x != -1)
                            {
                                //create villager card
                                GameObject newCard = Instantiate(unlockCardVillager);
                                newCard.transform.parent = waitPoint.transform;
                                newCard.transform.localPosition = Vector3.zero;

                                newCard.SendMessage("ShowCardNow", randomFrontBackPartPosition);
                            }
                            else
                            {
                                Vector3 randomIconPosition = FindLockedIcon();

                                if (randomIconPosition.x != -1)
                                {
                                    //create easter egg card
                                    GameObject newCard = Instantiate(unlockCardIcon);
                                    newCard.transform.parent = waitPoint.transform;
                                    newCard.transform.localPosition = Vector3.zero;

                                    newCard.SendMessage("ShowCardNow", randomIconPosition);
                                }
                                else
                                {
                                    Vector2 randomLauncherPosition = FindLockedLauncher();

                                    if (randomLauncherPosition.x != -1)
                                    {
                                        //create launcher card
                                        GameObject newCard = Instantiate(unlockCardLauncher);
                                        newCard.transform.parent = waitPoint.transform;
                                        newCard.transform.localPosition = Vector3.zero;

                                        newCard.SendMessage("ShowCardNow", randomLauncherPosition);
                                    }

                                }
                            }

                            break;
                        }
                    // A launcher draw tries villagers before icons, which reverses the icon case's
                    // fallback order.
                    case "launcher":
                        {
                            Vector2 randomLauncherPosition = FindLockedLauncher();

                            if (randomLauncherPosition.x != -1)
                            {
                                //create launcher card
                                GameObject newCard = Instantiate(unlockCardLauncher);
                                newCard.transform.parent = waitPoint.transform;
                                newCard.transform.localPosition = Vector3.zero;

                                newCard.SendMessage("ShowCardNow", randomLauncherPosition);
                            }
                            else
                            {
                                Vector2 randomFrontBackPartPosition = FindLockedVillager();
                                if (randomFrontBackPartPosition.x != -1)
                                {
                                    //create villager card
                                    GameObject newCard = Instantiate(unlockCardVillager);
                                    newCard.transform.parent = waitPoint.transform;
                                    newCard.transform.localPosition = Vector3.zero;

                                    newCard.SendMessage("ShowCardNow", randomFrontBackPartPosition);
                                }
                                else
                                {
                                    Vector3 randomIconPosition = FindLockedIcon();
                                    if (randomIconPosition.x != -1)
                                    {
                                        //create easter egg card
                                        GameObject newCard = Instantiate(unlockCardIcon);
                                        newCard.transform.parent = waitPoint.transform;
                                        newCard.transform.localPosition = Vector3.zero;

                                        newCard.SendMessage("ShowCardNow", randomIconPosition);
                                    }
                                }
                            }

                            break;
                        }
                }
            // The countdown is reset after a card was drawn.
            // Range(3, 6) on ints excludes 6, so the stored value is 3, 4 or 5.
            if (cardType != "")
                CryptoPlayerPrefs.SetInt("currentCardCount", UnityEngine.Random.Range(3, 6));











        }


        //demo game
        if (demoGame)
        {
            // A demo game hides its menu, waits five seconds and reloads. This runs after any card
            // step, so the reload always comes last.
            demoGameMenu.SetActive(false);
            yield return new WaitForSeconds(5);
            ReloadGame();
        }


        // WaitForButtonPress is started only after every wait above has finished, including the
        // demo reload call.
        StartCoroutine(WaitForButtonPress());
    }


}
