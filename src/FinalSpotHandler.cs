using UnityEngine;

/// <summary>
/// The spot that completes the level when the player reaches it.
/// </summary>
public class FinalSpotHandler : MonoBehaviour
{
	public delegate void LevelComplete();
	public static event LevelComplete LevelCompleteHandler;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (LevelCompleteHandler != null)
			{
				LevelCompleteHandler();
			}
		}
	}
}
