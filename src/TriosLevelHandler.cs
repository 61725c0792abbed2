using System.Collections;
using UnityEngine;

/// <summary>
/// Level 4, a dual level: the intro cut scene, then the picking position and the criminals.
/// </summary>
public class TriosLevelHandler : MonoBehaviour
{
	public GameObject cutSceneCam;
	public float delayTime;
	public GameObject pickingPosition;
	public GameObject criminals;
	public delegate void ShowObjective();
	public delegate void ExitPickingPosition();
	public delegate void PickingUpPosition(Transform pickPoint);
	public static event ShowObjective ShowLevelObjective;
	public static event ExitPickingPosition OnExitPickingPosition;
	public static event PickingUpPosition SetPickUpPosition;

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

	public void ShowPickingPosition()
	{
		pickingPosition.SetActive(true);
		if (SetPickUpPosition != null)
		{
			SetPickUpPosition(pickingPosition.transform);
		}
	}

	public void ShowCriminals()
	{
		if (OnExitPickingPosition != null)
		{
			OnExitPickingPosition();
		}
		criminals.SetActive(true);
	}
}
