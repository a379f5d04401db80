/*
 * Plays level index 0 and checks what happens as a race ends or is paused, restarted or left.
 * EndRace forces the end by setting the kill counters and leaving one second on the timer, then
 * runs the engine past it, so the tests can read the results screen, the money and the level
 * locks. Other tests compare the HUD timer with Engine.Run(…, true): the timer moves while the
 * race runs and stays at 01:30 while the game is paused or the spawn window is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceEndTests : Game
{
    /// <summary>
    /// The timer label of the button layout, which these tests read on fresh prefs.
    /// </summary>
    const string Timer = "Canvas/HUD/ButtonControls/TimerLabel";

    // The race ends one real second later with this many kills by the player.
    void EndRace(int kills)
    {
        Dashboard.Instance.countEnemiesKill = Dashboard.Instance.countEnemiesKillInCurrentLevel = kills;
        global::Timer.Instance.timerValue = 1;
        // 1.2 seconds takes the timer from 1 past zero; three more seconds then pass before the
        // asserts read the results.
        Engine.Run(1.2f, true);
        Wait(3);
    }

    [Fact]
    public void TheTimerCountsDownMinutesAndSecondsInRealTime()
    {
        Launch();
        StartRace();
        Assert.Equal("01:30", Text(Timer));
        Engine.Run(2.1f, true);
        // 90 - 2.1 leaves 87.9 seconds, which shows as 01:28.
        Assert.Equal("01:28", Text(Timer));
    }

    [Fact]
    public void EnoughKillsPayTheBonusOpenTheNextLevelAndSayLevelComplete()
    {
        Launch();
        StartRace();
        EndRace(5);
        Assert.True(OverGame.isOverGame);
        Assert.Equal("Level complete", Text("Canvas/OverGame/Window/TitleLabel"));
        // 5 kills against the 3 the level needs, shown as kills/needed.
        Assert.Equal("5/3", Text("Canvas/OverGame/Window/Kills/KillsLabel"));
        Assert.Equal("150", Text("Canvas/OverGame/Window/Bonus/BonusLabel"));
        Assert.Equal("200", Text("Canvas/OverGame/Window/Money/MoneyLabel"));
        // The figures add up as 200 starting money + 50 for the race + 150 bonus = 400; the
        // window's money line shows the 200 earned.
        Assert.Equal(400, Money);
        Assert.Equal(1, Alpha("Canvas/OverGame"));
        Assert.Equal(1, Alpha("Canvas/OverGame/Window/Buttons"));
        Assert.False(LevelDataManager.Instance.IsLockLevel(1));
        Assert.True(LevelDataManager.Instance.IsPassedLevel(0));

        Do("click Canvas/OverGame/Window/Buttons/MenuBTN", "click Canvas/MainPanel/Garage/PlayBTN");
        Assert.False(Find("Canvas/LevelChange/Level1/Lock").activeSelf);
    }

    [Fact]
    public void TheBonusIsPaidOncePerLevel()
    {
        Launch();
        StartRace();
        EndRace(5);
        Do("click Canvas/OverGame/Window/Buttons/RestartBTN");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.False(OverGame.isOverGame);
        EndRace(5);
        Assert.Equal("0", Text("Canvas/OverGame/Window/Bonus/BonusLabel"));
        // The second race adds only its 50, making 400 + 50 = 450, and 5 kills still count as
        // complete.
        Assert.Equal(450, Money);
        Assert.Equal("Level complete", Text("Canvas/OverGame/Window/TitleLabel"));
    }

    [Fact]
    public void TooFewKillsPayOnlyTheRaceAndSayGameOver()
    {
        Launch();
        StartRace();
        EndRace(2);
        Assert.Equal("Game over", Text("Canvas/OverGame/Window/TitleLabel"));
        Assert.Equal("0", Text("Canvas/OverGame/Window/Bonus/BonusLabel"));
        // 200 + 50 for the race and no bonus, so level 1 stays locked.
        Assert.Equal(250, Money);
        Assert.True(LevelDataManager.Instance.IsLockLevel(1));
    }

    [Fact]
    public void PauseStopsTheTimerAndTimeAndResumeRestartAndMenuWork()
    {
        Launch();
        StartRace();
        Do("click Canvas/HUD/PauseBTN");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Alpha("Canvas/SettingsWindow"));
        Assert.Equal("Pause", Text("Canvas/SettingsWindow/PauseLabel"));
        Vector3 at = Player.transform.position;
        Engine.Run(1.5f, true);
        Assert.Equal("01:30", Text(Timer));
        Assert.Equal(at, Player.transform.position);

        Do("click Canvas/SettingsWindow/ResumeBTN");
        Assert.Equal(1, Time.timeScale);
        Engine.Run(1.1f, true);
        Assert.Equal("01:29", Text(Timer));

        Main3D race = Main3D.Instance;
        Do("click Canvas/HUD/PauseBTN", "click Canvas/SettingsWindow/RestartBTN");
        // A destroyed UnityEngine.Object compares equal to null, so the old Main3D testing false
        // shows that the scene was reloaded.
        Assert.False(race);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("01:30", Text(Timer));

        Do("click Canvas/HUD/PauseBTN", "click Canvas/SettingsWindow/MenuBTN");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Wait(1);
        Assert.Equal("menuMusic", Find("MusicObject").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void TheSpawnWindowHidesTheCarAndStopsTheTimerUntilItCloses()
    {
        Launch();
        StartRace();
        Wait(1);
        Do("click Canvas/HUD/SpawnBTN");
        Assert.False(Player.activeSelf);
        Assert.Equal("0", Text("Canvas/SpawnWindow/KillCountLabel"));
        Engine.Run(1.2f, true);
        // The timer holds at 01:30 while the spawn window is open; after Back, 1.1 seconds later
        // it shows 01:29.
        Assert.Equal("01:30", Text(Timer));

        Do("click Canvas/SpawnWindow/BackBTN");
        Assert.True(Player.activeSelf);
        Assert.True(Of<RCC_CarControllerV3>(Player).engineRunning);
        Assert.Equal(0, Alpha("Canvas/SpawnWindow"));
        Engine.Run(1.1f, true);
        Assert.Equal("01:29", Text(Timer));

        // Once the window is closed, its Menu button leaves the game in the level; only after the
        // window is opened again does the same click reach the main menu.
        Do("click Canvas/SpawnWindow/MenuBTN");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Do("click Canvas/HUD/SpawnBTN", "click Canvas/SpawnWindow/MenuBTN");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RestartCarPutsTheCarUprightAndStopsIt()
    {
        Launch();
        StartRace();
        Wait(1);
        Of<RCC_CarControllerV3>(Player).speed = 50;
        Player.transform.rotation = Quaternion.Euler(10, 40, 100);
        Do("click Canvas/HUD/RestartCarBTN");
        // Pitch and roll come back to within a degree of 0, and the speed of 50 drops to 2 or
        // less.
        Assert.Equal(0, Player.transform.eulerAngles.z, 1);
        Assert.Equal(0, Player.transform.eulerAngles.x, 1);
        Assert.InRange(Of<RCC_CarControllerV3>(Player).speed, 0, 2);
    }
}
