// Starts the game as the host does (example/'s scenes and commands, unpaced) on fresh PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base class for every test class here. xUnit builds a new instance for each test, so each test
/// gets its own host and prefs file, and Dispose clears the shared static state afterwards.
/// </summary>
public abstract class Game : IDisposable
{
    /// <summary>
    /// A unique temp path for each instance. It is handed over through PLAYER_PREFS and deleted in
    /// Dispose.
    /// </summary>
    readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected readonly Host host = new Host(false);

    protected Game()
    {
        // Both variables are set before any Launch, so the first start already sees them. The
        // check URL names port 9 on the loopback address, so the check stays on this machine.
        Environment.SetEnvironmentVariable("PLAYER_PREFS", m_Prefs);
        Environment.SetEnvironmentVariable("INTERNET_CHECK_URL", "http://127.0.0.1:9/");
    }

    /// <summary>
    /// Can be called again within one test to start over on the same prefs file, which is how tests
    /// check what persists. Saving first writes any SetInt made since the last start, and the fixed
    /// seed repeats UnityEngine.Random's sequence on every start.
    /// </summary>
    protected void Launch()
    {
        PlayerPrefs.Save();
        UnityEngine.Random.InitState(7);
        host.Start();
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) host.Execute(c);
    }

    protected static void Wait(float seconds) => Engine.Run(seconds, false);

    /// <summary>
    /// Throws with the path instead of returning null, so a wrong path fails with the object's
    /// name.
    /// </summary>
    protected static GameObject Find(string path) => Host.Find(path) ?? throw new ArgumentException("no object " + path);

    protected static string Text(string path) => Find(path).GetComponent<Text>().text;

    protected static float Alpha(string path) => Find(path).GetComponent<CanvasGroup>().alpha;

    protected static int Money => PlayerPrefs.GetInt("money");

    protected static AudioClip Clip(string source) => Find("AudioController/" + source).GetComponent<AudioSource>().clip;

    // ---- the race ----

    // A race in level 1 with this car and weapon open and chosen, engines started.
    protected void Race(int car, int weapon)
    {
        Launch();
        // The first Launch writes the starting progress. These prefs are set after it and read by
        // the second Launch, so the race uses this car and weapon.
        PlayerPrefs.SetInt("lockCar" + car, 0);
        PlayerPrefs.SetInt("currentCar", car);
        PlayerPrefs.SetInt("lockWeapon" + weapon, 0);
        PlayerPrefs.SetInt("activeWeapon", weapon);
        Launch();
        StartRace();
        Wait(1);
    }

    protected void StartRace(int level = 0) => Do("click Canvas/MainPanel/Garage/PlayBTN", "click Canvas/LevelChange/Level" + level);

    protected static GameObject Player => Main3D.Instance.playerCar;

    protected static List<GameObject> Bots => Main3D.Instance.carsOnTrack.Where(c => c != null && c != Player).ToList();

    protected static T Of<T>(GameObject car) => car.GetComponent<T>();

    protected static void Park(GameObject car, Vector3 position, float yaw = 0)
    {
        Of<RCC_CarControllerV3>(car).speed = 0;
        Of<Rigidbody>(car).velocity = Vector3.zero;
        car.transform.position = position;
        car.transform.rotation = Quaternion.Euler(0, yaw, 0);
    }

    // The player at the origin facing +z with its engine on; one bot still at z, its guns off; the rest far away.
    protected static GameObject Duel(float z)
    {
        foreach (GameObject shot in Weapon.Instance.BarObject) shot.SetActive(false);
        foreach (RocketBullet rocket in UnityEngine.Object.FindObjectsOfType<RocketBullet>()) UnityEngine.Object.Destroy(rocket.gameObject);
        foreach (GameObject bot in Bots)
        {
            Of<RCC_CarControllerV3>(bot).KillEngine();
            Of<RCC_AICarController>(bot).enabled = false;
            Of<CarCharacteristics>(bot).DisableWeaponOnBot();
            // Bot i is parked at (200, 0, 200 + 10i); for example, the third bot goes to z 220.
            // This keeps the parked bots from overlapping.
            Park(bot, new Vector3(200, 0, 200 + 10 * Bots.IndexOf(bot)));
        }
        Park(Player, Vector3.zero);
        // Needs at least one bot; the first one is brought back in front of the player.
        Park(Bots[0], new Vector3(0, 0, z));
        return Bots[0];
    }

    // The player alone at the origin: every bot far away.
    protected static GameObject Alone()
    {
        GameObject bot = Duel(0);
        Park(bot, new Vector3(-200, 0, -200));
        return bot;
    }

    protected static float Armor(GameObject car) => Of<CarCharacteristics>(car).armor;

    public void Dispose()
    {
        Engine.Reset();
        // paid is static and some tests set it true, so it is cleared here to keep it from leaking
        // into the next test.
        UnityEngine.Purchasing.IAPButton.paid = false;
        File.Delete(m_Prefs);
    }
}
