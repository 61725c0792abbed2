using UnityEngine;
using Xunit;

public class LevelSelectionTests : SceneTest
{
	[Fact]
	public void L2_UnlockAllOpensEveryLevel()
	{
		Scene scene = Scenes.Levels();
		scene.levelSelection.PurchaseSuccessful("com.other.product");
		Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0));
		scene.levelSelection.PurchaseSuccessful("com.ixvorio.captain.hero.flying.robot.transform.bike.games.unlock_all_levels");
		Assert.Equal("ooooo", scene.Cards());
		Assert.False(scene.levelSelection.unlockAllButton.activeSelf);
	}
}
