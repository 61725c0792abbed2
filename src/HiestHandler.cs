/*
 * On enable, runs a timed police-station cutscene: it swaps the real criminals for dummies, shows
 * the cutscene camera and starts level-specific cutscene audio. It then restores the real
 * criminals, hides the camera, stops the audio and raises ShowLevelObjective. Dual levels also
 * play an officer's death clip (not on level 9), fire the two explosion objects on level 6, and
 * swap dummy officers for real ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

/// <summary>
/// Its On Police Station responsible for all criminal related work
/// </summary>
public class HiestHandler : MonoBehaviour {
	public GameObject exp_1;
	public GameObject exp_2;
	public GameObject bus;
	public GameObject waypoint_position;
	public float distance;
	public GameObject cutSceneCam;
	public GameObject dummyCriminals;
	public GameObject realCriminals;
	public float delayTime;
	public bool isDualLevel;
	public GameObject dummyOfficers;
	public GameObject realOfficers;
	public GameObject pickingPosition;
	public Animation OfficerToDie;
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	void OnEnable() {
		StartCoroutine (PoliceStationHandling ());
	}


	IEnumerator PoliceStationHandling() {
		SetSound (true);
		realCriminals.SetActive (false);
		dummyCriminals.SetActive (true);
		cutSceneCam.SetActive (true);

		// The two waits add up to delayTime + 1.5 seconds; for example, delayTime 6 gives 3.5 then
		// 4, so the scene ends 7.5 seconds after enable.
		yield return new WaitForSeconds (delayTime - 2.5f);

		if (isDualLevel && GameConstants.currentLevel != 9) {
			OfficerToDie.Play ("GotShot");
		}
		if (isDualLevel && GameConstants.currentLevel == 6) {
			LastWaypointEvent ();
		}
		yield return new WaitForSeconds (4f);

		cutSceneCam.SetActive (false);
		dummyCriminals.SetActive (false);
		realCriminals.SetActive (true);
		SetSound (false);

		if (ShowLevelObjective != null) {
			ShowLevelObjective ();
		}
		if (isDualLevel) {
			// On level 12 the dummy officers stay active alongside the real ones.
			if (GameConstants.currentLevel != 12) {
				dummyOfficers.SetActive (false);
			}
			 realOfficers.SetActive (true);

		}
	}
	/// <summary>
	/// Maps the current level to a SoundManager cutscene track; true starts it and false stops it.
	/// Levels with no case of their own use track 9.
	/// </summary>
	void SetSound(bool check) {
		if (GameConstants.currentLevel == 3) {
			SoundManager.instance.SetCutScene6 (check);
		} else if (GameConstants.currentLevel == 8) {
			SoundManager.instance.SetCutScene7 (check);
		} else if (GameConstants.currentLevel == 5) {
			SoundManager.instance.SetCutScene8 (check);
		} else if (GameConstants.currentLevel == 10) {
			SoundManager.instance.SetCutScene9 (check);
		} else if (GameConstants.currentLevel == 7) {
			SoundManager.instance.SetCutScene7 (check);
		} else if (GameConstants.currentLevel == 11) {
			SoundManager.instance.SetCutScene6 (check);
		} else {
			SoundManager.instance.SetCutScene9 (check);
		}
	}
	public void ShowPickingPosition() {
		pickingPosition.SetActive (true);
	}

	/// <summary>
	/// Activates both explosion objects; inside this class it is reached only on dual level 6.
	/// </summary>
	public void LastWaypointEvent() {
		exp_1.SetActive (true);
		exp_2.SetActive (true);
	}
}
