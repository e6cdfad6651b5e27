/*
 * Plays offline matches from the main menu's buttons: each test boots the menu, sends the button
 * messages, steps StandIn's clock and checks the gameController's public and private state. Hit
 * lands a ball for side 1 (red) or -1 (blue) on a named collider at a fixed point. Current finds
 * the controller again, because a scene reload replaces it. The tests keep the game's order: a
 * side's nine ordinary buildings fall before its gun tower, a ball only fires after the
 * countdown's FIRE!, and reloading must finish before the next ball.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Offline matches from the menu's buttons through the example's scene, on the stand-in clock (issue C1).</summary>
public class MatchTests : GameTest
{
	/// <summary>
	/// Found once in the constructor. After a reload it still refers to the old controller, which
	/// is how the reload tests tell the scenes apart.
	/// </summary>
	readonly gameController gc;
	readonly GameObject menu;

	public MatchTests()
	{
		menu = Boot().gameObject;
		gc = GameObject.Find("gameController").GetComponent<gameController>();
	}

	/// <summary>
	/// The default seven seconds let the countdown finish, so the match is active when a test body
	/// starts.
	/// </summary>
	void Start(string players, string level, float seconds = 7) { menu.SendMessage(players); menu.SendMessage(level); StandIn.Seconds(seconds); }
	/// <summary>
	/// The landing point is fixed, so only the side and the struck collider's name decide the
	/// outcome.
	/// </summary>
	void Hit(int side, string name) => gc.CannonBallHit(side, new Vector3(0, 8, 3), name, Vector3.zero);
	/// <summary>
	/// These are blue's nine buildings other than B_gunTower; red's use the same names with R_.
	/// </summary>
	static readonly string[] blue = { "B_building1", "B_building2", "B_farm1", "B_farm2", "B_smallTower1", "B_smallTower2", "B_smallTower3", "B_tower1", "B_tower2" };
	static gameController Current => GameObject.Find("gameController").GetComponent<gameController>();

	[Fact]
	public void OnePlayerGameSetsUpBothIslandsCountsDownAndTheBotPlaysBlue()
	{
		Start("Show1PlayerLevelSelect", "SelectBeginnerLocalGame", 0);
		Assert.True(gc.singlePlayerGame);
		// Seven one-second samples, deduplicated, give the countdown's texts in order.
		var said = Enumerable.Range(0, 7).Select(i => { StandIn.Seconds(1); return gc.readySetFireText.text; }).Distinct();
		Assert.Equal(new[] { "", "Ready...", "Aim...", "FIRE!" }, said);
		Assert.True(gc.gameActive);
		Assert.Equal("R_gunTower,R_building1,R_building2,R_farm1,R_farm2,R_smallTower1,R_smallTower2,R_smallTower3,R_tower1,R_tower2",
			string.Join(",", gc.redBuildingsGroup.Select(b => b.name)));
		Assert.Equal(14, gc.blueBuildingsHex[0]);                     // one player: the towers stand in hex 14
		Assert.Equal(10, gc.blueCannonBallScripts.Distinct().Count());
		Assert.All(gc.redSideItems.Concat(gc.blueSideItems), s => Assert.True(s.activeSelf));
		Assert.Equal("redSideItemOne1", gc.redSideItems[0].name);
		Assert.Equal(4, gc.blueVillagers.transform.childCount);
		Assert.Equal(35, gc.cliffRightBase.transform.childCount);
		StandIn.Seconds(20);
		// Only the left launcher belongs to the bot; the right one is the player's and stays at
		// ball 0.
		Assert.True(gc.launcherControlLeftScript.currentCannonBall > 0); // the bot fired and reloaded
		Assert.Equal(0, gc.launcherControlRightScript.currentCannonBall);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void TwoPlayerGameGivesBothLaunchersToPlayers()
	{
		Start("Show2PlayerLevelSelect", "SelectProLocalGame");
		Assert.True(gc.local2PlayerGame && gc.gameActive);
		Assert.True(gc.launcherTouchLeft.activeSelf && gc.launcherTouchRight.activeSelf);
		// In two-player games the villagers use the 2P launcher positions.
		Assert.Equal("redPosition2P1", gc.redVillager1.GetComponent<villager>().launcherLocation.name);
		StandIn.Seconds(20);
		Assert.Equal(0, gc.launcherControlLeftScript.currentCannonBall + gc.launcherControlRightScript.currentCannonBall); // no bot
		void Fire(launcherControl lc, GameObject touch, Vector3 target) // a touch shot at the target
		{
			Vector3 at = lc.launcher.transform.position;
			// Aim gives the power the target needs as x; the drag loop below compares the private
			// power field against power / 100.
			float power = Scene.Aim(new[] { target }, lc.cannonBalls[0].cannonBallPlacer.transform.position)[0].x;
			Assert.True(power < 100);                                          // within a full-power ball's reach
			// The direction is flattened to the ground plane, so the drag runs level from the
			// launcher toward the target.
			Vector3 to = Vector3.Scale(target - at, new Vector3(1, 0, 1)).normalized;
			UICamera.currentTouchID = 1;
			UICamera.lastHit = new RaycastHit { point = at };
			touch.SendMessage("OnPress", true);
			for (float k = 0; Field<float>(lc, "power") < power / 100; k += 0.05f) // drags toward it until the arrow shows the power
			{
				UICamera.lastHit = new RaycastHit { point = at + to * k };
				touch.SendMessage("OnDrag", Vector2.zero);
			}
			touch.SendMessage("OnPress", false);
			StandIn.Seconds(3);
		}
		foreach (var (lc, touch, theirs) in new[] { (gc.launcherControlLeftScript, gc.launcherTouchLeft, gc.redBuildingsGroup), (gc.launcherControlRightScript, gc.launcherTouchRight, gc.blueBuildingsGroup) })
		{
			// Skip(1) leaves out the gun tower at index 0, which the shield keeps from falling.
			GameObject b = theirs.Skip(1).OrderBy(o => (o.transform.position - lc.launcher.transform.position).sqrMagnitude).Last(); // their farthest building
			Fire(lc, touch, b.transform.position);
			// Checked per building, with its name as the failure message.
			Assert.True(b.GetComponent<buildings>().destroyedBuildingGroup.activeSelf, b.name); // struck, it fell
		}
		// Each side has lost one of its ten buildings.
		Assert.Equal(new[] { 9, 9 }, new[] { gc.redBuildingsActive, gc.blueBuildingsActive });
		// Capped at 300 one-second steps, so a crate that never comes fails the assert instead of
		// hanging.
		for (int s = 0; s < 300 && !gc.powerUpGroupLeft.activeSelf; s++) // the left crate pops in (a right one is taken first)
			if (gc.powerUpGroupRight.activeSelf) Fire(gc.launcherControlRightScript, gc.launcherTouchRight, gc.powerUpGroupRight.transform.position);
			else StandIn.Seconds(1);
		Assert.True(gc.powerUpGroupLeft.transform.position.y > 7);          // above the sea
		Fire(gc.launcherControlLeftScript, gc.launcherTouchLeft, gc.powerUpGroupLeft.transform.position);
		Assert.False(gc.powerUpGroupLeft.activeSelf);                      // struck, and blue took it
		// -1 marks blue as the crate's holder, the side the left launcher fires for.
		Assert.Equal(-1, Field<int>(gc, "activePowerUpSide"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void DemoBotsFightAndTheSceneReloadsAfterTheGame()
	{
		menu.SendMessage("SelectDemoMode");
		// The minimums start at 10, a side's full building count, so any drop shows that a hit
		// landed.
		int minRed = 10, minBlue = 10, taken = 0;
		for (int s = 0; s < 120; s++)
		{
			bool crate = gc.powerUpGroupLeft.activeSelf || gc.powerUpGroupRight.activeSelf;
			StandIn.Seconds(1);
			if (crate && !gc.powerUpGroupLeft.activeSelf && !gc.powerUpGroupRight.activeSelf) taken++; // only a ball landing on it hides it
			(minRed, minBlue) = (System.Math.Min(minRed, gc.redBuildingsActive), System.Math.Min(minBlue, gc.blueBuildingsActive));
		}
		Assert.True(gc.demoGame && gc.gameActive);
		// currentFrame > 0 marks a ball that has flown, and more than five per side shows that
		// both bots keep firing.
		Assert.All(new[] { gc.redCannonBallScripts, gc.blueCannonBallScripts }, side => Assert.True(side.Count(b => b.currentFrame > 0) > 5)); // both bots fire
		Assert.True(minRed < 10 && minBlue < 10);                          // on buildings too (the builders rebuild them)
		Assert.True(taken > 1);                                             // and on the crates both go for, crate after crate
		// Nine buildings and then the tower end the game for red. The button shows about 3 s later
		// and the reload comes 5 s after that, so the controller is the same at 7.5 s and new at
		// 8.5 s.
		foreach (string n in blue) Hit(1, n);
		Hit(1, "B_gunTower");
		StandIn.Seconds(4);
		Assert.Equal("RED WON!", gc.gameOverText.text);
		StandIn.Seconds(3.5f);
		Assert.Same(gc, Current);
		StandIn.Seconds(1);
		Assert.NotSame(gc, Current);                                         // reloaded 5 s after the button showed
		Assert.True(Current.mainMenuGUI.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void TutorialStepsAdvanceOnTapsAndTheTargetThenTheMatchStarts()
	{
		menu.SendMessage("RunTutorial");
		// Waits, reads the message, taps it to advance, and returns its first 12 characters,
		// enough to tell the steps apart.
		string Step(int s) { StandIn.Seconds(s); string m = gc.generalMessageText.text; gc.GeneralMessageWasClicked(); return m.Substring(0, 12); }
		Assert.Equal(new[] { "This is your", "Drag your fi" }, new[] { Step(2), Step(1) });
		StandIn.Seconds(1);
		Assert.True(gc.tutorialTarget.activeSelf && gc.gameActive);
		Assert.Equal("Drag your fi", Step(5).Substring(0, 12));           // waits for the target
		// Side 1 hitting tutorialTarget is what moves the tutorial past its shooting step.
		gc.CannonBallHit(1, Vector3.zero, "tutorialTarget", Vector3.zero);
		Assert.Equal(new[] { "GREAT SHOT!!", "This forcefi", "The forcefie" }, new[] { Step(1), Step(1), Step(1) });
		StandIn.Seconds(5);
		Assert.StartsWith("They hit your building!", gc.generalMessageText.text); // the scripted blue shot landed
		Assert.Equal(9, gc.redBuildingsActive);
		gc.UpdateRedBuilders();                                            // the repair button
		StandIn.Seconds(20);
		Assert.Equal(10, gc.redBuildingsActive);                           // repaired
		Assert.Equal(new[] { "Target your ", "There are al", "SLEEP will p", "FOG will hid", "You're ready" }, new[] { Step(1), Step(2), Step(1), Step(1), Step(2) });
		StandIn.Seconds(7);
		Assert.Equal("FIRE!", gc.readySetFireText.text);
		Assert.True(gc.gameActive);
		StandIn.Seconds(10);
		Assert.True(gc.launcherControlLeftScript.currentCannonBall > 1);   // the bot plays
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void TouchAndKeysAimAndFireAlongThePathTables()
	{
		Start("Show1PlayerLevelSelect", "SelectBeginnerLocalGame");
		launcherControl lc = gc.launcherControlRightScript;
		GameObject touch = gc.launcherTouchRight;
		Vector3 at = lc.launcher.transform.position;
		UICamera.currentTouchID = 1;
		// The press lands 2 units toward +x of the launcher and the drag ends at (4, 0, 4) from
		// it. The launcher faces the opposite way: 45 + 180 = 225 degrees.
		UICamera.lastHit = new RaycastHit { point = at + new Vector3(2, 0, 0) };
		touch.SendMessage("OnPress", true);
		UICamera.lastHit = new RaycastHit { point = at + new Vector3(4, 0, 4) };
		touch.SendMessage("OnDrag", new Vector2(2, 4));
		Assert.Equal(225f, lc.launcher.transform.localEulerAngles.y, 1);    // turned away from the touch
		float power = Field<float>(lc, "power");
		UICamera.currentTouchID = 2;
		touch.SendMessage("OnPress", false);                                // another finger's release fires nothing
		Assert.False(lc.cannonBalls[0].flying);
		UICamera.currentTouchID = 1;
		touch.SendMessage("OnPress", false);
		cannonball b = lc.cannonBalls[0];
		Assert.True(b.flying && lc.reloading);
		// The ball's direction is the launcher's 225 plus 180.
		Assert.Equal(405f, b.ourDirection, 1);
		// Velocity is power × 100 / 125, so it scales with the drag length.
		Assert.Equal(power * 100 / 125, b.ourVelocity);                     // power follows the drag
		StandIn.Frames(20);
		float v = b.ourVelocity;
		// After 20 frames the ball sits on row 20 of the path tables: the short table plus the
		// long one scaled by velocity, with x negated for the right launcher.
		Assert.Equal(new Vector3(-(gc.cannonBallShort[20].x + gc.cannonBallLong[20].x * v), gc.cannonBallShort[20].y + gc.cannonBallLong[20].y * v, 0), b.transform.localPosition);
		UICamera.lastHit = new RaycastHit { point = at };
		touch.SendMessage("OnPress", true);
		touch.SendMessage("OnPress", false);                                // reloading: fires nothing
		Assert.Equal(0, lc.currentCannonBall);
		Assert.False(lc.cannonBalls[1].flying);
	}

	[Fact]
	public void KeysAimAndFireTheLeftLauncher()
	{
		Start("Show2PlayerLevelSelect", "SelectAdvancedLocalGame");
		launcherControl left = gc.launcherControlLeftScript;
		// Space held with the arrows aims the left launcher, and releasing them fires.
		StandIn.Press(KeyCode.Space);
		StandIn.Press(KeyCode.RightArrow);
		StandIn.Press(KeyCode.UpArrow);
		StandIn.Seconds(0.4f);
		Assert.True(left.arrowGroup.activeSelf);
		foreach (KeyCode k in new[] { KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.Space }) StandIn.Release(k);
		StandIn.Frames(1);
		cannonball k0 = left.cannonBalls[0];
		Assert.True(k0.flying);
		Assert.Equal(0.4f, k0.ourVelocity, 2);                             // 0.4 s of right arrow: power 0.5
		Assert.Equal(234f, left.launcher.transform.localEulerAngles.y, 1);  // 0.4 s of up arrow: 36 degrees
	}

	[Fact]
	public void ReloadFillsFromLoadingVillagersAndReadiesTheNextBall()
	{
		Start("Show2PlayerLevelSelect", "SelectAdvancedLocalGame");
		launcherControl lc = gc.launcherControlRightScript;
		lc.LaunchCannonBall(-1, 50, 90, Vector3.zero);
		Assert.True(lc.reloading && gc.redIsReloading && lc.loadingBarGroup.activeSelf);
		StandIn.Seconds(1);
		// The bar rises 40 per second, so it reaches 100 at 2.5 s; 1 + 1.6 = 2.6 s passes that.
		Assert.Equal(40f, gc.redReloadValue, 0);                           // 4 villagers x 0.2 a step
		Assert.Equal(0, lc.currentCannonBall);
		StandIn.Seconds(1.6f);
		Assert.Equal(1, lc.currentCannonBall);                             // at 100 the next ball is ready
		Assert.False(lc.reloading || gc.redIsReloading || lc.loadingBarGroup.activeSelf);
		Assert.Equal(lc.snd_reload, lc.audioRight.lastOneShot);
	}

	[Fact]
	public void LandingsOnEachKindOfTarget()
	{
		Start("Show1PlayerLevelSelect", "SelectBeginnerLocalGame");
		// Coin rewards are percentages of the stored wager, so with 100 the coins equal the
		// percent.
		CryptoPlayerPrefs.SetInt("Wager", 100);
		villager near = gc.blueVillager1.GetComponent<villager>();
		gc.CannonBallHit(1, near.transform.position, "islandLeft", Vector3.zero);
		Assert.True(gc.hitPointRed.activeSelf && gc.redSmoke.activeSelf);
		// A miss plays idleArmedMiss and the ground sound; a hit on a target uses idleArmedHit.
		Assert.Equal("idleArmedMiss", gc.redLauncherAnim.state);
		Assert.Equal(gc.snd_ground, gc.audioLeft.lastOneShot);
		gc.CannonBallHit(-1, new Vector3(0, 6, 0), "ocean", Vector3.zero);
		Assert.True(gc.blueWaterSplash.activeSelf && gc.splashCenter.isPlaying);
		Hit(-1, "redSideItemTwo3");
		Assert.False(gc.redSideItems[5].activeSelf);
		Assert.Equal("5", gc.blueCoinTotalText.text);                      // 5% of the wager for a prop
		Assert.Equal("idleArmedHit", gc.blueLauncherAnim.state);
		Hit(1, "redSideItemTwo2");                                         // a side's own prop: smoke only
		Hit(-1, "blueSideItemOne1");
		Assert.True(gc.redSideItems[4].activeSelf && gc.blueSideItems[0].activeSelf);
		Assert.Equal(("5", "0"), (gc.blueCoinTotalText.text, gc.redCoinTotalText.text));
		Hit(1, "B_gunTower");                                              // shield up: smoke only
		// The gun tower keeps its one health point while the shield is up.
		Assert.Equal(1, gc.blueBuildingHealth[0]);
		Assert.Equal("idleArmedMiss", gc.redLauncherAnim.state);
		gc.powerUpGroupRight.SetActive(true);
		Hit(1, "crateRightGroup");
		Assert.False(gc.powerUpGroupRight.activeSelf || gc.powerUpGroupLeft.activeSelf);
		Assert.Equal(1, Field<int>(gc, "activePowerUpSide"));                             // red took the crate
		gc.tutorialTarget.SetActive(true);
		Hit(-1, "tutorialTarget");
		Assert.False(gc.tutorialTarget.activeSelf);
		gc.blueSmoke.SetActive(false);
		Hit(-1, "rock");                                                   // a collider the code does not name
		Assert.True(gc.blueSmoke.activeSelf);
		Assert.Equal("idleArmedMiss", gc.blueLauncherAnim.state);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void CoinsFromBuildingsAndPropsAreKept()
	{
		Start("Show1PlayerLevelSelect", "SelectBeginnerLocalGame");
		CryptoPlayerPrefs.SetInt("Wager", 200);
		Hit(1, "B_farm1");
		Hit(1, "B_farm2");
		// With a 200 wager a building is worth 20 and a prop 10.
		Assert.Equal("40", gc.redCoinTotalText.text);                      // 10% of the wager a building
		Hit(1, "blueSideItemOne1");
		Assert.Equal("50", gc.redCoinTotalText.text);                      // + 5% a prop
		Assert.Equal(50, CryptoPlayerPrefs.GetInt("redCoinsWon"));
		Hit(-1, "R_tower1");
		// Blue's hit on a red building pays blue 10% of 200.
		Assert.Equal(20, CryptoPlayerPrefs.GetInt("blueCoinsWon"));
		foreach (string n in new[] { "One2", "One3", "Two1", "Two2" }) Hit(1, "blueSideItem" + n);
		// The props now total 94 - 40 = 54, which is 27% of 200.
		Assert.Equal("94", gc.redCoinTotalText.text);                      // five props: 20% + 7%
		foreach (string n in new[] { "Two3", "Three1", "Three2", "Three3" }) Hit(1, "blueSideItem" + n);
		// All nine props pay the whole 200 on top of the buildings' 40.
		Assert.Equal("240", gc.redCoinTotalText.text);                     // all nine props: the whole wager
		Assert.Equal(new Color(0, 1, 0, 1), gc.redCoinTotalText.color);   // flashes green, then back
		StandIn.Seconds(1);
		Assert.Equal(new Color(0.93f, 0.93f, 0.93f, 1), gc.redCoinTotalText.color);
	}

	[Fact]
	public void LastTowerFallingEndsTheGameAndTheButtonGoesBackToTheMenu()
	{
		Start("Show1PlayerLevelSelect", "SelectBeginnerLocalGame");
		foreach (string n in blue) Hit(1, n);
		Assert.False(gc.blueTowerForceField.activeSelf);                   // only the tower left: the shield drops
		Hit(1, "B_gunTower");
		Assert.False(gc.gameActive);
		Assert.Equal("winIntro", gc.redLauncherAnim.state);
		Assert.Equal(gc.blueBuildingsGroup[0].transform, gc.blueVillager1.transform.parent); // the losers go in the water
		StandIn.Seconds(2.9f);
		// The button waits about 3 s after the last tower: it is not there at 2.9 s and is shown
		// by 3.1 s.
		Assert.False(gc.gameOverButton.activeSelf);
		StandIn.Seconds(0.2f);
		Assert.True(gc.gameOverButton.activeSelf && gc.gameOverGUI.activeSelf);
		// THEIR DAMAGE: 66% is what losing all ten buildings shows.
		Assert.Equal(new[] { "YOU WON!", "YOUR DAMAGE: 0%", "THEIR DAMAGE: 66%" }, new[] { gc.gameOverText.text, gc.gameOverText2.text, gc.gameOverText3.text });
		Assert.NotEqual("", gc.gameOverText5.text);
		Assert.Equal(7, gc.redVillager1.GetComponent<villager>().status); // the winners celebrate
		StandIn.Seconds(30);
		Assert.Equal(-100, gc.playerGroupLeft.transform.position.y, 1);     // the island sank
		gc.ReloadGame();                                                   // the game-over button
		StandIn.Frames(2);
		Assert.NotSame(gc, Current);
		Assert.True(Current.mainMenuGUI.activeSelf && !Current.gameActive);
	}

	[Fact]
	public void QuitOptionsToggleAndQuittingReloadsTheMenu()
	{
		Start("Show1PlayerLevelSelect", "SelectBeginnerLocalGame");
		gc.quitOptionsMenu.SetActive(true);
		gc.ShowQuitOptions();
		Assert.True(gc.quitYesButton.activeSelf && gc.quitNoButton.activeSelf);
		// The quit button's alpha follows the toggle: 1 while the options show, 0.5 when they are
		// hidden.
		Assert.Equal(1f, gc.quitButtonMaterial.color.a);
		gc.ShowQuitOptions();
		Assert.False(gc.quitYesButton.activeSelf || gc.quitNoButton.activeSelf);
		Assert.Equal(0.5f, gc.quitButtonMaterial.color.a);
		gc.HideQuitOptions();
		Assert.False(gc.quitOptionsMenu.activeSelf);
		CryptoPlayerPrefs.SetInt("gameStarting", 1);
		gc.ReloadGame();
		StandIn.Frames(2);
		// ReloadGame clears gameStarting, so the reloaded scene opens on the menu with no match
		// running.
		Assert.Equal(0, CryptoPlayerPrefs.GetInt("gameStarting"));
		Assert.NotSame(gc, Current);
		Assert.False(Current.singlePlayerGame || Current.gameActive);
		Assert.True(Current.mainMenuGUI.activeSelf);
	}

	[Fact]
	public void BeforeFireNoShotAndTheArrowShowsRed()
	{
		menu.SendMessage("DemoOnePlayerGame");                             // the other one-player button
		Assert.True(gc.singlePlayerGame);
		Assert.Equal(2, gc.difficulty);
		StandIn.Seconds(3);                                                // "Ready..."
		launcherControl lc = gc.launcherControlRightScript;
		UICamera.currentTouchID = 1;
		UICamera.lastHit = new RaycastHit { point = lc.launcher.transform.position + new Vector3(3, 0, 1) };
		gc.launcherTouchRight.SendMessage("OnPress", true);
		// Before FIRE! the arrow is red and a release launches nothing; at 3 s the countdown is
		// still on Ready.
		Assert.Equal(new Color(1, 0, 0, 1), lc.arrowTextureRight.material.color);
		gc.launcherTouchRight.SendMessage("OnPress", false);
		Assert.False(lc.cannonBalls[0].flying || lc.reloading);
		StandIn.Seconds(4);
		// 3 + 4 = 7 s passes the end of the countdown.
		Assert.Equal(new Color(0, 1, 0, 1), lc.arrowTextureRight.material.color); // FIRE! turns it green
	}

	[Fact]
	public void RedTowerFallingInATwoPlayerGameIsABlueWin()
	{
		Start("Show2PlayerLevelSelect", "SelectBeginnerLocalGame");
		foreach (string n in blue) Hit(-1, "R_" + n.Substring(2));
		Hit(1, "B_farm1");                                                 // 66 - (int)(66 * 9 / 10) = 7
		Hit(-1, "R_gunTower");
		StandIn.Seconds(4);
		Assert.Equal(new[] { "BLUE WON!", "BLUE DAMAGE: 7%", "RED DAMAGE: 66%" }, new[] { gc.gameOverText.text, gc.gameOverText2.text, gc.gameOverText3.text });
		Assert.Equal(gc.redBuildingsGroup[0].transform, gc.redVillager1.transform.parent);
		// The losing red villagers go in the water, and the blue ones celebrate with status 7.
		Assert.Equal(7, gc.blueVillager1.GetComponent<villager>().status);
	}
}
