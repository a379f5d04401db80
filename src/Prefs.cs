/*
 * Collects the PlayerPrefs key names and thin static wrappers for reading and writing float, int
 * and string values. Callers such as CarDataManager, LevelDataManager, UpgradeController and
 * WeaponItem append an index to prefixes like lockCar, carSpeed or lockWeapon, giving one key per
 * item. For example, carSpeed with car 2 becomes carSpeed2.
 */
using UnityEngine;

public class Prefs : MonoBehaviour
{

    /// <summary>
    /// These fields are mutable statics rather than constants, so assigning to one at runtime
    /// changes every key built from it afterwards.
    /// </summary>
    public static string money = "money";
    public static string noads = "noads";
    public static string currentCar = "currentCar";
    public static string firstInitiate = "firstInitiate";
    public static string firstStartRace = "firstStartRace";
    public static string lockWeapon = "lockWeapon";
    public static string activeWeapon = "activeWeapon";
    public static string soundVolume = "soundVolume";
    public static string musicVolume = "musicVolume";
    public static string typeMainWeapon = "typeMainWeapon";
    public static string typeSecondWeapon = "typeSecondWeapon";
    public static string iapDescription = "no ads";
    public static string iapID_Google = "no ads";
    public static string iapID_ios = "no ads";
    public static string nickIcons = "nickIcons";
    public static string nickName = "nickName";
    public static string lastDay = "lastDay";
    public static string passDay = "passDay";
    public static string disableAds = "disableAds";
    public static string activeLevel = "activeLevel";
    public static string newActiveLevel = "newActiveLevel";
    public static string activeControl = "activeControl";
    public static string fullPack = "fullPack";
    public static string allWeapon = "allWeapon";
    public static string allCars = "allCars";
    public static string allKillEnemiesCount = "allKillEnemiesCount";
    public static string nonConsInapp1 = "nonConsInapp1";
    public static string nonConsInapp2 = "nonConsInapp2";
    public static string nonConsInapp3 = "nonConsInapp3";
    public static string firstOpenLeaderboard = "firstOpenLeaderboard";
    public static string leaderBoardItemValue = "leaderBoardItemValue";
    public static string bonusDisable = "bonusDisable";
    public static string killEnemiesCountInCurrentLevel = "killEnemiesCountInCurrentLevel";
    public static string firstDaily = "firstDaily";
    public static string countOfCar = "countOfCar";
    public static string countOfLevels = "countOfLevels";
    /// <summary>
    /// These prefixes are always followed by an index; a stored 1 means passed or locked, and the
    /// four upgrade keys hold a level count.
    /// </summary>
    public static string passedLevel = "passedLevel";
    public static string lockLevel = "lockLevel";
    public static string carSpeed = "carSpeed";
    public static string carHanding = "carHanding";
    public static string carArmor = "carArmor";
    public static string carDamage = "carDamage";
    public static string lockCar = "lockCar";
    public static string buyNoAds = "buyNoAds";

    void Start()
    {

    }

    void Update()
    {

    }

    public static float GetFloatPrefs(string _prefs)
    {
        // PlayerPrefs.GetFloat returns 0 when the key is missing.
        return PlayerPrefs.GetFloat(_prefs);
    }

    public static void SetFloatPrefs(string _prefs, float _value)
    {
        PlayerPrefs.SetFloat(_prefs, _value);
    }

    public static int GetIntPrefs(string _prefs)
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, which is why unset lock and pass
        // flags read as unlocked and not passed.
        return PlayerPrefs.GetInt(_prefs);
    }

    public static void SetIntPrefs(string _prefs, int _value)
    {
        PlayerPrefs.SetInt(_prefs, _value);
    }

    public static string GetStringPrefs(string _prefs)
    {
        return PlayerPrefs.GetString(_prefs);
    }
    public static void SetStringPrefs(string _prefs, string _value)
    {
        PlayerPrefs.SetString(_prefs, _value);
    }


}
