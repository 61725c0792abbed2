using UnityEngine;

/// <summary>
/// Swaps the person on the ground for the one carried in the robot's hand.
/// </summary>
public class PersonSwitchingHandler : MonoBehaviour
{
	public GameObject personOnGround;
	public GameObject personInHand;

	public void SwitchPersons()
	{
		personOnGround.SetActive(false);
		personInHand.SetActive(true);
		GameConstants.pickup_check = true;
	}

	public void HidePersonInHand()
	{
		personInHand.SetActive(false);
		GameConstants.pickup_check = false;
	}
}
