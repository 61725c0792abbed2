using UnityEngine;

/// <summary>
/// The spot where the player drops the person being carried.
/// </summary>
public class DropPerson : MonoBehaviour
{
	public delegate void DropingPosition();
	public static event DropingPosition OnDropingPosition;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") && GameConstants.pickup_check)
		{
			if (OnDropingPosition != null)
			{
				OnDropingPosition();
			}
		}
	}
}
