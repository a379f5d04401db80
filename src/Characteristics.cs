/*
 * Holds game-wide settings and prices as statics and keeps each car's and level's saved state in
 * Prefs, under keys made from a prefix plus the car or level index. InitCharacteristic reads the
 * firstInitiate flag and picks one of four steps: first-install setup, filling missing car stats,
 * a full re-initialization, or adding defaults only for cars and levels that the saved data lacks.
 * The money and stat methods read and write those same keys, and upgrade prices scale with the
 * current stat level.
 */
using System.Collections.Generic;
using UnityEngine;

public class Characteristics : MonoBehaviour
{

	public enum weaponType
	{
		Minigun,
		bigMinigun,
		rocket1,
		firegun,
		saw,
		mashingun,
		jackhammer,
		rpk,
		tnt,
		selfGuidedRocket,
		special
	}

	public enum locationList
	{
		Hangar,
		Desert,
		Parking,
		Docks,
		City,
		Arena
	}


	public static locationList currentLocation;


	public static int _countEnemies = 4;
	public static int _maxLaps = 3;


	public static int price = 100;
	/// <summary>
	/// Upper bound for the stats rolled for bots in CarCharacteristics.
	/// </summary>
	public static int maxCharacteristics = 10;
	public static int moneyForKills = 0;
	public static List<int> priceWeapon = new List<int>(){
		100, 200, 300, 400, 500, 500, 500, 500, 600, 700, 800
	};
	public static List<int> moneyForDaily = new List<int>(){
		50, 100, 150, 200, 250, 300, 350
	};
	public static int startMoney = 200;
	public static int moneyForEndRace = 50;
	public static bool isAutoDrive;

	public static float fireDamage = 0.5f;

	public static List<int> moneyInapp = new List<int>(){
		500, 1000
	};

	public static float brakeSpeed = 5;

	/// <summary>
	/// Divisor that turns a handling level into steering strength: level 5 gives 0.5.
	/// </summary>
	public static float steeringSensivity = 10;

	public static int bonusMoneyOnRemoveAds = 500;


	/// <summary>
	/// Sets the flag to 2 so the next InitCharacteristic re-initializes. Unlocks each car whose
	/// lock flag is not 1 and each level whose flag is 0.
	/// </summary>
	static void AddOldCharacteristic()
	{
		Prefs.SetIntPrefs (Prefs.firstInitiate, 2);
		for (int i = 0; i < CarDataManager.Instance.carList.Count; i++) {
			if (Prefs.GetIntPrefs (Prefs.lockCar + i) == 1) {
				continue;
			}
			CarDataManager.Instance.UnlockCar (i);
		}
		CarDataManager.Instance.UpdateOldChar ();
		for (int i = 0; i < LevelDataManager.Instance.levelList.Count; i++) {
			if (Prefs.GetIntPrefs (Prefs.lockLevel + i) == 0) {
				LevelDataManager.Instance.UnlockLevel (i);
			}
		}
	}

