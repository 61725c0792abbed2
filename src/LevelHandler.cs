/*
 * Reads the LevelModel child whose sibling index equals GameConstants.currentLevel and broadcasts
 * its settings through static events on a fixed timeline. At 2 seconds it announces the level type
 * and, for levels up to TotalLevels, the pick-up point and kill count. At 9 seconds it shows
 * weapons on shooting or dual levels and activates the model. At 11 seconds it sends the start
 * position. Listeners that subscribe after these times miss them, and objective text goes out only
 * when SetObjectiveText is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// It Handles The Levels Using Level Model Class
/// By Basically Setting Different Variables Over Level Model
/// </summary>
public class LevelHandler : MonoBehaviour
{

    public delegate void LevelType(int type);
    public delegate void LevelObjectiveText(string text);
    public delegate void RobotWeapons();
    public delegate void StartPosition(Transform startPoint);
    public delegate void PickingUpPosition(Transform pickPoint);
    public delegate void EnemiesToKill(int enemyToKill);

    public static event LevelType SetLevelType;
    public static event LevelObjectiveText SetLevelObjectiveText;
    public static event RobotWeapons ShowWeaponary;
    public static event StartPosition SetStartPosition;
    public static event PickingUpPosition SetPickUpPosition;
    public static event EnemiesToKill SetEnemiesToKill;

    public LevelModel levelModel;
    public LevelModel robotBattleLevelModel;

    int currentLevel;

    bool isShootingLevel;
    bool isRescueLevel;
    bool isDualLevel;
    string objectiveText;
    Transform startPosition;
    Transform pickUpPosition;
    int criminalsToKill;

    // Use this for initialization
    void OnEnable()
    {
        currentLevel = GameConstants.currentLevel;

        // Levels above TotalLevels count as robot-war levels; here that only changes the log line,
        // as the child lookup below is the same.
        if (currentLevel > GameConstants.TotalLevels)
        {
            Debug.Log("PlayingWarRobots");
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " Robots War Level Started. ");
        }
        else
        {
            string levelNumber = currentLevel.ToString();
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + "Level " + levelNumber + " Started.");
        }
        // The child index is the level number, so the hierarchy needs a LevelModel child at every
        // index a level can take; an index at or past childCount throws.
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        startPosition = levelModel.startPosition;
        isShootingLevel = levelModel.isShootingLevel;
        isRescueLevel = levelModel.isRescueLevel;
        isDualLevel = levelModel.isDualLevel;
        objectiveText = levelModel.objectiveText;
        // Both start together: AddDelay acts at 2 s, while StartGamePlay's chain reaches SetGame's
        // work at 7 + 2 = 9 s.
        StartCoroutine(AddDelay());
        StartCoroutine(StartGamePlay());

    }

    IEnumerator StartGamePlay()
    {
        yield return new WaitForSeconds(7f);
        StartCoroutine(SetGame());
    }

    IEnumerator AddDelay()
    {
        yield return new WaitForSeconds(2f);
        // Each flag is checked on its own, so a model with several flags set raises SetLevelType
        // once per flag, in the order 1, 2, 3.
        if (SetLevelType != null)
        {
            if (isShootingLevel)
            {
                SetLevelType(1);
            }
            if (isRescueLevel)
            {
                SetLevelType(2);
            }
            if (isDualLevel)
            {
                SetLevelType(3);
            }
        }
        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        {
            SetPickingPosition();
        }
    }

    void SetPickingPosition()
    {
        // Rescue wins over the other flags: a rescue level sends only its pick-up point and never
        // a kill count. Dual levels send both.
        if (isRescueLevel)
        {
            pickUpPosition = levelModel.pickingPosition;
            if (SetPickUpPosition != null)
            {
                SetPickUpPosition(pickUpPosition);
            }
        }
        else if (isShootingLevel || isDualLevel)
        {
            criminalsToKill = levelModel.criminalCount;
            if (isDualLevel)
            {
                pickUpPosition = levelModel.pickingPosition;
                if (SetPickUpPosition != null)
                {
                    SetPickUpPosition(pickUpPosition);
                }
            }
            if (SetEnemiesToKill != null)
            {
                SetEnemiesToKill(criminalsToKill);
            }
        }
    }

    IEnumerator SetGame()
    {
        yield return new WaitForSeconds(2f);
        if (isShootingLevel || isDualLevel)
        {
            if (ShowWeaponary != null)
            {
                ShowWeaponary();
            }
        }
        // Fetches the same child OnEnable read, then activates it.
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        levelModel.gameObject.SetActive(true);
        // Started by name so StopCoroutine("spawn") can cancel it; the start point goes out 2 s
        // later, 11 s after enable.
        StartCoroutine("spawn");

    }

    public void SetObjectiveText()
    {
        if (SetLevelObjectiveText != null)
        {
            SetLevelObjectiveText(objectiveText);
        }
    }

    void SpawnAtStartPosition()
    {
        if (SetStartPosition != null)
        {
            SetStartPosition(startPosition);
        }
    }

    IEnumerator spawn()
    {
        yield return new WaitForSeconds(2f);
        SpawnAtStartPosition();
    }
}
