/*
 * Plays the opening kidnapping cutscene once from Start, over 9.9 seconds in total. It enables the
 * car animation, shows the man with isStable set, plays the death sound and door-close clip, then
 * hides the camera, man and car, shows the dummy man and picking spot, stops cutscene audio and
 * raises ShowLevelObjective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

/// <summary>
/// It Controls The Cutscenes Of Level Number 1
/// </summary>
public class KidnapedSceneHandler : MonoBehaviour {

	public GameObject man;
	public GameObject DummyMan;
	public GameObject cutSceneCam;
	public GameObject pickingSpot;
	public splineMove JokerCar;

	private Animation Anim;
	private Animator stableAnim;
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;


	// Use this for initialization
	void Start ()
	{
		// Cached before the coroutine starts because it uses both; the car needs an Animation
		// component and the man an Animator.
		Anim = JokerCar.gameObject.GetComponent<Animation> ();
		stableAnim = man.GetComponent<Animator>();
		StartCoroutine (StartAmbulanceScene ());
	}
		
	IEnumerator StartAmbulanceScene() {
		SoundManager.instance.SetCutScene1 (true);
		yield return new WaitForSeconds (5f);
		Anim.enabled = true;
		yield return new WaitForSeconds (0.4f);
		man.SetActive (true);
		stableAnim.SetBool ("isStable", true);

		SoundManager.instance.PlayDeathSound ();

		yield return new WaitForSeconds (0.5f);
		Anim.Play ("CarDoorClos");

		yield return new WaitForSeconds (4f);
		cutSceneCam.SetActive (false);
		pickingSpot.SetActive (true);
		man.SetActive(false);
		DummyMan.SetActive (true);
		JokerCar.gameObject.SetActive (false);
		SoundManager.instance.SetCutScene1 (false);
		if (ShowLevelObjective != null) {
			ShowLevelObjective ();
		}
	}
}
