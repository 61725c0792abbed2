/*
 * Drives the level selection screen. It hides the unlock-all button once the saved unlock count
 * reaches TotalLevels, switches between simple and contract level panels, and returns to the
 * Loading scene. A successful unlock-all purchase or the adsuccess3 reward sets LevelsUnlocked to
 * TotalLevels, hides the button and reruns unlockLevels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// Controls The Level Selection Screen And Handles Button Click Events
/// </summary>
public partial class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
	public Transform levelCards;
	public GameObject unlockAllButton;

	int levelNo;

	public GameObject robotSelection;
	public GameObject simpleLevels;
	public GameObject contractLevels;
	public GameObject tickImage;

	/// <summary>
	/// Product id matched in PurchaseSuccessful.
	/// </summary>
	string unlockAllLevels = "com.ixvorio.captain.hero.flying.robot.transform.bike.games.unlock_all_levels";

	void Awake()
	{
		unlockLevels();
		// Exact equality: any other saved count, including the default 0, keeps the button shown.
		if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.TotalLevels)
		{
			unlockAllButton.SetActive(false);
		}
	}
	public void backButtonPressed()
	{
		SoundManager.instance.PlayButtonClickSound();
		// Releases assets no longer referenced before the Loading scene is loaded.
		Resources.UnloadUnusedAssets();
		SceneManager.LoadScene("Loading");
	}

	public void PurchaseSuccessful(string id) {
			
		// Only this product id is handled; any other id is ignored.
		if (id.Equals (unlockAllLevels)) {
			PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
			unlockAllButton.SetActive (false);
			unlockLevels ();
			ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
			Debug.Log ("Unlock All Levels Purchased");
		}
	}

	public void PurchaseFailed(string id) {

	}


	public void ContractsButtonUp() {

		SoundManager.instance.PlayButtonClickSound();
		ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Contracts button pressed.");
		simpleLevels.SetActive (false);
		contractLevels.SetActive (true);
		tickImage.SetActive (false);
	}

	/// <summary>
	/// The tick image shows while the button is held and ContractsButtonUp hides it again.
	/// </summary>
	public void ContractsButtonDown() {
		tickImage.SetActive (true);
	}

	public void BackToSimpleLevelsPressed() {

		SoundManager.instance.PlayButtonClickSound();
		simpleLevels.SetActive (true);
		contractLevels.SetActive (false);
	}


	private static int adCount = 0;

	public void adsuccess3() {
		
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
		unlockAllButton.SetActive (false);
		unlockLevels ();
		ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
		Debug.Log ("Unlock All Levels Purchased");
	}

}
