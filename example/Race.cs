// A race scene: the arena (start points, walls, respawn zones, barrels, health points), the cameras
// and the HUD. Every level's scene is built the same way; the levels differ by their data.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Builds the race scene in code and wires the references its components need to each other.
    /// </summary>
    static class Race
    {
        public static void Build()
        {
            // The three manager objects are made first, so in waking order they come before the
            // arena, cameras and HUD.
            new GameObject("CarDataManager", typeof(CarDataManager));
            new GameObject("LevelDataManager", typeof(LevelDataManager));
            new GameObject("GoogleMobileAdsDemoScript", typeof(GoogleMobileAdsDemoScript));

            var arena = new GameObject("Arena");
            // Five start points 72° apart on a circle of radius 30 round the origin: point 0 at
            // (0, 0, 30), point 1 near (28.5, 0, 9.3); each Direction child is offset 5 units
            // along the unit vector toward the centre, (0, 0, -5) for point 0.
            for (int i = 0; i < 5; i++)
            {
                float angle = i * 72 * Mathf.Deg2Rad;
                var toCenter = new Vector3(-Mathf.Sin(angle), 0, -Mathf.Cos(angle));
                GameObject point = Child(arena, "StartPosition" + i, 30 * Mathf.Sin(angle), 0, 30 * Mathf.Cos(angle));
                point.tag = "startPosition";
                point.AddComponent<StartPosition>();
                Child(point, "Direction", toCenter.x * 5, 0, toCenter.z * 5);
            }
            // Four walls centred 90 units from the origin form a square; each is 180 long, 10 high
            // and 2 thick, so the long sides span -90 to 90.
            Box<BoxCollider>(Child(arena, "WallNorth", 0, 0, 90), Vector3.zero, new Vector3(180, 10, 2), true).gameObject.AddComponent<WallCollider>();
            Box<BoxCollider>(Child(arena, "WallSouth", 0, 0, -90), Vector3.zero, new Vector3(180, 10, 2), true).gameObject.AddComponent<WallCollider>();
            Box<BoxCollider>(Child(arena, "WallEast", 90, 0, 0), Vector3.zero, new Vector3(2, 10, 180), true).gameObject.AddComponent<WallCollider>();
            Box<BoxCollider>(Child(arena, "WallWest", -90, 0, 0), Vector3.zero, new Vector3(2, 10, 180), true).gameObject.AddComponent<WallCollider>();
            // The Water box, 16 by 4 by 16 at (60, 0, 60), carries RespawnObjects.
            Box<BoxCollider>(Child(arena, "Water", 60, 0, 60), Vector3.zero, new Vector3(16, 4, 16), true).gameObject.AddComponent<RespawnObjects>();
            for (int i = 0; i < 3; i++)
            {
                // Barrels stand at x = -40, 0 and 40 on z = -50; the box is raised by 0.75 with
                // height 1.5 so its bottom sits at the barrel's origin.
                GameObject barrel = Child(arena, "Barrel" + i, -40 + 40 * i, 0, -50);
                Box<BoxCollider>(barrel, new Vector3(0, 0.75f, 0), new Vector3(1, 1.5f, 1), false);
                barrel.AddComponent<ExplozionBarrel>().explosion = A<GameObject>("Explosion");
            }
            var healthPoints = Child(arena, "HealthSpawnPositions").AddComponent<HealthSpawnPositions>();
            healthPoints.healthPrefab = A<GameObject>("HealthPickup");
            healthPoints.healthPositionsList = new List<HealthPosition>();
            // Health points at x = -20, 0 and 20 on z = 10, listed in that order, as children of
            // the spawner.
            for (int i = 0; i < 3; i++)
                healthPoints.healthPositionsList.Add(Add<HealthPosition>(healthPoints.gameObject, "Point" + i, -20 + 20 * i, 0, 10));

            var rcc = new GameObject("RCCCamera").AddComponent<RCC_Camera>();
            // The 3D camera sits under RCCCamera/Pivot; Main3D follows the RCCCamera object while
            // Weapon gets the camera itself.
            Camera cam3D = Add<Camera>(Child(rcc.gameObject, "Pivot"), "Camera");
            var minimap = new GameObject("MinimapCamera", typeof(Camera), typeof(MinimapCamera)).GetComponent<Camera>();
            minimap.orthographic = true;
            // An orthographic size of 60 shows 120 world units from bottom to top.
            minimap.orthographicSize = 60;
            var cam2D = new GameObject("Camera2D").AddComponent<Camera>();
            cam2D.orthographic = true;
            // Size half the screen height and the camera at the screen centre make one world unit
            // one pixel, with world (0, 0) at the bottom-left corner; on a 1280 by 720 screen the
            // camera stands at (640, 360, -10).
            cam2D.orthographicSize = Screen.height / 2;
            cam2D.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, -10);
            // Neither draws the cars: they draw the UI layer.
            minimap.cullingMask = cam2D.cullingMask = 1 << 5;

            GameObject canvas = Canvas();
            // Dashboard gets the canvas, the 2D camera, a root for health bars and the player
            // health image, which has a child named health.
            var dashboard = canvas.AddComponent<Dashboard>();
            dashboard.mainCanvas = canvas.GetComponent<Canvas>();
            dashboard.mainCam2D = cam2D.gameObject;
            dashboard.healthRoot = Node(canvas, "HealthBars").transform;
            GameObject hud = Node(canvas, "HUD");
            dashboard.playerHealthSlider = Img(hud, "PlayerHealth", null, -450, 320).gameObject;
            Img(dashboard.playerHealthSlider, "health");

            var main = new GameObject("Main3D").AddComponent<Main3D>();
            main.FollowingCamera = rcc.gameObject;
            // enemieCars comes from Prefabs.Bots through the Names and List helpers; carsOnTrack
            // starts empty.
            main.enemieCars = List<GameObject>(Names("Bot", Prefabs.Bots));
            main.carsOnTrack = new List<GameObject>();
            var weapon = new GameObject("Weapon").AddComponent<Weapon>();
            // Weapon's mainRoot is its own object, and it gets both the 3D and the 2D camera.
            weapon.mainRoot = weapon.gameObject;
            weapon.mainCam3D = cam3D;
            weapon.mainCam2D = cam2D;
            new GameObject("Timer", typeof(Timer));

            var controls = Node(hud, "Controls").AddComponent<Controls>();
            // The list order is joystick, buttons, autogas; only the joystick layout gets the 2D
            // camera, which Layout needs before it adds a Joystick.
            controls.controlsList = new List<GameObject>
            {
                Layout(hud, "JoystickControls", typeControl.joisticLeft, cam2D),
                Layout(hud, "ButtonControls", typeControl.buttonsSimple, null),
                Layout(hud, "AutogasControls", typeControl.buttonAutogas, null)
            };

            var aim = Node(canvas, "AIMPosition").AddComponent<AIMPosition>();
            aim.root = Node(aim.gameObject, "Root");
            // The aim root starts inactive, with the default sprite on its Aim image and both
            // default and captured sprites kept on AIMPosition.
            aim.root.SetActive(false);
            aim.aim = Img(aim.root, "Aim", "aimDefault").gameObject;
            aim.deafaultTarget = A<Sprite>("aimDefault");
            aim.capturedTarget = A<Sprite>("aimCaptured");

            var slider = Node(hud, "WeaponSlider", 0, -300).AddComponent<WeaponSlider>();
            var snap = slider.gameObject.AddComponent<ScrollSnap>();
            slider.scrolSnap = snap;
            slider.scrollGO = slider.gameObject;
            // The slider's list root and the snap's pages are the same transform, List; page
            // changes reach ChangeWeapon and PlaySoundChangeWeapow as persistent listeners.
            slider.listRoot = snap.pages = Node(slider.gameObject, "List").transform;
            slider.weaponSliderItemPrefab = A<GameObject>("WeaponSliderItem").GetComponent<WeaponSliderItem>();
            // Eleven weapon icons, the same count the loading screen gets.
            slider.weaponsSprites = List<Sprite>(Names("weaponIcon", 11));
            snap.onPageChange.AddPersistentListener(slider.ChangeWeapon);
            snap.onPageChange.AddPersistentListener(slider.PlaySoundChangeWeapow);

            // Three popups hang off the canvas: OverGame, SettingsWindow and SpawnWindow.
            var over = Popup<OverGame>(canvas, "OverGame");
            OverGameWindow(over);
            var settings = Popup<SettingsWindow>(canvas, "SettingsWindow");
            settings.pauseLabel = Label(settings.gameObject, "PauseLabel", "", 0, 250);
            // The resume label is the Label child of ResumeBTN, and the change-control label below
            // is the Label child of ChangeControlBTN.
            settings.resumeLabel = Label(Btn(settings.gameObject, "ResumeBTN", 0, 100, settings.CloseSettings).gameObject, "Label");
            Btn(settings.gameObject, "RestartBTN", 0, 0, settings.Restart);
            Btn(settings.gameObject, "MenuBTN", 0, -100, settings.ToMenu);
            settings.changeControlLabel = Label(Btn(settings.gameObject, "ChangeControlBTN", 0, -200, controls.ChangeControl).gameObject, "Label");
            controls.changeBtns = new List<GameObject>();
            // ChangeControlOnPauseId handles the ids 0 and 1; the autogas layout is reached with ChangeControlBTN.
            for (int i = 0; i < 2; i++)
            {
                // Control0 at (-200, -280) and Control1 at (0, -280) each pass their own index to
                // ChangeControlOnPauseId, and the same index is stored in ControlTypeBTN._id.
                Button change = Btn<int>(settings.gameObject, "Control" + i, -200 + 200 * i, -280, controls.ChangeControlOnPauseId, i);
                change.gameObject.AddComponent<ControlTypeBTN>()._id = i;
                controls.changeBtns.Add(change.gameObject);
            }
            var spawn = Popup<SpawnWindow>(canvas, "SpawnWindow");
            GameObject s = spawn.gameObject;
            // Rows: title at y 250, kills at 150, deaths at 100, with info text on x -100 and
            // counts on x 100.
            spawn.spawnLabel = Label(s, "SpawnLabel", "", 0, 250);
            spawn.killInfoLabel = Label(s, "KillInfoLabel", "", -100, 150);
            spawn.killCountLabel = Label(s, "KillCountLabel", "", 100, 150);
            spawn.deathInfoLabel = Label(s, "DeathInfoLabel", "", -100, 100);
            spawn.deathcountLabel = Label(s, "DeathCountLabel", "", 100, 100);
            spawn.infoLabel = Label(Btn(s, "BackBTN", 0, -100, spawn.CloseWindow).gameObject, "Label");
            // This menu button calls Main3D.ToMenu, while the settings one calls
            // SettingsWindow.ToMenu.
            Btn(s, "MenuBTN", 0, -200, main.ToMenu);

            // HUD buttons along the top right, 80 apart: pause at x 600, spawn at 520, restart car
            // at 440.
            Btn(hud, "PauseBTN", 600, 320, settings.OpenSettings);
            Btn(hud, "SpawnBTN", 520, 320, spawn.OpenWindow);
            Btn(hud, "RestartCarBTN", 440, 320, dashboard.RestartCar);
            var radar = Node(hud, "Radar", 550, 200).AddComponent<Radar>();
            radar.spinner = Img(radar.gameObject, "Spinner").gameObject;
        }

        // One set of controls: its labels and fire button, and a joystick where it has one.
        static GameObject Layout(GameObject hud, string name, typeControl type, Camera cam2D)
        {
            GameObject layout = Node(hud, name);
            // Each layout starts inactive; showing one is left to the Controls and TypeControls
            // components.
            layout.SetActive(false);
            var controls = layout.AddComponent<TypeControls>();
            controls.currentTypeControl = type;
            controls.activeKillEnemiesLabel = Label(layout, "KillsLabel", "0", -300, 320);
            controls.activeTimerLabel = Label(layout, "TimerLabel", "", 0, 320);
            controls.shotButton = Btn(layout, "ShotBTN", 500, -250);
            controls.shotButton.gameObject.AddComponent<ShotBTN>();
            // Without a 2D camera the layout gets no joystick, as for the button and autogas
            // layouts.
            if (cam2D == null) return layout;
            // A 200 by 200 joystick image at (-450, -220) with Center and Stick children; it gets
            // its layout as parent and the 2D camera.
            var stick = Img(layout, "Joystick", null, -450, -220).gameObject.AddComponent<Joystick>();
            stick.myJoystick = stick.gameObject;
            ((RectTransform)stick.transform).sizeDelta = new Vector2(200, 200);
            stick._mainParent = layout;
            stick.cam = cam2D;
            stick.center = Node(stick.gameObject, "Center").transform;
            stick.stick = Img(stick.gameObject, "Stick").gameObject;
            return layout;
        }

        static void OverGameWindow(OverGame over)
        {
            // Rows inside Window: title at y 250, kills 150, time 100, bonus 50, money 0, buttons
            // at -150 and upgrade text at -250; each row puts its info label at x -100 and its
            // value at x 100, and the Time group's value label is named DeathsLabel, the name a
            // path must use.
            GameObject o = over.gameObject;
            over.window = Group(o, "Window");
            GameObject w = over.window.gameObject;
            over.titleLabel = Label(w, "TitleLabel", "", 0, 250);
            over.upgradeCarText = Label(w, "UpgradeCarText", "", 0, -250);
            over.kills = Group(w, "Kills");
            over.killInfoLabel = Label(over.kills.gameObject, "InfoLabel", "", -100, 150);
            over.killsLabel = Label(over.kills.gameObject, "KillsLabel", "", 100, 150);
            over.time = Group(w, "Time");
            over.deathInfoLabel = Label(over.time.gameObject, "InfoLabel", "", -100, 100);
            over.timeLabel = Label(over.time.gameObject, "DeathsLabel", "", 100, 100);
            over.bonus = Group(w, "Bonus");
            over.bonusInfoLabel = Label(over.bonus.gameObject, "InfoLabel", "", -100, 50);
            over.bonusLabel = Label(over.bonus.gameObject, "BonusLabel", "", 100, 50);
            over.money = Group(w, "Money");
            over.totalInfoLabel = Label(over.money.gameObject, "InfoLabel", "", -100, 0);
            over.moneyLabel = Label(over.money.gameObject, "MoneyLabel", "", 100, 0);
            over.btnsWidget = Group(w, "Buttons");
            Btn(over.btnsWidget.gameObject, "RestartBTN", -100, -150, over.ResartLevel);
            Btn(over.btnsWidget.gameObject, "MenuBTN", 100, -150, over.ToMenu);
        }
    }
}
