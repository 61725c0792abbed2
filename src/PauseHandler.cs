using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Game Pauses And Unpauses From This Script
/// By Clicking Menu Button, Pause Button Will Get Clicked
/// As Well As Timescale Of The Game Is Maintained Through This Script
/// too
/// All Dialogues Like Restart Menu Store Are Opened And Closed
/// Through This Script
/// </summary>
public class PauseHandler : MonoBehaviour
{
	public delegate void RestartButtonPressed();
	public delegate void ShowControls(GameObject dialogueReference);
	public static event RestartButtonPressed OnRestartPressed;
	public static event ShowControls ShowGameControls;

	public void PauseClicked()
	{
		// Stops scaled time, so timers and coroutines wait until Resume.
		SoundManager.instance.PlayButtonClickSound();
		gameObject.SetActive(true);
		Time.timeScale = 0;
		GpUiManager.gpui_instance.HideControls();
		GpUiManager.gpui_instance.hide_conversion_buttons();
	}

	public void ResumeClicked()
	{
		// Restores normal time so physics and timed coroutines run again.
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound();
		gameObject.SetActive(false);
		GpUiManager.gpui_instance.hide_conversion_buttons();
		if (ShowGameControls != null)
		{
			// Passes this dialog so listeners know which dialog closed.
			ShowGameControls(gameObject);
		}
	}

	public void RestartClicked()
	{
		// Flags are reset before the restart event, so listeners see a fresh state.
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;
		GameConstants.pickup_check = false;
		GameConstants.flying_check = false;
		SoundManager.instance.PlayButtonClickSound();
		if (OnRestartPressed != null)
		{
			OnRestartPressed();
		}
	}
}
