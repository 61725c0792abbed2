/*
 * Both buttons play the click, set timeScale to 1, set PlayLevel and clear the pickup and flying
 * flags, then raise their static event. Next increments currentLevel before raising, so listeners
 * see the new level. Every instance shares the two events.
 */
using UnityEngine;

/// <summary>
/// Next and restart buttons of the level-complete and level-fail dialogs.
/// </summary>
public class LevelEndHandler : MonoBehaviour
{
	public delegate void NextButtonPressed();
	public delegate void RestartButtonPressed();
	public static event NextButtonPressed OnNextPressed;
	public static event RestartButtonPressed OnRestartPressed;

	public void NextClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		Time.timeScale = 1;
		GameConstants.currentLevel++;
		GameConstants.PlayLevel = true;
		GameConstants.pickup_check = false;
		GameConstants.flying_check = false;
		if (OnNextPressed != null)
		{
			OnNextPressed();
		}
	}

	public void RestartClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;
		GameConstants.pickup_check = false;
		GameConstants.flying_check = false;
		if (OnRestartPressed != null)
		{
			OnRestartPressed();
		}
	}
}
