/*
 * Drives the upgrade screen for the car selected in MainMenu. Four sliders show each stat's stored
 * level as a fraction of Characteristics.maxCharacteristics, and four labels show the prices. Each
 * Update method checks the level cap, the car's lock flag and the money. It then calls DebetMoney
 * with the price, raises the level through CarDataManager, and refreshes the sliders and
 * MainMenu's money label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UpgradeController : MonoBehaviour {

    public static UpgradeController Instance;


    public Slider speedForeground;
    public Slider armorForeground;
    public Slider handingForeground;
    public Slider damageForeground;

    public Text speedLabel;
    public Text armorLabel;
    public Text handingLabel;
    public Text damageLabel;

    public Text speedNameLabel;
    public Text armorNameLabel;
    public Text handingNameLabel;
    public Text damageNameLabel;
    
    public List<CarInformation> carList;

     void Awake()
    {
        // Only the first instance is stored; any later one keeps running but cannot be reached as
        // Instance.
        if (!Instance)
        {
            Instance = this;
        }
    }
     // Use this for initialization
    void Start()
    {
        // Needs CarDataManager.Instance to exist already; Unity runs Awake on the objects loaded
        // with a scene before any Start in it.
        carList = CarDataManager.Instance.carList;
        // ChangeCharacteristic runs here and again inside UpdateCharacterristics, which also
        // refreshes the money label.
        ChangeCharacteristic();
        UpdateCharacterristics();

        speedNameLabel.font = FontSelector.GetFont();
        armorNameLabel.font = FontSelector.GetFont();
        handingNameLabel.font = FontSelector.GetFont();
        damageNameLabel.font = FontSelector.GetFont();

        speedNameLabel.text = Words.GetWords("speed");
        armorNameLabel.text = Words.GetWords("armor");
        handingNameLabel.text = Words.GetWords("handing");
        damageNameLabel.text = Words.GetWords("damage");
    }

    private void ChangeCharacteristic()
    {
        // Each slider gets the stored level divided by the maximum, so level 3 with a maximum of
        // 10 gives 0.3; the float cast prevents whole-number division when both operands are ints.
        speedForeground.value = (float)Prefs.GetIntPrefs(Prefs.carSpeed + MainMenu.currentCar) / Characteristics.maxCharacteristics;
        armorForeground.value = (float)Prefs.GetIntPrefs(Prefs.carArmor + MainMenu.currentCar) / Characteristics.maxCharacteristics;
        handingForeground.value = (float)Prefs.GetIntPrefs(Prefs.carHanding + MainMenu.currentCar) / Characteristics.maxCharacteristics;
        damageForeground.value = (float)Prefs.GetIntPrefs(Prefs.carDamage + MainMenu.currentCar) / Characteristics.maxCharacteristics;

        // Prices are fetched again from Characteristics on every refresh, so the labels follow
        // whatever those methods return for the current car.
        speedLabel.text = Characteristics.GetPriceSpeed(MainMenu.currentCar).ToString();
        armorLabel.text = Characteristics.GetPriceArmor(MainMenu.currentCar).ToString();
        handingLabel.text = Characteristics.GetPriceHanding(MainMenu.currentCar).ToString();
        damageLabel.text = Characteristics.GetPriceDamage(MainMenu.currentCar).ToString();

    }

    /// <summary>
    /// Call this after any change to money or levels so the sliders, prices and money label agree.
    /// </summary>
    public void UpdateCharacterristics()
    {
        ChangeCharacteristic();
        MainMenu.Instance.UpdateMoneyLabel();
    }

    public void UpdateSpeed()
    {
        
        // Both conditions must hold: the level is below the maximum, and the car's lock flag is
        // not 1. An unset lock flag reads as 0, so the car counts as unlocked.
        if ((Prefs.GetIntPrefs(Prefs.carSpeed + MainMenu.currentCar) < Characteristics.maxCharacteristics) && (Prefs.GetIntPrefs(Prefs.lockCar +  MainMenu.currentCar) != 1))
        {
            // Money equal to the price is enough; the price is read again for the debit before the
            // level rises.
            if (Characteristics.GetMoney() >= Characteristics.GetPriceSpeed(MainMenu.currentCar))
            {
                Characteristics.DebetMoney(Characteristics.GetPriceSpeed(MainMenu.currentCar));
                CarDataManager.Instance.UpgradeSpeed(MainMenu.currentCar);
                // Refreshing last lets the slider and price label reflect the new level.
                UpdateCharacterristics();
            }
        }
    }

    public void UpdateArmor()
    {


        // Uses the same cap, lock, money, debit, upgrade and refresh order as UpdateSpeed, applied
        // to armor.
        if ((Prefs.GetIntPrefs(Prefs.carArmor + MainMenu.currentCar) < Characteristics.maxCharacteristics) && (Prefs.GetIntPrefs(Prefs.lockCar +  MainMenu.currentCar) != 1) )
        {
            if (Characteristics.GetMoney() >= Characteristics.GetPriceArmor(MainMenu.currentCar))
            {
                Characteristics.DebetMoney(Characteristics.GetPriceArmor(MainMenu.currentCar));
                CarDataManager.Instance.UpgradeArmor(MainMenu.currentCar);
                UpdateCharacterristics();
            }
        }
    }

    public void UpdateHanding()
    {


        // Uses the same cap, lock, money, debit, upgrade and refresh order as UpdateSpeed, applied
        // to handing.
        if ((Prefs.GetIntPrefs(Prefs.carHanding + MainMenu.currentCar) < Characteristics.maxCharacteristics) && (Prefs.GetIntPrefs(Prefs.lockCar + MainMenu.currentCar) != 1))
        {
            if (Characteristics.GetMoney() >= Characteristics.GetPriceHanding(MainMenu.currentCar))
            {
                Characteristics.DebetMoney(Characteristics.GetPriceHanding(MainMenu.currentCar));
                CarDataManager.Instance.UpgradeHanding(MainMenu.currentCar);
                UpdateCharacterristics();
            }
        }
    }

    public void UpdateDamage()
    {


        // Uses the same cap, lock, money, debit, upgrade and refresh order as UpdateSpeed, applied
        // to damage.
        if ((Prefs.GetIntPrefs(Prefs.carDamage + MainMenu.currentCar) < Characteristics.maxCharacteristics) && (Prefs.GetIntPrefs(Prefs.lockCar +  MainMenu.currentCar) != 1))
        {
            if (Characteristics.GetMoney() >= Characteristics.GetPriceDamage(MainMenu.currentCar))
            {
                Characteristics.DebetMoney(Characteristics.GetPriceDamage(MainMenu.currentCar));
                CarDataManager.Instance.UpgradeDamage(MainMenu.currentCar);
                UpdateCharacterristics();
            }
        }
    }

}
