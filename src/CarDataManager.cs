/*
 * Keeps a single car catalogue loaded from the CarInformationList resource and stores each car's
 * unlock flag and upgrade levels in Prefs, under a key prefix plus the car index. Awake sets up
 * the singleton, loads the asset and points carList at its list. The unlock, upgrade and
 * lock-check methods then only read and write Prefs. UpdateOldChar copies the stored levels back
 * into the list entries. CarInformation is the serializable record for each car.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarDataManager : MonoBehaviour
{
    [System.NonSerialized]
    public static CarDataManager Instance = null;
    [System.NonSerialized]
    private CarInformationList CarInformation;

    public List<CarInformation> carList;

    void Awake()
    {
        // A second instance destroys its own GameObject and returns before loading, so only the
        // first one sets Instance and fills carList.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // Resources.Load looks for an asset named CarInformationList in the Resources folders; the
        // cast throws if an asset of another type has that name.
        CarInformation = (CarInformationList)Resources.Load("CarInformationList");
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
        // carList now holds the asset's list object itself, not a copy, so entry changes made by
        // UpdateOldChar are seen by every holder of that reference, UpgradeController.carList
        // included.
        carList = CarInformation.carList;
    }

    private void Load(string savedData)
    {
        JsonUtility.FromJsonOverwrite(savedData, this);
    }

    public void UnlockCar(int _id)
    {
        // The key is the prefix plus the id, so car 3 gives lockCar3; storing 0 unlocks it, and
        // CheckIsLockCar treats only 1 as locked.
        Prefs.SetIntPrefs(Prefs.lockCar + _id, 0);
    }

    public void UnlockAllCars()
    {
        print("unlock car");
        for (int a=0;a<Instance.carList.Count;a++)
        {
            UnlockCar(a);
        }
    }

    public void UpgradeSpeed(int _id)
    {
        // Adds one to the stored level with no upper limit here, because UpgradeController checks
        // the maximum before calling; a level never saved reads as 0, so the first upgrade stores
        // 1.
        Prefs.SetIntPrefs(Prefs.carSpeed + _id, Prefs.GetIntPrefs(Prefs.carSpeed + _id)+1);
    }

    public void UpgradeArmor(int _id)
    {
        Prefs.SetIntPrefs(Prefs.carArmor + _id, Prefs.GetIntPrefs(Prefs.carArmor + _id) + 1);
    }

    public void UpgradeHanding(int _id)
    {
        Prefs.SetIntPrefs(Prefs.carHanding + _id, Prefs.GetIntPrefs(Prefs.carHanding + _id) + 1);
    }

    public void UpgradeDamage(int _id)
    {
        Prefs.SetIntPrefs(Prefs.carDamage + _id, Prefs.GetIntPrefs(Prefs.carDamage + _id) + 1);
    }
    public bool CheckIsLockCar(int _car)
    {
        // PlayerPrefs returns 0 for an unset key, so a car counts as locked only after 1 has been
        // stored under its key.
        if (Prefs.GetIntPrefs(Prefs.lockCar + _car)==1) return true;
        return false;
    }

    public void UpdateOldChar()
    {
        // Keys use the list position i, not the entry's id field, which matches the indexes
        // UnlockAllCars passes.
        for (int i=0; i<carList.Count;i++)
        {
            carList[i].carArmor = Prefs.GetIntPrefs(Prefs.carArmor + i.ToString());
            carList[i].carDamage = Prefs.GetIntPrefs(Prefs.carDamage + i.ToString());
            carList[i].carHanding = Prefs.GetIntPrefs(Prefs.carHanding + i.ToString());
            carList[i].carSpeed = Prefs.GetIntPrefs(Prefs.carSpeed + i.ToString());
        }
    }



}


[System.Serializable]
public class CarInformation
{
    public int id;
    public string nameCar;
    public bool isLock;
    public GameObject menuPrefab;
    public GameObject gamePrefab;

    public int carSpeed;
    public int carHanding;
    public int carArmor;
    public int carDamage;
    public int startHealth;
    public int startSpeed;
    public float YpositionOnMenu;

    public int priceCar;
}
