/*
 * Covers the way into a race and its first moments: loading through LoadingScene, locked and open
 * levels, where cars stand, how upgrades, weapons and level set the cars up, and how keys, the
 * joystick and the autogas layout drive the player. Tests click through the main menu with
 * StartRace and then read Main3D.Instance, the cars' components and the HUD widgets. Level buttons
 * are indexed from 0 while scenes count from 1, so the Level0 button loads Level1. Wait advances
 * the engine so that driving, bot targets and HUD followers can be checked after time passes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceStartTests : Game
{
    [Fact]
    public void AnOpenLevelLoadsItsRaceThroughTheLoadingScene()
    {
        Launch();
        var scenes = new List<string>();
        Text percent = null;
        // Records each scene as it loads and grabs the percent label while LoadingScene is up,
        // because StartRace has already reached Level1 by the time it returns.
        UnityEngine.Events.UnityAction<Scene, LoadSceneMode> loaded = (scene, mode) =>
        {
            scenes.Add(scene.name);
            if (scene.name == "LoadingScene") percent = Find("Canvas/PercentLabel").GetComponent<Text>();
        };
        SceneManager.sceneLoaded += loaded;
        StartRace();
        // sceneLoaded is a static event, so the handler is removed before the asserts to keep it
        // out of later loads.
        SceneManager.sceneLoaded -= loaded;
        Assert.Equal(new[] { "LoadingScene", "Level1" }, scenes);
        Assert.Equal("100%", percent.text);
        Assert.Equal(0, PlayerPrefs.GetInt("activeLevel"));
        Assert.Equal(Characteristics.locationList.Desert, Characteristics.currentLocation);
    }

    [Fact]
    public void ALockedLevelLoadsNothingUntilItIsOpen()
    {
        Launch();
        Do("click Canvas/MainPanel/Garage/PlayBTN");
        Assert.True(Find("Canvas/LevelChange/Level1/Lock").activeSelf);
        Assert.False(Find("Canvas/LevelChange/Level0/Lock").activeSelf);
        Do("click Canvas/LevelChange/Level1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        PlayerPrefs.SetInt("lockLevel1", 0);
        Do("click Canvas/LevelChange/BackBTN", "click Canvas/MainPanel/Garage/PlayBTN");
        Assert.False(Find("Canvas/LevelChange/Level1/Lock").activeSelf);
        Do("click Canvas/LevelChange/Level1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("activeLevel"));
    }

    [Fact]
    public void ThePlayersUpgradedCarAndABotStandOnEveryStartPoint()
    {
        Launch();
        PlayerPrefs.SetInt("money", 1000);
        // One armor upgrade and weapon slot 1 are chosen before the race. The later asserts expect
        // them on the player's car: 1400 armor and health, and the big minigun.
        Do("click Canvas/MainPanel/Upgrades/Armor/UpdateBTN", "click Canvas/MainPanel/Weapons/WeaponItem(Clone)#1");
        StartRace();
        Assert.Equal("Car0(Clone)", Player.name);
        Assert.Equal(4, Bots.Count);
        List<Vector3> points = Main3D.Instance.startPos.Select(p => p.transform.position).ToList();
        // Every car stands on some start point, and 5 distinct positions for the player and 4 bots
        // mean that no two cars share a point.
        foreach (GameObject car in Main3D.Instance.carsOnTrack) Assert.Contains(car.transform.position, points);
        Assert.Equal(5, Main3D.Instance.carsOnTrack.Select(c => c.transform.position).Distinct().Count());
        GameObject start = Main3D.Instance.startPos.First(p => p.transform.position == Player.transform.position);
        Vector3 facing = start.GetComponent<StartPosition>().direction.transform.position - start.transform.position;
        // The player faces its start point's direction object to within one degree.
        Assert.True(Vector3.Angle(Player.transform.forward, facing) < 1);
        Assert.Equal(1400, Armor(Player));
        Wait(1);
        foreach (GameObject car in Main3D.Instance.carsOnTrack) Assert.True(Of<RCC_CarControllerV3>(car).engineRunning);

        Assert.Equal(1400, Of<Health>(Player).maxHealth);
        Assert.Equal(110, Of<RCC_CarControllerV3>(Player).maxspeed);
        Assert.Equal(Characteristics.weaponType.bigMinigun, Of<CarCharacteristics>(Player)._type);
        Assert.True(Of<CarCharacteristics>(Player).bigGun.activeSelf);
        Assert.Equal("gameMusic", Find("MusicObject").GetComponent<AudioSource>().clip.name);
    }

    [Theory]
    [InlineData(0, 500, 700, Characteristics.weaponType.Minigun)]
    [InlineData(1, 600, 800, Characteristics.weaponType.bigMinigun)]
    public void BotsGetArmorAndWeaponsByLevel(int level, float least, float most, Characteristics.weaponType strongest)
    {
        Launch();
        PlayerPrefs.SetInt("lockLevel1", 0);
        // Runs four races in a row on one launch; the range checks must hold for each bot in each
        // race.
        for (int race = 0; race < 4; race++)
        {
            StartRace(level);
            foreach (GameObject bot in Bots)
            {
                Assert.InRange(Armor(bot), least, most);
                Assert.Equal(Armor(bot), Of<Health>(bot).maxHealth);
                Assert.True(Of<CarCharacteristics>(bot).isBot);
                // InRange on the enum compares the underlying values, so any weapon from Minigun
                // up to the level's strongest passes.
                Assert.InRange(Of<CarCharacteristics>(bot)._type, Characteristics.weaponType.Minigun, strongest);
            }
            Do("click Canvas/HUD/PauseBTN", "click Canvas/SettingsWindow/MenuBTN");
        }
    }

    [Fact]
    public void KeysAndTheJoystickDriveThePlayerTheFireButtonShootsAndBotsChase()
    {
        Launch();
        StartRace();
        Wait(1);
        Vector3 from = Player.transform.position;
        // W is held for one second, and the car must move more than 5 units along its own forward,
        // within one degree.
        Do("key W down");
        Wait(1);
        Do("key W up");
        Vector3 moved = Player.transform.position - from;
        Assert.True(moved.magnitude > 5);
        Assert.True(Vector3.Angle(moved, Player.transform.forward) < 1);

        float yaw = Player.transform.eulerAngles.y;
        Do("key D down");
        Wait(0.5f);
        Do("key D up");
        // Mathf.DeltaAngle gives the signed shortest turn, so wrapping past 360 still counts;
        // holding D must turn the car right by more than 10 degrees.
        Assert.True(Mathf.DeltaAngle(yaw, Player.transform.eulerAngles.y) > 10);

        Do("press Canvas/HUD/ButtonControls/ShotBTN");
        Assert.True(ShotBTN.isPress);
        Do("release Canvas/HUD/ButtonControls/ShotBTN");
        Assert.False(ShotBTN.isPress);

        // Control0 picks the joystick layout, saved as activeControl 0, and the HUD and Dashboard
        // switch to its widgets.
        Do("click Canvas/HUD/PauseBTN", "click Canvas/SettingsWindow/Control0", "click Canvas/SettingsWindow/ResumeBTN");
        Assert.True(Controls.isJoistick);
        Assert.Equal(0, PlayerPrefs.GetInt("activeControl"));
        Assert.True(Find("Canvas/HUD/JoystickControls").activeSelf);
        Assert.False(Find("Canvas/HUD/ButtonControls").activeSelf);
        Assert.Same(Find("Canvas/HUD/JoystickControls/TimerLabel").GetComponent<Text>(), Dashboard.Instance.activeTimerLabel);
        yaw = Player.transform.eulerAngles.y;
        Do("drag Canvas/HUD/JoystickControls/Joystick 100 0");
        Assert.True(Mathf.DeltaAngle(yaw, Player.transform.eulerAngles.y) > 5);

        foreach (GameObject bot in Bots)
        {
            Assert.Equal(RCC_AICarController.AIType.ChasePlayer, Of<RCC_AICarController>(bot)._AIType);
            Assert.NotNull(Of<RCC_AICarController>(bot).targetChase);
            Assert.DoesNotContain(bot.transform.position, Main3D.Instance.startPos.Select(p => p.transform.position));
        }
    }

    [Fact]
    public void ABotThatReachesItsTargetPicksAnother()
    {
        Race(0, 0);
        // Duel leaves one bot 60 units ahead with its AI component off. The test parks the bot on
        // its chase target and expects a different target 1.5 seconds later.
        GameObject bot = Duel(60);
        Wait(1.5f);
        Transform target = Of<RCC_AICarController>(bot).targetChase;
        Park(bot, target.position);
        Wait(1.5f);
        Assert.NotSame(target, Of<RCC_AICarController>(bot).targetChase);
    }

    [Fact]
    public void TheControlTypeIsSavedAndChangeControlGoesToTheNextLayout()
    {
        Launch();
        PlayerPrefs.SetInt("activeControl", 0);
        StartRace();
        Assert.True(Find("Canvas/HUD/JoystickControls").activeSelf);
        Assert.NotNull(Joystick.Instance);
        // From layout 0, two ChangeControl clicks reach the autogas layout, which drops the
        // joystick instance and hands the shot button to the Dashboard.
        Do("click Canvas/HUD/PauseBTN", "click Canvas/SettingsWindow/ChangeControlBTN", "click Canvas/SettingsWindow/ChangeControlBTN");
        Assert.True(Find("Canvas/HUD/AutogasControls").activeSelf);
        Assert.True(Controls.autogas);
        Assert.Null(Joystick.Instance);
        Assert.Same(Find("Canvas/HUD/AutogasControls/ShotBTN").GetComponent<Button>(), Dashboard.Instance.activeShotButton);
        Vector3 from = Player.transform.position;
        Do("click Canvas/SettingsWindow/ResumeBTN");
        Wait(1);
        // Under autogas the car covers more than 5 units in a second with no key held.
        Assert.True(Vector3.Distance(from, Player.transform.position) > 5);
    }

    [Fact]
    public void TheDashboardMinimapAndRadarFollowThePlayer()
    {
        Launch();
        StartRace();
        Wait(1);
        Assert.Equal("01:30", Text("Canvas/HUD/ButtonControls/TimerLabel"));
        Assert.Equal("0", Text("Canvas/HUD/ButtonControls/KillsLabel"));
        Transform minimap = Find("MinimapCamera").transform;
        // The minimap camera sits 40 units above the player, looks straight down and turns with
        // the player's yaw.
        Assert.Equal(new Vector3(Player.transform.position.x, 40, Player.transform.position.z), minimap.position);
        Assert.Equal(90, minimap.eulerAngles.x, 1);
        Assert.Equal(Player.transform.eulerAngles.y, minimap.eulerAngles.y, 1);
        Transform radar = Find("Canvas/HUD/Radar/Spinner").transform;
        float turn = radar.eulerAngles.z;
        Wait(0.1f);
        // -18 degrees in 0.1 seconds means the spinner is expected to turn at -180 degrees per
        // second.
        Assert.Equal(-18, Mathf.DeltaAngle(turn, radar.eulerAngles.z), 1);
        Vector3 behind = Player.transform.position - RCC_Camera.Instance.transform.position;
        // The chase camera is behind the player: the flattened vector from the camera to the car
        // lies along the car's forward.
        Assert.True(Vector3.Angle(new Vector3(behind.x, 0, behind.z), Player.transform.forward) < 1);
    }
}
