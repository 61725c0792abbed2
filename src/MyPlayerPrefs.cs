/*
 * Holds the PlayerPrefs key strings as static fields so every script uses one spelling per key, as
 * in PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0).
 */
using UnityEngine;

/// <summary>
/// All PlayerPrefs Are Declared Here
/// And Are Accessed Through This Class
/// </summary>
public class MyPlayerPrefs : MonoBehaviour
{

	public static string musicValue = "musicValue";
	public static string fxValue = "fxValue";
	/// <summary>
	/// Holds the number of unlocked levels; level selection treats a value equal to TotalLevels as
	/// all unlocked.
	/// </summary>
	public static string LevelsUnlocked = "LevelsUnlocked";
	public static string isRocketLauncherPurchased = "isRocketLauncherPurchased";
	public static string removeAds = "removeAds";
	public static string showTutorial = "showTutorial";
	public static string coins = "coins";
	public static string totalCoinsEarned = "totalCoinsEarned";
	public static string doubleTime = "doubleTime";
	public static string doubleStamina = "doubleStamina";
	public static string doubleHealth = "doubleHealth";
	public static string RobotSelectionFirstTime = "RobotSelectionFirstTime";
	public static string playingForTheFirstTime = "playingForTheFirstTime";
	public static string robot1 = "robot1";
	public static string robot2 = "robot2";
	public static string robot3 = "robot3";
	public static string robot4 = "robot4";
	/// <summary>
	/// The field name differs from its key: prev_robot reads and writes the key "robot".
	/// </summary>
	public static string prev_robot = "robot";

}
