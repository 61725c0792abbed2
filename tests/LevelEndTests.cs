/*
 * Plays levels to their endings through the fixture's Play, Move and Engine.Run, then checks the
 * HUD, Time.timeScale, static GameConstants flags and PlayerPrefs. The SceneTest constructor
 * clears preferences and flags before each test, so coin and unlock counts are compared against
 * zero plus whatever the test stored. Play's second argument and each Run are simulated seconds,
 * so every assertion depends on those timings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests : SceneTest
{
	/// <summary>
	/// Health is the HUD bar's fill fraction, not a hit-point count, so every comparison below is
	/// between fractions.
	/// </summary>
	static float Health(Scene scene) { return scene.hud.healthBarFiller.fillAmount; }

	[Fact]
	public void G10_ShieldTakesHitsUntilEmpty()
	{
		Scene scene = Play(3, 13.6f);
		Move(scene, 5, 10); // both criminals in range, out of the gun's line
		float health = Health(scene);
		// Three taps turn the shield on, off and on again. While it is on, hits drain the shield
		// bar and health stays put. Once the shield bar reaches zero, the button hides and hits
		// land on health again.
		scene.buttons["shield"]();
		Engine.Run(2);
		Assert.True(GameConstants.shield_check);
		Assert.Equal(health, Health(scene));
		float shield = scene.hud.shield_bar_image.fillAmount;
		Assert.InRange(shield, 0.5f, 0.75f);
		scene.buttons["shield"]();
		Engine.Run(1);
		Assert.False(GameConstants.shield_check);
		Assert.True(Health(scene) < health);
		Assert.Equal(shield, scene.hud.shield_bar_image.fillAmount);
		scene.buttons["shield"]();
		Engine.Run(5);
		Assert.Equal(0, scene.hud.shield_bar_image.fillAmount);
		Assert.False(GameConstants.shield_check);
		Assert.False(scene.hud.shield_button.activeSelf);
		health = Health(scene);
		Engine.Run(1);
		Assert.True(Health(scene) < health);
	}

	[Fact]
	public void G11_LastKillSlowsTimeThenCompletes()
	{
		// Storing 3 makes level 3 the newest unlocked level, so completing it raises the count to
		// 4.
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 3);
		Scene scene = Play(3, 15);
		Engine.Run(1.5f);
		Assert.Equal("2/2", scene.hud.criminalCount.text);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.False(scene.hud.levelCompleteDialogue.activeSelf);
		Engine.Run(4.5f);
		Assert.True(scene.hud.levelCompleteDialogue.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
		Assert.Equal(4, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
	}

	[Fact]
	public void G12_RescueOnDualLevel4()
	{
		Scene scene = Play(4, 12.1f);
		Engine.Run(2);
		TriosLevelHandler level = Manager(scene).killingSpree;
		Assert.Equal("2/2", scene.hud.criminalCount.text);
		Assert.False(scene.hud.levelCompleteDialogue.activeSelf); // a dual level goes on to its picking spot
		Assert.True(level.pickingPosition.activeSelf);
		HeroCtrl stick = scene.robot.GetComponent<HeroCtrl>();
		stick.h = 1; // the joystick held to the right
		Move(scene, 20, 0);
		// Arriving at the picking spot zeroes the held horizontal input and swaps the common
		// controls for the rescue controls until pickUp has run for 2.1 s.
		Assert.Equal(0, stick.h);
		Assert.False(scene.hud.commonControls[0].activeSelf);
		Assert.True(scene.hud.rescueControls[0].activeSelf);
		scene.buttons["pickUp"]();
		Engine.Run(2.1f);
		Assert.True(GameConstants.pickup_check);
		Assert.True(scene.hud.commonControls[0].activeSelf);
		Assert.False(scene.hud.rescueControls[0].activeSelf);
		Move(scene, -20, 0);
		Assert.True(level.criminals.activeSelf);
		Move(scene, 0, -20);
		Assert.True(scene.hud.levelCompleteDialogue.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
	}

	[Fact]
	public void G13_WarWavesHealPerKillAndComplete()
	{
		Scene scene = Play(5, 11.5f);
		Assert.Equal("0/2", scene.hud.criminalCount.text);
		Move(scene, 5, 10); // in both enemies' range, out of the gun's line
		Engine.Run(4);
		float health = Health(scene);
		// Four seconds in range of both enemies must push health to 0.6 or below, which leaves
		// room for the healing per kill checked below.
		Assert.True(health <= 0.6f);
		Move(scene, 0, -5); // out of their range, both in the gun's line
		Engine.Run(6);
		Assert.Equal(health + 0.4f, Health(scene), 3); // four kills: both waves
		Assert.True(scene.hud.levelCompleteDialogue.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
	}

	[Fact]
	public void G14_TutorialCheckpointsAndEnd()
	{
		// Level 0 is loaded through Scenes.Game rather than Play, so no ok button is tapped before
		// the 12 s run.
		Scene scene = Scenes.Game(0);
		Engine.Run(12);
		HeroCtrl stick = scene.robot.GetComponent<HeroCtrl>();
		stick.v = 1; // the joystick held forward onto the first checkpoint at z 20
		Move(scene, 0, 18);
		// Stopping just short of the checkpoint zeroes forward input and shows the hint. Reaching
		// z 40 shows the tutorial end dialog and pays 50 coins.
		Assert.Equal(0, stick.v);
		Assert.True(scene.shown.OfType<TutorialHandler>().First().hint.activeSelf);
		Move(scene, 0, 40);
		Assert.True(scene.hud.tutorialEndDialogue.activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
	}

	[Fact]
	public void G17_HintZoneAnimatesVehicleButtonsOnce()
	{
		Scene scene = Scenes.Game(1);
		Engine.Run(12);
		GameObject text = scene.shown.OfType<GenericButtonTextANim>().Single().TextConversion;
		Move(scene, -40, 0);
		Assert.NotNull(scene.hud.robot_to_car.GetComponent<Animation>().playing);
		Assert.NotNull(scene.hud.robot_to_bike.GetComponent<Animation>().playing);
		Assert.True(text.activeSelf);
		Engine.Run(2.9f);
		Assert.True(text.activeSelf);
		Engine.Run(0.2f);
		Assert.Null(scene.hud.robot_to_car.GetComponent<Animation>().playing);
		Assert.False(text.activeSelf);
		// Leaving the zone and entering it again at x -40 replays no animation and no text, so the
		// effect fires once per scene.
		Move(scene, 0, 0);
		Move(scene, -40, 0);
		Assert.Null(scene.hud.robot_to_bike.GetComponent<Animation>().playing);
		Assert.False(text.activeSelf);
	}

	[Fact]
	public void Rule_CompletionPaysOnceAndUnlocksOnlyFromNewest()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 3);
		// Level 1 lies below the stored count of 3. A second entry into the end zone must not pay
		// the 100 coins again.
		Scene scene = Play(1, 19);
		Move(scene, 0, -20);
		Assert.True(scene.hud.levelCompleteDialogue.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
		Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0)); // level 1 is not the newest
		Move(scene, 0, 0);
		Move(scene, 0, -20);
		Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0));
	}

	[Fact]
	public void Rule_DoubleHealthOfferedOnlyWhenNotOwned()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.doubleHealth, 1); // 200 health
		Scene scene = Play(3, 13.6f);
		Move(scene, 5, 10);
		// Thirty seconds under fire ends in the fail dialog with reasonsOfLevelFail[1] shown.
		// Double health is already owned, so its purchase button stays hidden.
		Engine.Run(30);
		Assert.True(scene.hud.levelFailDialogue.activeSelf);
		Assert.True(scene.hud.reasonsOfLevelFail[1].activeSelf);
		Assert.False(scene.hud.doubleHealthButton.activeSelf);
	}
}
