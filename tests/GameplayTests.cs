/*
 * Plays whole game scenes frame by frame through Engine.Run and checks what the HUD, the robot and
 * the game's static state show at set times. Most waits come in pairs: a run just short of an
 * expected change asserts the old state, and a short run after it asserts the new one. Buttons are
 * pressed by calling the delegates in s.buttons directly, between runs. Each frame adds 1/30 s
 * times Time.timeScale, so seconds passed to Run round to whole frames and a pause stops every
 * timer. Console output is captured to check the game's log lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests : SceneTest
{
	/// <summary>Plays frames until done, at most 30 s.</summary>
	static void RunUntil(Func<bool> done)
	{
		// 900 frames of 1/30 s give the 30 s cap. The loop stops without failing when the cap is
		// reached, so the asserts after it are what catch a condition that never came true.
		for (int i = 0; i < 900 && !done(); i++) { Engine.Run(Engine.step); }
	}

	static StringWriter Log()
	{
		// Console.SetOut sends everything Debug.Log and print write from here on into the returned
		// writer, so the test can search the log text.
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		return log;
	}

	[Fact]
	public void G1_LevelStartReachesHudWeaponsAndStartPosition()
	{
		StringWriter log = Log();
		Scene s = Scenes.Game(3);
		Assert.Contains("Level 3 Started.", log.ToString());
		HeroControllerExtension hero = s.robot.GetComponent<HeroControllerExtension>();
		GameObject level = Manager(s).levelHandler.transform.GetChild(3).gameObject;
		// The 1.8 s and 2.2 s runs bracket the moment the criminal count appears. The later 8.8 s
		// and 9.2 s runs bracket when both weapons and the level object turn on.
		Engine.Run(1.8f);
		Assert.NotEqual("0/2", s.hud.criminalCount.text);
		Engine.Run(0.4f);
		Assert.Equal("0/2", s.hud.criminalCount.text);
		Engine.Run(6.6f);
		Assert.False(hero.miniGun.activeSelf || hero.rocketLauncher.activeSelf || level.activeSelf);
		Engine.Run(0.4f);
		Assert.True(hero.miniGun.activeSelf && hero.rocketLauncher.activeSelf && level.activeSelf);
		Assert.Equal(new Vector3(0, 0, -100), s.robot.transform.position);
		Engine.Run(2);
		Assert.Equal(Vector3.zero, s.robot.transform.position);
		// Loading level 5 replaces the scene, and only its log line is checked.
		Scenes.Game(5);
		Assert.Contains("Robots War Level Started.", log.ToString());
	}

	[Fact]
	public void G2_IntroEndsInObjectiveAndOkShowsControlsAndStartsTimer()
	{
		Scene s = Scenes.Game(1);
		GpUiManager h = s.hud;
		// The 18.5 s and 19.5 s runs bracket the end of the intro and the opening of the objective
		// dialogue.
		Engine.Run(18.5f);
		Assert.False(h.objectiveDialogue.activeSelf);
		Engine.Run(1);
		Assert.True(h.objectiveDialogue.activeSelf && !h.commonControls[0].activeSelf);
		Assert.Equal("Objective of level 1.", h.objectiveDialogue.GetComponent<ObjectiveDialogueHandler>().objectiveText.text);
		Engine.Run(1);
		Assert.Equal(1, h.timerFiller.fillAmount);
		s.buttons["ok"]();
		Assert.True(!h.objectiveDialogue.activeSelf && h.commonControls[0].activeSelf && h.rescueControls[1].activeSelf);
		Engine.Run(1);
		// One second takes 0.02 off the bar, which fits a full timer of 50 s. G3 sees the bar
		// empty between 49 and 50.5 s of play.
		Assert.Equal(0.98f, h.timerFiller.fillAmount, 3);
	}

	[Fact]
	public void G3_TimeOutFailsForTimeWithDoubleTimeOffer()
	{
		StringWriter log = Log();
		GpUiManager h = Play(1, 19.5f).hud;
		Engine.Run(49);
		Assert.False(h.levelFailDialogue.activeSelf);
		Engine.Run(1.5f);
		Assert.Equal(0, h.timerFiller.fillAmount);
		Assert.True(h.levelFailDialogue.activeSelf && h.doubleTimeButton.activeSelf && !h.doubleHealthButton.activeSelf);
		Assert.Contains("Level 2 Failed.", log.ToString());
		Engine.Run(2.5f);
		Assert.True(h.reasonsOfLevelFail[0].activeSelf && !h.reasonsOfLevelFail[1].activeSelf);
	}

	[Fact]
	public void G4_FlyDrainsStaminaLandingRefillsEmptyForcesLanding()
	{
		Scene s = Play(1, 19.5f);
		GpUiManager h = s.hud;
		HeroCtrl hero = s.robot.GetComponent<HeroCtrl>();
		s.buttons["fly"]();
		Assert.True(hero.PlayerState() && !h.robot_to_car.activeSelf && !h.robot_to_bike.activeSelf);
		Engine.Run(2);
		// Flying for 2 s drains 0.2, so 0.1 a second; landing for 2 s refills 0.1, so 0.05 a
		// second. From 0.9 the bar empties after 0.9 / 0.1 = 9 s, which the 8.8 s and 9.2 s checks
		// bracket.
		Assert.Equal(0.8f, h.staminaFiller.fillAmount, 2);
		s.buttons["fly"]();
		Assert.False(hero.PlayerState());
		Assert.True(Manager(s).dustParticles.activeSelf && h.Main_Camera.GetComponent<ShakeCamera>().isShakeRunning && h.robot_to_car.activeSelf);
		Engine.Run(2);
		Assert.Equal(0.9f, h.staminaFiller.fillAmount, 2);
		s.buttons["fly"]();
		Engine.Run(8.8f);
		Assert.True(hero.PlayerState());
		Engine.Run(0.4f);
		Assert.True(!hero.PlayerState() && h.robot_to_car.activeSelf && h.robot_to_bike.activeSelf);
	}

	[Fact]
	public void G5_TransformsToCarAndBikeAndBackInPlace()
	{
		Scene s = Play(1, 19.5f);
		GpUiManager h = s.hud;
		Move(s, 3, 4);
		Vector3 at = s.robot.transform.position;
		// Ride checks one round trip. It presses the button, waits 1 s into the transform
		// animation, then 3 s more until the vehicle is live at the robot's spot, then does the
		// same on the way back. Both vehicles must leave the robot where it started.
		void Ride(string to, string back, GameObject anim, GameObject backAnim, GameObject cam, GameObject controls, GameObject vehicle)
		{
			s.buttons[to]();
			Assert.False(h.robot_to_car.activeSelf || h.robot_to_bike.activeSelf);
			Engine.Run(1);
			Assert.True(!s.robot.activeSelf && anim.activeSelf && anim.GetComponent<Animation>().isPlaying);
			Engine.Run(3);
			Assert.True(cam.activeSelf && controls.activeSelf && vehicle.activeSelf && !h.Main_Camera.activeSelf && !h.commonControls[0].activeSelf);
			Assert.Equal(at, vehicle.transform.position);
			s.buttons[back]();
			Engine.Run(1);
			Assert.True(!vehicle.activeSelf && backAnim.activeSelf && backAnim.GetComponent<Animation>().isPlaying);
			Engine.Run(3);
			Assert.True(s.robot.activeSelf && h.Main_Camera.activeSelf && !cam.activeSelf && !controls.activeSelf && h.commonControls[0].activeSelf && h.robot_to_car.activeSelf);
			Assert.Equal(at, s.robot.transform.position);
		}
		Ride("robotToCar", "carToRobot", h.RobCarAnim, h.CarRobAnim, h.Rcc_Camera, h.Car_Contrls[0], h.PlayerCar);
		Ride("robotToBike", "bikeToRobot", h.RobBikeAnim, h.BikeRobAnim, h.Bike_Camera, h.Bike_Contrls[0], h.playerBike);
	}

	[Fact]
	public void G6_HitsWarnThenDeathSceneAndFailForHealth()
	{
		int died = 0;
		// The handler is on a static event; removing it before the last assert ends the counting,
		// so later scenes cannot add to died.
		GpUiManager.RobotDied count = () => died++;
		GpUiManager.OnRobotDied += count;
		Scene s = Scenes.Game(3);
		GpUiManager h = s.hud;
		Engine.Run(12);
		Move(s, 5, 10);
		Engine.Run(2);
		s.buttons["ok"]();
		Engine.Run(1);
		Assert.Equal(0.8f, h.healthBarFiller.fillAmount, 3);
		Assert.False(h.GlowImage.activeSelf);
		Engine.Run(5);
		Assert.True(h.GlowImage.activeSelf && GameConstants.isShowingWarning);
		Engine.Run(4);
		Assert.Equal(0, h.healthBarFiller.fillAmount);
		Assert.True(Manager(s).robotDeathScene.activeSelf && !s.robot.activeSelf && !h.levelFailDialogue.activeSelf);
		Engine.Run(9);
		Assert.True(h.levelFailDialogue.activeSelf && h.reasonsOfLevelFail[1].activeSelf && h.doubleHealthButton.activeSelf);
		Assert.Equal(0, s.robot.GetComponent<HeroControllerExtension>().healthLeft);
		GpUiManager.OnRobotDied -= count;
		Assert.Equal(1, died); // the empty bar kills the robot once
	}

	[Fact]
	public void G7_MiniGunScansLocksAndKillsEnemyInLine()
	{
		Scene s = Play(2, 13.6f);
		MiniGun_FireScript_Handler gun = s.shown.OfType<MiniGun_FireScript_Handler>().Single();
		CharacterDamage enemy = Manager(s).School_Attack_Handler.realCriminals.transform.GetChild(0).GetComponent<CharacterDamage>();
		Assert.True(gun.scanner.activeSelf && !gun.firing);
		Assert.Equal(100, enemy.hitPoints);
		Move(s, 50, 0); // the gun turns away from both criminals for a frame
		Move(s, 0, 0);
		Engine.Run(0.45f);
		Assert.False(gun.firing); // the dropped scan locks nothing; a fresh one runs
		Engine.Run(0.1f);
		Assert.True(gun.targetLocked.activeSelf && gun.firing);
		float hp = enemy.hitPoints;
		Engine.Run(Engine.step);
		// One frame of minigun fire must take between 3 and 7 hit points.
		Assert.InRange(hp - enemy.hitPoints, 3, 7);
		RunUntil(() => !enemy.gameObject.activeSelf);
		// The count text is read one frame after the enemy goes inactive.
		Engine.Run(Engine.step);
		Assert.Equal("1/2", s.hud.criminalCount.text);
		Engine.Run(3);
		Assert.False(gun.firing);
	}

	[Fact]
	public void G8_RocketKillsNearestEnemyThenReloads()
	{
		Scene s = Scenes.Game(2);
		Engine.Run(12);
		Move(s, 5, 10);
		Engine.Run(2);
		CharacterDamage enemy = Manager(s).School_Attack_Handler.realCriminals.transform.GetChild(0).GetComponent<CharacterDamage>();
		s.buttons["ok"]();
		s.buttons["rocket"]();
		Assert.False(s.hud.rocketLauncherButton.interactable);
		Engine.Run(0.5f);
		Assert.True(enemy.hitPoints == 0 && !enemy.gameObject.activeSelf);
		Assert.Equal("1/2", s.hud.criminalCount.text);
		// Reload ends between 4.5 and 5.5 s after firing: the button is still blocked at 4.5 s and
		// usable at 5.5 s.
		Engine.Run(4);
		Assert.False(s.hud.rocketLauncherButton.interactable);
		Engine.Run(1);
		Assert.True(s.hud.rocketLauncherButton.interactable);
	}

	[Fact]
	public void G9_EquipPulsesDoCombat()
	{
		Scene s = Play(3, 14);
		HeroCtrl hero = s.robot.GetComponent<HeroCtrl>();
		s.buttons["equip"]();
		Assert.True(hero.doCombat);
		// doCombat must fall back to false within 0.2 s, which is six frames.
		Engine.Run(0.2f);
		Assert.False(hero.doCombat);
	}

	[Fact]
	public void G15_PauseStopsTimeResumeRestoresRestartLoads()
	{
		Scene s = Play(1, 19.5f);
		GpUiManager h = s.hud;
		s.buttons["pause"]();
		float timer = h.timerFiller.fillAmount;
		Assert.True(h.pauseDialogue.activeSelf && !h.commonControls[0].activeSelf && !h.robot_to_car.activeSelf);
		// With timeScale at 0 each frame adds no time, so the timer fill must hold still through
		// the 2 s run.
		Assert.Equal(0, Time.timeScale);
		Engine.Run(2);
		Assert.Equal(timer, h.timerFiller.fillAmount);
		s.buttons["resume"]();
		Assert.Equal(1, Time.timeScale);
		Assert.True(!h.pauseDialogue.activeSelf && h.commonControls[0].activeSelf && h.robot_to_car.activeSelf);
		Engine.Run(1);
		Assert.True(h.timerFiller.fillAmount < timer);
		s.buttons["fly"]();
		s.buttons["pause"]();
		s.buttons["pauseRestart"]();
		// Restarting mid-flight must reset the static flying flag and the paused timeScale, since
		// both are static and outlive the scene.
		Assert.True(Time.timeScale == 1 && !GameConstants.flying_check && GameConstants.PlayLevel);
		Assert.Equal("Loading", SceneManager.requestedScene);
	}

	[Fact]
	public void G16_NextAndFailRestartAskForLoading()
	{
		Scene s = Play(3, 14);
		Engine.Run(8);
		Assert.True(s.hud.levelCompleteDialogue.activeSelf);
		s.buttons["next"]();
		Assert.Equal(4, GameConstants.currentLevel);
		Assert.Equal("Loading", SceneManager.requestedScene);
		// requestedScene is static, so it is cleared here to show that the fail restart sets it
		// again.
		SceneManager.requestedScene = null;
		s = Play(4, 12.5f);
		Engine.Run(51);
		Assert.True(s.hud.levelFailDialogue.activeSelf);
		s.buttons["failRestart"]();
		Assert.Equal(4, GameConstants.currentLevel);
		Assert.Equal("Loading", SceneManager.requestedScene);
	}

	[Fact]
	public void TimerStaysFullAboveTotalLevels()
	{
		Scene s = Play(5, 9.5f);
		Engine.Run(1.6f);
		Move(s, 20, 0);
		// 55 s is past the point where level 1 runs out, yet level 5 must keep a full timer.
		Engine.Run(55);
		Assert.Equal(1, s.hud.timerFiller.fillAmount);
		Assert.False(s.hud.levelFailDialogue.activeSelf);
	}

	[Fact]
	public void WarKillsHealButNeverAboveTotal()
	{
		Scene s = Play(5, 9.5f);
		GameObject wave1 = Manager(s).prisonEscapeHandler.enemyWaves[0];
		Engine.Run(1.6f);
		Move(s, 0, -5);
		// Killing the first wave while at full health must leave the bar at 1, not above it.
		RunUntil(() => !wave1.activeSelf);
		Assert.Equal(1, s.hud.healthBarFiller.fillAmount);
		Move(s, 5, 10);
		Engine.Run(0.5f);
		Assert.Equal(0.9f, s.hud.healthBarFiller.fillAmount, 3);
	}

	[Fact]
	public void WarningStartsAtFortyPercentAndEndsAbove()
	{
		Scene s = Play(6, 9.5f);
		GpUiManager h = s.hud;
		Engine.Run(1.6f);
		Move(s, 5, 10);
		// The rule is checked on every frame: the glow and the warning flag are on exactly when
		// the bar is at or below 0.4.
		RunUntil(() =>
		{
			bool low = h.healthBarFiller.fillAmount <= 0.4f;
			Assert.True(h.GlowImage.activeSelf == low && GameConstants.isShowingWarning == low);
			return low;
		});
		Assert.Equal(0.4f, h.healthBarFiller.fillAmount);
		Move(s, 0, -5);
		RunUntil(() => h.healthBarFiller.fillAmount > 0.4f);
		Assert.Equal(0.5f, h.healthBarFiller.fillAmount, 3);
		Assert.False(h.GlowImage.activeSelf || GameConstants.isShowingWarning);
	}

	[Fact]
	public void FailDialogShowsOncePerLevel()
	{
		StringWriter log = Log();
		Scene s = Scenes.Game(3);
		Engine.Run(12);
		Move(s, 20, 0);
		Engine.Run(2);
		s.buttons["ok"]();
		Engine.Run(51);
		Assert.True(s.hud.levelFailDialogue.activeSelf);
		Move(s, 5, 10);
		Engine.Run(20);
		Assert.Equal(1, s.hud.healthBarFiller.fillAmount); // no hits once the level has failed
		Assert.False(Manager(s).robotDeathScene.activeSelf);
		// A single "Failed" line in the log shows the fail path ran only once.
		Assert.Single(Regex.Matches(log.ToString(), "Failed"));
		Assert.False(s.hud.doubleHealthButton.activeSelf || s.hud.reasonsOfLevelFail[1].activeSelf);
	}

	[Fact]
	public void DoubleTimeOfferOnlyWhenNotOwned()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.doubleTime, 1);
		GpUiManager h = Play(1, 19.5f).hud;
		// 102 s is past twice the 50 s limit; the offer to buy double time must stay hidden when
		// the pref marks it as owned.
		Engine.Run(102);
		Assert.True(h.levelFailDialogue.activeSelf && !h.doubleTimeButton.activeSelf);
	}

	[Fact]
	public void VideoUnlockOfferedOnSecondFailureOnly()
	{
		// Level unlock progress is written straight into PlayerPrefs before the scene loads.
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 2);
		Scene s = Play(2, 14);
		Engine.Run(51);
		Assert.True(s.hud.levelFailDialogue.activeSelf && !s.hud.watchVideoToUnlock.activeSelf);
		s.buttons["failRestart"]();
		// Only the second failure of the same level must show the video unlock.
		s = Play(2, 14);
		Engine.Run(51);
		Assert.True(s.hud.levelFailDialogue.activeSelf && s.hud.watchVideoToUnlock.activeSelf);
	}
}
