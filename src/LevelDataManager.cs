/*
 * Keeps a single level catalogue loaded from the LevelInformationList resource and tracks each
 * level's lock and passed flags in Prefs, under a prefix plus the level index. Awake sets the
 * singleton and loads the list. After that, the flag methods touch only Prefs. LevelInformation is
 * the serializable record of one level's settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDataManager : MonoBehaviour
{
    [System.NonSerialized]
    public static LevelDataManager Instance = null;
    [System.NonSerialized]
    private LevelInformationList LevelInformation;

    public List<LevelInformation> levelList;

    void Awake()
    {
        if (Instance == null)
        {
            // Duplicates destroy themselves and skip loading, leaving Instance on the first one.
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        LevelInformation = (LevelInformationList)Resources.Load("LevelInformationList");
        LoadSeries();
    }

    public static bool IsInitialized()
    {
        return Instance != null;
    }

    private string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }

    public void LoadSeries()
    {

        levelList = LevelInformation.levelList;
    }

    private void Load(string savedData)
    {
        JsonUtility.FromJsonOverwrite(savedData, this);
    }

    public void UnlockLevel(int _id)
    {
        // Storing 0 under lockLevel plus the id, for example lockLevel2, makes IsLockLevel return
        // false for that level.
        Prefs.SetIntPrefs(Prefs.lockLevel +  _id, 0);

    }

    public void PassedLevel(int _id)
    {
        Prefs.SetIntPrefs(Prefs.passedLevel + _id, 1);

    }

    public bool IsPassedLevel(int _id)
    {
        // Only a stored 1 counts; an unset key reads as 0, so a level is not passed until
        // PassedLevel has run for its id.
        if (Prefs.GetIntPrefs(Prefs.passedLevel + _id)==1)
        {
            return true;
        }
        return false;
        
    }

    public bool IsLockLevel(int _id)
    {
        // An unset key reads as 0, so a level counts as unlocked until 1 is stored under its key.
        if (Prefs.GetIntPrefs(Prefs.lockLevel + _id) == 1)
        {
            return true;
        }
        return false;
    }
}


[System.Serializable]
public class LevelInformation
{
    public GameObject levelItem;
    public Characteristics.locationList changeLocation;
    public bool isLockLevel;
    public bool isPassLevel;
    public int mustKillingEnemies;
    public int timeRaceSeconds;
    public int killEnemiesToOpenLevel;
    public int goldForMustKillingEnemies;
    public string sceneName;
}
