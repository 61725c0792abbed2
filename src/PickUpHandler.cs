using UnityEngine;

/// <summary>
/// The spot where the player picks up a person.
/// </summary>
public class PickUpHandler : MonoBehaviour
{
	public delegate void PickingPosition();
	public static event PickingPosition OnPickingPosition;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (OnPickingPosition != null)
			{
				OnPickingPosition();
			}
		}
	}
}
