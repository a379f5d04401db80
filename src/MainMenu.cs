/*
 * Drives the garage screen. It spawns one menu model for each entry in the car data list and shows
 * only the selected model. It switches the lock icon, play button and buy button to match that
 * car's lock state. The selected car and weapon are kept in static fields that other scripts read,
 * and the car index is saved to prefs each time a car is shown. Buying compares the price with the
 * player's money, raises succesBuyCar for listeners and then debits. In-app purchase events either
 * refresh the money label or unlock every car.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    //Menu cars
    public static MainMenu Instance;
    /// <summary>
    /// Index into cars, saved to Prefs.currentCar by ActiveCar.
    /// </summary>
    public static int currentCar;
    /// <summary>
    /// Index into the weapons list of the car being shown.
    /// </summary>
    public static int currentWeapon;
    public List<CarInMenu> cars;
    public int maxNumberCar;
    public Text moneyLabel;
    //Lock
    public GameObject lockIcon;
    //Weapon
    public GameObject weaponScrollItemPrfab;
    public GameObject _weaponScrollGrid;
    //Label
    public Text nameCarLabel;
    public GameObject playBTN;
    public GameObject buyCarBTN;
    public Text buyCarLabel;
    //Effect
    public GameObject lightings;
    //Parent
    public Transform carGarageRoot;

    public delegate void Confirm(int _id);
    /// <summary>
    /// BuyCar raises this with the bought car's index before money is debited. It is null when
    /// nothing is subscribed, so the caller checks it first.
    /// </summary>
    public static event Confirm succesBuyCar;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Weapon scroll items are built in Awake, which runs before any Start in the scene, so
        // they already exist when Start picks the active weapon.
        CreateWeaponScroll();
        Characteristics.InitCharacteristic();
    }

    // Use this for initialization
    void Start()
    {
        // The order matters here: the cars must be spawned and maxNumberCar set before currentCar
        // is used as an index by ChangeWeaponOnCar and ActiveCar.
        CreateCars();
        maxNumberCar = cars.Count;
        // Assumes the saved index is below the number of spawned cars, since it is used directly
        // as a list index.
        currentCar = Prefs.GetIntPrefs(Prefs.currentCar);
        currentWeapon = 0;
        ChangeWeaponOnCar(currentWeapon);
        WeaponPanel.Instance.ChangeWeapon(Prefs.GetIntPrefs(Prefs.activeWeapon));
        ActiveCar();
        UpdateMoneyLabel();
        // The start sound plays only on arrival from the start scene. The flag is cleared so that
        // coming back to the menu later does not play it again.
        if (StartScene.fromStartScene)
        {
            StartScene.fromStartScene = false;
            if (AudioController.Instance != null)
            {
                AudioController.Instance.StartSound();
            }
        }
    }

    private void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a disabled menu no longer reacts to
        // purchase events.
        InappController.firstInappEvent += UpdateMoneyLabel;
        InappController.noadsInappEvent += UpdateMoneyLabel;
        InappController.secondInappEvent += UpdateMoneyLabel;
        InappController.allInappEvent += UnlockAll;
    }

    private void OnDisable()
    {
        InappController.firstInappEvent -= UpdateMoneyLabel;
        InappController.secondInappEvent -= UpdateMoneyLabel;
        InappController.noadsInappEvent -= UpdateMoneyLabel;
        InappController.allInappEvent -= UnlockAll;
    }
    void CreateCars()
    {
        // Car i in the data list becomes cars[i]. Its four stats are read from prefs keys built
        // from the stat key and the index i.
        for (int i = 0; i < CarDataManager.Instance.carList.Count; i++)
        {
            GameObject car = Instantiate(CarDataManager.Instance.carList[i].menuPrefab);
            car.transform.SetParent(carGarageRoot);
            car.transform.localScale = Vector3.one;
            car.GetComponent<CarInMenu>().speed = Prefs.GetIntPrefs(Prefs.carSpeed + i);
            car.GetComponent<CarInMenu>().armor = Prefs.GetIntPrefs(Prefs.carArmor + i);
            car.GetComponent<CarInMenu>().handing = Prefs.GetIntPrefs(Prefs.carHanding + i);
            car.GetComponent<CarInMenu>().damage = Prefs.GetIntPrefs(Prefs.carDamage + i);
            car.GetComponent<CarInMenu>().isLock = CarDataManager.Instance.CheckIsLockCar(i);
            car.GetComponent<CarInMenu>().numberCar = i;
            // Only the y offset comes from the car data; x and z are 0 under carGarageRoot.
            car.transform.localPosition = new Vector3(0, CarDataManager.Instance.carList[i].YpositionOnMenu, 0);
            cars.Add(car.GetComponent<CarInMenu>());
        }

    }

    public void UpdateMoneyLabel()
    {
        ConvertString.PriceLabel(moneyLabel.gameObject, Characteristics.GetMoney());
    }
    void CreateWeaponScroll()
    {
        for (int i = 0; i < Characteristics.priceWeapon.Count; i++)
        {
            GameObject item = Instantiate(weaponScrollItemPrfab);
            item.transform.SetParent(_weaponScrollGrid.transform);
            item.transform.localScale = Vector3.one;
            item.GetComponent<WeaponItem>()._numberWeapon = i;
        }
    }
    public void NextCar()
    {
        // Stops at the last car instead of wrapping around; PrevCar likewise stops at 0.
        if (currentCar < maxNumberCar - 1)
        {
            currentCar++;
            UpgradeController.Instance.UpdateCharacterristics();
            ActiveCar();
            // The weapon choice carries over to the new car, so every car needs at least
            // currentWeapon + 1 entries in its weapons list.
            ChangeWeaponOnCar(currentWeapon);
        }
    }

    public void PrevCar()
    {
        if (currentCar > 0)
        {
            currentCar--;
            UpgradeController.Instance.UpdateCharacterristics();
            ActiveCar();
            ChangeWeaponOnCar(currentWeapon);
        }
    }

    public void ActiveCar()
    {
        Prefs.SetIntPrefs(Prefs.currentCar, currentCar);
        // Hides every spawned model, then shows only the current one.
        for (int i = 0; i < maxNumberCar; i++)
        {
            cars[i].gameObject.SetActive(false);
        }
        cars[currentCar].gameObject.SetActive(true);

        if (cars[currentCar].GetComponent<CarInMenu>().isLock)
        {
            lockIcon.SetActive(true);
            playBTN.SetActive(false);
            buyCarBTN.SetActive(true);
            // A locked car shows its price on the buy button and hides the play button and the
            // lighting effect.
            buyCarLabel.text = CarDataManager.Instance.carList[currentCar].priceCar.ToString();
            lightings.SetActive(false);
        }
        else
        {
            playBTN.SetActive(true);
            lockIcon.SetActive(false);
            buyCarBTN.SetActive(false);
            lightings.SetActive(true);
        }
        nameCarLabel.text = CarDataManager.Instance.carList[currentCar].nameCar;
    }

    public void OpenConfirmWindow()
    {
        // Passes the current car index and the number 2 unchanged to the confirm window.
        UIController.Instance.m_ConfirmWindow.OpenConfirmWindow(currentCar, 2);
    }

    public void ChangeWeaponOnCar(int _idWeapon)
    {
        // Hides every weapon on the shown car first so that only one stays visible. _idWeapon must
        // be a valid index into that car's weapons list.
        foreach (GameObject weapon in cars[currentCar].GetComponent<CarInMenu>().weapons)
        {
            weapon.SetActive(false);
        }
        currentWeapon = _idWeapon;
        cars[currentCar].GetComponent<CarInMenu>().weapons[_idWeapon].SetActive(true);
    }

    public void BuyCar()
    {
        // A price equal to the current money is enough; for example, a price of 500 with 500 money
        // leaves 0 after the debit.
        if (CarDataManager.Instance.carList[currentCar].priceCar <= Characteristics.GetMoney())
        {
            if (succesBuyCar != null)
            {
                // Listeners are told about the purchase before the money is debited and before the
                // label is updated.
                succesBuyCar(currentCar);
            }
            if (AudioController.Instance != null)
            {
                AudioController.Instance.ShopSuccess();
            }
            Characteristics.DebetMoney(CarDataManager.Instance.carList[currentCar].priceCar);
            UpdateMoneyLabel();
        }
        else
        {
            // Type 0 opens the money panel of the no-money window.
            NoMoneyWindow.Instance.OpenWindow(0);
        }
    }

    void UnlockAll()
    {
        // Clears the lock both in the car data and on each spawned menu car. ActiveCar then
        // refreshes the buttons for the car being shown.
        CarDataManager.Instance.UnlockAllCars();
        foreach (CarInMenu car in cars)
            car.isLock = false;
        ActiveCar();
    }
}
