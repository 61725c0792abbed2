using UnityEngine;

/// <summary>
/// Each Level Has Model
/// It Has The Variables Which Are Configured Per Level
/// </summary>
public class LevelModel : MonoBehaviour
{
    /// <summary>
    /// Set per level in the inspector. LevelHandler reads these when it is enabled.
    /// </summary>
    public bool isShootingLevel;
    public bool isRescueLevel;
    public string objectiveText;
    public Transform startPosition;
    public Transform pickingPosition;
    public int criminalCount;
    public bool isDualLevel;

    // Use this for initialization
    void Start()
    {
        // Logs the current level number when the model first starts.
        print(GameConstants.currentLevel.ToString());
    }
}
