// Helpers that put objects together as the editor would have saved them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static class Build
    {
        /// <summary>
        /// Looks up a registered asset by name. A null result throws an ArgumentException that
        /// names the asset, so a missing asset stops the build at once and no field is left empty.
        /// Assets must register every name before any lookup.
        /// </summary>
        public static T A<T>(string name) where T : UnityEngine.Object
        {
            T asset = Engine.Asset<T>(name);
            if (asset == null) throw new ArgumentException("no asset " + name);
            return asset;
        }

        /// <summary>
        /// Resolves each name through A in order, so the list keeps the order of names. One missing
        /// name throws before any list is returned.
        /// </summary>
        public static List<T> List<T>(IEnumerable<string> names) where T : UnityEngine.Object
        {
            var list = new List<T>();
            foreach (string n in names) list.Add(A<T>(n));
            return list;
        }

        /// <summary>
        /// Appends 0 to count-1 to the prefix: Names("fire", 3) gives fire0, fire1 and fire2. A
        /// count of zero or less gives an empty list.
        /// </summary>
        public static List<string> Names(string prefix, int count)
        {
            var names = new List<string>();
            for (int i = 0; i < count; i++) names.Add(prefix + i);
            return names;
        }

        // A private [SerializeField] field, set as the inspector would.
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

        /// <summary>
        /// SetParent with worldPositionStays false keeps the new object's local transform, so the
        /// position set next is relative to the parent. Child(car, "Muzzle", 0, 1, 2.8f) sits 1 up
        /// and 2.8 ahead of car.
        /// </summary>
        public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0, float z = 0) where T : Component =>
            Child(parent, name, x, y, z).AddComponent<T>();

        /// <summary>
        /// A null clip leaves the source without a clip. A clip name that isn't registered throws
        /// through A.
        /// </summary>
        public static AudioSource Source(GameObject parent, string name, string clip = null)
        {
            var s = Add<AudioSource>(parent, name);
            if (clip != null) s.clip = A<AudioClip>(clip);
            return s;
        }

        public static ParticleSystem Particles(GameObject parent, string name)
        {
            var p = Add<ParticleSystem>(parent, name);
            // Emission starts off, so the system emits nothing until its owner turns emission on.
            p.emissionEnabled = false;
            return p;
        }

        /// <summary>
        /// Sets the box, the trigger flag and the enabled state. Passing enabled false adds the
        /// collider switched off, which is how the blade and flame colliders are built.
        /// </summary>
        public static T Box<T>(GameObject go, Vector3 center, Vector3 size, bool trigger, bool enabled = true) where T : Collider
        {
            var c = go.AddComponent<T>();
            c.center = center;
            c.size = size;
            c.isTrigger = trigger;
            c.enabled = enabled;
            return c;
        }

        // ---- UI: objects with a RectTransform, placed in screen pixels ----

        public static GameObject Node(GameObject parent, string name, float x = 0, float y = 0)
        {
            // Made with a RectTransform so it can take part in UI layout. A null parent leaves it
            // at the scene root, which is how Canvas uses it.
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static Text Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
        {
            var t = Node(parent, name, x, y).AddComponent<Text>();
            t.text = text;
            // Every label reads the MainFont asset, so Assets must have registered it first.
            t.font = A<Font>("MainFont");
            return t;
        }

        public static Image Img(GameObject parent, string name, string sprite = null, float x = 0, float y = 0)
        {
            var i = Node(parent, name, x, y).AddComponent<Image>();
            if (sprite != null) i.sprite = A<Sprite>(sprite);
            return i;
        }

        public static Button Btn(GameObject parent, string name, float x, float y, params UnityAction[] onClick)
        {
            // Every button uses the "button" sprite, and that image is its target graphic.
            var image = Img(parent, name, "button", x, y);
            var b = image.gameObject.AddComponent<Button>();
            b.image = image;
            // Each action becomes a persistent click listener in the order given, so Btn(...,
            // open, close) runs open before close.
            foreach (UnityAction a in onClick) b.onClick.AddPersistentListener(a);
            return b;
        }

        public static Button Btn<T>(GameObject parent, string name, float x, float y, UnityAction<T> onClick, T argument)
        {
            // Builds a button with no actions, then adds one listener that receives argument on
            // every click. Levels uses this to pass each level's index.
            Button b = Btn(parent, name, x, y);
            b.onClick.AddPersistentListener(onClick, argument);
            return b;
        }

        public static Slider Bar(GameObject parent, string name, float x = 0, float y = 0) => Node(parent, name, x, y).AddComponent<Slider>();

        public static T Popup<T>(GameObject parent, string name, bool visible = false) where T : PopupBase
        {
            GameObject go = Node(parent, name);
            var p = go.AddComponent<T>();
            // fadeManager is read back from the same object after AddComponent, so a CanvasGroup
            // must already be on it at this point.
            p.fadeManager = go.GetComponent<CanvasGroup>();
            p.m_IsVisible = visible;
            // The visible flag sets m_IsVisible, alpha to 1 or 0, and both interactable and
            // blocksRaycasts. A hidden popup therefore neither shows nor takes input.
            p.fadeManager.alpha = visible ? 1 : 0;
            p.fadeManager.interactable = p.fadeManager.blocksRaycasts = visible;
            return p;
        }

        public static CanvasGroup Group(GameObject parent, string name, float alpha = 0)
        {
            var g = Node(parent, name).AddComponent<CanvasGroup>();
            g.alpha = alpha;
            return g;
        }

        public static GameObject Canvas()
        {
            // Integer halves of the screen size put the root at the screen centre: 1920 by 1080
            // gives (960, 540), and odd sizes round down.
            GameObject canvas = Node(null, "Canvas", Screen.width / 2, Screen.height / 2);
            canvas.AddComponent<Canvas>();
            return canvas;
        }

        // ---- assets ----

        public static void Assets()
        {
            // Prefabs.Build and Menu.Build look up these names, so this must run before either of
            // them.
            Engine.RegisterAsset("MainFont", new Font());
            foreach (string s in new[] { "button", "panel", "lock", "defaultSlot", "activeSlot", "lockSlot", "aimDefault", "aimCaptured", "spinner", "icon" })
                Engine.RegisterAsset(s, new Sprite());
            // Registers weaponIcon0 to weaponIcon10, the eleven icons the weapon panel lists.
            foreach (string s in Names("weaponIcon", 11)) Engine.RegisterAsset(s, new Sprite());
            Clip("menuMusic", 120);
            Clip("gameMusic", 150);
            foreach (string c in new[] { "tap0", "tap1", "weapon0", "weapon1", "upgradeOk", "upgradeFail", "start0", "start1", "daily", "shopSuccess",
                "weaponSwitch", "gunShot", "rocket0", "rocket1", "shotgun0", "shotgun1", "mine", "metal0", "sand0", "stone0", "hammer" })
                Clip(c, 0.5f);
            foreach (string c in Names("fire", 6)) Clip(c, 1);
            Engine.RegisterAsset("Paint", new Material());
            Engine.RegisterAsset("Black", new Material { color = new Color(0, 0, 0) });
            foreach (string mixer in new[] { "Sound", "Music", "Engine" })
                Engine.RegisterAsset(mixer, new AudioMixerGroup { audioMixer = new AudioMixer { name = mixer + "Mixer" } });
        }

        /// <summary>
        /// Creates a silent mono clip at 44100 Hz. The sample count is seconds times the rate, cut
        /// to an int: 0.5 s gives 22050 samples and 120 s gives 5292000.
        /// </summary>
        static void Clip(string name, float seconds) => Engine.RegisterAsset(name, AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false));
    }
}
