// Stand-in for the Unity engine itself: the frame loop, scenes, messages, coroutines and timers,
// and the engine's static services (UnityEngine is not available here). Engine is the host's side,
// which Unity does not have; the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Host calls, not Unity's: scenes, frames, keys, prefabs, and what the app asked of the host.</summary>
    public static class Engine
    {
        public static float frameTime = 0.02f;
        public static float time;
        public static int frameCount;
        public static readonly List<string> Logs = new List<string>();
        public static bool QuitCalled;
        public static readonly List<string> OpenedURLs = new List<string>();

        internal static bool buildingPrefab;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static List<KeyCode> heldBefore = new List<KeyCode>();
        static string pendingLevel;
        internal static int loadedLevel;

        class Timer { public MonoBehaviour owner; public string method; public float next, repeat; }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        /// <summary>Destroys the scene's objects and builds the named scene, at once.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in scene.ToList()) DestroyNow(go);
            loadedLevel = scenes[name].Key;
            Spawn(scenes[name].Value);
        }

        /// <summary>
        /// Builds objects as a scene file holds them: their fields are set first, then Awake and
        /// OnEnable run on each, as when Unity loads a scene.
        /// </summary>
        public static void Spawn(Action build)
        {
            var outer = loading;
            loading = new List<GameObject>();
            var built = loading;
            try { build(); }
            finally { loading = outer; }
            foreach (GameObject go in built) { go.isPrefab = false; scene.Add(go); }
            foreach (GameObject go in built)
                if ((go.transform.parent == null || !built.Contains(go.transform.parent.gameObject)) && go.activeInHierarchy)
                    ActivationChanged(go, true);
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }
        /// <summary>
        /// An index no scene is registered under yields null, so nothing loads and nothing is
        /// logged; Unity logs an error for a level that is not in the build.
        /// </summary>
        internal static void LoadLevel(int index)
        {
            pendingLevel = scenes.FirstOrDefault(s => s.Value.Key == index).Key;
        }
        internal static string loadedLevelName { get { return scenes.FirstOrDefault(s => s.Value.Key == loadedLevel).Key; } }

        /// <summary>An object outside the scene: no messages, not found by Find; Instantiate copies it in.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            buildingPrefab = true;
            try
            {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            }
            finally { buildingPrefab = false; }
        }

        /// <summary>Down this frame, up the next.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }
        internal static bool IsHeld(KeyCode key) { return held.Contains(key); }
        internal static bool IsDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }

        /// <summary>An empty world, for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) DestroyNow(go);
            scene.Clear(); toDestroy.Clear(); coroutines.Clear(); timers.Clear();
            pressed.Clear(); held.Clear(); released.Clear(); heldBefore.Clear();
            pendingLevel = null; loading = null; loadedLevel = 0; time = 0; frameCount = 0; frameTime = 0.02f;
            Logs.Clear(); QuitCalled = false; OpenedURLs.Clear();
            Application.systemLanguage = SystemLanguage.English;
            Screen.width = 1920; Screen.height = 1080;
            AudioSettings.ResetAudio();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame; input (touches, as NGUI's camera sends them) comes after Start, before Update.</summary>
        public static void Frame(Action input = null)
        {
            frameCount++;
            time += frameTime;
            held.Clear();
            held.UnionWith(pressed);
            heldBefore = released.ToList();
            released.Clear();
            released.UnionWith(pressed);
            pressed.Clear();

            List<MonoBehaviour> live = Behaviours<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            if (input != null) input();
            foreach (MonoBehaviour b in live)
                if (b.started && Alive(b)) Send(b, "Update");
            StepCoroutines(false);
            StepTimers();
            Each("LateUpdate");
            AudioSettings.Step(frameTime);
            // FixedUpdate runs here once per frame, after LateUpdate; Unity calls it on its own
            // fixed timestep, zero or more times per frame, before Update.
            Each("FixedUpdate");

            // Only one event is made per frame, from the first held key or else the first key
            // released, and OnGUI is called once for it; Unity calls OnGUI several times a frame,
            // once per event, including layout and repaint.
            Event.current = held.Count > 0 ? new Event { type = EventType.KeyDown, keyCode = held.First() }
                : heldBefore.Count > 0 ? new Event { type = EventType.KeyUp, keyCode = heldBefore.First() } : new Event();
            Each("OnGUI");
            Event.current = new Event();

            StepCoroutines(true);
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours<MonoBehaviour>())
                if (b.started) Send(b, message);
        }

        static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

        /// <summary>Enabled T components on active scene objects.</summary>
        public static List<T> Behaviours<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in scene.ToList())
                if (go.inScene && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is T t && !(c is Behaviour b && !b.enabled)) list.Add(t);
            return list;
        }

        internal static GameObject Find(string name)
        {
            return scene.FirstOrDefault(go => go.inScene && go.name == name && go.activeInHierarchy);
        }

        static List<GameObject> loading;
        internal static void Register(GameObject go)
        {
            if (go.isPrefab) return;
            if (loading == null) scene.Add(go);
            else { go.isPrefab = true; loading.Add(go); }
        }

        // ---- messages ----
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>The method of that name on the most derived type, public or not, taking argCount arguments.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name if the component has one; an exception is logged and play goes on.</summary>
        public static bool Send(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null && args.Length == 1) m = FindMethod(c.GetType(), method, 0);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>Awake, then OnEnable when enabled: when a component first joins an active scene object.</summary>
        internal static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Send(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToList())
            {
                if (nowActive && !c.awoken) Wake(c);
                else if (c is Behaviour b && b.enabled) Send(c, nowActive ? "OnEnable" : "OnDisable");
            }
            if (!nowActive) coroutines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        // ---- destroy and instantiate ----
        internal static void DeferDestroy(Object o) { if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o); }

        /// <summary>
        /// Neither a component nor a destroyed object tree receives OnDestroy here, only OnDisable;
        /// Unity sends OnDestroy to each destroyed MonoBehaviour that was awoken.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o == null) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.inScene && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            DestroyTree(go);
            go.transform.SetParent(null, false);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.activeInHierarchy && go.inScene)
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                    if (b.enabled && b.awoken) Send(b, "OnDisable");
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            scene.Remove(go);
            coroutines.RemoveAll(r => r.owner.gameObject == go);
            timers.RemoveAll(t => t.owner.gameObject == go);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        /// <summary>
        /// Copies as Unity serialises: public and [SerializeField] fields, lists and arrays as new
        /// copies, references into the copied tree pointed at the copies; a Dictionary is not copied.
        /// </summary>
        internal static Object Clone(Object original)
        {
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = buildingPrefab;
            buildingPrefab = true;
            GameObject copy;
            try { copy = CopyTree(source, map); }
            finally { buildingPrefab = wasBuilding; }
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                    if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            copy.name = source.name + "(Clone)";
            MarkInScene(copy);
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return comp != null ? map[comp] : copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(n);
                    map[c] = n;
                }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void MarkInScene(GameObject go)
        {
            go.isPrefab = false;
            scene.Add(go);
            foreach (Transform child in go.transform) MarkInScene(child.gameObject);
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other value is returned as is, so a field holding an instance of an ordinary
            // class ends up shared by original and copy; Unity copies fields of [Serializable]
            // classes by value.
            return value;
        }

        // ---- coroutines and timers ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.current = co.routine.Current;
            co.resumeFrame = frameCount + 1;
            if (co.current is WaitForSeconds w) co.resumeTime = time + w.seconds;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                object cur = co.current;
                bool ready;
                if (cur is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (cur is WaitForSeconds) ready = time >= co.resumeTime - 1e-4f;
                else if (cur is CustomYieldInstruction y) ready = !y.keepWaiting;
                else if (cur is Coroutine inner) ready = inner.done;
                else ready = frameCount >= co.resumeFrame;
                if (ready) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, next = time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
        }

        static void StepTimers()
        {
            foreach (Timer t in timers.ToList())
            {
                if (!timers.Contains(t) || time < t.next - 1e-4f || !Alive(t.owner)) continue;
                if (t.repeat > 0) t.next += t.repeat; else timers.Remove(t);
                Send(t.owner, t.method);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame { }
    /// <summary>A coroutine that yields one waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public static class Time
    {
        /// <summary>
        /// This is always the fixed frameTime; Unity's deltaTime is the measured length of the last
        /// frame, scaled by Time.timeScale.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float time { get { return Engine.time; } }
    }

    public static class Debug
    {
        static void Write(string line)
        {
            Engine.Logs.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Unity logs the message text unchanged and marks its type; the "Warning: ", "Error: " and
        /// "Exception: " prefixes exist only in this stub's log.
        /// </summary>
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e); }
    }

    /// <summary>
    /// The members are numbered from zero here, so their integer values differ from Unity's.
    /// </summary>
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }
        /// <summary>
        /// This only logs and sets a flag; Unity's Quit closes the running player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitCalled = true;
        }
        /// <summary>
        /// This only logs and records the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
            Engine.OpenedURLs.Add(url);
        }
        /// <summary>
        /// This is always LinuxPlayer, whatever the host runs on, while Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>The program's folder.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static bool runInBackground;
        /// <summary>A host setting, English by default.</summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
    }

    /// <summary>
    /// These are settable fields that nothing in the stub updates; Unity's width and height are
    /// read-only and follow the actual window.
    /// </summary>
    public static class Screen
    {
        /// <summary>Host settings, 1920x1080 by default.</summary>
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>
    /// A key reads as held only in the one frame after PressKey, so GetKey is true for that frame
    /// alone; Unity's GetKey stays true for every frame the key is down.
    /// </summary>
    public static class Input
    {
        /// <summary>True in the frame the host presses the key.</summary>
        public static bool GetKey(KeyCode key) { return Engine.IsHeld(key); }
        /// <summary>True in the frame the key goes down, not while it stays held.</summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.IsDown(key); }
    }

    public enum EventType { Layout, KeyDown, KeyUp }

    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Layout;
        public KeyCode keyCode;
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }

    /// <summary>
    /// This enum has fewer members than Unity's, numbered from zero in this order, so their integer
    /// values differ from Unity's.
    /// </summary>
    public enum SystemLanguage
    {
        Chinese, Danish, English, French, German, Indonesian, Italian, Japanese, Korean, Polish,
        Portuguese, Russian, Spanish, Turkish, Unknown
    }
}
