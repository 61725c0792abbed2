using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the level objective; OK hands control back to the player.
/// </summary>
public class ObjectiveDialogueHandler : MonoBehaviour
{
	public Text objectiveText;
	public delegate void ShowGameControls(GameObject dialogueReference);
	public static event ShowGameControls ShowControls;

	public void SetObjectiveText(string text)
	{
		objectiveText.text = text;
	}

	public void OkClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		if (ShowControls != null)
		{
			ShowControls(gameObject);
		}
	}
}
