// Stand-in for the outside AI asset's attack (not the asset), with the game's ConsumePlayerHealth event.
using UnityEngine;

public class NPCAttack : MonoBehaviour
{
	public delegate void PlayerHealth(float damage);
	public static event PlayerHealth ConsumePlayerHealth;

	public Transform target;
	public float attackRange = 10;
	public float damage = 10;
	public float attackInterval = 1;
	float nextAttack;

	/// <summary>Hits the target with its damage every attackInterval seconds while in range.</summary>
	void Update()
	{
		if (Vector3.Distance(transform.position, target.position) <= attackRange && Time.time >= nextAttack)
		{
			nextAttack = Time.time + attackInterval;
			if (ConsumePlayerHealth != null)
			{
				ConsumePlayerHealth(damage);
			}
		}
	}
}
