/*
 * Acts as the hub of a gameplay scene. It subscribes private methods to static events raised by
 * level, UI, weapon, enemy and hero scripts, and answers each one by forwarding to the player
 * controller, camera, UI manager or a level-specific handler. Level setup events store the start
 * and pick-up transforms, the level type and the kill target. Each enemy death then advances a
 * kill counter that decides whether to finish the level, reveal a picking position or start the
 * next enemy wave. Warnings and robot death swap the robot material's texture and run timed
 * coroutines for sounds and dialogs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs myPlayer to carry HeroCtrl, HeroControllerExtension and HeroCamera, and playerCam to carry
/// ShakeCamera. Awake fetches them with GetComponent, and later handlers use the results without
/// null checks.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    
    /// <summary>
    /// Cached from myPlayer in Awake; the input handlers that move, fly or aim the hero go through
    /// these.
    /// </summary>
    private HeroCamera playerCamera;
    private HeroCtrl playerController;
    private HeroControllerExtension playerControllerExtension;
    
    public GameObject myPlayer;
    public GameObject playerCam;   
    private ShakeCamera camObj;
    public GameObject dustParticles;
    
    public MiniGun_FireScript_Handler miniGunFireHandler;
    public LauncherMechanics_Handler rocketLauncherHandler;

    public GpUiManager gpUiManager;
    public PersonSwitchingHandler personSwitchingHandler;
    public LevelHandler levelHandler;

    /// <summary>
    /// Set only by SetPickUpPosition, which LevelHandler and TriosLevelHandler events call.
    /// OnSetPosition and OnPickingPosition read it, so one of those events must arrive before them.
    /// </summary>
    Transform pickingUpPosition;

    /// <summary>
    /// Kill target and kill count. UpdateEnemyBar formats them as killed/total, so 2 kills of 5
    /// shows "2/5".
    /// </summary>
    int totalEnemiesToKill;
    int enemiesKilledSoFar;
    /// <summary>
    /// Stored by SetLevelType. When the target is met, EnemyKilled treats type 3 as a level that
    /// moves on to a picking position instead of completing.
    /// </summary>
    int currentLevelType;

    /// <summary>
    /// Indexed by GameConstants.currentRobot, so it needs an entry for each robot index that can be
    /// selected.
    /// </summary>
    public Texture[] robotTextures;
    public Texture[] rob_shield_textture;
    public Material robotMaterial;
    /// <summary>
    /// Alternated with the robot's normal texture while a warning blinks.
    /// </summary>
    public Texture robotDeathTexture;
    public GameObject robotDeathScene;
    public GameObject flareParticles;

    public HiestHandler School_Attack_Handler;
    public HiestHandler Casino_Attack_Handler;
    
    public TriosLevelHandler killingSpree;
    public RobotBattleHandler robotBattleHandler;
    public RobotBattleHandler prisonEscapeHandler;
    public RobotBattleHandler scientificExperimentHandler;
    
    /// <summary>
    /// These are static events, so the handlers run whichever instance raised them. Each += here
    /// has a matching -= in OnDisable; without that, the static delegates would keep calling this
    /// object after it is disabled or destroyed.
    /// </summary>
    private void OnEnable()
    {
        LevelHandler.SetPickUpPosition += SetPickUpPosition;
        LevelHandler.SetLevelType += SetLevelType;
        LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;
        LevelHandler.ShowWeaponary += ShowWeaponary;
        LevelHandler.SetStartPosition += SetStartPosition;
        LevelHandler.SetEnemiesToKill += SetEnemiesToKill;

        // Wave-based battle levels report their kill target through the same handler that
        // LevelHandler uses.
        RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;

        GpUiManager.OnFlyPressed += OnFlyPressed;
        GpUiManager.OnFirePressed += OnFirePressed;
        GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
        GpUiManager.OnPickUpPressed += OnPickUpPressed;
        GpUiManager.DisableJoyStick += DisableJoyStick;
        GpUiManager.StopRobotFlying += StopRobotFlying;
        GpUiManager.ShowWarning += ShowWarning;
        GpUiManager.CancelWarning += CancelWarning;
        GpUiManager.OnRobotDied += OnRobotDied;

        LauncherMechanics_Handler.SetRocketButton += SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson += HasPickedUpPerson;
        HeroControllerExtension.SwitchPersons += SwitchPersons;
        HeroControllerExtension.OnLandingEffect += OnLandingEffect;
        HeroControllerExtension.OnSetPosition += OnSetPosition;
        
        NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;
        MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis += SetYAxis;
        HomingMissile_Launcher.RocketFired += RocketFired;
        ObjectiveDialogueHandler.ShowControls += ShowControls;
        
        PickUpHandler.OnPickingPosition += OnPickingPosition;
        BeatingInnocenthandler.ShowLevelObjective += ShowLevelObjective;
        KidnapedSceneHandler.ShowLevelObjective += ShowLevelObjective;
        AccidentHandler.ShowLevelObjective += ShowLevelObjective;
        HiestHandler.ShowLevelObjective += ShowLevelObjective;
        petrolPumpBlastHandler.ShowLevelObjective += ShowLevelObjective;
        PersonHitHandler.ShowLevelObjective += ShowLevelObjective;
        AmbulanceHandler.ShowLevelObjective += ShowLevelObjective;
        RoofTopFireHandler.ShowLevelObjective += ShowLevelObjective;
        TriosLevelHandler.ShowLevelObjective += ShowLevelObjective;

        FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;
        CharacterDamage.EnemyKilled += EnemyKilled;
        LevelEndHandler.OnNextPressed += OnNextPressed;
        LevelEndHandler.OnRestartPressed += OnRestartPressed;

        HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;
        PauseHandler.ShowGameControls += ShowControls;
        PauseHandler.OnRestartPressed += OnRestartPressed;

        TutorialHandler.LevelCompleteHandler += TutuorialEnd;
        TutorialHandler.DisableJoyStick += DisableJoyStick;
        TriosLevelHandler.OnExitPickingPosition += OnExitPickingPosition;
        TriosLevelHandler.SetPickUpPosition += SetPickUpPosition;
        DropPerson.OnDropingPosition += OnDropingPosition;

    }

    private void OnDisable()
    {
        GpUiManager.OnFlyPressed -= OnFlyPressed;
        GpUiManager.OnFirePressed -= OnFirePressed;
        GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
        GpUiManager.OnPickUpPressed -= OnPickUpPressed;
        GpUiManager.DisableJoyStick -= DisableJoyStick;
        GpUiManager.StopRobotFlying -= StopRobotFlying;
        GpUiManager.CancelWarning -= CancelWarning;
        GpUiManager.ShowWarning -= ShowWarning;
        GpUiManager.OnRobotDied -= OnRobotDied;

        LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson -= HasPickedUpPerson;
        HeroControllerExtension.SwitchPersons -= SwitchPersons;
        HeroControllerExtension.OnLandingEffect -= OnLandingEffect;
        HeroControllerExtension.OnSetPosition -= OnSetPosition;
        
        NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;
        MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;
        HomingMissile_Launcher.RocketFired -= RocketFired;

        LevelHandler.SetLevelType -= SetLevelType;
        LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;
        LevelHandler.ShowWeaponary -= ShowWeaponary;
        LevelHandler.SetStartPosition -= SetStartPosition;
        LevelHandler.SetPickUpPosition -= SetPickUpPosition;
        LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;

        ObjectiveDialogueHandler.ShowControls -= ShowControls;
        
        PickUpHandler.OnPickingPosition -= OnPickingPosition;
        AccidentHandler.ShowLevelObjective -= ShowLevelObjective;
        BeatingInnocenthandler.ShowLevelObjective -= ShowLevelObjective;
        KidnapedSceneHandler.ShowLevelObjective -= ShowLevelObjective;
        HiestHandler.ShowLevelObjective -= ShowLevelObjective;
        petrolPumpBlastHandler.ShowLevelObjective -= ShowLevelObjective;
        PersonHitHandler.ShowLevelObjective -= ShowLevelObjective;
        AmbulanceHandler.ShowLevelObjective -= ShowLevelObjective;
        RoofTopFireHandler.ShowLevelObjective -= ShowLevelObjective;

        FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;
        TriosLevelHandler.ShowLevelObjective -= ShowLevelObjective;
        CharacterDamage.EnemyKilled -= EnemyKilled;
        LevelEndHandler.OnNextPressed -= OnNextPressed;
        LevelEndHandler.OnRestartPressed -= OnRestartPressed;
        HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;
        PauseHandler.ShowGameControls -= ShowControls;
        PauseHandler.OnRestartPressed -= OnRestartPressed;
        TutorialHandler.LevelCompleteHandler -= TutuorialEnd;
        TutorialHandler.DisableJoyStick -= DisableJoyStick;
        TriosLevelHandler.OnExitPickingPosition -= OnExitPickingPosition;
        TriosLevelHandler.SetPickUpPosition -= SetPickUpPosition;
        DropPerson.OnDropingPosition -= OnDropingPosition;

        RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;

    }

    /// <summary>
    /// Awake runs before OnEnable on this object, so the cached components exist before any
    /// subscribed event can reach a handler. The print joins the index and text directly, so index
    /// 2 logs "2selected robot".
    /// </summary>
    private void Awake()
    {
        print(GameConstants.currentRobot.ToString() + "selected robot");
        playerController = myPlayer.GetComponent<HeroCtrl>();
        playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension>();
        playerCamera = myPlayer.GetComponent<HeroCamera>();
        camObj = playerCam.GetComponent<ShakeCamera>();
        SetTexture(robotTextures[GameConstants.currentRobot]);
    }

    /// <summary>
    /// Delays the first bar refresh by 10 s. SetEnemiesToKill refreshes at once, so a target set
    /// within that window is shown right away and shown again when this fires.
    /// </summary>
    private void Start()
    {
        StartCoroutine(UpdateEnemyBar(10));
    }

    /// <summary>
    /// Replaces the live robot with the death-scene object, placed at the robot's exact position
    /// and rotation, then runs the timed death sequence.
    /// </summary>
    void OnRobotDied()
    {
        robotDeathScene.transform.position = myPlayer.transform.position;
        robotDeathScene.transform.rotation = myPlayer.transform.rotation;
        myPlayer.SetActive(false);
        robotDeathScene.SetActive(true);
        StartCoroutine(ManageDeathScene());
    }

    /// <summary>
    /// Sparks play for 4 s, then the flare particles turn off, and 2 s later the level-fail dialog
    /// opens, about 6 s after death.
    /// </summary>
    IEnumerator ManageDeathScene()
    {
        SoundManager.instance.PlaySparkSound(true);
        yield return new WaitForSeconds(4);
        SoundManager.instance.PlaySparkSound(false);
        SoundManager.instance.PlayRobotOffSound(true);
        flareParticles.SetActive(false);
        SoundManager.instance.PlayRobotOffSound(false);
        yield return new WaitForSeconds(2);
        gpUiManager.ShowLevelFailDialogue();
    }

    /// <summary>
    /// The isShowingWarning flag makes repeat calls do nothing while a warning is active, so only
    /// one blink loop and one beep timer run at a time.
    /// </summary>
    void ShowWarning()
    {
        if(!GameConstants.isShowingWarning)
        {
            GameConstants.isShowingWarning = true;
            SoundManager.instance.PlayWarningBeepSound(true);
            // Started by name, because the string form of StopCoroutine in CancelWarning can only
            // stop coroutines that were started with that same string.
            StartCoroutine("DisplayWarning");
            StartCoroutine(OffBeepSound());
        }
    }
    /// <summary>
    /// Clearing the flag also ends the blink loop at its next check. The texture is reset in case
    /// the stop lands while the death texture is showing.
    /// </summary>
    void CancelWarning()
    {
        GameConstants.isShowingWarning = false;
        SoundManager.instance.PlayWarningBeepSound(false);
        StopCoroutine("DisplayWarning");
        SetTexture(robotTextures[GameConstants.currentRobot]);
    }

    /// <summary>
    /// Each pass blinks once over 1.5 s (0.75 s death texture, then 0.75 s normal texture) and
    /// restarts itself by name. The loop runs until the flag is cleared or CancelWarning stops it.
    /// </summary>
    IEnumerator DisplayWarning()
    {
        if(GameConstants.isShowingWarning)
        {
            yield return new WaitForSeconds(0.75f);
            SetTexture(robotDeathTexture);
            yield return new WaitForSeconds(0.75f);
            SetTexture(robotTextures[GameConstants.currentRobot]);
            StartCoroutine("DisplayWarning");
        }
    }

    /// <summary>
    /// Silences the beep 10 s after the warning starts even if it is never cancelled. The flag
    /// stays set, so the texture keeps blinking.
    /// </summary>
    IEnumerator OffBeepSound()
    {
        yield return new WaitForSeconds(10);
        SoundManager.instance.PlayWarningBeepSound(false);
    }

    /// <summary>
    /// Writes to the shared material, so every renderer using robotMaterial changes at once.
    /// </summary>
    void SetTexture(Texture robotTexture)
    {
        robotMaterial.mainTexture =  robotTexture;
    }
    //^^^^^^ Changing robots texture
    
    private void OnFlyPressed()
    {
        // Starts flying when PlayerState() is false and stops otherwise. Both branches pass the UI
        // the state read after the call, not the one from before it.
        if (!playerController.PlayerState())
        {
            playerController.StartFlying();//This is for flying
            SetFlying(playerController.PlayerState());
        }
        else
        {
            playerController.StopFlying();//This is for landing
            SetFlying(playerController.PlayerState());
        }
    }
    IEnumerator flyHandler()
    {
        yield return new WaitForSeconds(0.1f);
        playerController.doFly = !playerController.doFly;
        SetFlying(playerController.PlayerState());
    }

    /// <summary>
    /// Limits the camera's vertical orbit to the range the minigun script sends.
    /// </summary>
    void SetYAxis(int minY , int maxY)
    {
        playerCamera.minAngleY = minY;
        playerCamera.maxAngleY = maxY;
    }

    /// <summary>
    /// Passes the held or released state straight through, so the minigun decides how long to keep
    /// firing.
    /// </summary>
    void OnFirePressed(bool check)
    {
        miniGunFireHandler.fireButton_State(check);
    }

    void OnPickUpPressed()
    {
        playerController.PickUpPerson();
    }

    /// <summary>
    /// Snaps the hero onto the stored picking transform; this relies on SetPickUpPosition having
    /// run.
    /// </summary>
    void OnSetPosition()
    {
        myPlayer.transform.position = pickingUpPosition.position;
        myPlayer.transform.rotation = pickingUpPosition.rotation;
    }

    /// <summary>
    /// Flips doCombat, and equipWeaponHandler flips it back 0.1 s later. The value ends where it
    /// began, and HeroCtrl sees only a brief change, like a button press.
    /// </summary>
    private void OnEquipWeaponPressed()
    {
        playerController.doCombat = !playerController.doCombat;
        StartCoroutine("equipWeaponHandler");   
    }
    IEnumerator equipWeaponHandler()
    {
        yield return new WaitForSeconds(0.1f);
        playerController.doCombat = !playerController.doCombat;
    }

    
    void OnRocketFirePressed()
    {
        rocketLauncherHandler.rocketLauncher_Clicked();
    }

    void SetRocketButton(bool check)
    {
        gpUiManager.setRocketLauncherButton(check);
    }

    void ConsumePlayerHealth(float damage)
    {
        // While the shield is up, the hit drains the shield bar instead of health.
        if (GameConstants.shield_check)
        {
            gpUiManager.shield_health_function();
        }
        else
        {
            // Only this path uses the damage amount; shield_health_function is called without it.
            playerControllerExtension.ApplyDamage(damage);
        }
    }    

    void NormalizedHealthLeft(float healthLeft)
    {
        gpUiManager.UpdateHealthBar(healthLeft);
    }

    void GunBulletsFired(GameObject enemy)
    {
        // The integer Random.Range excludes its upper bound, so each bullet hit deals 3 to 7
        // damage. The enemy must carry CharacterDamage.
        enemy.GetComponent<CharacterDamage>().ApplyDamage(UnityEngine.Random.Range(3, 8), Vector3.zero,
                Vector3.zero, myPlayer.transform, true, false, null, 0.0f);
    }

    void RocketFired(GameObject enemy, HomingMissile_Launcher referenceObject)
    {
        // The missile object is destroyed before the fixed 200 damage is applied to the target.
        referenceObject.DestroyGameobject();
        enemy.GetComponent<CharacterDamage>().ApplyDamage(200, Vector3.zero,
                Vector3.zero, myPlayer.transform, true, false, null, 0.0f);
    }

    void SetLevelType(int type)
    {
        // Kept here for EnemyKilled and also forwarded to the UI.
        currentLevelType = type;
        gpUiManager.SetLevelType(type);
    }
    void SetLevelObjectiveText(string objectiveText)
    {
        gpUiManager.ShowObjectiveDialogue(objectiveText);
    }

    void ShowControls(GameObject dialogueReference)
    {
        gpUiManager.ShowControls(dialogueReference);
    }

    void ShowWeaponary()
    {
        playerControllerExtension.ShowWeaponary();
    }

    void SetStartPosition(Transform startPosition)
    {
        myPlayer.transform.position = startPosition.position;
        myPlayer.transform.rotation = startPosition.rotation;
    }
    void SetPickUpPosition(Transform pickingPosition)
    {
        pickingUpPosition = pickingPosition;
    }

    /// <summary>
    /// Matches the stored transform's rotation but leaves the hero's position unchanged, then
    /// refreshes the flying indicator.
    /// </summary>
    void OnPickingPosition()
    {
        gpUiManager.ManagePickUp();
        myPlayer.transform.rotation = pickingUpPosition.rotation;
        SetFlying(playerController.PlayerState());
    }

    void OnDropingPosition()
    {
        // Only level 4 reacts to a drop, by revealing the killing-spree criminals.
        if(GameConstants.currentLevel == 4)
        {
            killingSpree.ShowCriminals();
        }
    }
    
    void HasPickedUpPerson()
    {
        gpUiManager.HasPickedUp();
    }

    void SwitchPersons()
    {
        personSwitchingHandler.SwitchPersons();
    }

    /// <summary>
    /// Zeroes the controller's axis inputs so the hero stops drifting on its last joystick value.
    /// </summary>
    void DisableJoyStick()
    {
        playerController.h = 0;
        playerController.v = 0;
    }

    void ShowLevelObjective()
    {
        levelHandler.SetObjectiveText();
        
    }

    /// <summary>
    /// Resets the time scale, which EnemyKilled may have slowed to 0.3, before the level-complete
    /// dialog. It is also reached by name through Invoke.
    /// </summary>
    void LevelCompleteHandler()
    {
        Time.timeScale = 1;
        GameConstants.current_object = 1;
        gpUiManager.ShowLevelCompleteDialogue();
    }
    
    void TutuorialEnd()
    {
        gpUiManager.TutuorialEnd();
    }
    #region "Level Start"
    /// <summary>
    /// A new target refreshes the bar with no delay; the kill count is not reset here.
    /// </summary>
    void SetEnemiesToKill(int enemyCount)
    {
        totalEnemiesToKill = enemyCount;
        StartCoroutine(UpdateEnemyBar(0));
    }
    /// <summary>
    /// Splits into two modes, depending on whether currentLevel is within TotalLevels. Within it,
    /// reaching the target either reveals a picking position (type 3 levels 2, 4 and 7) or plays
    /// slow motion and completes the level. Beyond it, kills are counted in waves.
    /// </summary>
    void EnemyKilled()
    {
        
        enemiesKilledSoFar++;
        if(GameConstants.currentLevel <=  GameConstants.TotalLevels)
        {
            StartCoroutine(UpdateEnemyBar(0));
            // Uses == so kills past the target do not trigger completion again.
            if(enemiesKilledSoFar == totalEnemiesToKill)
            {
                if(currentLevelType  == 3)
                {
                    if(GameConstants.currentLevel == 2)
                    {
                        School_Attack_Handler.ShowPickingPosition();
                    }
                    else if(GameConstants.currentLevel == 4)
                    {   
                        killingSpree.ShowPickingPosition();
                    }
                    else if(GameConstants.currentLevel == 7)
                    {
                        Casino_Attack_Handler.ShowPickingPosition();
                    }
                }
                else
                {
                    // Invoke counts scaled time, so 1.3 s at scale 0.3 gives about 4.3 real
                    // seconds of slow motion before LevelCompleteHandler restores normal speed.
                    Time.timeScale = 0.3f;
                    Invoke("LevelCompleteHandler", 1.3f);
                }
                
            }
        }
        else
        {
            // Every kill here adds 10 health. With a target of 3, the third kill sets the count
            // back to 0 and asks that level's battle handler for the next wave through
            // ManageEnemies.
            if(enemiesKilledSoFar == totalEnemiesToKill)
            {
                enemiesKilledSoFar = 0;
                playerControllerExtension.AddHealth(10f);
                if(GameConstants.currentLevel == 10)
                {
                    robotBattleHandler.ManageEnemies();   
                }
                else if(GameConstants.currentLevel == 5)
                {
                    prisonEscapeHandler.ManageEnemies();
                }
                else if(GameConstants.currentLevel == 6)
                {
                    scientificExperimentHandler.ManageEnemies();
                }
            }
            else
            {
                playerControllerExtension.AddHealth(10f);
            }
        }
        
    }
    
    /// <summary>
    /// The wait is in scaled seconds. The text is built after the wait ends, so it shows the counts
    /// at that moment rather than when the coroutine started.
    /// </summary>
    IEnumerator UpdateEnemyBar(float wait)
    {
        yield return new WaitForSeconds(wait);
        gpUiManager.UpdateEnemyBar(enemiesKilledSoFar.ToString() + "/" + totalEnemiesToKill.ToString());
    }
    #endregion
    /// <summary>
    /// Next and restart take the same steps: show the loading UI, free unused assets, and load the
    /// scene named "Loading" in single mode, which replaces the current scene.
    /// </summary>
    void OnNextPressed()
    {
        gpUiManager.ShowLoading();
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("Loading");
    }

    void OnRestartPressed()
    {
        gpUiManager.ShowLoading();
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("Loading");
    }

    void StopRobotFlying()
    {
        playerController.StopFlying();
    }
    /// <summary>
    /// Only mirrors the flying state into the UI. Callers pass PlayerState() read after the
    /// controller has changed it.
    /// </summary>
    void SetFlying(bool value)
    {
        gpUiManager.SetFlying(value);
    }

    void SetGamePaused(bool value)
    {
        gpUiManager.SetGamePaused(value);
    }

    /// <summary>
    /// Raised by HeroCtrl when flight ends without the fly button, so the UI's flying state stays
    /// in step.
    /// </summary>
    void RobotFlyingStopped()
    {
        SetFlying(playerController.PlayerState());
    }

    /// <summary>
    /// Hides the carried person and returns the controller to its normal mode when the hero leaves
    /// a Trios picking spot.
    /// </summary>
    void OnExitPickingPosition()
    {
        personSwitchingHandler.HidePersonInHand();
        playerController.GotoNormalMode();
    }

    /// <summary>
    /// Landing shows dust and shakes the camera at intensity 0.2. HideParticles turns the dust off
    /// again 0.5 s later.
    /// </summary>
    void OnLandingEffect()
    {
        Debug.Log("ShakingCam");
        dustParticles.SetActive(true);
        camObj.shakeIntensity = 0.2f;
        camObj.DoShake();
        StartCoroutine(HideParticles());
    }

    IEnumerator HideParticles()
    {
        yield return new WaitForSeconds(0.5f);
        dustParticles.SetActive(false);
    }
}
