/*
 * Finds every object tagged enemyTag and aims a copy of missile at the one nearest launchPoint. It
 * then raises SetRocketButton(false), and true again after reloadTime seconds. With no enemies it
 * returns before spawning or reloading, so the button stays as it was.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fires a homing missile at the nearest enemy, then reloads.
/// </summary>
public class LauncherMechanics_Handler : MonoBehaviour
{
	public GameObject missile;
	public Transform launchPoint;
	public float reloadTime = 5;
	public string enemyTag = "Enemy";
	public delegate void RocketButton(bool check);
	public static event RocketButton SetRocketButton;

	public void rocketLauncher_Clicked()
	{
		GameObject nearest = null;
		float nearestDistance = 0;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(enemyTag))
		{
			float distance = Vector3.Distance(launchPoint.position, enemy.transform.position);
			// The null test accepts the first enemy whatever nearestDistance holds; on a tie, the
			// earlier enemy is kept.
			if (nearest == null || distance < nearestDistance)
			{
				nearest = enemy;
				nearestDistance = distance;
			}
		}
		if (nearest == null)
		{
			return;
		}
		GameObject copy = Instantiate(missile, launchPoint.position, launchPoint.rotation);
		copy.GetComponent<HomingMissile_Launcher>().target = nearest;
		if (SetRocketButton != null)
		{
			SetRocketButton(false);
		}
		StartCoroutine(Reload());
	}

	IEnumerator Reload()
	{
		yield return new WaitForSeconds(reloadTime);
		if (SetRocketButton != null)
		{
			SetRocketButton(true);
		}
	}
}
