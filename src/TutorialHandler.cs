/*
 * When something tagged Player enters a checkpoint, the handler shows that checkpoint's hint and
 * raises DisableJoyStick. On the last checkpoint it also raises LevelCompleteHandler. Both events
 * are static, so every checkpoint shares them; other tags do nothing.
 */
using UnityEngine;

/// <summary>
/// Level 0: sits on each checkpoint trigger of the tutorial.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
	public GameObject hint;
	public bool isLastCheckpoint;
	public delegate void TutorialEnd();
	public delegate void JoyStickManager();
	public static event TutorialEnd LevelCompleteHandler;
	public static event JoyStickManager DisableJoyStick;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			hint.SetActive(true);
			if (DisableJoyStick != null)
			{
				DisableJoyStick();
			}
			if (isLastCheckpoint && LevelCompleteHandler != null)
			{
				LevelCompleteHandler();
			}
		}
	}
}
