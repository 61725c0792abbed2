/*
 * Runs the main menu: it opens the settings dialogue and the more-games link, shows the exit ad on
 * Escape, and shows the rate-us dialogue on some visits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// It Handles The Main Menu Of The Games
/// All Main Menu Buttons Are Opened And Closed Through This Script
/// </summary>
public class MainMenuHandler : MonoBehaviour
{
    public GameObject settingsDialogue;
    public GameObject levelSelection;
    public GameObject rateUsDialogue;
    public GameObject storeDialogue;
    bool once = false;

    void Awake()
    {
        print(PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0).ToString());
        ShowRateUsDialogue();
    }

    void Update()
    {
        // GetKey stays true while the key is held; once, cleared by EnableExitAd a second later,
        // limits the exit ad to one call per second.
        if (Input.GetKey(KeyCode.Escape) && !once)
        {
            once = true;
            ConsoliGSSUtills.showExitAd();
            StartCoroutine("EnableExitAd");
        }
    }

    IEnumerator EnableExitAd()
    {
        yield return new WaitForSeconds(1f);
        once = false;
    }

    ////////////////////////Main Menu Buttons/////////////////////////////

    public void AboutUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    public void SettingsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        settingsDialogue.SetActive(true);
    }

    void ShowRateUsDialogue()
    {
        // RateIt counts menu loads from 1 and is bumped every load. The dialogue shows when the
        // count is a multiple of 3 and RateUs is still 0: first load reads 1, second 2, third 3
        // and shows it, then the count becomes 4.
        if (PlayerPrefs.GetInt("RateUs", 0) == 0 && PlayerPrefs.GetInt("RateIt", 1) % 3 == 0)
        {
            rateUsDialogue.SetActive(true);
        }
        PlayerPrefs.SetInt("RateIt", PlayerPrefs.GetInt("RateIt", 1) + 1);
    }


    ////////////////////////Main Menu Buttons/////////////////////////////


    public void MoreGames()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
}
