/*
 * Runs the red side's computer opponent: it sets a skill tier from the player's level, picks
 * targets, aims with tier-dependent error, fires, retargets, and sometimes boosts its own
 * rebuilding. RedBotPlaying is the driver. It calls AimRedLauncher to set redAimAngle and
 * redAimPower and start the turret tweens, fires once redIsReloading and redIsAiming are both
 * clear, starts WaitForRedReload, and then re-aims, retargets through FindClosestBlueTarget or
 * diverts to PowerUpAvailableForRed. All the coroutines share their state through fields.
 * currentRedTarget holds 0 to 9 for a slot in redTargetList, 10 for the right crate, 11 for the
 * left crate and -1 for a pending reset, alongside redItemTarget, redShotsAtTarget and
 * botSkillTier. Several coroutines poll the same "is my target still there" checks at the same
 * time, and each can restart aiming. HandleRedLauncherRotation makes the visible launcher follow
 * the rotation that the tweens drive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using Combu;
using UnityEngine.Advertisements;

public partial class gameController : MonoBehaviour
{
    /// <summary>
    /// Main bot coroutine, which runs setup once and then loops for as long as gameActive is true.
    /// Setup reads the level, starts the launcher follower, waits for red's first building, builds
    /// redTargets, picks one of the three nearest blue buildings and aims. Each pass of the loop
    /// waits for reload and aim to finish, fires, waits a tier-dependent time to see whether the
    /// shot hit, and then chooses the next target. The next target is a crate, the same building,
    /// or a neighbour found by FindClosestBlueTarget.
    /// </summary>
    private IEnumerator RedBotPlaying()
    {
        // Offline play reads the locally stored "Level", which defaults to 1. Online play parses
        // the "Level" entry of the Combu user's customData, and int.Parse throws if that value is
        // not a whole number.
        int tempPlayerLevel = 0;
        if (Combu.CombuManager.localUser.state.ToString() == "Offline")
        {
            tempPlayerLevel = CryptoPlayerPrefs.GetInt("Level", 1);
        }
        else
        {
            tempPlayerLevel = int.Parse(Combu.CombuManager.localUser.customData["Level"].ToString());
        }

        // Tier bands: levels below 6 give botSkillTier 0, 6 to 15 give 1, 16 to 25 give 2, 26 and above give
        // 3. For example, level 15 is normal and level 16 is hard.
        if(tempPlayerLevel < 6)
        {
            //beginner difficulty
            botSkillTier = 0;
        }
        else if(tempPlayerLevel < 16)
        {
            //normal difficulty
            botSkillTier = 1;
        }
        else if(tempPlayerLevel < 26)
        {
            //hard difficulty
            botSkillTier = 2;
        }
        else
        {
            //expert difficulty
            botSkillTier = 3;
        }

        // Started before any building exists so that the visible launcher already follows
        // redLauncherRotation when the first aim tween runs.
        StartCoroutine(HandleRedLauncherRotation());
        // Polls once per frame because red's first building supplies the launcher position used
        // for the distance ranking below.
        while (redBuildingsGroup[0] == null)
        {
            yield return null;
        }

        // Each target slot c maps through redTargetList to a blue building, then through
        // blueBuildingsHex to a targetLoc entry. AimRedLauncher uses the entry's x as launch power
        // and its y as yaw.
        for (int c = 0; c < 10; c++)
        {
            redTargets[c] = targetLoc[blueBuildingsHex[redTargetList[c]]];
        }

        Vector3 launcherPos = redBuildingsGroup[0].transform.position;
        // Sentinel distances of 5000 mean any real building closer than that displaces them. A
        // slot that no candidate beats keeps index 0 from Vector3.zero, so it falls back to slot
        // 0.
        Vector3 closest3Distances = new Vector3(5000.0f, 5000.0f, 5000.0f);
        // The building indices are stored as floats in a Vector3 purely as three slots, and they
        // are cast back to int when one is picked.
        Vector3 closest3Buildings = Vector3.zero;
        float targetDistance = 0.0f;

        // Candidates are indices 0 to 4 and 8 to 9. Jumping a from 5 to 8 leaves 5, 6 and 7 out of
        // the ranking.
        for (int a=0; a<10; a++)
        {
            //Don't target the PowerUps
            if (a == 5)
            {
                a = 8;
            }

            // Keeps a sorted top three by shifting entries down. Example: distances 30, 20 and 25
            // arrive in that order. The first makes (30, 5000, 5000), the second makes (20, 30,
            // 5000) and the third makes (20, 25, 30).
            targetDistance = Vector3.Distance(launcherPos, blueBuildingsGroup[a].transform.position);
            if (targetDistance < closest3Distances.x)
            {
                closest3Distances.z = closest3Distances.y; //move previous value down 2 spots
                closest3Distances.y = closest3Distances.x; //move previous value down 1 spot
                closest3Distances.x = targetDistance; //insert the new target at the front

                closest3Buildings.z = closest3Buildings.y;
                closest3Buildings.y = closest3Buildings.x;
                closest3Buildings.x = a;
            }
            else if (targetDistance < closest3Distances.y)
            {
                closest3Distances.z = closest3Distances.y; //move previous value down 2 spots
                closest3Distances.y = targetDistance; //insert new target at 2nd spot

                closest3Buildings.z = closest3Buildings.y;
                closest3Buildings.y = a;
            }
            else if (targetDistance < closest3Distances.z)
            {
                closest3Distances.z = targetDistance; //insert new target at 3rd spot
                closest3Buildings.z = a;
            }
        }

        // Integer Random.Range excludes its upper bound, so 0, 1 and 2 are each picked one time in
        // three. The opener therefore does not always take the nearest building.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0: currentRedTarget = (int)closest3Buildings.x;
                break;
            case 1: currentRedTarget = (int)closest3Buildings.y;
                break;
            case 2: currentRedTarget = (int)closest3Buildings.z;
                break;
        }
        
        // The first aim is started without setting redIsAiming. The fixed 0.75 s pause covers most
        // of the tween, which lasts 0.5 s to 1.5 s in total.
        StartCoroutine(AimRedLauncher());
        yield return new WaitForSeconds(0.75f);

        // Pre-game reload wait, polled every 0.1 s. If the chosen building is no longer at health
        // 1, the shot counter resets and a new target is aimed at, so the first shot is never
        // wasted on a wreck.
        while (redIsReloading)
        {
            yield return new WaitForSeconds(0.1f);
            if (currentRedTarget < 10)
            {
                if (blueBuildingHealth[redTargetList[currentRedTarget]] != 1)
                {
                    redShotsAtTarget = 0;
                    FindClosestBlueTarget();
                    StartCoroutine(AimRedLauncher());
                }
            }
            else
            {
                // && binds tighter than ||, so this reads as (right crate gone and target 10) or
                // (left crate gone and target 11).
                if (!powerUpGroupRight.activeSelf && currentRedTarget == 10 || !powerUpGroupLeft.activeSelf && currentRedTarget == 11)
                {
                    currentRedTarget = 0;
                    redShotsAtTarget = 0;
                    FindClosestRedTarget();
                    StartCoroutine(AimRedLauncher());
                }
            }
        }

        // Firing only begins once gameActive turns true. A random 0.2 s to 0.75 s delay then
        // follows so the first shot is not perfectly timed.
        while (!gameActive)
        {
            yield return null;
        }
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.75f));

        // One pass of this loop fires exactly one shot. The pass then spends the rest of its time
        // deciding on the next target.
        while (gameActive)
        {
            // redIsAiming is set while an aim coroutine is rotating the turret. Waiting on it as well as on
            // reload means a shot is never fired mid-turn.
            while (redIsReloading || redIsAiming)
            {
                yield return new WaitForSeconds(0.1f);
                if (currentRedTarget < 10)
                {
                    if (blueBuildingHealth[redTargetList[currentRedTarget]] != 1)
                    {
                        redShotsAtTarget = 0;
                        FindClosestBlueTarget();
                        StartCoroutine(AimRedLauncher());
                    }
                }
                else
                {
                    if (!powerUpGroupRight.activeSelf && currentRedTarget == 10 || !powerUpGroupLeft.activeSelf && currentRedTarget == 11)
                    {
                        currentRedTarget = 0;
                        redShotsAtTarget = 0;
                        FindClosestBlueTarget();
                        StartCoroutine(AimRedLauncher());
                    }
                }

            }

            // gameActive may have turned false during the wait above: then nothing is fired.
            if (!gameActive) break;
            // Cleared just before launch, so the post-shot wait below only reacts to a hit flagged
            // after this shot left.
            redCannonBallHit = false;
            if (gameActive)
            {
                // Setting aiCanRepair to false ends any boost loop in RedBotManageManualRepair, so
                // red stops boosting its rebuild each time it fires.
                aiCanRepair = false;
                redLauncherAnim.Play("launcherFiring");
            }

            // Launches with the most recent aim values: redAimPower as the force and redAimAngle as the rotation,
            // both written by AimRedLauncher.
            launcherControlRightScript.cannonBalls[launcherControlRightScript.currentCannonBall].Launch(-1, redAimPower, redAimAngle, Vector3.zero, 0);
            // Starts the launcher's reload. WaitForRedReload, started a few lines down, calls
            // ReloadingComplete once redReloadValue reaches 100.
            launcherControlRightScript.Reloading();

            launcherControlRightScript.audioRight.PlayOneShot(launcherControlRightScript.snd_launch);
            // redShotsAtTarget counts consecutive shots at one target. AimRedLauncher uses it to raise hit
            // chance and narrow spread, and it is reset whenever the target changes.
            redShotsAtTarget++;

            // The flag is set here, before the reload watcher starts, so the next pass's wait loop
            // blocks until the watcher has seen the reload finish and the flag is cleared.
            redIsReloading = true;
            StartCoroutine(WaitForRedReload());

            // Values 0 to 3. Each tier above beginner abandons an unhit target on only one of
            // these values, so about one time in four, and only when the last aim was not a
            // deliberate "miss".
            int moveOnChoice = UnityEngine.Random.Range(0, 4);
            float delayTargeting = 0.0f;
            switch (botSkillTier)
            {
                // Beginner has no time limit: it waits until redCannonBallHit turns true, then
                // idles a further 0.25 s to 1.5 s and never switches target early.
                case 0:
                    while (!redCannonBallHit)
                    {
                        yield return null;
                    }
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 1.5f));
                    break;
                case 1:
                    // Normal waits up to 2 s to 2.5 s for a hit. Example: the deadline falls at
                    // Time.time + 2.2, no hit arrives, moveOnChoice is 0 and the shot type was
                    // "random", so red retargets to a neighbouring building.
                    delayTargeting = Time.time + UnityEngine.Random.Range(2.0f, 2.5f);
                    while (!redCannonBallHit && delayTargeting > Time.time)
                    {
                        yield return null;
                    }
                    if (!redCannonBallHit && moveOnChoice == 0 && redAimShotType != "miss")
                    {
                        FindClosestBlueTarget();
                    }
                    break;
                case 2:
                    // Hard waits up to 1 s to 2 s. Its move-on value is 1, which gives the same
                    // one-in-four odds as normal but reaches the decision sooner.
                    delayTargeting = Time.time + UnityEngine.Random.Range(1.0f, 2.0f);
                    while (!redCannonBallHit && delayTargeting > Time.time)
                    {
                        yield return null;
                    }
                    if (!redCannonBallHit && moveOnChoice == 1 && redAimShotType != "miss")
                    {
                        FindClosestBlueTarget();
                    }
                    break;
                default:
                    // Expert waits only 0.5 s to 1 s, so it reaches the next decision fastest.
                    delayTargeting = Time.time + UnityEngine.Random.Range(0.5f, 1.0f);
                    while (!redCannonBallHit && delayTargeting > Time.time)
                    {
                        yield return null;
                    }
                    if (!redCannonBallHit && moveOnChoice == 2 && redAimShotType != "miss")
                    {
                        FindClosestBlueTarget();
                    }
                    break;
            }
         
            //First, check for PowerUps
            if (powerUpGroupRight.activeSelf || powerUpGroupLeft.activeSelf)
            {
                //target the closest PowerUp that is available
                if ((powerUpGroupRight.activeSelf && currentRedTarget != 10) || (powerUpGroupLeft.activeSelf && currentRedTarget != 11))
                {
                    // redIsAiming is not set here. PowerUpAvailableForRed either starts
                    // AimRedLauncher directly or waits and then sets the flag itself.
                    StartCoroutine(PowerUpAvailableForRed());
                }
                else
                {
                    redIsAiming = true;
                    StartCoroutine(AimRedLauncher());
                }
            }
            else
            {
                // Red was aiming at a crate, but both crates are now hidden, so it pauses and then
                // falls back to buildings.
                if(currentRedTarget == 10 || currentRedTarget == 11)
                {
                    // Reads the player's "Level". Dividing by 20 and
                    // clamping gives 0 to 9, so the wait is 1.5 s when the value is below 20, 0.5
                    // s when it is 20 to 39, and 0 s from 40 upward.
                    int playerLevel = Mathf.Clamp(CryptoPlayerPrefs.GetInt("Level", 1) / 20, 0, 9);
                    yield return new WaitForSeconds(Mathf.Clamp(1.5f - playerLevel, 0.0f, 1.5f));
                    // Setting the target to -1 makes FindClosestBlueTarget treat slot 0 as the
                    // reference, and redItemTarget = -1 drops any side-item target.
                    currentRedTarget = -1;
                    // The shot counter is reset because accuracy growth in AimRedLauncher must
                    // start again for a new target.
                    redItemTarget = -1;
                    redShotsAtTarget = 0;
                    FindClosestBlueTarget();
                    redIsAiming = true;
                    StartCoroutine(AimRedLauncher());
                }
                else
                {
                    //Secondly, check the current target's health
                    if (blueBuildingHealth[redTargetList[currentRedTarget]] != 1)
                    {
                        redShotsAtTarget = 0;
                        FindClosestBlueTarget();
                    }

                    // The flag is set before the coroutine starts so the next pass's wait loop
                    // cannot fire before the turn has begun.
                    redIsAiming = true;
                    StartCoroutine(AimRedLauncher());
                }
            }
        }

        yield return null;
    }

    private IEnumerator HandleRedLauncherRotation()
    {
        // Turns the visible launcher toward redLauncherRotation, which the aim tweens drive. The
        // launcher pauses briefly at random moments so the turn looks stepped rather than smooth.
        float nextUpdate = Time.time + 0.15f;

        // The loop ends only when redLauncher is deactivated, so one call covers the whole match.
        while (redLauncher.activeSelf)
        {
            // Each frame the launcher moves a fraction deltaTime × 10 of the remaining angle. At
            // 60 fps that is about 0.17 per frame, an exponential approach that lags behind the
            // tween.
            redLauncher.transform.rotation = Quaternion.Lerp(redLauncher.transform.rotation, redLauncherRotation.transform.rotation, Time.deltaTime * 10.0f);
            // Once nextUpdate passes, the launcher freezes for 0.1 s and the next freeze is
            // scheduled 0.1 s to 0.5 s later.
            if (Time.time >= nextUpdate)
            {
                yield return new WaitForSeconds(0.1f);
                nextUpdate = Time.time + UnityEngine.Random.Range(0.1f, 0.5f);
            }
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Decides once per call whether red should keep boosting its rebuild. The botRepairRunning flag stops
    /// overlapping runs, and the boost loop is capped at 300 s.
    /// </summary>
    private IEnumerator RedBotManageManualRepair()
    {
        //to give it the dynamic and changing feel, have the bot check his building count
        //and then take a decision to start boosting.  The more buildings he has left, the less likely he'll boost
        //but the less buildings the player has left, the quicker and more urgent the AI needs to add buildings.
        if (botRepairRunning == false)
        {
            // All of these are locals reset on every call, so each call makes one fresh boost
            // decision.
            float lastBuildingCheck = 0.0f;
            int remainginBuildings = 0;
            bool doBoost = false;
            float randomBoostValue = 0.0f;
            // aiCanRepair is raised here and cleared by RedBotPlaying when it fires, so a boost
            // lasts at most until red's next shot, 300 s, or the end of the game.
            aiCanRepair = true;
            botRepairRunning = true;
            float timeOut = Time.time + 300.0f;

            //This scans for available buildings to repair, then takes charge to rebuild
            if (Time.time > lastBuildingCheck)
            {
                remainginBuildings = 0;
                // Counts red buildings at health 1, which covers the ten slots 0 to 9.
                for (int a = 0; a < 10; a++)
                {
                    if (redBuildingHealth[a] == 1)
                    {
                        remainginBuildings++;
                    }
                }
                lastBuildingCheck = Time.time + 5.0f;
            }
            // No boost is rolled while the repair collider is enabled. doBoost then stays false
            // and the method just clears botRepairRunning.
            if (redRepairCollider.enabled == false)
            {
                randomBoostValue = UnityEngine.Random.Range(0.0f, 100.0f);
                // Boost odds by intact count and tier: 1 left gives 65, 80, 95 and 100 percent.
                // Two to four left gives 40, 50, 60 and 70. Five to seven gives 40, 30, 20 and 10.
                // Eight or nine gives 20, 15, 10 and 5. A count of 0 or 10 matches no case and
                // never boosts.
                switch (remainginBuildings)
                {
                    // Example: hard tier with one building left and a roll of 90, which is below
                    // 95, sets doBoost.
                    case 1:
                        switch (botSkillTier)
                        {
                            case 0:
                                if (randomBoostValue < 65.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 1:
                                if (randomBoostValue < 80.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 2:
                                if (randomBoostValue < 95.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            // Expert with one building left boosts without any roll.
                            case 3:
                                    doBoost = true;
                                break;
                        }
                        break;
                    case 2:
                    case 3:
                    case 4:
                        switch (botSkillTier)
                        {
                            case 0:
                                if (randomBoostValue < 40.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 1:
                                if (randomBoostValue < 50.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 2:
                                if (randomBoostValue < 60.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 3:
                                if (randomBoostValue < 70.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                        }
                        break;
                    case 5:
                    case 6:
                    case 7:
                        // In this band the higher tiers boost less often, unlike the band with two
                        // to four left.
                        switch (botSkillTier)
                        {
                            case 0:
                                if (randomBoostValue < 40.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 1:
                                if (randomBoostValue < 30.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 2:
                                if (randomBoostValue < 20.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 3:
                                if (randomBoostValue < 10.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                        }
                        break;
                    case 8:
                    case 9:
                        switch (botSkillTier)
                        {
                            case 0:
                                if (randomBoostValue < 20.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 1:
                                if (randomBoostValue < 15.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 2:
                                if (randomBoostValue < 10.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                            case 3:
                                if (randomBoostValue < 5.0f)
                                {
                                    doBoost = true;
                                }
                                break;
                        }
                        break;
                }
            }

            if (doBoost == true)
            {
                // Boosts every 0.25 s. While redSleepingActive is true it only idles a frame at a
                // time without boosting, and the loop still ends on the timeout or on aiCanRepair
                // going false.
                while (aiCanRepair == true && Time.time < timeOut && gameActive == true)
                {
                    if (redSleepingActive == false)
                    {
                        BoostRedRebuild();
                        yield return new WaitForSeconds(0.25f);
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
            // Cleared on every exit from the guarded block, boost or not, so the next call can
            // decide again.
            botRepairRunning = false;
        }
    }

    /// <summary>
    /// Rolls whether red diverts to a power-up crate. The odds depend on red's intact building
    /// count and on activePowerUpType; values of activePowerUpType other than 0 to 2 never choose a crate.
    /// </summary>
    private IEnumerator PowerUpAvailableForRed()
    {
        //spin the launcher and target the power up(s)
        //also, use a bit of chance so it's not always picking the power ups
        bool targetCrate = false;
        int remainginBuildings = 0;

        // Counts red buildings at health 1. This is the same test RedBotManageManualRepair uses,
        // and it drives the crate odds below.
        for (int a = 0; a < 10; a++)
        {
            if (redBuildingHealth[a] == 1)
            {
                remainginBuildings++;
            }
        }
        // A single float roll from 0 to 100 is compared against the threshold for the building
        // count and crate type.
        float targetDecision = UnityEngine.Random.Range(0.0f, 100.0f);
        // With activePowerUpType 0 the odds climb from 30 percent at ten buildings to 80 percent
        // at three to five, then drop to 10 percent at two and zero at one. With type 2 they go
        // from 20 up to 60 at four, then fall to zero at two and below. A count of 0 matches no
        // case.
        switch (remainginBuildings)
        {
            case 10:
                // Example: ten buildings intact, type 0 and a roll of 25, which is below 30, make
                // red go for the crate.
                switch (activePowerUpType)
                {
                    // At ten buildings activePowerUpType 1 does not check currentBlueTarget,
                    // unlike the lower counts.
                    case 0:
                        if (targetDecision < 30.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (targetDecision < 60.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 20.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 9:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 40.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        // When currentBlueTarget is 0, activePowerUpType 1 always takes the crate.
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 80.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 25.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 8:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 50.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        // The same rule applies from nine buildings down to one: when
                        // currentBlueTarget is 0, type 1 always takes the crate.
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 90.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 30.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 7:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 60.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 95.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 35.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 6:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 70.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 95.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 40.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 5:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 80.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 95.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 50.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 4:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 80.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 95.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 60.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 3:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 80.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 95.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        if (targetDecision < 50.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                }
                break;
            case 2:
                switch (activePowerUpType)
                {
                    case 0:
                        if (targetDecision < 10.0f)
                        {
                            targetCrate = true;
                        }
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 85.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        break;
                }
                break;
            case 1:
                switch (activePowerUpType)
                {
                    case 0:
                        break;
                    case 1:
                        if (currentBlueTarget != 0)
                        {
                            if (targetDecision < 80.0f)
                            {
                                targetCrate = true;
                            }
                        }
                        else
                        {
                            targetCrate = true;
                        }
                        break;
                    case 2:
                        break;
                }
                break;
        }

        // When red declines the crate, it re-aims at its existing target. currentRedTarget and the
        // shot count are left as they were.
        if (targetCrate == false)
        {
            StartCoroutine(AimRedLauncher());
        }
        else
        {
            // Waits 0.25 s plus 1.5 - botSkillTier, clamped to at least 0. Beginner waits 1.75 s, normal
            // 0.75 s, hard and expert 0.25 s.
            yield return new WaitForSeconds(0.25f + Mathf.Clamp(1.5f - botSkillTier, 0.0f, 1.5f));
            // After the delay the right crate (target 10) is preferred over the left (11). Nothing
            // happens if red is mid-turn, already on that crate, or if neither crate is still
            // showing.
            if (powerUpGroupRight.activeSelf)
            {
                if (currentRedTarget != 10 && redIsAiming == false)
                {
                    redIsAiming = true;
                    redShotsAtTarget = 0;
                    currentRedTarget = 10;
                    // Clearing redItemTarget makes AimRedLauncher use the crate's redTargets entry
                    // instead of a side item's position.
                    redItemTarget = -1;
                    StartCoroutine(AimRedLauncher());
                }
            }
            else
            {
                if (powerUpGroupLeft.activeSelf)
                {
                    if (currentRedTarget != 11 && redIsAiming == false)
                    {
                        redIsAiming = true;
                        redShotsAtTarget = 0;
                        currentRedTarget = 11;
                        redItemTarget = -1;
                        StartCoroutine(AimRedLauncher());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Delayed fallback to buildings once a crate has vanished. The wait is 1.5 s at beginner, 0.5
    /// s at normal and 0 s at hard and expert, because 1.5 - 2 is clamped to 0. It does nothing if
    /// red is mid-turn or no longer on a crate.
    /// </summary>
    private IEnumerator PowerUpGoneForRed()
    {
        yield return new WaitForSeconds(Mathf.Clamp(1.5f - botSkillTier, 0.0f, 1.5f));
        if (redIsAiming == false)
        {
            if (currentRedTarget == 10 || currentRedTarget == 11)
            {
                // -1 makes FindClosestBlueTarget measure from slot 0's building. The shot counter
                // restarts for the new target.
                currentRedTarget = -1;
                redItemTarget = -1;
                redShotsAtTarget = 0;
                FindClosestBlueTarget();
                redIsAiming = true;
                StartCoroutine(AimRedLauncher());
            }
        }
    }

    /// <summary>
    /// Sets the aim values redAimAngle (yaw) and redAimPower (force) for the current target, then turns the turret in
    /// two tweens. redIsAiming is cleared when the turn finishes.
    /// </summary>
    private IEnumerator AimRedLauncher()
    {
        string redShotType = string.Empty;
        // Positive when blue has more active buildings than red. Every extra blue building adds 10
        // to shotAimResult, so a bot that is behind aims better.
        int buildingLead = blueBuildingsActive - redBuildingsActive;
        int shotAimResult = 0;
        float dirRange = 0.0f;
        float forceRange = 0.0f;

        // Example: blue ahead by 2 with redShotsAtTarget at 3 gives 20 + 45 + 10 = 75. That is "hit" on hard and
        // expert, and "random" on beginner and normal.
        shotAimResult = (buildingLead * 10) + (redShotsAtTarget * 15) + 10;
        // Thresholds for "hit" fall by 10 per tier: above 95, 85, 75 and 65. The lower bound for
        // "random" is 50, 40, 25 and 10. Anything below that is "miss".
        switch (botSkillTier)
        {
            // Example: even building counts with no shots yet give 10, which is a miss on every
            // tier except expert, where 10 is "random". With the counts even, the fourth shot at
            // the same target gives 55 and lands in "random" on beginner.
            case 0: //beginner
                if (shotAimResult > 95)
                {
                    redShotType = "hit";
                }
                else if(shotAimResult >= 50)
                {
                    redShotType = "random";
                }
                else
                {
                    redShotType = "miss";
                }
                // Spread shrinks by 1 per shot taken at the same target. When redShotsAtTarget exceeds the base,
                // the range goes negative, and Range(-r, r) with r negative still returns a value
                // between the two bounds.
                dirRange = 10 - redShotsAtTarget;
                // Example: on beginner after 3 shots, yaw varies by up to ±7 and power by up to
                // ±12.
                forceRange = 15 - redShotsAtTarget;
                break;
            case 1: //normal
                if (shotAimResult > 85)
                {
                    redShotType = "hit";
                }
                else if (shotAimResult >= 40)
                {
                    redShotType = "random";
                }
                else
                {
                    redShotType = "miss";
                }
                dirRange = 9 - redShotsAtTarget;
                forceRange = 13 - redShotsAtTarget;
                break;
            case 2: //hard
                if (shotAimResult > 75)
                {
                    redShotType = "hit";
                }
                else if (shotAimResult >= 25)
                {
                    redShotType = "random";
                }
                else
                {
                    redShotType = "miss";
                }
                dirRange = 8 - redShotsAtTarget;
                forceRange = 11 - redShotsAtTarget;
                break;
            default: //expert
                if (shotAimResult > 65)
                {
                    redShotType = "hit";
                }
                else if (shotAimResult >= 10)
                {
                    redShotType = "random";
                }
                else
                {
                    redShotType = "miss";
                }
                dirRange = 7 - redShotsAtTarget;
                forceRange = 9 - redShotsAtTarget;
                break;
        }

        // leftFogActive equal to 1 (blue took the fog) forces every shot to miss, whatever the tier.
        if(leftFogActive == 1)
        {
            redShotType = "miss";
        }

        // redItemTarget is not -1 while red is aiming at a blue side item rather than a building, and the
        // item's position replaces the building's.
        if (redItemTarget != -1 && currentRedTarget < 10)
        {
            if (blueSideItems[redItemTarget].activeSelf == false)
            {
                FindClosestBlueTarget();
            }
        }
        else
        {
            //Handles the situation when the Blue Building is removed and the player's target is still focused on it
            if (currentRedTarget != -1 && currentRedTarget < 10)
            {
                // Here only health 0 forces a retarget, while the polling loops elsewhere retarget
                // on any health other than 1.
                if (blueBuildingHealth[redTargetList[currentRedTarget]] == 0)
                {
                    FindClosestBlueTarget();
                }
            }
        }

        redAimShotType = redShotType; // the firing loop's miss check reads it
        switch (redShotType)
        {
            case "miss":
                if (redItemTarget != -1)
                {
                    // The sign term Range(0, 2) * 2 - 1 gives -1 or +1, so a miss is always 7.5 to
                    // 9 degrees off to one side or the other and never on line.
                    redAimAngle = 180.0f + (targetLoc[blueSideItemPosition[redItemTarget]].y + (UnityEngine.Random.Range(7.5f, 9.0f) * (UnityEngine.Random.Range(0, 2) * 2 - 1)));
                    // The power error runs from -8 to +15, so misses tend to land long.
                    redAimPower = targetLoc[blueSideItemPosition[redItemTarget]].x + UnityEngine.Random.Range(-8.0f, 15.0f);
                }
                else
                {
                    // Red's yaw is the stored target yaw plus 180, because the table's y is used
                    // from the opposite side.
                    redAimAngle = 180.0f + (redTargets[currentRedTarget].y + (UnityEngine.Random.Range(7.5f, 9.0f) * (UnityEngine.Random.Range(0, 2) * 2 - 1)));
                    redAimPower = redTargets[currentRedTarget].x + UnityEngine.Random.Range(-8.0f, 15.0f);
                }
                break;
            case "random":
                if (redItemTarget != -1)
                {
                    // Float Range(-r, r) is uniform, so "random" shots can still land squarely on
                    // target. Their spread narrows with each shot at the same target.
                    redAimAngle = 180.0f + (targetLoc[blueSideItemPosition[redItemTarget]].y + UnityEngine.Random.Range(-dirRange, dirRange));
                    redAimPower = targetLoc[blueSideItemPosition[redItemTarget]].x + UnityEngine.Random.Range(-forceRange, forceRange);
                }
                else
                {
                    redAimAngle = 180.0f + (redTargets[currentRedTarget].y + UnityEngine.Random.Range(-dirRange, dirRange));
                    redAimPower = redTargets[currentRedTarget].x + UnityEngine.Random.Range(-forceRange, forceRange);
                }
                break;
            case "hit":
                if (redItemTarget != -1)
                {
                    // "hit" uses the stored values with no error at all.
                    redAimAngle = 180.0f + targetLoc[blueSideItemPosition[redItemTarget]].y;
                    redAimPower = targetLoc[blueSideItemPosition[redItemTarget]].x;
                }
                else
                {
                    redAimAngle = 180.0f + redTargets[currentRedTarget].y;
                    redAimPower = redTargets[currentRedTarget].x;
                }
                break;
        }                

        // When host is false, crate targets have the 180 offset removed again, so on that side
        // crate yaws are used as stored.
        if (host == false)
        {
            if(currentRedTarget == 10 || currentRedTarget == 11)
            {
                redAimAngle -= 180.0f;
            }
        }

        // The turret overshoots to within ±10 degrees of the aim over 0.25 s to 1 s, then settles
        // on the exact yaw over 0.25 s to 0.5 s. The second tween starts after the first ends.
        float rotationTime1 = UnityEngine.Random.Range(0.25f, 1.0f);
        float rotationTime2 = UnityEngine.Random.Range(0.25f, 0.5f);
        // Both tweens share the id "redTurret", so DOTween calls that take an id can address them
        // together.
        redLauncherRotation.transform.DORotate(new Vector3(0.0f, redAimAngle + UnityEngine.Random.Range(-10.0f, 10.0f), 0.0f), rotationTime1).SetEase(Ease.InOutSine).SetId("redTurret");
        redLauncherRotation.transform.DORotate(new Vector3(0.0f, redAimAngle, 0.0f), rotationTime2).SetEase(Ease.InOutSine).SetDelay(rotationTime1).SetId("redTurret");
        float delay = 0.0f;
        // The wait matches both tweens. Example: 0.6 s plus 0.3 s means redIsAiming clears 0.9 s
        // after the call, and only then can RedBotPlaying fire.
        yield return new WaitForSeconds(rotationTime1 + rotationTime2 + delay);
        redIsAiming = false;
    }

    private IEnumerator WaitForRedReload()
    {
        // Runs until redIsReloading becomes false. Nothing in this coroutine clears the flag.
        // While the flag is set, it keeps the target valid and checks whether the reload has
        // finished.
        while (redIsReloading)
        {
            yield return new WaitForSeconds(0.1f);
            // This repeats the target checks that RedBotPlaying polls in its own wait loop. Both
            // can run in the same frame window, and either one may start a fresh aim.
            if(currentRedTarget < 10)
            {
                if (blueBuildingHealth[redTargetList[currentRedTarget]] != 1)
                {
                    redShotsAtTarget = 0;
                    FindClosestBlueTarget();
                    StartCoroutine(AimRedLauncher());
                }
            }
            else
            {
                //if the player already collected the powerup and the AI remains...
                if (!powerUpGroupRight.activeSelf && currentRedTarget == 10 || !powerUpGroupLeft.activeSelf && currentRedTarget == 11)
                {
                    currentRedTarget = 0;
                    redShotsAtTarget = 0;
                    FindClosestBlueTarget();
                    StartCoroutine(AimRedLauncher());
                }
            }

            // Tells the launcher that its reload is done once redReloadValue reaches 100. The
            // check runs after each 0.1 s wait plus one frame.
            if (redReloadValue >= 100.0f)
            {
                launcherControlRightScript.ReloadingComplete();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Moves currentRedTarget to the intact building nearest the current one. If no other building
    /// is intact, it keeps the current one or moves on to blue side items. It returns early when
    /// the game is inactive or an active crate is being targeted.
    /// </summary>
    private void FindClosestBlueTarget()
    {
        float thisTarget = 1000.0f;
        float closestTarget = 1000.0f;
        int newTarget = -1;

        if (gameActive == false)
        {
            return;
        }

        // -1 is turned into 0 so that redTargetList[0] serves as the distance reference and a
        // valid index.
        if (currentRedTarget == -1)
        {
            currentRedTarget = 0;
        }
        // An active crate target is kept unchanged. A vanished one resets to slot 0, which then
        // serves as the reference.
        if (currentRedTarget == 11)
        {
            if (currentRedTarget == 11 && powerUpGroupLeft.activeSelf == true)
            {
                return;
            }
            currentRedTarget = 0;
        }
        if (currentRedTarget == 10)
        {
            if (currentRedTarget == 10 && powerUpGroupRight.activeSelf == true)
            {
                return;
            }
            currentRedTarget = 0;
        }

        // The search starts at 1, so slot 0 is never a candidate here and is only used as a
        // fallback.
        for (int a = 1; a < 10; a++)
        {
            if (a != currentRedTarget)
            {
                if (blueBuildingHealth[redTargetList[a]] == 1)
                {
                    // Distance is measured from the current target's building, not from the
                    // launcher, so red works through neighbouring buildings. Example: with intact
                    // slots 2, 6 and 7 at 12, 4 and 9 units from the current building, slot 6 is
                    // chosen.
                    thisTarget = Vector3.Distance(blueBuildingsGroup[redTargetList[a]].transform.position, blueBuildingsGroup[redTargetList[currentRedTarget]].transform.position);

                    if (thisTarget < closestTarget)
                    {
                        closestTarget = thisTarget;
                        newTarget = a;
                    }
                }
            }
        }

        // No other intact building lies within 1000 units of the current one.
        if (newTarget == -1)
        {
            newTarget = 0;
            // The current building is kept if it is still intact and is not slot 0.
            if (blueBuildingHealth[redTargetList[currentRedTarget]] == 1 && currentRedTarget != 0)
            {
                newTarget = currentRedTarget;
            }
            else
            {
                // Side items are only targeted while red has more than one building active and blueSideItemsDestroyed
                // is below 9.
                if (redBuildingsActive > 1 && blueSideItemsDestroyed < 9)
                {
                    closestTarget = 1000.0f;
                    int closestSideItem = -1;
                    if (redItemTarget != -1)
                    {
                        if (blueSideItems[redItemTarget].activeSelf == false)
                        {
                            // Resets the shot counter only when the side item being targeted has
                            // vanished. An item that is still active keeps its target and its
                            // accumulated accuracy.
                            redShotsAtTarget = 0;
                            // When the side item currently targeted is gone, redItemTarget jumps to the
                            // nearest remaining active one. It becomes -1 if none are left.
                            for (int a = 0; a < 9; a++)
                            {
                                if (blueSideItems[a].activeSelf == true && a != redItemTarget)
                                {
                                    thisTarget = Vector3.Distance(blueSideItems[redItemTarget].transform.position, blueSideItems[a].transform.position);

                                    if (thisTarget < closestTarget)
                                    {
                                        closestTarget = thisTarget;
                                        closestSideItem = a;
                                    }
                                }
                            }
                            redItemTarget = closestSideItem;
                        }
                    }
                    else
                    {
                        closestTarget = 1000.0f;
                        // With no item targeted yet, the lowest-indexed active item of the nine is
                        // taken, not the nearest one.
                        for (int a = 0; a < 9; a++)
                        {
                            if (blueSideItems[a].activeSelf == true)
                            {
                                redItemTarget = a;
                                break;
                            }
                        }
                        redShotsAtTarget = 0;
                    }
                }
                else
                {
                    // Too few red buildings, or the side items are used up, so the target falls
                    // back to slot 0 with no item.
                    newTarget = 0;
                    redItemTarget = -1;
                }
            }
        }

        // In the side-item paths newTarget is still 0. currentRedTarget becomes 0, and
        // AimRedLauncher aims at the item's position because redItemTarget is not -1.
        currentRedTarget = newTarget;
    }
}
