/*
 * Tests the main menu by pressing its buttons, holding keys and reloading the scene. Results are
 * read from shown objects, the sound manager and console output redirected into a StringWriter.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	static MainMenuHandler Menu(Scene scene) { return scene.shown.OfType<MainMenuHandler>().Single(); }

	[Fact]
	public void M1_MenuButtons()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Scene scene = Scenes.Menu();
		scene.buttons["aboutUs"]();
		Assert.True(SoundManager.instance.buttonClick.isPlaying);
		scene.buttons["settings"]();
		Assert.True(Menu(scene).settingsDialogue.activeSelf);
		scene.buttons["moreGames"]();
		Assert.Contains("Opening URL " + ConsoliAds.Instance.MoreFunURL(), log.ToString());
	}

	[Fact]
	public void M2_EscapeShowsExitAdOncePerSecond()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Scenes.Menu();
		Input.held.Add(KeyCode.Escape);
		Engine.Run(2.5f);
		Input.held.Remove(KeyCode.Escape);
		Engine.Run(2);
		// Holding Escape for 2.5 s and then releasing it for 2 s must log the exit-ad line exactly
		// three times.
		Assert.Equal(3, log.ToString().Split('\n').Count(line => line.Trim() == "Exit ad asked for."));
	}

	[Fact]
	public void M3_RateUsOnEveryThirdVisitUntilRated()
	{
		Assert.False(Menu(Scenes.Menu()).rateUsDialogue.activeSelf);
		Assert.False(Menu(Scenes.Menu()).rateUsDialogue.activeSelf);
		Assert.True(Menu(Scenes.Menu()).rateUsDialogue.activeSelf); // the third visit
		// With RateUs set to 1, the sixth visit would otherwise match the every-third-visit rule,
		// yet the dialog stays hidden.
		PlayerPrefs.SetInt("RateUs", 1);
		Scenes.Menu();
		Scenes.Menu();
		Assert.False(Menu(Scenes.Menu()).rateUsDialogue.activeSelf); // the sixth visit
	}
}