	public static void FirstLaunch(){
		print ("first launch");
		isAutoDrive = true;
		// Adds to any balance already stored instead of setting it.
		AddMoney (startMoney);
		currentLocation = LevelDataManager.Instance.levelList [0].changeLocation;
		Prefs.SetIntPrefs (Prefs.currentCar, 0);
		MainMenu.currentCar = 0;
		Prefs.SetIntPrefs (Prefs.firstDaily, 0);
		Prefs.SetIntPrefs (Prefs.activeWeapon, 0);
		Prefs.SetIntPrefs (Prefs.typeMainWeapon, 0);
		Prefs.SetIntPrefs (Prefs.typeSecondWeapon, 0);
		// Weapon lock flags: 0 is unlocked and 1 locked, so weapons 0, 1 and 10 start open.
		Prefs.SetIntPrefs (Prefs.lockWeapon + "0", 0);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "1", 0);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "2", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "3", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "4", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "5", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "6", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "7", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "8", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "9", 1);
		Prefs.SetIntPrefs (Prefs.lockWeapon + "10", 0);
		Prefs.SetIntPrefs (Prefs.activeLevel, 0);
		Prefs.SetIntPrefs (Prefs.newActiveLevel, 0);
		Prefs.SetFloatPrefs (Prefs.soundVolume, 0.5f);
		Prefs.SetFloatPrefs (Prefs.musicVolume, 0.5f);
		Prefs.SetIntPrefs (Prefs.activeControl, 1);
		Prefs.SetIntPrefs (Prefs.allWeapon, 0);
		Prefs.SetIntPrefs (Prefs.disableAds, 0);
		Prefs.SetIntPrefs (Prefs.fullPack, 0);
		Prefs.SetIntPrefs (Prefs.nonConsInapp1, 0);
		Prefs.SetIntPrefs (Prefs.nonConsInapp2, 0);
		Prefs.SetIntPrefs (Prefs.nonConsInapp3, 0);
		Prefs.SetIntPrefs (Prefs.allCars, 0);
		Prefs.SetIntPrefs (Prefs.firstOpenLeaderboard, 0);
		Prefs.SetIntPrefs (Prefs.allKillEnemiesCount, 0);
	}

	public static void InitCharacteristic(){
		// Each branch except the last sets the flag to 3 first, so later calls only load; a flag
		// above 3 does nothing.
		if (Prefs.GetIntPrefs (Prefs.firstInitiate) == 0) {
			Prefs.SetIntPrefs (Prefs.firstInitiate, 3);
			FirstLaunch ();
			MainInitialize ();
		} else if (Prefs.GetIntPrefs (Prefs.firstInitiate) == 1) {
			Prefs.SetIntPrefs (Prefs.firstInitiate, 3);
			for (int i = 0; i < CarDataManager.Instance.carList.Count; i++) {
				if (Prefs.GetIntPrefs (Prefs.carSpeed + i) == 0) {
					Prefs.SetIntPrefs (Prefs.carSpeed + i, CarDataManager.Instance.carList [i].carSpeed);
				}

				if (Prefs.GetIntPrefs (Prefs.carArmor + i) == 0) {
					Prefs.SetIntPrefs (Prefs.carArmor + i, CarDataManager.Instance.carList [i].carArmor);
				}

				if (Prefs.GetIntPrefs (Prefs.carDamage + i) == 0) {
					Prefs.SetIntPrefs (Prefs.carDamage + i, CarDataManager.Instance.carList [i].carDamage);
				}

				if (Prefs.GetIntPrefs (Prefs.carHanding + i) == 0) {
					Prefs.SetIntPrefs (Prefs.carHanding + i, CarDataManager.Instance.carList [i].carHanding);
				}
			}
		} else if (Prefs.GetIntPrefs (Prefs.firstInitiate) == 2) {
			Prefs.SetIntPrefs (Prefs.firstInitiate, 3);
			MainInitialize ();
		} else if (Prefs.GetIntPrefs (Prefs.firstInitiate) == 3) {
			LoadingInformation ();
		}
	}

	public static int GetSpeed(int _car)
	{
		// The key is the carSpeed prefix combined with the car index; the other three getters use
		// the same pattern.
		return Prefs.GetIntPrefs(Prefs.carSpeed + _car);
	}

	public static int GetHanding(int _car)
	{
		return Prefs.GetIntPrefs(Prefs.carHanding + _car);
	}

	public static int GetArmor(int _car)
	{
		return Prefs.GetIntPrefs(Prefs.carArmor + _car);
	}

	public static int GetDamage(int _car)
	{
		return Prefs.GetIntPrefs(Prefs.carDamage + _car);
	}

	/// <summary>
	/// Writes the new balance, then returns it as read back from Prefs.
	/// </summary>
	public static int AddMoney(int _val){
		Prefs.SetIntPrefs (Prefs.money, Prefs.GetIntPrefs (Prefs.money) + _val);
		return Prefs.GetIntPrefs (Prefs.money);
	}

	/// <summary>
	/// There is no lower bound: a balance of 100 debited by 150 stores -50.
	/// </summary>
	public static int DebetMoney(int _val){
		Prefs.SetIntPrefs (Prefs.money, Prefs.GetIntPrefs (Prefs.money) - _val);
		return Prefs.GetIntPrefs (Prefs.money);
	}

	public static int GetMoney(){
		return Prefs.GetIntPrefs (Prefs.money);
	}

	public static int GetPriceSpeed(int _car)
	{
		// Cost grows with the current level: speed 3 costs 100 * 3 = 300.
		return price * GetSpeed(_car);
	}

	public static int GetPriceHanding(int _car)
	{
		return price * GetHanding(_car);
	}

	public static int GetPriceArmor(int _car)
	{
		return price * GetArmor(_car);
	}

	public static int GetPriceDamage(int _car)
	{
		return price * GetDamage(_car);
	}

	/// <summary>
	/// Overwrites the car's four stats with its data values and stores its lock flag as 1 (locked)
	/// or 0 (open).
	/// </summary>
	static void FirstAddCharacteristicOnCar(int _id){
		Prefs.SetIntPrefs(Prefs.carSpeed + _id, CarDataManager.Instance.carList[_id].carSpeed);
		Prefs.SetIntPrefs(Prefs.carDamage + _id, CarDataManager.Instance.carList[_id].carDamage);
		Prefs.SetIntPrefs(Prefs.carArmor + _id, CarDataManager.Instance.carList[_id].carArmor);
		Prefs.SetIntPrefs(Prefs.carHanding + _id, CarDataManager.Instance.carList[_id].carHanding);
		if (CarDataManager.Instance.carList [_id].isLock) {
			Prefs.SetIntPrefs (Prefs.lockCar + _id, 1);
		} else {
			Prefs.SetIntPrefs (Prefs.lockCar + _id, 0);
		}
	}

	/// <summary>
	/// Stores a level's lock flag and passed flag, each as 1 or 0.
	/// </summary>
	static void FirstAddCharacteristicOnLevel(int _id){
		if (LevelDataManager.Instance.levelList[_id].isLockLevel) {
			Prefs.SetIntPrefs (Prefs.lockLevel + _id, 1);
		} else {
			Prefs.SetIntPrefs (Prefs.lockLevel + _id, 0);
		}
		if (LevelDataManager.Instance.levelList[_id].isPassLevel) {
			Prefs.SetIntPrefs (Prefs.passedLevel + _id, 1);
		} else {
			Prefs.SetIntPrefs (Prefs.passedLevel + _id, 0);
		}
	}

	/// <summary>
	/// Stores the car and level counts so LoadingInformation can later spot new entries.
	/// </summary>
	static void MainInitialize(){
		Prefs.SetIntPrefs (Prefs.countOfCar, CarDataManager.Instance.carList.Count);
		Prefs.SetIntPrefs (Prefs.countOfLevels, LevelDataManager.Instance.levelList.Count);
		for (int i = 0; i < CarDataManager.Instance.carList.Count; i++) {
			FirstAddCharacteristicOnCar (i);
		}
		for (int i = 0; i < LevelDataManager.Instance.levelList.Count; i++) {
			FirstAddCharacteristicOnLevel (i);
		}
	}
		
	static void LoadingInformation(){
		if (Prefs.GetIntPrefs (Prefs.countOfCar) != CarDataManager.Instance.carList.Count) {
			for (int i = 0; i < CarDataManager.Instance.carList.Count; i++) {
				// Only indices at or past the stored count get defaults: stored 5 with 7 cars adds
				// indices 5 and 6. If the list shrank, nothing is added but the new count is
				// saved.
				if (i > Prefs.GetIntPrefs (Prefs.countOfCar) - 1) {
					FirstAddCharacteristicOnCar (i);
				}
			}
			Prefs.SetIntPrefs (Prefs.countOfCar, CarDataManager.Instance.carList.Count);
		}
		if (Prefs.GetIntPrefs (Prefs.countOfLevels) != LevelDataManager.Instance.levelList.Count) {
			for (int i = 0; i < LevelDataManager.Instance.levelList.Count; i++) {
				if (i > Prefs.GetIntPrefs (Prefs.countOfLevels) - 1) {
					FirstAddCharacteristicOnLevel (i);
				}
			}
			Prefs.SetIntPrefs (Prefs.countOfLevels, LevelDataManager.Instance.levelList.Count);
		}
	}

}
