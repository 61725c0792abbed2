using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test begins as a fresh install would: no preferences, no game state, normal time.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		SceneManager.requestedScene = null;
		GameConstants.current_object = 1;
		GameConstants.levelFailCount = 0;
		GameConstants.isShowingWarning = GameConstants.pickup_check = GameConstants.flying_check = GameConstants.shield_check = false;
	}

}
