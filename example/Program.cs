// The host: it starts StartScene, then takes one command a line from standard input until it ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Keeps one game running for a console or a test: Start brings it to the first real scene, and
    /// each Execute turns one text command into key input, pointer events or printed state, then
    /// lets frames run so the effects show.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Static, so the sceneLoaded printer is added once per process even when Start runs again
        /// or a second Host is made; each extra subscription would print every scene name once
        /// more.
        /// </summary>
        static bool s_Printing;
        readonly bool m_Paced;

        // Paced: frames keep to real time, as on a phone; unpaced: as fast as they go (tests).
        public Host(bool paced) { m_Paced = paced; }

        /// <summary>
        /// Runs until standard input ends, when ReadLine returns null; PlayerPrefs are saved only
        /// after that.
        /// </summary>
        static void Main()
        {
            // Both the current thread and threads made later use the invariant culture, so printed
            // numbers and vectors use '.' as the decimal point whatever the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var host = new Host(true);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The command is echoed before its output, so a transcript shows each command next
                // to its result.
                Console.WriteLine("> " + line);
                host.Execute(line);
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Register builds assets and scenes only the first time, while Engine.Reset runs before
        /// the StartScene load on every call; Settle then runs frames until StartScene and
        /// LoadingScene have passed.
        /// </summary>
        public void Start()
        {
            Scenes.Register();
            Engine.Reset();
            if (!s_Printing) SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name);
            s_Printing = true;
            Engine.LoadScene("StartScene");
            Settle();
        }

        /// <summary>
        /// One game step of a sixtieth of a second; m_Paced decides whether the engine keeps to
        /// real time.
        /// </summary>
        void Frame() => Engine.Run(1 / 60f, m_Paced);

        // One frame, then on until a scene change is over and the new scene has started.
        public void Settle()
        {
            // The first frame always runs, even when nothing is loading.
            Frame();
            // At most 600 more frames, ten seconds of game time at 1/60 s, while a load is under
            // way or StartScene or LoadingScene is still active; when the limit is reached Settle
            // returns anyway and prints nothing.
            for (int i = 0; i < 600 && (Engine.Loading || SceneManager.GetActiveScene().name == "StartScene" || SceneManager.GetActiveScene().name == "LoadingScene"); i++)
                Frame();
            // One last frame after the condition clears, so the scene that became active gets a
            // frame of its own.
            Frame();
        }

        public void Execute(string line)
        {
            // At most three words: the command, a path and the rest, which keeps its inner spaces;
            // 'type Name hello world' gives the rest 'hello world'.
            string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line does nothing and prints nothing.
            if (w.Length == 0) return;
            string rest = w.Length > 2 ? w[2] : "";
            GameObject go;
            // Every case guards on the word count; a case whose guard fails falls out to the
            // unknown-command line below.
            switch (w[0])
            {
                case "screen" when w.Length == 1:
                    PrintScreen();
                    return;
                // The engine runs for the given time at the chosen pacing; Settle follows only
                // when a scene load is still under way at the end.
                case "wait" when w.Length == 2 && Number(w[1], out float seconds):
                    Engine.Run(seconds, m_Paced);
                    if (Engine.Loading) Settle();
                    return;
                // The key name is matched to KeyCode without regard to case, and the third word
                // must be exactly down or up, as in 'key Space down'.
                case "key" when w.Length == 3 && Enum.TryParse(w[1], true, out KeyCode key) && (rest == "down" || rest == "up"):
                    Input.SetKey(key, rest == "down");
                    Settle();
                    return;
                case "show" when w.Length == 2:
                    if (Found(w[1], out go)) Show(w[1], go);
                    return;
                // With only a path the text is set to the empty string; frames settle even when
                // the object has no InputField.
                case "type" when w.Length >= 2:
                    if (!Found(w[1], out go)) return;
                    if (go.GetComponent<InputField>() == null) Console.WriteLine(w[1] + " has no InputField");
                    else go.GetComponent<InputField>().text = rest;
                    Settle();
                    return;
                // press sends only the pointer-down side, release only the pointer-up side, and
                // click both followed by Click; each touch uses the object's world position as the
                // pointer position.
                case "click" when w.Length == 2:
                case "press" when w.Length == 2:
                case "release" when w.Length == 2:
                    if (!Touchable(w[1], out go)) return;
                    if (w[0] != "release") Down(go, go.transform.position);
                    if (w[0] != "press") Up(go, go.transform.position);
                    if (w[0] == "click") Click(go);
                    Settle();
                    return;
                // The rest must split on single spaces into exactly two numbers, as in 'drag Stick
                // 30 -10', which moves by (30, -10); a doubled space leaves an empty word, so the
                // guard fails and the command is unknown.
                case "drag" when w.Length == 3 && rest.Split(' ') is string[] by && by.Length == 2 && Number(by[0], out float dx) && Number(by[1], out float dy):
                    if (Touchable(w[1], out go)) Drag(go, new Vector2(dx, dy));
                    return;
            }
            // Reached by an unknown first word and by a known one whose guard failed, such as a
            // number that does not parse; a missing or untouchable object has already printed its
            // own line and returned above.
            Console.WriteLine("unknown command: " + line.Trim());
        }

        /// <summary>
        /// Parses with the invariant culture: a sign, a '.' decimal point and an exponent are
        /// accepted, group separators are not.
        /// </summary>
        static bool Number(string s, out float value) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        static bool Found(string path, out GameObject go)
        {
            go = Find(path);
            if (go == null) Console.WriteLine("no object " + path);
            return go != null;
        }

        /// <summary>
        /// Found and Reachable each print their reason, so a refused touch always leaves one line
        /// of output.
        /// </summary>
        static bool Touchable(string path, out GameObject go)
        {
            if (!Found(path, out go)) return false;
            bool reachable = Reachable(go);
            if (!reachable) Console.WriteLine(path + " can't be touched now");
            return reachable;
        }

        // ---- paths: names from a root; the second of two siblings with one name is Name#1 ----

        public static GameObject Find(string path)
        {
            // Path walking starts from the scene roots that Engine.Roots lists, in that order.
            List<Transform> level = Engine.Roots().Select(r => r.transform).ToList();
            Transform found = null;
            // Leading and trailing slashes are ignored; each part picks one object among the
            // current level's transforms.
            foreach (string part in path.Trim('/').Split('/'))
            {
                // The last '#' splits off the index, so 'A#B#2' names the third object called
                // 'A#B'; a suffix that is not a number selects the first object with the name
                // before '#'.
                int hash = part.LastIndexOf('#');
                string name = hash < 0 ? part : part.Substring(0, hash);
                int index = hash < 0 || !int.TryParse(part.Substring(hash + 1), out int k) ? 0 : k;
                found = level.Where(t => t.name == name).Skip(index).FirstOrDefault();
                if (found == null) return null;
                // The next part is looked up only among the found object's direct children, in
                // sibling order.
                level = Enumerable.Range(0, found.childCount).Select(found.GetChild).ToList();
            }
            // found is not null here: Split returns at least one part, and a part that matches
            // nothing has already returned null.
            return found.gameObject;
        }

        /// <summary>
        /// Counts the earlier siblings that share the name, the inverse of Find's suffix: for
        /// siblings Label, Button, Label the second Label is 'Label#1', so printed paths can be
        /// passed back to commands.
        /// </summary>
        static string Name(Transform t, IEnumerable<Transform> siblings)
        {
            int index = siblings.TakeWhile(s => s != t).Count(s => s.name == t.name);
            return index == 0 ? t.name : t.name + "#" + index;
        }

        // ---- touches ----

        static bool Reachable(GameObject go)
        {
            // An object that is inactive in the hierarchy can't be touched.
            if (!go.activeInHierarchy) return false;
            // Every transform from the object up to its root is checked, and one enabled
            // CanvasGroup that does not block raycasts is enough to refuse; overlap by other
            // objects and Button.interactable are not considered.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.blocksRaycasts) return false;
            }
            return true;
        }

        /// <summary>
        /// Calls the action on each component of type T on the object itself, skipping behaviours
        /// that are disabled or inactive; an exception from one handler goes to Engine.LogException
        /// and the rest still run.
        /// </summary>
        static void Handlers<T>(GameObject go, Action<T> call)
        {
            foreach (T h in go.GetComponents<T>())
            {
                if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                try { call(h); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        // The other UI kind's messages (OnPress, OnClick): they reach only an object that carries no Button.
        static void Message(GameObject go, string name, params object[] args)
        {
            // With a Button present no message is sent at all; otherwise each active and enabled
            // MonoBehaviour gets it through Engine.Send with the given arguments.
            if (go.GetComponent<Button>() != null) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Send(mb, name, args);
        }

        static void Down(GameObject go, Vector2 at)
        {
            // Pointer-down handlers run before the OnPress(true) message; each handler gets a
            // fresh PointerEventData with only position set.
            Handlers<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData { position = at }));
            Message(go, "OnPress", true);
        }

        static void Up(GameObject go, Vector2 at)
        {
            // Pointer-up handlers run first, then OnPress(false), mirroring Down.
            Handlers<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData { position = at }));
            Message(go, "OnPress", false);
        }

        static void Click(GameObject go)
        {
            // OnClick only reaches objects without a Button, and onClick only fires for a Button
            // that is active, enabled and interactable, so one click never triggers both kinds.
            Message(go, "OnClick");
            Button b = go.GetComponent<Button>();
            if (b != null && b.isActiveAndEnabled && b.interactable) b.onClick.Invoke();
        }

        // Pointer down at the object, 20 frames of movement, then up; the mouse and its axes move along.
        void Drag(GameObject go, Vector2 by)
        {
            // The mouse is placed at the start and a frame runs before the pointer goes down, and
            // another after begin-drag, so per-frame code sees each state.
            Vector2 start = go.transform.position;
            Input.MoveMouse(start);
            Frame();
            Down(go, start);
            Handlers<IBeginDragHandler>(go, h => h.OnBeginDrag(new PointerEventData { position = start }));
            Frame();
            Vector2 at = start;
            for (int i = 1; i <= 20; i++)
            {
                // Evenly spaced steps: for by (30, -10) each step moves (1.5, -0.5), and step 20
                // lands exactly on start + by.
                Vector2 next = start + by * (i / 20f);
                Input.MoveMouse(next);
                // The call runs at once inside Handlers, so delta is taken from the previous point
                // before at moves on; putting the next line first would make every delta zero.
                Handlers<IDragHandler>(go, h => h.OnDrag(new PointerEventData { position = next, delta = next - at }));
                at = next;
                Frame();
            }
            // End-drag and pointer-up use the final point, then Settle lets any scene change the
            // drag caused complete.
            Handlers<IEndDragHandler>(go, h => h.OnEndDrag(new PointerEventData { position = at }));
            Up(go, at);
            Settle();
        }

        // ---- what the player sees ----

        static bool Shown(GameObject go)
        {
            // Like Reachable, but what hides an object is an enabled CanvasGroup on it or an
            // ancestor with alpha below 0.001, so a faded panel counts as hidden while a
            // non-blocking one still shows.
            if (!go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && g.alpha < 0.001f) return false;
            }
            return true;
        }

        static void PrintScreen()
        {
            // The active scene name comes first in brackets, then one line per visible text or
            // button under each root.
            Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
            // Roots are named with the same sibling rule Find uses, in the same Engine.Roots
            // order.
            List<Transform> roots = Engine.Roots().Select(r => r.transform).ToList();
            foreach (Transform root in roots) PrintScreen(root, Name(root, roots));
        }

        static void PrintScreen(Transform t, string path)
        {
            // A hidden object hides its whole subtree, so nothing beneath it prints.
            if (!Shown(t.gameObject)) return;
            Text text = t.GetComponent<Text>();
            // One object can print both lines, its text and then '[button]'; a disabled Text or
            // Button prints nothing.
            if (text != null && text.enabled) Console.WriteLine(path + " = " + text.text);
            Button button = t.GetComponent<Button>();
            if (button != null && button.enabled) Console.WriteLine(path + " [button]");
            // Children are listed once so the index in each Name matches what Find will count.
            List<Transform> children = Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
            foreach (Transform child in children) PrintScreen(child, path + "/" + Name(child, children));
        }

        static void Show(string path, GameObject go)
        {
            // Prints activity in the hierarchy, world position and Euler rotation first.
            Console.WriteLine(path + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Transform) continue;
                // Fields are collected class by class from the concrete type up to, but not
                // including, Component, Behaviour or MonoBehaviour, so engine base fields are left
                // out; delegate-typed fields are skipped and properties are never printed.
                for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                            Console.WriteLine(c.GetType().Name + "." + f.Name + " = " + Format(f.GetValue(f.IsStatic ? null : c)));
            }
        }

        static string Format(object v)
        {
            switch (v)
            {
                case null: return "null";
                // The engine's == reports a destroyed object as null, so it prints 'null' rather
                // than a stale name.
                case UnityEngine.Object o: return o == null ? "null" : o.ToString();
                // Floats keep at most three decimals with no trailing zeros: 2.5f prints '2.5',
                // 1f/3 prints '0.333'.
                case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
                case string s: return s;
                case IList list:
                    var items = new System.Collections.Generic.List<string>();
                    // Items past the twelfth are recorded as null only to be counted: with 14
                    // items the first 12 print followed by ', ...', with exactly 12 there is no
                    // ellipsis. Elements go through this same method, so a null element prints as
                    // the word null and is kept.
                    foreach (object x in list) items.Add(items.Count < 12 ? Format(x) : null);
                    return "[" + string.Join(", ", items.FindAll(x => x != null)) + (items.Count > 12 ? ", ..." : "") + "]";
            }
            // Anything else, such as bool, int, enums and vectors, uses its own ToString.
            return v.ToString();
        }
    }
}
