using UnityEngine;

/// <summary>
/// Runs a robot war level (5, 6 or 10) as waves of enemies; each wave is a parent object whose
/// children are its enemies.
/// </summary>
public class RobotBattleHandler : MonoBehaviour
{
	public GameObject[] enemyWaves;
	int currentWave;
	public delegate void EnemiesToKill(int enemyToKill);
	public delegate void ShowObjective();
	public static event EnemiesToKill SetEnemiesToKill;
	public static event ShowObjective ShowLevelObjective;

	void Start()
	{
		enemyWaves[0].SetActive(true);
		if (SetEnemiesToKill != null)
		{
			SetEnemiesToKill(enemyWaves[0].transform.childCount);
		}
		if (ShowLevelObjective != null)
		{
			ShowLevelObjective();
		}
	}

	/// <summary>
	/// Called when a wave is cleared: brings on the next wave, or completes the level after the
	/// last one.
	/// </summary>
	public void ManageEnemies()
	{
		enemyWaves[currentWave].SetActive(false);
		currentWave++;
		if (currentWave < enemyWaves.Length)
		{
			enemyWaves[currentWave].SetActive(true);
			if (SetEnemiesToKill != null)
			{
				SetEnemiesToKill(enemyWaves[currentWave].transform.childCount);
			}
		}
		else
		{
			Time.timeScale = 1;
			GameConstants.current_object = 1;
			GpUiManager.gpui_instance.ShowLevelCompleteDialogue();
		}
	}
}
