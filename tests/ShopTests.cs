/*
 * Checks the menu's weapon slots, the in-app shop, ads and the nickname window through clicks and
 * the resulting prefs, money and widgets. The static IAPButton.paid decides whether a store
 * purchase goes through, and Game.Dispose resets it: left false, the tests expect packs to be
 * refused; set true, they expect packs to pay out. The ad tests rely on a 90-second interstitial
 * interval, so they Wait 91 seconds to get past it. A second Launch within a test shows what was
 * saved.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    /// <summary>
    /// Slots are the cloned weapon items, addressed by the index after #.
    /// </summary>
    const string Slot = "Canvas/MainPanel/Weapons/WeaponItem(Clone)#";

    static bool Locked(int weapon) => Find(Slot + weapon).GetComponent<WeaponItem>().isLock;

    [Fact]
    public void AnOpenWeaponIsChosenAndALockedOneBought()
    {
        Launch();
        PlayerPrefs.SetInt("money", 1000);
        // Slot 1 is open on fresh prefs, so the click only selects it and shows that weapon on the
        // first car.
        Do("click " + Slot + "1");
        Assert.Equal(1, PlayerPrefs.GetInt("activeWeapon"));
        Assert.True(MainMenu.Instance.cars[0].weapons[1].activeSelf);
        Assert.False(MainMenu.Instance.cars[0].weapons[0].activeSelf);

        // Slot 6 is locked; buying it takes 500 (1000 - 500) and selects it, and its preview
        // appears in the garage.
        Do("click " + Slot + "6");
        Assert.Equal(500, Money);
        Assert.Equal(0, PlayerPrefs.GetInt("lockWeapon6"));
        Assert.False(Locked(6));
        Assert.Equal(6, PlayerPrefs.GetInt("activeWeapon"));
        Assert.True(Find("Garage3D/MinePreview").activeSelf);

        // Slot 9 costs more than the 500 left, so nothing is paid and the no-money window shows
        // the weapon offer.
        Do("click " + Slot + "9");
        Assert.Equal(500, Money);
        Assert.True(Locked(9));
        Assert.Equal(1, Alpha("Canvas/NoMoneyWindow"));
        Assert.True(Find("Canvas/NoMoneyWindow/WeaponOffer").activeSelf);
        Assert.False(Find("Canvas/NoMoneyWindow/MoneyOffer").activeSelf);

        Launch();
        Assert.False(Locked(6));
        Assert.True(Locked(9));
    }

    [Fact]
    public void TheStoreRefusesAPackAndAnInterstitialShowsInstead()
    {
        Launch();
        Wait(91);
        // paid is false, so neither pack pays. After the 91-second wait the test expects an
        // interstitial instead, seen as canShowBanner turning false.
        Do("click Canvas/MainPanel/ShopBTN", "click Canvas/ShopPopup/Money500", "click Canvas/ShopPopup/NoAds");
        Assert.Equal(200, Money);
        Assert.False(GoogleMobileAdsDemoScript.Instance.canShowBanner);
        Assert.False(Find("Canvas/ShopPopup/NoAds/Bought").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("disableAds"));
    }

    [Fact]
    public void ShopPacksPayMoneyAndTheBoughtOnesShowIt()
    {
        Launch();
        IAPButton.paid = true;
        Do("click Canvas/MainPanel/ShopBTN", "click Canvas/ShopPopup/Money500", "click Canvas/ShopPopup/Money1000");
        // 200 + 500 + 1000 = 1700, shown with a space between the thousands.
        Assert.Equal(1700, Money);
        Assert.Equal("1 700", Text("Canvas/MainPanel/MoneyLabel").Trim());

        Do("click Canvas/ShopPopup/AllWeapons");
        for (int i = 0; i < 10; i++) Assert.False(Locked(i));
        Assert.True(Find("Canvas/ShopPopup/AllWeapons/Bought").activeSelf);
        Assert.False(Find("Canvas/ShopPopup/AllWeapons").GetComponent<Button>().enabled);
        Assert.False(Find("Canvas/ShopPopup/NoAds/Bought").activeSelf);

        // NoAds bought on its own adds a 500 bonus: 1700 + 500 = 2200.
        Do("click Canvas/ShopPopup/NoAds");
        Assert.Equal(2200, Money);
        Assert.True(Find("Canvas/ShopPopup/NoAds/Bought").activeSelf);
    }

    [Fact]
    public void TheFullPackOpensEveryCarAndWeaponWithoutTheNoAdsBonus()
    {
        Launch();
        IAPButton.paid = true;
        Do("click Canvas/MainPanel/ShopBTN", "click Canvas/ShopPopup/FullPack");
        // The full pack leaves the money at 200 yet sets disableAds, and it marks NoAds as bought
        // too.
        Assert.Equal(200, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("disableAds"));
        foreach (CarInMenu car in MainMenu.Instance.cars) Assert.False(car.isLock);
        for (int i = 0; i < 8; i++) Assert.Equal(0, PlayerPrefs.GetInt("lockCar" + i));
        for (int i = 0; i < 10; i++) Assert.False(Locked(i));
        foreach (string item in new[] { "FullPack", "AllWeapons", "NoAds" })
            Assert.True(Find("Canvas/ShopPopup/" + item + "/Bought").activeSelf);
    }

    [Fact]
    public void TheNoAdsBonusIsPaidOnce()
    {
        Launch();
        // Two purchases with index 4 pay the 500 only once: 200 + 500 = 700.
        InappController.Instance.Buy(4);
        InappController.Instance.Buy(4);
        Assert.Equal(700, Money);
    }

    [Fact]
    public void AdsAreRequestedAtStartAndAnInterstitialShowsAtMostOnceIn90Seconds()
    {
        Launch();
        var ads = GoogleMobileAdsDemoScript.Instance;
        Assert.True(ads.bannerView.IsLoaded());
        Assert.True(ads.interstitial.IsLoaded());
        Do("click Canvas/MainPanel/NoAdsBTN");
        // Before 90 seconds have passed, the window does not open.
        Assert.Equal(0, Alpha("Canvas/NoAdsWindow"));

        Wait(91);
        Do("click Canvas/MainPanel/NoAdsBTN");
        Assert.Equal(1, Alpha("Canvas/NoAdsWindow"));
        Do("click Canvas/NoAdsWindow/CancelBTN");
        Assert.Equal(0, Alpha("Canvas/NoAdsWindow"));
        Assert.False(ads.canShowBanner);

        // 60 seconds after the last showing is still inside the interval, so the click shows
        // nothing; 31 more seconds, 91 in all, let banners show again.
        Wait(60);
        Do("click Canvas/MainPanel/NoAdsBTN");
        Assert.Equal(0, Alpha("Canvas/NoAdsWindow"));
        Wait(31);
        Assert.True(ads.canShowBanner);
    }

    [Fact]
    public void BuyingNoAdsEndsTheAdsAndALaterStartRequestsNone()
    {
        Launch();
        BannerView banner = GoogleMobileAdsDemoScript.Instance.bannerView;
        IAPButton.paid = true;
        Do("click Canvas/MainPanel/ShopBTN", "click Canvas/ShopPopup/NoAds");
        Assert.False(banner.IsLoaded());
        Assert.False(GoogleMobileAdsDemoScript.Instance.interstitial.IsLoaded());

        Launch();
        // Once disableAds is saved, a new start creates no banner view.
        Assert.Null(GoogleMobileAdsDemoScript.Instance.bannerView);
    }

    [Fact]
    public void ATypedNicknameAndTheChosenIconAreSavedAndShown()
    {
        Launch();
        Assert.Equal("Player", Text("Canvas/MainPanel/NickLabel"));
        // The type command fills the input with Racer, and Icon2 is chosen before Done saves both.
        Do("click Canvas/MainPanel/NickBTN", "type Canvas/NickName/Input Racer", "click Canvas/NickName/Icon2", "click Canvas/NickName/DoneBTN");
        Assert.Equal("Racer", Text("Canvas/MainPanel/NickLabel"));
        Assert.Equal(0, Alpha("Canvas/NickName"));
        Assert.True(Find("Canvas/NickName/Icon2/Chosen").activeSelf);
        Assert.False(Find("Canvas/NickName/Icon0/Chosen").activeSelf);

        Launch();
        Assert.Equal("Racer", Text("Canvas/MainPanel/NickLabel"));
        Assert.Equal("Racer", Find("Canvas/NickName/Input").GetComponent<InputField>().text);
        Assert.True(Find("Canvas/NickName/Icon2/Chosen").activeSelf);
    }
}
