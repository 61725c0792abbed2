using UnityEngine;
using UnityEngine.UI;

public partial class LevelSelectionScript
{
	/// <summary>
	/// Card i is level i; it can be pressed once that level is unlocked.
	/// </summary>
	void unlockLevels()
	{
		int levelsUnlocked = PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0);
		for (int i = 0; i < levelCards.childCount; i++)
		{
			levelCards.GetChild(i).GetComponent<Button>().interactable = i <= levelsUnlocked;
		}
	}
}
