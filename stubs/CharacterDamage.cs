// Stand-in for the outside AI asset's damage receiver (not the asset), with the game's EnemyKilled event.
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
	public delegate void Killed();
	public static event Killed EnemyKilled;

	public float hitPoints = 100;

	/// <summary>Only the damage is used; the enemy dies once, when its hit points reach 0.</summary>
	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer,
		bool isExplosion, Rigidbody hitBody, float bodyForce)
	{
		if (hitPoints <= 0)
		{
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0)
		{
			hitPoints = 0;
			if (EnemyKilled != null)
			{
				EnemyKilled();
			}
			gameObject.SetActive(false);
		}
	}
}
