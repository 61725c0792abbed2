/// <summary>
/// Values shared by the menus and the game play scene.
/// </summary>
public static class GameConstants
{
	public static int currentLevel;
	public static int currentRobot;
	// Levels above TotalLevels are robot war levels with no timer; EnemyKilled runs levels 5, 6
	// and 10 as waves.
	public const int TotalLevels = 4;
	// 1 robot, 2 car, 3 bike.
	public static int current_object = 1;
	public static bool isShowingWarning, levelFailed, levelComplete;
	// 0 time, 1 health.
	public static int reasonOfFailure;
	public static int levelFailCount;
	public static bool flying_check, pickup_check, shield_check;
	public static bool PlayLevel;
}
