/*
 * Drives the in-level HUD: it counts down the timer bar, refills or drains the stamina bar around
 * flight, mirrors health into the health bar, and swaps the player between robot, car and bike
 * forms through timed transform animations. UI buttons call its public methods, which mostly
 * forward to static events that gameplay scripts subscribe to. The static GameConstants flags
 * (flying_check, pickup_check, current_object, levelFailed, levelComplete) carry the state shared
 * with those scripts. A level ends through ShowLevelCompleteDialogue, TutuorialEnd or
 * ShowLevelFailDialogue, and only the first of these takes effect until OnEnable clears the flags.
 * The complete and tutorial paths write unlock and coin progress to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using UnityEngine.SceneManagement;


public class GpUiManager : MonoBehaviour
{
    /// <summary>
    /// Static events raised by the button handlers below. Because they are static, every instance
    /// shares them. Each raise checks for null first, since an event with no subscribers is null.
    /// </summary>
    public delegate void FlyPressed();
    public static event FlyPressed OnFlyPressed;

    public delegate void FirePressed(bool check);
    public static event FirePressed OnFirePressed;

    public delegate void EquipWeaponPressed();
    public static event EquipWeaponPressed OnEquipWeaponPressed;

    public delegate void RocketFirePressed();
    public static event RocketFirePressed OnRocketFirePressed;

    public delegate void PickUpPressed();
    public static event PickUpPressed OnPickUpPressed;

    public delegate void JoyStickManager();
    public static event JoyStickManager DisableJoyStick;

    public delegate void StopFlying();
    public static event StopFlying StopRobotFlying;

    public delegate void LowHealthWarning();
    public static event LowHealthWarning ShowWarning;

    public delegate void HealthMaintained();
    public static event HealthMaintained CancelWarning;

    public delegate void RobotDied();

    /// <summary>
    /// Set on every OnEnable, so it points at the most recently enabled instance.
    /// </summary>
    public static GpUiManager gpui_instance;

    public GameObject shield_animation;
    public GameObject arm_shield;
    public GameObject back_shield;

    public GameObject car_to_robot;
    public GameObject robot_to_car;

    public GameObject fly_button;






    /// <summary>
    /// Starts true, so the timer and stamina bars stay frozen until ShowControls, a transform or
    /// SetGamePaused clears it. HideControls sets it again.
    /// </summary>
    private bool isGamePaused = true;

    public Vector3 current_location;

    public GameObject PlayerCar;

    public GameObject PlayerRobot;

    public GameObject Rcc_Camera;
    public GameObject Main_Camera;
    public GameObject RobCarAnim;

    /// <summary>
    /// Turned on as a group when entering the car and off when leaving it.
    /// </summary>
    public GameObject[] Car_Contrls;

    public Animation curr_anim;
    public GameObject Car;
    public GameObject Robot;
    public GameObject Bike;
    public GameObject playerBike;
    public GameObject RobBikeAnim;
    public GameObject bike_to_robot;
    public GameObject robot_to_bike;
    public GameObject[] Bike_Contrls;
    public GameObject Bike_Camera;
    public GameObject TimeBar;
    public GameObject BikeRobAnim;
    public GameObject CarRobAnim;



    public float current_rotation;

    /// <summary>
    /// Only SetLevelType sets these, and nothing clears them. They choose which control groups
    /// HideControls and car_controls_show touch.
    /// </summary>
    private bool isShootingLevel, isRescueLevel, isDualLevel;
    /// <summary>
    /// True between ManagePickUp and HasPickedUp. car_controls_show reads it to decide whether
    /// rescueControls[0] stays visible.
    /// </summary>
    private bool inPickingPosition;

    public Button rocketLauncherButton;
    /// <summary>
    /// ManagePickUp and HasPickedUp index entries 0 to 2 directly, and entry 0 must carry a
    /// SimpleJoystick. car_controls_show touches entry 4 when the level number exceeds TotalLevels.
    /// </summary>
    public GameObject[] commonControls; // characterUi, flyButton, miniGunButton
    /// <summary>
    /// car_controls_show always indexes entries 0 and 1, and indexes entry 2 when the level number
    /// exceeds TotalLevels.
    /// </summary>
    public GameObject[] shootingControls; // equipWeapon, rocketFire
    public GameObject[] rescueControls; // pickUp, robotToCar

    public GameObject map;
    public Image healthBarFiller;
    public Image timerFiller;
    public Image staminaFiller;
    public Text criminalCount;

    public GameObject objectiveDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject pauseDialogue;
    public GameObject levelFailDialogue;

    public GameObject realLoading;
    public GameObject dummyLoading;

    public GameObject tutorialEndDialogue;

    public GameObject watchVideoToUnlock;

    public RectTransform joyStickPosition; // gameobject for the joystick position during pick up 
    public RectTransform joystickBase; // joystick base transform

    /// <summary>
    /// Set from outside through SetFlying. It picks whether Update drains or refills stamina.
    /// </summary>
    private bool isFlying = false;

    public GameObject coinField, coinField2;
    public Text coinText, coinText2;
    /// <summary>
    /// These are fill amounts per second. OnEnable may halve the time and stamina drain rates in
    /// place, so the inspector values are the rates before any bonus.
    /// </summary>
    public float timeDecreaseAmount;
    public float staminaIncreaseAmount;
    public float staminaDecreaseAmount;

    /// <summary>
    /// Latched by HealthLost so the zero-health check in Update runs it only once for this
    /// component.
    /// </summary>
    private bool once = false;
    public GameObject GlowImage;

    public GameObject doubleHealthButton;
    public GameObject doubleTimeButton;

    /// <summary>
    /// Indexed by GameConstants.reasonOfFailure in ShowReason. This class sets 0 for the timer
    /// running out and 1 for health loss, so at least two entries are needed.
    /// </summary>
    public GameObject[] reasonsOfLevelFail;


    /// <summary>
    /// Copied from GameConstants.currentLevel in OnEnable. Values above TotalLevels stop the timer
    /// in Update and hide extra controls in car_controls_show.
    /// </summary>
    int levelNumber = 0;
    public Animator anim;

    /// <summary>
    /// Raised from HealthLost once health reaches zero. HealthLost hides the controls but opens no
    /// dialogue itself.
    /// </summary>
    public static event RobotDied OnRobotDied;
    /// <summary>
    /// Registers the singleton, applies the time and stamina bonuses, and clears the level end
    /// flags so the dialogue guards work for the new level. The two time halvings stack. At level
    /// 14 or above with double time owned, a drain of 0.02 per second becomes 0.005, so a full
    /// timer bar lasts 200 s instead of 50 s. The rates are divided in place, so each re-enable
    /// halves them again.
    /// </summary>
    private void OnEnable()
    {

        gpui_instance = this;
        levelNumber = GameConstants.currentLevel;
        if (levelNumber >= 14)
        {
            timeDecreaseAmount = timeDecreaseAmount / 2;
        }

        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 1)
        {
            timeDecreaseAmount = timeDecreaseAmount / 2;
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleStamina, 0) == 1)
        {
            staminaDecreaseAmount = staminaDecreaseAmount / 2;
        }

        GameConstants.levelFailed = false;
        GameConstants.levelComplete = false;
        StartCoroutine(ShowRealLoading());
    }

    // Use this for initialization
    private void Start()
    {
        // LevelsUnlocked is read with levelNumber as the default. With no saved key and
        // levelNumber 0, the read gives 0 and the value is raised to 1. Any saved value of 1 or
        // more is left alone.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, levelNumber) < 1)
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, levelNumber + 1);
        }
    }

    /// <summary>
    /// Started from OnEnable. The loading panel stays up for a fixed six seconds, whatever the
    /// actual load progress.
    /// </summary>
    IEnumerator ShowRealLoading()
    {
        realLoading.SetActive(true);
        yield return new WaitForSeconds(6f);
        realLoading.SetActive(false);
    }

    /// <summary>
    /// Hides all four form-switch buttons. They come back through car_controls_show, ShowControls,
    /// the transform coroutines or the flying logic.
    /// </summary>
    public void hide_conversion_buttons()

    {
        robot_to_bike.SetActive(false);
        robot_to_car.SetActive(false);
        car_to_robot.SetActive(false);
         bike_to_robot.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {

        // The timer runs only while unpaused and on numbered levels. When it reaches zero, the
        // game pauses and records reason 0 before opening the fail dialogue; ShowReason and
        // ShowInApp read that reason.
        if (!isGamePaused && (levelNumber <= GameConstants.TotalLevels))
        {
            // Torch Time Decrease
            timerFiller.fillAmount -= timeDecreaseAmount * Time.deltaTime;
            if (timerFiller.fillAmount <= 0f)
            {
                timerFiller.fillAmount = 0f;
                isGamePaused = true;
                GameConstants.reasonOfFailure = 0;
                ShowLevelFailDialogue();
            }
        }

        // This check ignores isGamePaused and is skipped once HealthLost has run. Reason 1 means
        // health ran out.
        if (healthBarFiller.fillAmount == 0 && !once)
        {
            SoundManager.instance.PlayRobotDeathSound();
            GameConstants.reasonOfFailure = 1;
            HealthLost();
        }

        // Out of flight, stamina refills. From 0.99 it snaps to exactly 1, so the bar ends full
        // instead of stopping just short.
        if (!isFlying && !isGamePaused)
        {
            if (staminaFiller.fillAmount >= 0.99f)
            {
                staminaFiller.fillAmount = 1f;
            }
            else
            {
                staminaFiller.fillAmount += staminaIncreaseAmount * Time.deltaTime;
            }

        }

        // In flight, stamina drains. At zero the robot is forced to land: both flying flags are
        // cleared, the robot-to-vehicle buttons come back only when no pickup is in progress, and
        // StopRobotFlying tells subscribers to end the flight.
        if (isFlying && !isGamePaused)
        {
            staminaFiller.fillAmount -= staminaDecreaseAmount * Time.deltaTime;
            if (staminaFiller.fillAmount <= 0f)
            {
                staminaFiller.fillAmount = 0f;
                isFlying = false;
                GameConstants.flying_check = false;
                if (!GameConstants.pickup_check)
                {
                    robot_to_car.SetActive(true);
                      robot_to_bike.SetActive(true);

                }
                if (GameConstants.pickup_check)
                {
                    robot_to_car.SetActive(false);
                    robot_to_bike.SetActive(false);
                }

                if (StopRobotFlying != null)
                {
                    StopRobotFlying();
                }
            }
        }

    }

    /// <summary>
    /// Enabling the button also resets SoundManager's playRocketSoundOnce, so the rocket sound can
    /// play again. Disabling it leaves that flag alone.
    /// </summary>
    public void setRocketLauncherButton(bool check)
    {
        rocketLauncherButton.interactable = check;
        if (check)
        {
            SoundManager.instance.playRocketSoundOnce = false;
        }
    }

    /// <summary>
    /// Toggles GameConstants.flying_check, then raises OnFlyPressed. Taking off hides all four form
    /// buttons. Landing restores only the two robot buttons, and not during a pickup. The isFlying
    /// field used for stamina is set separately through SetFlying.
    /// </summary>
    public void flyButtonPressed()
    {
        if (GameConstants.flying_check)
        {
            GameConstants.flying_check = false;
            if (!GameConstants.pickup_check)
            {
                robot_to_bike.SetActive(true);
                    robot_to_car.SetActive(true);
               
            }

        }
        else
        {
            GameConstants.flying_check = true;
            robot_to_car.SetActive(false);
            car_to_robot.SetActive(false);
            robot_to_bike.SetActive(false);
            bike_to_robot.SetActive(false);
        }

        if (OnFlyPressed != null)
        {
            OnFlyPressed();
        }

    }

    /// <summary>
    /// Captures the robot's position and yaw before starting the coroutine, because the robot is
    /// deactivated inside it and the car is placed from these saved values. A current_object of 2
    /// tells ShowControls to restore the car controls.
    /// </summary>
    public void RobotToCar()
    {

        
        current_location = Robot.transform.position;
        current_rotation = Robot.transform.eulerAngles.y;
        GameConstants.current_object = 2;
        robot_to_car.SetActive(false);
        robot_to_bike.SetActive(false);
        isGamePaused = false;
        StartCoroutine(RobCarAnimation());
    }

    /// <summary>
    /// After a 0.5 s wait, the robot is swapped for the transform model, which plays at 1.5 times
    /// speed. After 3 s more the model is hidden, the vehicle camera replaces the main one, and the
    /// car appears at the saved pose with physics on. HideControls sets isGamePaused, so the timer
    /// and stamina stop while driving.
    /// </summary>
    public IEnumerator RobCarAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerRobot.SetActive(false);
        SoundManager.instance.Transform_sound();
        RobCarAnim.transform.position = current_location;
        RobCarAnim.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        RobCarAnim.SetActive(true);
        curr_anim = RobCarAnim.GetComponent<Animation>();
        curr_anim["robcaranim"].speed = 1.5f;
        curr_anim.Play("robcaranim");
        yield return new WaitForSeconds(3);
        RobCarAnim.SetActive(false);
        Main_Camera.SetActive(false);
        Rcc_Camera.SetActive(true);
        HideControls();
        // HideControls just turned the map off, so it is turned back on here.
        map.SetActive(true);
        for (int i = 0; i < Car_Contrls.Length; i++)
        {
            Car_Contrls[i].SetActive(true);
        }
        PlayerCar.transform.position = current_location;
        PlayerCar.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        PlayerCar.SetActive(true);
        PlayerCar.GetComponent<Rigidbody>().isKinematic = false;
        car_to_robot.SetActive(true);
        SoundManager.instance.SetGp(true);
    }
    /// <summary>
    /// Makes the car kinematic first so it stops moving during the 0.5 s before it is deactivated.
    /// The pose is read from Car, while PlayerCar is the object that is frozen and hidden.
    /// </summary>
    public void CarToRobot()
    {
        PlayerCar.GetComponent<Rigidbody>().isKinematic = true;
        current_location = Car.transform.position;
        current_rotation = Car.transform.eulerAngles.y;

        car_to_robot.SetActive(false);
        isGamePaused = false;
        GameConstants.current_object = 1;
       
        StartCoroutine(CarRobAnimation());

    }
    /// <summary>
    /// Mirror of RobCarAnimation. After the animation it restores the main camera, hides the car
    /// controls, calls car_controls_show to bring back the robot HUD for the level type, and places
    /// the robot at the saved pose.
    /// </summary>
    public IEnumerator CarRobAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerCar.SetActive(false);
        SoundManager.instance.Transform_sound();
        CarRobAnim.transform.position = current_location;
        CarRobAnim.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        CarRobAnim.SetActive(true);
        curr_anim = CarRobAnim.GetComponent<Animation>();
        curr_anim["CarRobAnim"].speed = 1.5f;
        curr_anim.Play("CarRobAnim");
        yield return new WaitForSeconds(3);
        CarRobAnim.SetActive(false);
        Rcc_Camera.SetActive(false);
        Main_Camera.SetActive(true);
        for (int i = 0; i < Car_Contrls.Length; i++)
        {
            Car_Contrls[i].SetActive(false);
        }
        car_controls_show();
        PlayerRobot.transform.position = current_location;
        PlayerRobot.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        PlayerRobot.SetActive(true);
        robot_to_car.SetActive(true);
        robot_to_bike.SetActive(true);
        SoundManager.instance.SetGp(true);
    }


    /// <summary>
    /// Same capture as RobotToCar, but it sets current_object to 3. Unlike the other transform
    /// entry points, it leaves isGamePaused unchanged.
    /// </summary>
    public void RobotToBike()
    {


        current_location = Robot.transform.position;
        current_rotation = Robot.transform.eulerAngles.y;
        robot_to_bike.SetActive(false);
        robot_to_car.SetActive(false);
        GameConstants.current_object = 3;
        StartCoroutine(RobBikeAnimation());
    }

    /// <summary>
    /// Bike counterpart of RobCarAnimation, using the bike camera and Bike_Contrls.
    /// </summary>
    public IEnumerator RobBikeAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerRobot.SetActive(false);
        SoundManager.instance.Transform_sound();
        RobBikeAnim.transform.position = current_location;
        RobBikeAnim.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        RobBikeAnim.SetActive(true);
        curr_anim = RobBikeAnim.GetComponent<Animation>();
        curr_anim["RobBikeAnim"].speed = 1.5f;
        print(curr_anim.name);
      
       curr_anim.Play("RobBikeAnim");
        yield return new WaitForSeconds(3);
        RobBikeAnim.SetActive(false);
        Main_Camera.SetActive(false);
        Bike_Camera.SetActive(true);
        HideControls();
        map.SetActive(true);
        for (int i = 0; i < Bike_Contrls.Length; i++)
        {
            Bike_Contrls[i].SetActive(true);
        }
        playerBike.transform.position = current_location;
        playerBike.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        playerBike.SetActive(true);
        playerBike.GetComponent<Rigidbody>().isKinematic = false;
        bike_to_robot.SetActive(true);
        SoundManager.instance.SetGp(true);

    }
    /// <summary>
    /// Bike counterpart of CarToRobot. It freezes the bike's physics and reads the pose from Bike.
    /// </summary>
    public void bikeToRobot()
    {
        playerBike.GetComponent<Rigidbody>().isKinematic = true;
        current_location = Bike.transform.position;
        current_rotation = Bike.transform.eulerAngles.y;

        bike_to_robot.SetActive(false);
        isGamePaused = false;
        GameConstants.current_object = 1;

        StartCoroutine(BikeRobAnimation());

    }

    /// <summary>
    /// Bike counterpart of CarRobAnimation.
    /// </summary>
    public IEnumerator BikeRobAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        playerBike.SetActive(false);
        SoundManager.instance.Transform_sound();
        BikeRobAnim.transform.position = current_location;
        BikeRobAnim.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        BikeRobAnim.SetActive(true);
        curr_anim = BikeRobAnim.GetComponent<Animation>();
        curr_anim["BikeRobAnim"].speed = 1.5f;
        curr_anim.Play("BikeRobAnim");
        yield return new WaitForSeconds(3);
        BikeRobAnim.SetActive(false);
        Bike_Camera.SetActive(false);
        Main_Camera.SetActive(true);
        for (int i = 0; i < Bike_Contrls.Length; i++)
        {
            Bike_Contrls[i].SetActive(false);
        }
        car_controls_show();
        PlayerRobot.transform.position = current_location;
        PlayerRobot.transform.eulerAngles = new Vector3(0, current_rotation, 0);
        PlayerRobot.SetActive(true);
        robot_to_bike.SetActive(true);
        robot_to_car.SetActive(true);
        SoundManager.instance.SetGp(true);




    }

    /// <summary>
    /// The bool is passed unchanged to every subscriber.
    /// </summary>
    public void fireButtonPressed(bool check)
    {
        if (OnFirePressed != null)
        {
            OnFirePressed(check);
        }
    }

    public void equipWeaponButtonPressed()
    {
        if (OnEquipWeaponPressed != null)
        {
            OnEquipWeaponPressed();
        }
    }

    public void rocketFireButtonPressed()
    {
        if (OnRocketFirePressed != null)
        {
            OnRocketFirePressed();
        }
    }
    /// <summary>
    /// Toggles GameConstants.shield_check, the shield particles and the Animator's block bool. The
    /// animator is fetched from the shield object on every press and stored in anim, which
    /// shield_health_function reuses later.
    /// </summary>
    public void shield_button_function()
    {
        anim = shield.GetComponent<Animator>();
        if (GameConstants.shield_check)
        {
            GameConstants.shield_check = false;
            Shield_particals.SetActive(false);

            anim.SetBool("block", false);
            anim.Play("MoveTree");

        }
        else
        {
            GameConstants.shield_check = true;
            Shield_particals.SetActive(true);

            anim.SetBool("block", true);
            anim.Play("Block_Animation");





        }
    }

    /// <summary>
    /// Plays the shield animation, moves the shield from arm to back, shows the pickup camera for
    /// three seconds, raises OnPickUpPressed and hides the pickup button. anim is refreshed from
    /// the shield only when the event has subscribers; otherwise whatever anim already holds is
    /// used.
    /// </summary>
    public void pickUpButtonPressed()
    {
        if (OnPickUpPressed != null)
        {
            
            anim = shield.GetComponent<Animator>();
        }
        anim.SetBool("shield_bool", true);
            anim.Play("shield_animation");
        arm_shield.SetActive(false);
        back_shield.SetActive(true);
        StartCoroutine(pickup_camera());
        if (OnPickUpPressed != null)
        {
            OnPickUpPressed();
        }
        rescueControls[0].SetActive(false);
    }

    /// <summary>
    /// Switches to the pickup camera for three seconds, then back to the main camera.
    /// </summary>
    public IEnumerator pickup_camera() {
        Main_Camera.SetActive(false);
        Pick_Camera.SetActive(true);
       
        yield return new WaitForSeconds(3);
        Pick_Camera.SetActive(false);
        Main_Camera.SetActive(true);
    }

    /// <summary>
    /// The values 1, 2 and 3 set the shooting, rescue and dual flags; any other value changes
    /// nothing. Earlier flags are not cleared, so two calls can leave two flags set.
    /// </summary>
    public void SetLevelType(int type)
    {
        if (type == 1)
            isShootingLevel = true;
        else if (type == 2)
            isRescueLevel = true;
        else if (type == 3)
            isDualLevel = true;
    }

    /// <summary>
    /// Closes the passed dialogue, unpauses, and restores the HUD for the current form: 1 restores
    /// the robot HUD through car_controls_show, 2 the car controls and 3 the bike controls. During
    /// a pickup, the form buttons that car_controls_show just turned on are hidden again.
    /// </summary>
    public void ShowControls(GameObject dialogueReference)
    {
        SoundManager.instance.SetGp(true);
        dialogueReference.SetActive(false);
        isGamePaused = false;
        TimeBar.SetActive(true);
        if (GameConstants.current_object == 1)
        {
            car_controls_show();
            if(GameConstants.pickup_check)
            {
                robot_to_car.SetActive(false);
                car_to_robot.SetActive(false);
                robot_to_bike.SetActive(false);
                bike_to_robot.SetActive(false);
            }
            Debug.Log("current obj ");
           
        }
        else if(GameConstants.current_object == 2)
        {

            for (int i = 0; i < Car_Contrls.Length; i++)
            {
                Car_Contrls[i].SetActive(true);
            }
            car_to_robot.SetActive(true);
        }

        else if (GameConstants.current_object == 3)
        {
            for (int i = 0; i < Bike_Contrls.Length; i++)
            {
                Bike_Contrls[i].SetActive(true);
            }
            bike_to_robot.SetActive(true);
        }
    }

    /// <summary>
    /// Pauses the timer and stamina and hides the common controls, the map, and the shooting or
    /// rescue group that matches the level type. Dual levels hide only the shooting group.
    /// </summary>
    public void HideControls()
    {
        isGamePaused = true;
        SoundManager.instance.SetGp(false);
        for (int i = 0; i < commonControls.Length; i++)
        {
            commonControls[i].SetActive(false);
        }
        if (isShootingLevel || isDualLevel)
        {
            for (int i = 0; i < shootingControls.Length; i++)
            {
                shootingControls[i].SetActive(false);
            }
        }
        if (isRescueLevel)
        {
            for (int i = 0; i < rescueControls.Length; i++)
            {
                rescueControls[i].SetActive(false);
            }
        }
        map.SetActive(false);
    }

    /// <summary>
    /// The dialogue must carry an ObjectiveDialogueHandler, which receives the text.
    /// </summary>
    public void ShowObjectiveDialogue(string objectiveText)
    {
        objectiveDialogue.SetActive(true);
        objectiveDialogue.GetComponent<ObjectiveDialogueHandler>().SetObjectiveText(objectiveText);
    }

    /// <summary>
    /// Enters pickup mode. It hides the first three common controls, releases the joystick through
    /// OnPointerUp, shows the pickup button, moves the joystick base to its pickup spot, and raises
    /// DisableJoyStick and StopRobotFlying. The level end and death paths also call it to freeze
    /// input.
    /// </summary>
    public void ManagePickUp()
    {
        inPickingPosition = true;
        commonControls[0].SetActive(false);
        commonControls[1].SetActive(false);
        commonControls[2].SetActive(false);
        commonControls[0].GetComponent<SimpleJoystick>().OnPointerUp();
        rescueControls[0].SetActive(true);
        joystickBase.position = joyStickPosition.position;
        if (DisableJoyStick != null)
        {
            DisableJoyStick();
        }
        if (StopRobotFlying != null)
        {
            StopRobotFlying();
        }
    }

    /// <summary>
    /// Undoes only the control hiding. The joystick base stays where ManagePickUp moved it.
    /// </summary>
    public void HasPickedUp()
    {
        inPickingPosition = false;
        commonControls[0].SetActive(true);
        commonControls[1].SetActive(true);
        commonControls[2].SetActive(true);
    }

    /// <summary>
    /// Awards 50 coins. It unlocks the next level only when LevelsUnlocked equals this level: with
    /// 0 unlocked on level 0, it becomes 1, and replaying an earlier level unlocks nothing. The
    /// second coin field appears two seconds later.
    /// </summary>
    public void TutuorialEnd()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            GameConstants.levelComplete = true;
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked,0) == levelNumber)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, levelNumber + 1);
            }
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0)+ 50);
            PlayerPrefs.SetInt(MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt(MyPlayerPrefs.totalCoinsEarned, 0) + 50);
            coinText2.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();
            SoundManager.instance.SetGp(false);
            SoundManager.instance.levelCompleted = true;
            SoundManager.instance.PlayLevelCompleteSound();
            tutorialEndDialogue.SetActive(true);
            StartCoroutine(ShowCoins(false));
        }
    }

    /// <summary>
    /// Stops the warning beep. It unlocks the next level when this is the highest unlocked level
    /// and below TotalLevels, and adds 100 coins to both the balance and the lifetime total. It
    /// then freezes input through HideControls and ManagePickUp and opens the dialogue. The coins
    /// and an ad request each follow after 2 s.
    /// </summary>
    public void ShowLevelCompleteDialogue()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            SoundManager.instance.PlayWarningBeepSound(false);
            GameConstants.isShowingWarning = false;
            GameConstants.levelComplete = true;
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == levelNumber && PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.TotalLevels)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, levelNumber + 1);
            }
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 100);
            PlayerPrefs.SetInt(MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt(MyPlayerPrefs.totalCoinsEarned, 0) + 100);
            coinText.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();
            SoundManager.instance.levelCompleted = true;
            HideControls();
            ManagePickUp();
            GameConstants.pickup_check = false;
            rescueControls[0].SetActive(false);
            SoundManager.instance.PlayLevelCompleteSound();
            levelCompleteDialogue.SetActive(true);


            // The log uses a 1-based level number, so level index 0 logs as Level 1.
            string levelname = (levelNumber + 1).ToString();

            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Level " + levelname + " Completed.");

            StartCoroutine(ShowCoins(true));
            StartCoroutine(CallAd(2));
        }
    }

    /// <summary>
    /// true shows the level complete coin field and false the tutorial one. The coin sound follows
    /// 0.3 s after.
    /// </summary>
    IEnumerator ShowCoins(bool val)
    {
        yield return new WaitForSeconds(2);
        if (val)
        {
            coinField.SetActive(true);
        }
        else
        {
            coinField2.SetActive(true);
        }

        yield return new WaitForSeconds(0.300f);
        SoundManager.instance.PlaycoinSound();
    }

    IEnumerator CallAd(int adNumber)
    {
        yield return new WaitForSeconds(2);
        ConsoliGSSUtills.showAd(adNumber);
    }

    public void UpdateEnemyBar(string enemyCountText)
    {
        criminalCount.text = enemyCountText;
    }

    /// <summary>
    /// Takes a value from 0 to 1. At 0 or below while unpaused, it runs HealthLost. At or below 0.4
    /// it shows the glow and raises ShowWarning; above 0.4 it hides the glow and raises
    /// CancelWarning. The warning events fire on every call: 0.3 warns, 0.5 cancels. A 0 while
    /// paused takes the warning branch, and Update's zero check then runs HealthLost.
    /// </summary>
    public void UpdateHealthBar(float healthLeft)
    {
        if (healthLeft <= 0f && !isGamePaused)
        {
            healthLeft = 0;
            SoundManager.instance.PlayRobotDeathSound();
            GameConstants.reasonOfFailure = 1;
            HealthLost();
        }
        else if (healthLeft <= 0.4f)
        {
            GlowImage.SetActive(true);
            if (ShowWarning != null)
            {
                ShowWarning();
            }
        }
        else if (healthLeft > 0.4f)
        {
            GlowImage.SetActive(false);
            if (CancelWarning != null)
            {
                CancelWarning();
            }
        }
        healthBarFiller.fillAmount = healthLeft;
    }

    public void ShowLoading()
    {
        SoundManager.instance.SetGp(false);
        dummyLoading.SetActive(true);
    }

    /// <summary>
    /// Latches once so Update won't repeat it, stops the warning beep, flags the death for
    /// SoundManager, freezes input and raises OnRobotDied. It does not set levelFailed or open a
    /// dialogue.
    /// </summary>
    void HealthLost()
    {
        once = true;
        SoundManager.instance.PlayWarningBeepSound(false);
        GameConstants.isShowingWarning = false;
        SoundManager.instance.playerDied = true;

        
        HideControls();
        ManagePickUp();
        rescueControls[0].SetActive(false);

        if (OnRobotDied != null)
        {
            OnRobotDied();

        }
    }

    /// <summary>
    /// Guarded like the complete path, so only one end dialogue shows per level. It offers the
    /// matching purchase through ShowInApp. On each even levelFailCount, such as the 2nd and 4th
    /// failure, it shows the unlock-by-video option if this is the highest unlocked level and not
    /// the last one.
    /// </summary>
    public void ShowLevelFailDialogue()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            
            SoundManager.instance.PlayWarningBeepSound(false);
            GameConstants.isShowingWarning = false;
            GameConstants.levelFailed = true;
            SoundManager.instance.playerDied = true;
            SoundManager.instance.levelCompleted = true;
            HideControls();
            ManagePickUp();
            GameConstants.pickup_check = false;
            rescueControls[0].SetActive(false);
            SoundManager.instance.PlayLevelFailSound();
            
            ShowInApp();

            
            if(levelNumber <= GameConstants.TotalLevels)
            {
                string levelname = (levelNumber + 1).ToString();
                ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Level " + levelname + " Failed.");
            }
            else
            {
                ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " Robots War Level Failed. ");
            }


            GameConstants.levelFailCount++;
            if (GameConstants.levelFailCount % 2 == 0)
            {
                if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.currentLevel && GameConstants.currentLevel < GameConstants.TotalLevels)
                {
                    watchVideoToUnlock.SetActive(true);
                }
            }

            levelFailDialogue.SetActive(true);
            StartCoroutine(ShowReason());
            StartCoroutine(CallAd(2));
        }
    }

    /// <summary>
    /// Two seconds after the dialogue opens, it shows the panel chosen by reasonOfFailure, then
    /// plays the stamp sound 0.3 s later.
    /// </summary>
    IEnumerator ShowReason()
    {
        yield return new WaitForSeconds(2);
        reasonsOfLevelFail[GameConstants.reasonOfFailure].SetActive(true);
        yield return new WaitForSeconds(0.300f);
        SoundManager.instance.PlayStampSound();
    }

    /// <summary>
    /// Reason 0, the timer, offers double time; any other reason offers double health. Each button
    /// shows only if that purchase is not already owned.
    /// </summary>
    void ShowInApp()
    {
        if(GameConstants.reasonOfFailure == 0)
        {
            if(PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 0)
            {
                doubleTimeButton.SetActive(true);
            }
        }
        else
        {
            if(PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 0)
            {
                doubleHealthButton.SetActive(true);
            }
        }
    }

    public void SetGamePaused(bool check)
    {
        isGamePaused = check;
    }

    /// <summary>
    /// Update reads this to decide whether stamina drains or refills.
    /// </summary>
    public void SetFlying(bool check)
    {
        isFlying = check;
    }




    /// <summary>
    /// Each call removes a tenth of the shield bar. Image clamps fillAmount at 0, so repeated hits
    /// reach exactly 0, and then the shield and its button go away and the animator returns to
    /// MoveTree. It uses anim as left by the last shield or pickup button press.
    /// </summary>
    public void shield_health_function()

    {
        shield_bar_image.fillAmount -= 0.1f;
        if (shield_bar_image.fillAmount == 0)
        {
            robot_shield.SetActive(false);
            shield_button.SetActive(false);
            GameConstants.shield_check = false;
            anim.Play("MoveTree");

        }
    }

    /// <summary>
    /// Restores the robot HUD: the form buttons, the common controls, the level type's shooting or
    /// rescue group, and the map. The pickup button stays only while in picking position.
    /// shootingControls 0 and 1 are then always hidden, and beyond TotalLevels so are
    /// shootingControls 2 and commonControls 4. Shooting levels get the shield button and bar and
    /// the two guns instead of the mini gun and rocket launcher.
    /// </summary>
    public void car_controls_show()
    {
        print("inside the function...");
        robot_to_car.SetActive(true);
          robot_to_bike.SetActive(true);
        for (int i = 0; i < commonControls.Length; i++)
        {
            commonControls[i].SetActive(true);
        }
        if (isShootingLevel || isDualLevel)
        {
            print("inside dual condition");
            for (int i = 0; i < shootingControls.Length; i++)
            {
                shootingControls[i].SetActive(true);
            }
        }
        if (isRescueLevel)
        {
            for (int i = 0; i < rescueControls.Length; i++)
            {
                rescueControls[i].SetActive(true);
            }
            if (!inPickingPosition)
            {
                rescueControls[0].SetActive(false);
            }
        }

        if ((levelNumber > GameConstants.TotalLevels))
        {
            shootingControls[2].SetActive(false);
            commonControls[4].SetActive(false);
        }

        map.SetActive(true);
        shootingControls[0].SetActive(false);
        shootingControls[1].SetActive(false);


        if (isShootingLevel) {
            shield_button.SetActive(true);

            machine_gun.SetActive(false);
            rocket_launcher.SetActive(false);
            shield_bar.SetActive(true);

            left_gun.SetActive(true);
            right_gun.SetActive(true);

        }
    }

    /// <summary>
    /// Shooting and pickup objects used by car_controls_show, the shield methods and pickup_camera.
    /// </summary>
    public GameObject shield_button;
    public GameObject machine_gun;
    public GameObject rocket_launcher;
    public GameObject left_flare;
    public GameObject right_flare;
    public GameObject shield;

    public UnityEngine.UI.Image shield_bar_image;
    public GameObject shield_bar;

    public GameObject robot_shield;

    public GameObject left_gun;
    public GameObject right_gun;

    public GameObject Shield_particals;
    public GameObject Pick_Camera;

}
