using System.Linq;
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

	/// <summary>Loads the level, plays until its objective dialog is up (okAt s) and taps OK.</summary>
	protected static Scene Play(int level, float okAt)
	{
		Scene scene = Scenes.Game(level);
		Engine.Run(okAt);
		scene.buttons["ok"]();
		return scene;
	}

	/// <summary>The start's `move X 0 Z`.</summary>
	protected static void Move(Scene scene, float x, float z)
	{
		scene.robot.transform.position = new Vector3(x, 0, z);
		Engine.Run(Engine.step);
	}

	protected static GamePlayManager Manager(Scene scene) { return scene.shown.OfType<GamePlayManager>().Single(); }
}
