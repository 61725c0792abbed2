using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the intro cut scene of its level.
/// </summary>
public class RoofTopFireHandler : MonoBehaviour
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
