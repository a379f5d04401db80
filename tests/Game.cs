// Starts the game as the host does (example/'s scenes and commands, unpaced) on fresh PlayerPrefs.
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected readonly Host host = new Host(false);

    protected Game()
    {
        Environment.SetEnvironmentVariable("PLAYER_PREFS", m_Prefs);
        Environment.SetEnvironmentVariable("INTERNET_CHECK_URL", "http://127.0.0.1:9/");
    }

    protected void Launch()
    {
        PlayerPrefs.Save();
        host.Start();
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) host.Execute(c);
    }

    protected static void Wait(float seconds) => Engine.Run(seconds, false);

    protected static GameObject Find(string path) => Host.Find(path) ?? throw new ArgumentException("no object " + path);

    protected static string Text(string path) => Find(path).GetComponent<Text>().text;

    protected static int Money => PlayerPrefs.GetInt("money");

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(m_Prefs);
    }
}
