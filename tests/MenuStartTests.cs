/*
 * Checks the progress a first launch writes to empty prefs (200 money, the first car, weapons 0, 1
 * and 10 open, weapon 2 locked, only level 0 open) and that a second launch on the same prefs
 * keeps a changed money value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuStartTests : Game
{
    [Fact]
    public void FirstLaunchGivesTheStartingProgressAndALaterLaunchKeepsIt()
    {
        Launch();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(200, Money);
        Assert.Equal("Scorpion", Text("Canvas/MainPanel/Garage/CarName"));
        Assert.Equal("100", Text("Canvas/MainPanel/Upgrades/Speed/Price"));
        Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { PlayerPrefs.GetInt("lockWeapon0"), PlayerPrefs.GetInt("lockWeapon1"), PlayerPrefs.GetInt("lockWeapon2"), PlayerPrefs.GetInt("lockWeapon10") });
        Assert.False(LevelDataManager.Instance.IsLockLevel(0));
        Assert.True(LevelDataManager.Instance.IsLockLevel(1));
        Assert.Equal(11, Find("Canvas/MainPanel/Weapons").transform.childCount);

        PlayerPrefs.SetInt("money", 777);
        Launch();
        Assert.Equal(777, Money);
        Assert.Equal("777", Text("Canvas/MainPanel/MoneyLabel").Trim());
    }
}
