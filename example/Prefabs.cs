// The prefabs, as the editor would have saved them: effects, bullets, rockets, mines, pickups, the
// menu's weapon slot, and per car a menu prefab and a game prefab (bots too).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using static Example.Build;

namespace Example
{
    static class Prefabs
    {
        /// <summary>
        /// Cars counts the player cars, built as MenuCar0 to MenuCar7 and Car0 to Car7. Bots counts
        /// Bot0 to Bot2.
        /// </summary>
        public static readonly int Cars = 8, Bots = 3;

        static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name, components);
            // The object is registered under its own name, so later A<GameObject>(name) calls in
            // this file and in Menu find it.
            Engine.RegisterAsset(name, go);
            return go;
        }

        static void Effect(string name, float seconds)
        {
            GameObject go = Prefab(name, typeof(AudioSource), typeof(TimedObjectDestructor));
            // m_TimeOut is set by reflection. The boxed float must match the field's type, or
            // SetValue throws.
            Set(go.GetComponent<TimedObjectDestructor>(), "m_TimeOut", seconds);
        }

        /// <summary>
        /// Each prefab is built before anything that looks it up. The effects come before Bullet,
        /// and Bullet, the rockets, Mine and HealthBar come before the cars. Build.Assets must have
        /// run first for the sprites, clips and materials.
        /// </summary>
        public static void Build()
        {
            Effect("Spark", 1);
            Effect("Explosion", 2);
            Effect("Smoke", 10);
            Effect("Flash", 3);

            var b = Prefab("Bullet").AddComponent<bullet>();
            Box<BoxCollider>(b.gameObject, Vector3.zero, new Vector3(0.2f, 0.2f, 0.6f), true);
            b.timeToLiveBullet = 2;
            // All three impact effects share the Spark prefab.
            b.spark = b.sparkInpactSand = b.sparkInpactStone = A<GameObject>("Spark");
            b.metallSoundsSparks = List<AudioClip>(new[] { "metal0" });
            b.sandSoundsSparks = List<AudioClip>(new[] { "sand0" });
            b.stoneSoundsSparks = List<AudioClip>(new[] { "stone0" });

            foreach (string name in new[] { "Rocket", "GuidedRocket" })
            {
                GameObject rocket = Prefab(name, typeof(RocketBullet));
                Box<BoxCollider>(rocket, Vector3.zero, new Vector3(0.4f, 0.4f, 1), true);
                // Both rockets share RocketBullet and the same box; only the guided one adds
                // csGuidedMissile.
                if (name == "GuidedRocket") rocket.AddComponent<csGuidedMissile>();
            }
            Box<BoxCollider>(Prefab("Mine", typeof(MineObject)), Vector3.zero, new Vector3(1.5f, 1, 1.5f), true);

            GameObject bar = Prefab("HealthBar", typeof(RectTransform), typeof(Image));
            Img(bar, "health");

            GameObject pickup = Prefab("HealthPickup");
            // HealthRecovery sits on a child named Pickup, not on the prefab root. Its trigger box
            // and its Model child are on that child too.
            var recovery = Add<HealthRecovery>(pickup, "Pickup");
            recovery.root = Child(recovery.gameObject, "Model");
            Box<BoxCollider>(recovery.gameObject, Vector3.zero, new Vector3(2, 2, 2), true);

            var sliderItem = Prefab("WeaponSliderItem", typeof(RectTransform), typeof(WeaponSliderItem)).GetComponent<WeaponSliderItem>();
            sliderItem.back = sliderItem.gameObject.AddComponent<Image>();
            sliderItem.currentImage = Img(sliderItem.gameObject, "Icon");

            WeaponSlot();
            // Car i gets special kind i, so cars 0 to 7 reach every case of Special, including
            // default.
            for (int i = 0; i < Cars; i++)
            {
                MenuCar(i);
                Car("Car" + i, false, i);
            }
            // Every bot uses kind 6, the SpecialCar8 case.
            for (int i = 0; i < Bots; i++) Car("Bot" + i, true, 6);
        }

        // One slot of the menu's weapon grid (MainMenu.weaponScrollItemPrfab).
        static void WeaponSlot()
        {
            GameObject slot = Prefab("WeaponItem", typeof(RectTransform));
            var image = slot.AddComponent<Image>();
            // The root carries the image, the button that uses it as its graphic, and the
            // WeaponItem whose Click the button calls.
            var button = slot.AddComponent<Button>();
            var item = slot.AddComponent<WeaponItem>();
            button.image = image;
            button.onClick.AddPersistentListener(item.Click);
            Img(slot, "weaponImage");
            item.icon = Img(slot, "Icon", "icon").gameObject;
            item.lockItem = Node(slot, "LockItem");
            item.lockIcon = Img(item.lockItem, "LockIcon", "lock").gameObject;
            item.priceLabel = Label(item.lockItem, "PriceLabel");
            item.lockedLabel = Label(item.lockItem, "LockedLabel");
        }

        static void MenuCar(int i)
        {
            var car = Prefab("MenuCar" + i, typeof(CarInMenu)).GetComponent<CarInMenu>();
            Child(car.gameObject, "Body");
            car.weapons = new List<GameObject>();
            // Creates eleven inactive models, Weapon0 to Weapon10, one per weapon index, matching
            // the eleven weapon icons.
            foreach (string w in Names("Weapon", 11))
            {
                GameObject model = Child(car.gameObject, w);
                model.SetActive(false);
                car.weapons.Add(model);
            }
        }

        // ---- game cars ----

        static T Gun<T>(CarCharacteristics car, string name, string bullet, float speedAttack, float speedBullet, float damage) where T : Gun
        {
            // Each gun is an inactive child of the car, so the prefab starts with no weapon shown.
            GameObject go = Child(car.gameObject, name);
            go.SetActive(false);
            var gun = go.AddComponent<T>();
            // A null bullet leaves bulletPrefab unset for guns that fire no projectile.
            if (bullet != null) gun.bulletPrefab = A<GameObject>(bullet);
            gun.speedAttack = speedAttack;
            gun.speedBullet = speedBullet;
            gun.damageBullet = damage;
            // Both points are local to the gun. The start is 2.8 ahead and 1 up, and the end is 14
            // ahead at the same height.
            gun.bulletStartFirstPosition = Child(go, "Muzzle", 0, 1, 2.8f).transform;
            gun.bulletEndFirstPosition = Child(go, "MuzzleEnd", 0, 1, 14).transform;
            gun.curentFlashes = Child(go, "Flash");
            gun.curentFlashes.SetActive(false);
            // Every gun gets a source with the gunShot clip, whatever it fires.
            gun.soundEffect = Source(go, "Sound", "gunShot");
            return gun;
        }

        // A trigger part that hurts while the fire button is held (blade, hammer, drill, flame).
        static GameObject Blade(Gun gun, string name, float z = 3.2f)
        {
            // The part sits 0.7 up and z ahead of the gun. Its mesh collider is added as a
            // disabled trigger.
            GameObject blade = Child(gun.gameObject, name, 0, 0.7f, z);
            Box<MeshCollider>(blade, Vector3.zero, new Vector3(2, 1.2f, 2), true, false);
            return blade;
        }

        static void Flames(Gun gun, out ParticleSystem f0, out ParticleSystem f1, out ParticleSystem f2, out ParticleSystem f3, out GameObject collider, out AudioSource source, out List<AudioClip> clips)
        {
            f0 = Particles(gun.gameObject, "Fire0");
            f1 = Particles(gun.gameObject, "Fire1");
            f2 = Particles(gun.gameObject, "Fire2");
            f3 = Particles(gun.gameObject, "Fire3");
            collider = Child(gun.gameObject, "FireCollider");
            collider.AddComponent<FireCollider>();
            // The trigger box is centred 5.5 ahead and is 7 long, so it spans from 2 to 9 ahead of
            // the gun. It starts disabled.
            Box<BoxCollider>(collider, new Vector3(0, 1, 5.5f), new Vector3(2.5f, 2, 7), true, false);
            source = Source(gun.gameObject, "FireSound");
            // The clips are fire0 to fire5.
            clips = List<AudioClip>(Names("fire", 6));
        }

        static void Rockets(Gun gun, out List<AudioClip> clips, out AudioSource source)
        {
            clips = List<AudioClip>(new[] { "rocket0", "rocket1" });
            source = Source(gun.gameObject, "RocketSound");
        }

        static void Car(string name, bool bot, int special)
        {
            // Player cars and bots get the same components. They differ only in the collider tag
            // and the special kind.
            GameObject go = Prefab(name, typeof(Rigidbody), typeof(CarCharacteristics), typeof(Health), typeof(RCC_CarControllerV3));
            var rb = go.GetComponent<Rigidbody>();
            rb.mass = 1000;
            rb.drag = 2;
            var car = go.GetComponent<CarCharacteristics>();
            var health = go.GetComponent<Health>();
            health.carMesh = Add<MeshRenderer>(go, "Body");
            health.carMesh.material = A<Material>("Paint");
            health.blackMaterial = A<Material>("Black");
            health.sliderHealthPrefab = A<GameObject>("HealthBar");
            health.ExplosionEffect = A<GameObject>("Explosion").transform;
            health.SmokeEffect = A<GameObject>("Smoke").transform;
            Child(go, "Navigator");
            Child(go, "Wheel Models");
            Child(go, "Wheel Colliders");
            GameObject body = Child(go, "Collider");
            // Bots are tagged "enemie" and player cars "Player", spelled as written.
            body.tag = bot ? "enemie" : "Player";
            // A solid, non-trigger box 2 wide, 1.5 high and 4.4 long. It is lifted 0.75, so its
            // bottom sits at the car's origin.
            Box<BoxCollider>(body, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.4f), false);
            // FindParent points the collider object back to the car root.
            body.AddComponent<FindParent>()._parent = go;
            body.AddComponent<MeshRenderer>();
            car.redSphere = Child(go, "RedSphere", 0, 3, 0);
            car.redSphere.SetActive(false);
            car.spark = A<GameObject>("Spark");

            // After the bullet name, the arguments are speedAttack, speedBullet and damageBullet
            // in that order; the minigun gets 0.1, 150 and 8.
            car.minigun = Gun<Minigun>(car, "Minigun", "Bullet", 0.1f, 150, 8).gameObject;
            car.bigGun = Gun<BigGun>(car, "BigGun", "Bullet", 0.3f, 150, 30).gameObject;
            var rocket1 = Gun<Rocket1Gun>(car, "Rocket1", "Rocket", 1.5f, 60, 120);
            // The out arguments write the clips and source straight into the gun's own fields.
            Rockets(rocket1, out rocket1.rocketClips, out rocket1.rocketSource);
            car.rocket1 = rocket1.gameObject;
            // The firegun has no bullet and zeros for all three stats; its parts come from Flames.
            var fire = Gun<Firegun>(car, "Firegun", null, 0, 0, 0);
            Flames(fire, out fire.fire, out fire.fire1, out fire.fire2, out fire.fire3, out fire.fireCollider, out fire.firegunSource, out fire.firegunClips);
            car.firegun = fire.gameObject;
            var saw = Gun<Saw>(car, "Saw", null, 0, 0, 1.5f);
            saw.saw = Blade(saw, "Blade");
            // The blade also gets a SawSpecial tied to this car.
            Cutter(saw.saw, go);
            car.Saw = saw.gameObject;
            var machinegun = Gun<Machinegun>(car, "Machinegun", "Bullet", 0.05f, 150, 5);
            machinegun.muzzle = Child(machinegun.gameObject, "Barrel");
            car.machinegun = machinegun.gameObject;
            var jackhammer = Gun<Jackhammer>(car, "Jackhammer", null, 0, 0, 60);
            jackhammer.hammer = Blade(jackhammer, "Hammer");
            // JackhammerObject is tied to the car root through _parent and gets its own sparks and
            // hammer sound.
            var hammer = jackhammer.hammer.AddComponent<JackhammerObject>();
            hammer._parent = go;
            hammer.sparks = Particles(jackhammer.hammer, "Sparks");
            hammer.soundEffect = Source(jackhammer.hammer, "HammerSound", "hammer");
            car.Jackhammer = jackhammer.gameObject;
            var rpk = Gun<RPK>(car, "RPK", "Rocket", 0.4f, 60, 90);
            Rockets(rpk, out rpk.rocketClips, out rpk.rocketSource);
            // RPK has three extra muzzles: 0.5 right, 0.5 left, and 0.5 above the first one.
            rpk.bulletStartSecondPosition = Child(rpk.gameObject, "Muzzle2", 0.5f, 1, 2.8f).transform;
            rpk.bulletStartThirdPosition = Child(rpk.gameObject, "Muzzle3", -0.5f, 1, 2.8f).transform;
            rpk.bulletStartFourPosition = Child(rpk.gameObject, "Muzzle4", 0, 1.5f, 2.8f).transform;
            car.rpk = rpk.gameObject;
            var mine = Gun<Mine>(car, "TNT", "Mine", 1.5f, 0, 200);
            // Moves the mine's muzzle behind the car, 3.4 back and 0.3 up.
            mine.bulletStartFirstPosition.localPosition = new Vector3(0, 0.3f, -3.4f);
            mine.mineSound = Source(mine.gameObject, "MineSound");
            mine.mineSoundClip = A<AudioClip>("mine");
            car.tnt = mine.gameObject;
            var guided = Gun<SelfGuidedWeapon>(car, "SelfGuidedRocket", "GuidedRocket", 1, 40, 250);
            Rockets(guided, out guided.rocketClips, out guided.rocketSource);
            car.selfGuidedRocket = guided.gameObject;
            car.specialWeapon = Special(car, special);
        }

        // A blade that cuts while it touches a car: SawSpecial, as the hand saws are made.
        static void Cutter(GameObject blade, GameObject car)
        {
            var saw = blade.AddComponent<SawSpecial>();
            saw._parent = car;
            saw.sparks = Particles(blade, "Sparks");
        }

        // Weapon 10: the car's own special, one kind per car.
        static GameObject Special(CarCharacteristics car, int kind)
        {
            // Indexed by kind, so kind must be 0 to 7. A larger value reaches the default case but
            // then throws when damage[kind] is read.
            float[] damage = { 1, 0, 2, 2, 12, 10, 0, 1.2f };
            Gun gun;
            switch (kind)
            {
                case 0:
                    // Kind 0 and the default kind are both flame specials built by Flames.
                    var s1 = Gun<SpecialCar1>(car, "Special", null, 0, 0, 0);
                    Flames(s1, out s1.fire, out s1.fire1, out s1.fire2, out s1.fire3, out s1.fireCollider, out s1.firegunSource, out s1.firegunClips);
                    gun = s1;
                    break;
                case 1:
                    var s2 = Gun<SpecialCar2>(car, "Special", null, 0, 0, 0);
                    s2.flashPrefab = A<GameObject>("Flash");
                    gun = s2;
                    break;
                case 2:
                    var s3 = Gun<SpecialCar3>(car, "Special", null, 0, 0, 0);
                    s3.drill = Blade(s3, "Drill");
                    var drill = s3.drill.AddComponent<Drill>();
                    drill._parent = car.gameObject;
                    drill.sparks = Particles(s3.drill, "Sparks");
                    gun = s3;
                    break;
                case 3:
                    var s4 = Gun<SpecialCar4>(car, "Special", null, 0, 0, 0);
                    // The roots sit 1.2 to each side. Each saw is reparented with
                    // worldPositionStays false, so its local (0, 0.7, 3.2) is taken relative to
                    // its root, and the left saw ends at (-1.2, 0.7, 3.2) from the gun.
                    s4.sawRootLeft = Child(s4.gameObject, "SawRootLeft", -1.2f, 0, 0);
                    s4.sawRootRight = Child(s4.gameObject, "SawRootRight", 1.2f, 0, 0);
                    s4.sawLeft = Blade(s4, "SawLeft");
                    s4.sawLeft.transform.SetParent(s4.sawRootLeft.transform, false);
                    s4.sawRight = Blade(s4, "SawRight");
                    s4.sawRight.transform.SetParent(s4.sawRootRight.transform, false);
                    Cutter(s4.sawLeft, car.gameObject);
                    Cutter(s4.sawRight, car.gameObject);
                    gun = s4;
                    break;
                case 4:
                    var s5 = Gun<SpecialCar5>(car, "Special", "Bullet", 1, 150, 12);
                    s5.dispersion = 5;
                    // The second muzzle and its end point are 0.6 to the right of the first.
                    s5.bulletStartSecondPosition = Child(s5.gameObject, "Muzzle2", 0.6f, 1, 2.8f).transform;
                    s5.bulletEndSecondPosition = Child(s5.gameObject, "MuzzleEnd2", 0.6f, 1, 14).transform;
                    s5.currentFlashes2 = Child(s5.gameObject, "Flash2");
                    s5.shotGunClips = List<AudioClip>(new[] { "shotgun0", "shotgun1" });
                    s5.shotGunSource = Source(s5.gameObject, "ShotgunSound");
                    gun = s5;
                    break;
                case 5:
                    var s7 = Gun<SpecialCar7>(car, "Special", "Bullet", 0.08f, 150, 10);
                    s7.bulletStartSecondPosition = Child(s7.gameObject, "Muzzle2", 0.6f, 1, 2.8f).transform;
                    s7.bulletEndSecondPosition = Child(s7.gameObject, "MuzzleEnd2", 0.6f, 1, 14).transform;
                    s7.currentFlashes2 = Child(s7.gameObject, "Flash2");
                    gun = s7;
                    break;
                case 6:
                    // Kind 6 adds nothing beyond the base gun.
                    gun = Gun<SpecialCar8>(car, "Special", null, 0, 0, 0);
                    break;
                default:
                    var s9 = Gun<SpecialCar9>(car, "Special", null, 0, 0, 0);
                    Flames(s9, out s9.fire, out s9.fire1, out s9.fire2, out s9.fire3, out s9.fireCollider, out s9.firegunSource, out s9.firegunClips);
                    gun = s9;
                    break;
            }
            // Every special gets a SpecialDamage value from the table: kind 4 gets 12, and kind 6,
            // used by all bots, gets 0.
            gun.gameObject.AddComponent<SpecialDamage>().specialDamage = damage[kind];
            return gun.gameObject;
        }
    }
}
