/*
 * Checks the level selection scene: which cards open for a stored unlock count, the two routes to
 * unlocking every level, and the buttons that switch level lists or leave the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectionTests : SceneTest
{
	[Fact]
	public void L1_CardsOpenUpToLevelsUnlocked()
	{
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 2);
		Scene scene = Scenes.Levels();
		// Cards gives one character per level, o for open and x for locked, so a stored count of 2
		// opens three cards.
		Assert.Equal("oooxx", scene.Cards());
		Assert.True(scene.levelSelection.unlockAllButton.activeSelf);
		PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
		scene = Scenes.Levels();
		Assert.Equal("ooooo", scene.Cards());
		Assert.False(scene.levelSelection.unlockAllButton.activeSelf);
	}

	[Fact]
	public void L2_UnlockAllOpensEveryLevel()
	{
		Scene scene = Scenes.Levels();
		// A purchase with any other product id leaves LevelsUnlocked at its default. The
		// unlock-all id opens every card and hides the button.
		scene.levelSelection.PurchaseSuccessful("com.other.product");
		Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
		scene.levelSelection.PurchaseSuccessful("com.ixvorio.captain.hero.flying.robot.transform.bike.games.unlock_all_levels");
		Assert.Equal("ooooo", scene.Cards());
		Assert.False(scene.levelSelection.unlockAllButton.activeSelf);
		// Preferences are wiped and the scene reloaded, so the rewarded-ad route starts from a
		// locked state.
		PlayerPrefs.DeleteAll();
		scene = Scenes.Levels();
		scene.levelSelection.adsuccess3(); // the rewarded ad watched to its end
		Assert.Equal("ooooo", scene.Cards());
	}

	[Fact]
	public void L3_ContractsSimpleLevelsAndBack()
	{
		Scene scene = Scenes.Levels();
		scene.buttons["contracts"]();
		Assert.True(scene.levelSelection.contractLevels.activeSelf);
		Assert.False(scene.levelSelection.simpleLevels.activeSelf);
		scene.buttons["simpleLevels"]();
		Assert.True(scene.levelSelection.simpleLevels.activeSelf);
		Assert.False(scene.levelSelection.contractLevels.activeSelf);
		scene.buttons["back"]();
		Assert.Equal("Loading", SceneManager.requestedScene);
	}
}
