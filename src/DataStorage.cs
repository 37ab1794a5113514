using UnityEngine;

/// <summary>
/// The player's choices: this run's mode, level and arena flag in static fields, and in
/// PlayerPrefs the steering style, volumes, unlocked levels per mode, ads and rating. A new player
/// has full volume, level 0 unlocked in each mode, style 0 (buttons), ads off and no rating.
/// </summary>
public class DataStorage : MonoBehaviour {

    public static DataStorage instance;
    public static int current_mode;
    public static int current_level;
    public static bool arena_rotate;

    /// <summary>
    /// MainMenu makes this once; it then lives through every scene load.
    /// </summary>
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void CurrentLevel(int value)
    {
        current_level = value;
    }

    #region saved values
    public static int SteeringSelection() { return PlayerPrefs.GetInt("SteeringSelection", 0); }
    public static void SteeringSelection(int value) { PlayerPrefs.SetInt("SteeringSelection", value); }

    public static int AdsCriteria() { return PlayerPrefs.GetInt("AdsCriteria", 0); }
    public static void AdsCriteria(int value) { PlayerPrefs.SetInt("AdsCriteria", value); }

    public static float MusicVolume() { return PlayerPrefs.GetFloat("MusicVolume", 1); }
    public static void MusicVolume(float value) { PlayerPrefs.SetFloat("MusicVolume", value); }

    public static float SoundVolume() { return PlayerPrefs.GetFloat("SoundVolume", 1); }
    public static void SoundVolume(float value) { PlayerPrefs.SetFloat("SoundVolume", value); }

    /// <summary>
    /// The highest unlocked level of mode 0; WhirlPoolLevel is mode 1's.
    /// </summary>
    public static int UnderWaterLevel() { return PlayerPrefs.GetInt("UnderWaterLevel", 0); }
    public static void UnderWaterLevel(int value) { PlayerPrefs.SetInt("UnderWaterLevel", value); }

    public static int WhirlPoolLevel() { return PlayerPrefs.GetInt("WhirlPoolLevel", 0); }
    public static void WhirlPoolLevel(int value) { PlayerPrefs.SetInt("WhirlPoolLevel", value); }

    public static int Rating() { return PlayerPrefs.GetInt("Rating", 0); }
    public static void Rating(int value) { PlayerPrefs.SetInt("Rating", value); }

    public static int PopUp() { return PlayerPrefs.GetInt("PopUp", 0); }
    public static void PopUp(int value) { PlayerPrefs.SetInt("PopUp", value); }

    public static float BestTime(int level) { return PlayerPrefs.GetFloat("BestTime" + level, 0); }
    #endregion
}
