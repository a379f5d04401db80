// Not part of Unity: the engine stand-in's own runtime, which the host (example/) drives. It keeps
// the live objects, wakes scripts (Awake, OnEnable, Start), runs frames (FixedUpdate, physics,
// Update, coroutines, LateUpdate, visibility), copies objects for Instantiate, destroys them and
// swaps scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static List<GameObject> s_Pending;
        static HashSet<Renderer> s_Seen = new HashSet<Renderer>();
        static bool s_AssetMode;
        internal static string s_ActiveScene = "";
        internal static string s_SceneToLoad;
        internal static AsyncOperation s_Async;

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        // ---- the host's calls ----

        public static void RegisterAsset(string name, Object asset)
        {
            asset.name = name;
            s_Assets[name] = asset;
        }

        public static T Asset<T>(string name) where T : Object => FindAsset(name) as T;

        internal static Object FindAsset(string name) => name != null && s_Assets.TryGetValue(name, out Object a) ? a : null;

        // Objects made inside build are assets (prefabs): never woken, never updated.
        public static void BuildAssets(Action build)
        {
            s_AssetMode = true;
            try { build(); }
            finally { s_AssetMode = false; }
        }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        public static void LoadScene(string name) => LoadNow(name);

        public static bool Loading => s_SceneToLoad != null || s_Async != null;

        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) yield return go;
        }

        public static void Step()
        {
            Time.Advance();
            RunStarts();
            // FixedUpdate and the physics step run exactly once per frame with that frame's
            // deltaTime, and not at all while timeScale is 0; Unity runs them on a fixed timestep,
            // zero or several times in one frame.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            RunStarts();
            Each("Update");
            ResumeCoroutines();
            RunInvokes();
            RunStarts();
            Each("LateUpdate");
            Cull();
            EndOfFrame();
        }

        // Paced runs keep to real time (the host); unpaced runs go as fast as they can (tests).
        public static void Run(float seconds, bool paced)
        {
            var clock = Stopwatch.StartNew();
            int frames = Math.Max(1, (int)Math.Round(seconds * 60));
            for (int i = 1; i <= frames; i++)
            {
                Step();
                if (!paced) continue;
                int ahead = (int)(i * 1000 / 60.0 - clock.ElapsedMilliseconds);
                if (ahead > 0) System.Threading.Thread.Sleep(ahead);
            }
        }

        // Ends every object (kept ones too) and the frame state, for a fresh start in the same process.
        public static void Reset()
        {
            foreach (GameObject go in Roots()) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_Seen.Clear();
            s_SceneToLoad = null;
            s_Async = null;
            s_ActiveScene = "";
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            PlayerPrefs.Reload();
            Resources.Reset();
        }

        // ---- life cycle ----

        internal static void Register(GameObject go)
        {
            if (s_AssetMode) { go.m_Asset = true; return; }
            s_Objects.Add(go);
            if (s_Pending != null) s_Pending.Add(go);
            else go.m_Live = true;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.m_GameObject.m_Live && c.m_GameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Send(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnableCalled && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Send(mb, "OnDisable");
        }

        static void WakeAll(List<GameObject> created)
        {
            foreach (GameObject go in created) go.m_Live = true;
            foreach (GameObject go in created)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) Wake(mb);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (!(b is MonoBehaviour mb) || !b.m_GameObject.m_Live || !b.m_GameObject.activeInHierarchy) return;
            if (value) Wake(mb);
            else Disable(mb);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            bool was = go.activeInHierarchy;
            go.m_ActiveSelf = value;
            ActiveChanged(go, was);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || !go.m_Live) return;
            var list = new List<GameObject>();
            Collect(go, list, true);
            foreach (GameObject g in list)
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    if (now) Wake(mb);
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
        }

        static void Collect(GameObject go, List<GameObject> list, bool activeOnly)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!activeOnly || child.m_GameObject.m_ActiveSelf) Collect(child.m_GameObject, list, activeOnly);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
                mb.m_Started = true;
                Send(mb, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy) Send(mb, message);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int maxArgs)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= maxArgs) return m;
            return null;
        }

        static MethodInfo Message(Type type, string name)
        {
            if (!s_Messages.TryGetValue(type, out var byName)) s_Messages[type] = byName = new Dictionary<string, MethodInfo>();
            if (!byName.TryGetValue(name, out MethodInfo m)) byName[name] = m = FindMethod(type, name, 1);
            return m;
        }

        // Calls a message by name on one script, private methods too; an exception is printed and the game goes on.
        public static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        // Sends to every script on the object that is awake, whether it is enabled or not (as physics does).
        internal static void SendToObject(GameObject go, string name, params object[] args)
        {
            if (go.m_Destroyed || !go.m_Live) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Send(mb, name, args);
        }

        public static void LogException(Exception e)
        {
            // Prints only the exception's type, message and first stack line to the console,
            // whereas Unity's Debug.LogException logs the whole stack trace.
            string[] stack = (e.StackTrace ?? "").Split('\n');
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (stack.Length > 0 ? " " + stack[0].Trim() : ""));
        }

        // OnBecameVisible and OnBecameInvisible: an enabled renderer comes into or goes out of the view of a camera that draws it.
        static void Cull()
        {
            var cameras = new List<Camera>();
            var renderers = new List<Renderer>();
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Destroyed || !go.m_Live || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Camera cam && cam.enabled) cameras.Add(cam);
                    else if (c is Renderer r && r.enabled && !r.m_Destroyed) renderers.Add(r);
            }
            // A renderer counts as seen when its transform position lies in front of an enabled
            // camera and inside its viewport; Unity judges visibility by the renderer's bounds
            // against each camera's frustum, and only when something is actually rendered.
            var seen = new HashSet<Renderer>(renderers.FindAll(r => cameras.Exists(cam => cam.Sees(r))));
            foreach (Renderer r in s_Seen)
                if (!seen.Contains(r)) SendToObject(r.gameObject, "OnBecameInvisible");
            foreach (Renderer r in seen)
                if (!s_Seen.Contains(r)) SendToObject(r.gameObject, "OnBecameVisible");
            s_Seen = seen;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.m_Done = true;
                return co;
            }
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { co.m_Done = true; return; }
            // Only WaitForSeconds waits for time here; any other yielded value, such as a nested
            // IEnumerator, a Coroutine, WaitForEndOfFrame or WaitForFixedUpdate, simply resumes on
            // the next frame, while Unity waits for a nested coroutine to finish and resumes the
            // other two within their frame.
            if (co.m_Routine.Current is WaitForSeconds w)
            {
                co.m_WaitFrame = -1;
                co.m_WaitUntil = Time.time + w.m_Seconds;
            }
            else co.m_WaitFrame = Time.frameCount + 1;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.m_Owner == owner && which(co)) co.m_Done = true;
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (Object.Dead(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy) co.m_Done = true;
                else if (co.m_WaitFrame >= 0 ? Time.frameCount >= co.m_WaitFrame : Time.time >= co.m_WaitUntil) Advance(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke inv in s_Invokes.ToArray())
            {
                if (Time.time < inv.due) continue;
                s_Invokes.Remove(inv);
                if (Object.Dead(inv.owner)) continue;
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Send(inv.owner, inv.method);
            }
        }

        // ---- destroying ----

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.Dead(obj)) s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            if (obj is GameObject go)
            {
                var list = new List<GameObject>();
                Collect(go, list, false);
                foreach (GameObject g in list)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb) Disable(mb);
                foreach (GameObject g in list)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken) Send(mb, "OnDestroy");
                foreach (GameObject g in list)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                }
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void EndOfFrame()
        {
            foreach (var pair in s_DestroyQueue.ToArray())
                if (Time.time >= pair.Value)
                {
                    s_DestroyQueue.Remove(pair);
                    DestroyNow(pair.Key);
                }
            if (s_Async != null)
            {
                // Progress climbs by a fixed 0.3 per frame, 0 to 0.3 to 0.6 to 0.9, and the scene
                // loads at the end of the following frame, whatever the scene holds; in Unity
                // progress follows the actual loading work.
                if (s_Async.progress < 0.9f) s_Async.m_Progress = Math.Min(0.9f, s_Async.progress + 0.3f);
                else
                {
                    AsyncOperation op = s_Async;
                    s_Async = null;
                    LoadNow(op.m_Scene);
                    op.m_Progress = 1;
                    op.m_Done = true;
                }
            }
            if (s_SceneToLoad != null)
            {
                string name = s_SceneToLoad;
                s_SceneToLoad = null;
                LoadNow(name);
            }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            Input.EndFrame();
            PlayerPrefs.Save();
        }

        // ---- scenes ----

        internal static bool HasScene(string name) => s_Scenes.ContainsKey(name);

        static void LoadNow(string name)
        {
            if (!s_Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Roots())
                if (!go.m_KeepOnLoad) DestroyNow(go);
            s_ActiveScene = name;
            var created = s_Pending = new List<GameObject>();
            try { build(); }
            finally { s_Pending = null; }
            WakeAll(created);
            SceneManager.RaiseLoaded(name);
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> outer = s_Pending, created = s_Pending = new List<GameObject>();
            GameObject copy;
            try
            {
                copy = CopyHierarchy(src, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
                copy.m_Name = src.m_Name + "(Clone)";
                if (parent != null) copy.m_Transform.SetParent(parent, false);
                if (placed)
                {
                    copy.m_Transform.position = position;
                    copy.m_Transform.rotation = rotation;
                }
            }
            finally { s_Pending = outer; }
            if (outer != null) outer.AddRange(created);
            else WakeAll(created);
            return (T)(original is GameObject ? copy : map[original]);
        }

        static GameObject CopyHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = src.m_Transform is RectTransform ? new GameObject(src.m_Name, typeof(RectTransform)) : new GameObject(src.m_Name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Transform.CopyFrom(src.m_Transform);
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            foreach (Transform child in src.m_Transform.m_Children)
                CopyHierarchy(child.m_GameObject, go.m_Transform, map);
            return go;
        }

        // Serialized fields: public or [SerializeField], not [NonSerialized], not static, no delegates.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType(), typeof(Component)))
                if (TryCopy(f.GetValue(src), map, out object value)) f.SetValue(dst, value);
        }

        // References into the copied hierarchy point at the copies, in lists and arrays too.
        static bool TryCopy(object v, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (v == null || v is string) return true;
            if (v is Object o) { result = map.TryGetValue(o, out Object m) ? m : o; return true; }
            Type vt = v.GetType();
            if (vt.IsValueType) return true;
            if (v is Array a)
            {
                Array arr = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    if (TryCopy(a.GetValue(i), map, out object e)) arr.SetValue(e, i);
                result = arr;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)v)
                    list.Add(TryCopy(item, map, out object e) ? e : null);
                result = list;
                return true;
            }
            if (!vt.IsDefined(typeof(SerializableAttribute), false)) return false;
            result = Activator.CreateInstance(vt, true);
            CopyFields(v, result, map);
            return true;
        }
    }
}
