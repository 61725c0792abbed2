using UnityEngine;

/// <summary>
/// Level 4, a dual level: the intro cut scene, then the picking position and the criminals.
/// </summary>
public class TriosLevelHandler : CutSceneHandler<TriosLevelHandler>
{
	public GameObject pickingPosition;
	public GameObject criminals;
	public delegate void ExitPickingPosition();
	public delegate void PickingUpPosition(Transform pickPoint);
	public static event ExitPickingPosition OnExitPickingPosition;
	public static event PickingUpPosition SetPickUpPosition;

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
