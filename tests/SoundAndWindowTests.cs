/*
 * Drives the running game through the shared Game harness and checks sound and menu behaviour:
 * music clip swaps and mixer fades around a race, mixer volumes across two launches, button
 * sounds, window visibility, idle animations, turning of the garage car view, and the internet
 * check. Each test starts with Launch and then advances engine time with Wait or Do. Do runs its
 * steps in the order given. Music and Mixer read live values on each call, so an assertion sees
 * the state at the moment it runs. The internet test runs a small local HTTP server on a
 * background thread and subscribes to the static InternetChecker.intReach event, which it must
 * remove again.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class SoundAndWindowTests : Game
{
    /// <summary>
    /// Looks up MusicObject on every access, so each read sees the clip playing at that moment and
    /// not one cached earlier.
    /// </summary>
    static AudioSource Music => Find("MusicObject").GetComponent<AudioSource>();

    /// <summary>
    /// Reads an exposed float from the AudioMixer that owns the named group asset. The result of
    /// GetFloat is ignored and the out value is returned as is.
    /// </summary>
    static float Mixer(string group, string parameter)
    {
        Engine.Asset<AudioMixerGroup>(group).audioMixer.GetFloat(parameter, out float value);
        return value;
    }

    [Fact]
    public void MusicIsSwappedWithFadesBetweenTheMenuAndTheRace()
    {
        Launch();
        Assert.Equal("menuMusic", Music.clip.name);
        Assert.True(Music.isPlaying);
        // The start sound is one of two variants, so either name passes.
        Assert.Contains(Clip("Start").name, new[] { "start0", "start1" });

        StartRace();
        // At 0.25 s into the race the fade-out is under way: the menu clip is still loaded and the
        // volume has dropped below the resting -10 dB.
        Wait(0.25f);
        Assert.Equal("menuMusic", Music.clip.name);
        Assert.True(Mixer("Music", "musicVolume") < -10);
        // By 1.25 s the clip has changed and the volume is back at -10 dB, to three decimal
        // places.
        Wait(1);
        Assert.Equal("gameMusic", Music.clip.name);
        Assert.Equal(-10, Mixer("Music", "musicVolume"), 3);

        // Pause first, because the settings window's menu button is the way back to the menu.
        Do("click Canvas/HUD/PauseBTN", "click Canvas/SettingsWindow/MenuBTN");
        Wait(1);
        Assert.Equal("menuMusic", Music.clip.name);
    }

    [Fact]
    public void MixersTakeTheSavedVolumesInDecibelsAndAnUnknownStateKeepsTheClip()
    {
        Launch();
        Assert.Equal(-80, Mixer("Sound", "soundVolume"));
        // Launching a second time gives a different mixer reading from the first launch: -80 dB
        // the first time, -10 dB the second.
        Launch();
        Assert.Equal(-10, Mixer("Sound", "soundVolume"), 3);
        Assert.Equal(5, AudioController.Instance.Volume(1), 3);

        AudioController.Instance.StopMenuMusic("toGame");
        Wait(1.1f);
        Assert.Equal("gameMusic", Music.clip.name);
        // A state string other than "toGame" leaves gameMusic in place and the volume at -10 dB,
        // as the asserts that follow check.
        AudioController.Instance.StopMenuMusic("elsewhere");
        Wait(1.1f);
        Assert.Equal("gameMusic", Music.clip.name);
        Assert.Equal(-10, Mixer("Music", "musicVolume"), 3);
    }

    [Fact]
    public void MenuButtonsPlayTheirSounds()
    {
        Launch();
        Do("click Canvas/MainPanel/Garage/NextCarBTN");
        Assert.True(Find("AudioController/Tap").GetComponent<AudioSource>().isPlaying);
        // The tap sound is one of two variants, so either name passes.
        Assert.Contains(Clip("Tap").name, new[] { "tap0", "tap1" });
        Do("click Canvas/MainPanel/DailyBTN");
        Assert.Equal("daily", Clip("Other").name);
        // The #1 suffix selects a second WeaponItem clone, and it plays weapon0. The unsuffixed
        // clone clicked next plays weapon1.
        Do("click Canvas/DailyMain/CloseBTN", "click Canvas/MainPanel/Weapons/WeaponItem(Clone)#1");
        Assert.Equal("weapon0", Clip("Other").name);
        Do("click Canvas/MainPanel/Weapons/WeaponItem(Clone)");
        Assert.Equal("weapon1", Clip("Other").name);
    }

    [Theory]
    [InlineData("Canvas/MainPanel/ShopBTN", "Canvas/ShopPopup", "Canvas/ShopPopup/CloseBTN")]
    [InlineData("Canvas/MainPanel/SettingsBTN", "Canvas/Settings", "Canvas/Settings/CloseBTN")]
    [InlineData("Canvas/MainPanel/LeaderboardBTN", "Canvas/LeaderboardMain", "Canvas/LeaderboardMain/CloseBTN")]
    [InlineData("Canvas/MainPanel/DailyBTN", "Canvas/DailyMain", "Canvas/DailyMain/CloseBTN")]
    [InlineData("Canvas/MainPanel/NickBTN", "Canvas/NickName", "Canvas/NickName/DoneBTN")]
    [InlineData("Canvas/MainPanel/AddMoneyBTN", "Canvas/NoMoneyWindow", "Canvas/NoMoneyWindow/CloseBTN")]
    [InlineData("Canvas/LevelChange/InfoBTN", "Canvas/LevelPopup", "Canvas/LevelPopup/CloseBTN")]
    public void WindowsOpenAndCloseFromTheirButtons(string open, string window, string close)
    {
        Launch();
        // The LevelChange window's buttons are reachable only after Play has swapped the panels,
        // as the next test shows.
        if (open.StartsWith("Canvas/LevelChange")) Do("click Canvas/MainPanel/Garage/PlayBTN");
        Do("click " + open);
        // An alpha of 1 means the window is shown and 0 means it is hidden.
        Assert.Equal(1, Alpha(window));
        Do("click " + close);
        Assert.Equal(0, Alpha(window));
    }

    [Fact]
    public void ThePlayButtonSwapsTheMainPanelForTheLevelWindowAndBack()
    {
        Launch();
        Do("click Canvas/MainPanel/Garage/PlayBTN");
        Assert.Equal(0, Alpha("Canvas/MainPanel"));
        Assert.Equal(1, Alpha("Canvas/LevelChange"));
        Do("click Canvas/LevelChange/BackBTN");
        Assert.Equal(1, Alpha("Canvas/MainPanel"));
        Assert.Equal(0, Alpha("Canvas/LevelChange"));
    }

    [Fact]
    public void TheMenuButtonsAnimate()
    {
        Launch();
        Image shine = Find("Canvas/MainPanel/ShopBTN/Shine").GetComponent<Image>();
        Image spot = Find("Canvas/MainPanel/Garage/PlayBTN/Spot1").GetComponent<Image>();
        Transform backs = Find("Canvas/MainPanel/Garage/PlayBTN/Backs").transform;
        Image offer = Find("Canvas/NoAdsWindow/Image").GetComponent<Image>();
        // A quarter-second in, each alpha and scale must lie strictly inside its range, so the
        // animations are moving and not resting at an end value.
        Wait(0.25f);
        Assert.InRange(shine.color.a, 0.2f, 0.8f);
        Assert.InRange(spot.color.a, 0.1f, 0.7f);
        Assert.InRange(offer.color.a, 0.05f, 0.5f);
        Assert.InRange(backs.localScale.x, 1.01f, 1.09f);
        Wait(2);
        Transform light0 = Find("Canvas/MainPanel/Garage/PlayBTN/Light0").transform, light1 = Find("Canvas/MainPanel/Garage/PlayBTN/Light1").transform;
        // After 2 s at least one of the two lights has slid right of x = -500.
        Assert.True(light0.localPosition.x > -500 || light1.localPosition.x > -500);
    }

    [Fact]
    public void TheCarViewTurnsByItselfAndWithDrags()
    {
        Launch();
        Transform pivot = Find("Garage3D/CarPivot").transform;
        float yaw = pivot.eulerAngles.y;
        Wait(1);
        // Mathf.DeltaAngle(now, start) returns start minus now along the shorter way, so
        // wrap-around doesn't matter. A yaw that goes from 10° to 350° in one second gives
        // DeltaAngle(350, 10) = 20. That is 20° per second, to one decimal place.
        Assert.Equal(20, Mathf.DeltaAngle(pivot.eulerAngles.y, yaw), 1);

        yaw = pivot.eulerAngles.y;
        Do("drag Canvas/MainPanel/Garage/CarView 200 0");
        // A 200-pixel drag adds 95–110° of turn on top of the idle turning.
        Assert.InRange(Mathf.DeltaAngle(pivot.eulerAngles.y, yaw), 95, 110);

        Transform rig = Find("Garage3D/CameraRig").transform, podium = Find("Garage3D/Podium").transform;
        Do("drag Canvas/MainPanel/Garage/CameraView 300 0", "drag Canvas/MainPanel/Garage/PodiumView 300 0");
        // Both drags must move their targets away from 0: the camera rig by more than 5° of yaw,
        // the podium by more than 1° about z.
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(rig.eulerAngles.y, 0)) > 5);
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(podium.eulerAngles.z, 0)) > 1);
    }

    [Fact]
    public void TheInternetCheckSaysWhetherTheServerAnswers()
    {
        // Port 0 lets the OS pick a free loopback port. It is read back from LocalEndpoint on the
        // next line.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(() =>
        {
            try
            {
                // Answers every connection with a fixed "200 OK" whose body is "ok", then closes
                // the connection. After listener.Stop, AcceptTcpClient throws SocketException,
                // which ends the loop and the thread.
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        client.GetStream().Read(new byte[4096], 0, 4096);
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        client.GetStream().Write(reply, 0, reply.Length);
                    }
            }
            catch (SocketException) { }
        }) { IsBackground = true }.Start();
        // Sets INTERNET_CHECK_URL to the address of this local server.
        Environment.SetEnvironmentVariable("INTERNET_CHECK_URL", "http://127.0.0.1:" + port + "/");
        // Stays null until the event fires, so the wait loops can tell "no report yet" from
        // "reported false".
        bool? reported = null;
        InternetChecker.InternetReachability report = state => reported = state;
        InternetChecker.intReach += report;
        try
        {
            Launch();
            // Runs at most 50 frames of 0.1 s, about 5 s of engine time, stopping early once a
            // report arrives.
            for (int i = 0; i < 50 && reported == null; i++) Engine.Run(0.1f, true);
            Assert.True(reported);
            Assert.True(InternetChecker.internetState);

            listener.Stop();
            // With the server gone, a short cooldown brings the next check round quickly. The loop
            // then waits until the report is no longer true.
            InternetChecker.instance.updateStatusCooldown = 0.2f;
            for (int i = 0; i < 50 && reported == true; i++) Engine.Run(0.1f, true);
            Assert.False(reported);
            Assert.False(InternetChecker.internetState);
        }
        finally
        {
            // intReach is static, so the handler has to be removed here. Otherwise this closure
            // would keep receiving reports during later tests.
            InternetChecker.intReach -= report;
            listener.Stop();
        }
    }
}
