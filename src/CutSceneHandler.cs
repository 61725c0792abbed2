using System.Collections;
using UnityEngine;

/// <summary>
/// The intro cut scene of a level: its camera is shown for delayTime seconds, then hidden, and
/// the level's objective is asked for. T is the level's own handler, so each has its own event.
/// </summary>
public class CutSceneHandler<T> : MonoBehaviour
{
	public GameObject cutSceneCam;
	public float delayTime;
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	void Start()
	{
		StartCoroutine(PlayCutScene());
	}

	IEnumerator PlayCutScene()
	{
		cutSceneCam.SetActive(true);
		yield return new WaitForSeconds(delayTime);
		cutSceneCam.SetActive(false);
		if (ShowLevelObjective != null)
		{
			ShowLevelObjective();
		}
	}
}
