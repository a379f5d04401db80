// The scenes, as the editor would have saved them: StartScene, LoadingScene, MainMenu and the race.
// Each builder makes its objects in the order they wake and start.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Maps scene names to builder methods for the Engine and builds the shared assets once.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Static, so repeated Host.Start calls never register the scenes twice.
        /// </summary>
        static bool s_Registered;

        // The assets and the scenes, once per process; each level's race scene comes from the level data.
        public static void Register()
        {
            if (s_Registered) return;
            s_Registered = true;
            // Inside the callback handed to Engine.BuildAssets, assets are built before prefabs.
            Engine.BuildAssets(() =>
            {
                Assets();
                Prefabs.Build();
            });
            Engine.RegisterScene("StartScene", Start);
            Engine.RegisterScene("LoadingScene", Loading);
            Engine.RegisterScene("MainMenu", Menu.Build);
            // A LevelInformationList must load from Resources under that name, or the cast or the
            // levelList access throws; every level's scene name maps to the same Race.Build.
            foreach (LevelInformation level in ((LevelInformationList)Resources.Load("LevelInformationList")).levelList)
                Engine.RegisterScene(level.sceneName, Race.Build);
        }

        static void Start()
        {
            // StartScene comes first; its Start sends the game to LoadingScene and on to MainMenu.
            new GameObject("StartScene", typeof(StartScene));
            var audio = new GameObject("AudioController").AddComponent<AudioController>();
            GameObject a = audio.gameObject;
            audio._soundMixer = A<AudioMixerGroup>("Sound");
            audio._engineMixer = A<AudioMixerGroup>("Engine");
            audio._musicMixer = A<AudioMixerGroup>("Music");
            // Five sources for one-shot sounds; only the weapon-change source gets a clip here,
            // weaponSwitch.
            audio.tap = Source(a, "Tap");
            audio.otherSoundSource = Source(a, "Other");
            audio.shopSuccessSource = Source(a, "ShopSuccess");
            audio.startSource = Source(a, "Start");
            audio.changeWeaponInGameSource = Source(a, "ChangeWeaponInGame", "weaponSwitch");
            audio.taps = List<AudioClip>(new[] { "tap0", "tap1" });
            audio.changeWeapons = List<AudioClip>(new[] { "weapon0", "weapon1" });
            audio.updateStateClips = List<AudioClip>(new[] { "upgradeOk", "upgradeFail" });
            audio.startClips = List<AudioClip>(new[] { "start0", "start1" });
            audio.dailySuccess = A<AudioClip>("daily");
            audio.shopSuccessClip = A<AudioClip>("shopSuccess");

            var music = new GameObject("MusicObject", typeof(AudioSource), typeof(MusicObject));
            // The music source loops; the menu and game clips are handed to MusicObject.
            music.GetComponent<AudioSource>().loop = true;
            music.GetComponent<MusicObject>().musicInMenu = A<AudioClip>("menuMusic");
            music.GetComponent<MusicObject>().musicInGame = A<AudioClip>("gameMusic");

            var checker = new GameObject("InternetChecker").AddComponent<InternetChecker>();
            // When INTERNET_CHECK_URL is set and not empty it replaces the checker's Server;
            // otherwise the component keeps its own value.
            string url = Environment.GetEnvironmentVariable("INTERNET_CHECK_URL");
            if (!string.IsNullOrEmpty(url)) checker.Server = url;
        }

        static void Loading()
        {
            GameObject canvas = Canvas();
            var loading = canvas.AddComponent<LoadingScene>();
            loading.spinner = Img(canvas, "Spinner", "spinner").gameObject;
            // Loader bar at (0, -200) with the percent text, starting at 0%, just below at (0,
            // -250).
            loading.loader = Bar(canvas, "Loader", 0, -200);
            loading.percentLabel = Label(canvas, "PercentLabel", "0%", 0, -250);
            loading.weaponsArray = List<Sprite>(Names("weaponIcon", 11));
        }
    }
}
