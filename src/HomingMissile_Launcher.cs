/*
 * Moves a missile toward its target by at most speed × deltaTime per frame. MoveTowards lands
 * exactly on the target once it is within one step, so the zero-distance test raises RocketFired
 * once. After the hit, or with no target, Update does nothing.
 */
using UnityEngine;

/// <summary>
/// Flies to its target and reports the hit.
/// </summary>
public class HomingMissile_Launcher : MonoBehaviour
{
	public GameObject target;
	public float speed = 40;
	bool hit;
	public delegate void Fired(GameObject enemy, HomingMissile_Launcher referenceObject);
	public static event Fired RocketFired;

	void Update()
	{
		if (hit || target == null)
		{
			return;
		}
		// At speed 40 and deltaTime 0.02 the missile moves 0.8 per frame, so a target 10 away is
		// reached in the 13th frame.
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target.transform.position) == 0)
		{
			hit = true;
			if (RocketFired != null)
			{
				RocketFired(target, this);
			}
		}
	}

	public void DestroyGameobject()
	{
		Destroy(gameObject);
	}
}
