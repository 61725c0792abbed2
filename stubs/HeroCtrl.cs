// Stand-in for the outside hero flight controller (not the asset), with the game's members: state only,
// no animation or physics. Its clip events are sent as SendMessage calls, as the clips would.
using System.Collections;
using UnityEngine;

public class HeroCtrl : MonoBehaviour
{
	public delegate void FlyingStopped();
	public static event FlyingStopped RobotFlyingStopped;

	public bool doFly, doCombat;
	public float h, v;
	public bool isPickingUp, isCarrying;
	public float pickUpClipLength = 2;
	bool flying;

	public bool PlayerState()
	{
		return flying;
	}

	public void StartFlying()
	{
		flying = true;
		gameObject.SendMessage("SetFlyParticles", true);
	}

	public void StopFlying()
	{
		if (!flying)
		{
			return;
		}
		flying = false;
		gameObject.SendMessage("SetFlyParticles", false);
		gameObject.SendMessage("HandleLandingEffect");
		if (RobotFlyingStopped != null)
		{
			RobotFlyingStopped();
		}
	}

	public void PickUpPerson()
	{
		SetPickUpAnimValue(true);
		StartCoroutine(PickUpClip());
	}

	/// <summary>The pick-up clip's events: the person changes hands halfway, the rest at its end.</summary>
	IEnumerator PickUpClip()
	{
		yield return new WaitForSeconds(pickUpClipLength / 2);
		gameObject.SendMessage("SwitchPersonInHand");
		yield return new WaitForSeconds(pickUpClipLength / 2);
		gameObject.SendMessage("HasPickedUp");
		gameObject.SendMessage("pickupAnimHandler");
	}

	public void SetPickUpAnimValue(bool value)
	{
		isPickingUp = value;
	}

	public void ChangeAnimator()
	{
		isCarrying = true;
	}

	public void GotoNormalMode()
	{
		isCarrying = false;
	}
}

public class HeroCamera : MonoBehaviour
{
	public float minAngleY, maxAngleY;
}
