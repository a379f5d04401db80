using System.Collections.Generic;
using UnityEngine;

public class CarInMenu : MonoBehaviour {
	public int numberCar, speed, handing, armor, damage; //скорость, маневренность, броня, урон
	public bool isLock;
	public List<GameObject> weapons;

	/// <summary>
	/// allInappEvent takes no argument, so the full pack unlocks every car in the menu that is
	/// subscribed to it.
	/// </summary>
	private void OnEnable() {
		MainMenu.succesBuyCar += UnlockCar;//открыть для покупки машину
		InappController.allInappEvent += UnlockCar;
	}
	/// <summary>
	/// The events are static, so a disabled car must unsubscribe or it would still be called.
	/// </summary>
	private void OnDisable() {
		InappController.allInappEvent -= UnlockCar;
		MainMenu.succesBuyCar -= UnlockCar;
	}

	private void UnlockCar() {//открыть для покупки машину
		isLock = false;
		CarDataManager.Instance.UnlockCar(numberCar);
		MainMenu.Instance.ActiveCar();
	}
	/// <summary>
	/// Only the car whose numberCar matches the bought id unlocks.
	/// </summary>
	private void UnlockCar(int _id) {//открыть для покупки машину
		if (_id == numberCar) {
			isLock = false;
			CarDataManager.Instance.UnlockCar(_id);
			MainMenu.Instance.ActiveCar();
		}
	}
	private void Awake() {
	}
}
