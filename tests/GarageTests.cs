/*
 * Drives the main-menu garage through host commands and checks how cars are switched, bought and
 * upgraded, judging by widget text, window alpha and PlayerPrefs. Each test launches on fresh
 * prefs, so it starts with 200 money and the first car chosen, and some tests raise the money with
 * SetInt before clicking. A second Launch inside a test restarts the game on the same prefs file
 * to show that a purchase or upgrade was saved. Window alpha 1 counts as shown and 0 as hidden.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Game
{
    const string Garage = "Canvas/MainPanel/Garage/";

    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent also counts as hidden.
    /// </summary>
    static bool Active(string path) => Find(path).activeInHierarchy;

    [Fact]
    public void NextAndPreviousCarShowItsNameLockPriceAndStats()
    {
        Launch();
        Transform cars = Find("Garage3D/CarPivot/CarRoot").transform;
        // Exactly one car model under CarRoot may be active at a time.
        Assert.Equal(1, Enumerable.Range(0, cars.childCount).Count(i => cars.GetChild(i).gameObject.activeSelf));
        Do("click " + Garage + "NextCarBTN");
        Assert.Equal("Blizzard", Text(Garage + "CarName"));
        Assert.True(Active(Garage + "LockIcon") && Active(Garage + "BuyCarBTN"));
        Assert.False(Active(Garage + "PlayBTN"));
        Assert.Equal("500", Text(Garage + "BuyCarBTN/Price"));
        Assert.Equal("200", Text("Canvas/MainPanel/Upgrades/Speed/Price"));
        // Blizzard's speed level 2 shows as price 200 and bar 0.2, one tenth of the bar per level;
        // Scorpion's level 1 later shows as price 100.
        Assert.Equal(0.2f, Find("Canvas/MainPanel/Upgrades/Speed/Bar").GetComponent<Slider>().value, 3);

        Do("click " + Garage + "PrevCarBTN");
        Assert.Equal("Scorpion", Text(Garage + "CarName"));
        Assert.False(Active(Garage + "LockIcon") || Active(Garage + "BuyCarBTN"));
        Assert.True(Active(Garage + "PlayBTN"));
        Assert.Equal("100", Text("Canvas/MainPanel/Upgrades/Speed/Price"));
    }

    [Fact]
    public void BuyingACarConfirmedWithEnoughMoneyOpensItForGood()
    {
        Launch();
        PlayerPrefs.SetInt("money", 700);
        Do("click " + Garage + "NextCarBTN", "click " + Garage + "BuyCarBTN");
        Assert.Equal(1, Alpha("Canvas/ConfirmWindow"));

        Do("click Canvas/ConfirmWindow/ConfirmBTN");
        Assert.Equal(0, Alpha("Canvas/ConfirmWindow"));
        // Buying Blizzard for 500 out of 700 leaves 200, and the label shows the same saved value.
        Assert.Equal(200, Money);
        Assert.Equal("200", Text("Canvas/MainPanel/MoneyLabel").Trim());
        Assert.True(Active(Garage + "PlayBTN"));
        Assert.Equal("shopSuccess", Clip("ShopSuccess").name);

        Launch();
        Assert.Equal("Blizzard", Text(Garage + "CarName"));
        Assert.False(Active(Garage + "LockIcon"));
    }

    [Fact]
    public void BuyingACarWithTooLittleMoneyOffersMoneyInstead()
    {
        Launch();
        // The starting money of 200 is below Blizzard's price of 500, so confirming ends in the
        // no-money window instead of a purchase.
        Do("click " + Garage + "NextCarBTN", "click " + Garage + "BuyCarBTN", "click Canvas/ConfirmWindow/ConfirmBTN");
        Assert.Equal(200, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("lockCar1"));
        Assert.Equal(1, Alpha("Canvas/NoMoneyWindow"));
        Assert.Equal("1000", Text("Canvas/NoMoneyWindow/MoneyOffer/ValueLabel"));

        Do("click Canvas/NoMoneyWindow/CloseBTN");
        Assert.Equal(0, Alpha("Canvas/NoMoneyWindow"));
    }

    [Fact]
    public void CancellingTheConfirmationBuysNothing()
    {
        Launch();
        PlayerPrefs.SetInt("money", 700);
        Do("click " + Garage + "NextCarBTN", "click " + Garage + "BuyCarBTN", "click Canvas/ConfirmWindow/CancelBTN");
        Assert.Equal(0, Alpha("Canvas/ConfirmWindow"));
        Assert.Equal(700, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("lockCar1"));
    }

    [Fact]
    public void AnUpgradeCostsAHundredTimesTheLevelAndRaisesIt()
    {
        Launch();
        PlayerPrefs.SetInt("money", 1000);
        // Armor starts at level 3, so the upgrade costs 3 * 100 = 300 and leaves 1000 - 300 = 700.
        // The next upgrade, at level 4, costs 400, with the bar at 0.4.
        Do("click Canvas/MainPanel/Upgrades/Armor/UpdateBTN");
        Assert.Equal(700, Money);
        Assert.Equal(4, PlayerPrefs.GetInt("carArmor0"));
        Assert.Equal("400", Text("Canvas/MainPanel/Upgrades/Armor/Price"));
        Assert.Equal(0.4f, Find("Canvas/MainPanel/Upgrades/Armor/Bar").GetComponent<Slider>().value, 3);
        Assert.Equal("700", Text("Canvas/MainPanel/MoneyLabel").Trim());
        Assert.Equal("upgradeOk", Clip("Other").name);

        Launch();
        Assert.Equal("400", Text("Canvas/MainPanel/Upgrades/Armor/Price"));
    }

    [Fact]
    public void AnUpgradeWithTooLittleMoneyOffersMoneyWithTheFailSound()
    {
        Launch();
        // 200 is below the 300 this upgrade costs, so the level stays at 3.
        Do("click Canvas/MainPanel/Upgrades/Armor/UpdateBTN");
        Assert.Equal(200, Money);
        Assert.Equal(3, PlayerPrefs.GetInt("carArmor0"));
        Assert.Equal(1, Alpha("Canvas/NoMoneyWindow"));
        Assert.Equal("upgradeFail", Clip("Other").name);
    }

    [Fact]
    public void UpgradesStopAtLevelTenAndALockedCarIgnoresThem()
    {
        Launch();
        PlayerPrefs.SetInt("money", 5000);
        PlayerPrefs.SetInt("carSpeed0", 10);
        // Level 10 is the top, so the click leaves both the level and the 5000 money unchanged.
        Do("click Canvas/MainPanel/Upgrades/Speed/UpdateBTN");
        Assert.Equal(10, PlayerPrefs.GetInt("carSpeed0"));
        Assert.Equal(5000, Money);

        // Car 1 is still locked, so its upgrade click changes nothing and opens no window either.
        Do("click " + Garage + "NextCarBTN", "click Canvas/MainPanel/Upgrades/Speed/UpdateBTN");
        Assert.Equal(2, PlayerPrefs.GetInt("carSpeed1"));
        Assert.Equal(5000, Money);
        Assert.Equal(0, Alpha("Canvas/NoMoneyWindow"));
    }
}
