/*
 * Each LateUpdate casts a line from startPosition to the first child. While it hits an object
 * tagged Enemy, the gun runs a half-second scan first, then once locked shakes the camera and
 * shows the red crosshair. It spawns shells every 0.1 s, enables tracer and muzzle effects, plays
 * the fire sound and raises GunBulletsFired for that enemy every frame. Hitting anything else
 * clears the lock, crosshair, sound and effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles The Fire Of A Robot For Different Weapons
/// It Appllies Damage To Nearby Targeted Criminal When Fired
/// </summary>
public class MiniGun_FireScript_Handler : MonoBehaviour
{

	public delegate void BulletsFired(GameObject enemy);
	public delegate void ChangeYAxis(int minY, int maxY);

	public static event BulletsFired GunBulletsFired;
	public static event ChangeYAxis SetYAxis;

	public string enemyTag;
	public string envTag;
	RaycastHit hit;
	public GameObject miniGun_FrontSideRotator;
	public GameObject emptyShellSpawn_location;
	public GameObject emptyshells;
	public GameObject bulletTracer;

	public float customFire_delay;
	public float barrelRotationSpeed;

	public bool firing;
	public bool stopping;

	ParticleSystem tracerParticles;
	public bool gunStartFiring = false;
	bool once = false;
	public Transform startPosition;

	public GameObject scanner;
	public GameObject targetLocked;
	public GameObject greenCrossHair;
	public GameObject redCrossHair;
	public ShakeCamera cam;
	public Material playerMat;

	Color temp;

	bool isTargetLocked = false;
	bool onceAgain = false;

	public GameObject gun_object;

	void Start()
	{

		tracerParticles = bulletTracer.GetComponent<ParticleSystem>();


	}

	/// <summary>
	/// The lock takes effect only after 0.5 s; onceAgain keeps LateUpdate from starting a second
	/// scan in the meantime.
	/// </summary>
	IEnumerator scanTarget() {
		scanner.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		scanner.SetActive (false);
		targetLocked.SetActive (true);
		onceAgain = false;
		isTargetLocked = true;
	}


	// Update is called once per frame
	void LateUpdate()
	{
		// If the line hits nothing, the whole block is skipped and every flag, sound and effect
		// keeps the state from the last frame that hit.
		if (Physics.Linecast(startPosition.position, transform.GetChild(0).position, out hit))
		{

			if (hit.transform.CompareTag("Enemy"))
			{

				// Plays on every enemy-hit frame, whether or not the target is locked yet.
				gun_object.GetComponent<Animation> ().Play ();
				if (isTargetLocked) {
					if (!cam.isShakeRunning) {
						cam.shakeIntensity = 0.03f;
						cam.DoShake ();
					}
					greenCrossHair.SetActive (false);
					redCrossHair.SetActive (true);

					fireBarrel_Rotation();
					firing = true;
					stopping = false;
					// once allows a single shell-spawning chain; it is cleared only when a
					// non-enemy is hit.
					if (!once)
					{
						once = true;
						StartCoroutine("spawnEmptyBullets");
					}

					var em = tracerParticles.emission;
					em.enabled = true;
					SoundManager.instance.SetMiniGunFiredSound(true);

					miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;


					ApplyDamage(hit.transform.gameObject);
				} else {
					if (!onceAgain) {
						onceAgain = true;
						StartCoroutine ("scanTarget");
					}
				}
			}
			else
			{
				greenCrossHair.SetActive (true);
				redCrossHair.SetActive (false);
				isTargetLocked = false;
				scanner.SetActive (false);
				// Cancels a scan in progress so a lock cannot complete after the target is lost.
				StopCoroutine ("scanTarget");
				targetLocked.SetActive (false);
				onceAgain = false;

				once = false;

				firing = false;
				stopping = true;

				SoundManager.instance.SetMiniGunFiredSound(false);
				
				miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;

				var em = tracerParticles.emission;
				em.enabled = false;

				gun_object.GetComponent<Animation> ().Stop ();

			}
		}

		Debug.DrawLine(startPosition.position, transform.GetChild(0).position, Color.red);
	}


	/// <summary>
	/// Reschedules itself every 0.1 s while firing is true; the chain ends on the first tick after
	/// firing turns false.
	/// </summary>
	IEnumerator spawnEmptyBullets()
	{
		yield return new WaitForSeconds(.1f);
		if (firing)
		{
			Instantiate(emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
			StartCoroutine("spawnEmptyBullets");
		}
	}

	public void fireButton_State(bool pressed)
	{
		if (pressed)
		{
			gunStartFiring = true;
		}
		else
		{
			gunStartFiring = false;
		}
	}

	void ApplyDamage(GameObject enemyObject)
	{
		// The locked branch sets stopping to false just before calling this, so every call from
		// LateUpdate passes the check.
		if (!stopping) {
			if (GunBulletsFired != null) {
				GunBulletsFired (enemyObject);
			}
		}
	}

	void fireBarrel_Rotation()
	{
	}


}
