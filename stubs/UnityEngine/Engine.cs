// Stand-in for the Unity engine (not the engine): the game loop, time, the log, screen,
// application, Resources and PlayerPrefs. EngineHost is the stand-in's own host side: a program
// or a test builds a scene in code, then runs frames the way the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class EngineHost {
    public const float step = 0.02f;
    // Set by Application.Quit: Run stops.
    public static bool quit;
    // Every line of Debug.Log, the stand-ins' messages and the scripts' exceptions.
    public static List<string> log = new List<string>();

    internal static List<GameObject> objects = new List<GameObject>();
    internal static bool loaded;
    internal static double now;
    static Dictionary<string, Object> resources = new Dictionary<string, Object>();
    static List<Object> doomed = new List<Object>();
    static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

    internal class Invocation {
        internal MonoBehaviour target;
        internal string method;
        internal double at;
        internal float repeat;
        internal Invocation(MonoBehaviour target, string method, float delay, float repeat) {
            this.target = target; this.method = method; at = now + delay; this.repeat = repeat;
        }
    }
    internal static List<Invocation> invokes = new List<Invocation>();

    class Routine {
        internal MonoBehaviour owner;
        internal IEnumerator steps;
        internal double at;
    }
    static List<Routine> routines = new List<Routine>();

    public static void NewScene() {
        objects.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); resources.Clear(); log.Clear();
        Physics.pairs.Clear(); Physics.touching.Clear();
        loaded = false; quit = false; now = 0;
    }

    // Takes a built object out of the scene: it receives nothing, no Find sees it, Instantiate clones it.
    public static void MakeAsset(GameObject prefab) {
        foreach (GameObject g in tree(prefab)) { objects.Remove(g); g.asset = true; }
    }

    public static void Register(string path, Object asset) { resources[path] = asset; }
    internal static Object load(string path) { Object o; return resources.TryGetValue(path, out o) ? o : null; }

    public static void Run(float seconds) {
        for (int n = (int)Math.Round(seconds / step); n > 0 && !quit; n--) Frame();
        PlayerPrefs.Save();
    }

    public static void Frame() {
        if (!loaded) {
            loaded = true;
            foreach (GameObject g in objects.ToList()) if (g.activeInHierarchy) wake(g);
        }
        starts();
        // FixedUpdate runs exactly once per frame here, so once per 0.02 seconds of game time;
        // Unity runs it zero or more times per rendered frame to keep pace with real time.
        send("FixedUpdate");
        Physics.step();
        starts();
        send("Update");
        foreach (Invocation i in invokes.Where(i => i.at <= now + 1e-6).OrderBy(i => i.at).ToList()) {
            if (!invokes.Contains(i)) continue;
            if (i.repeat < 0) invokes.Remove(i);
            else i.at += Math.Max(i.repeat, step);
            call(i.target, i.method);
        }
        foreach (Routine r in routines.ToList()) {
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
            else if (r.at <= now + 1e-6 && !advance(r)) routines.Remove(r);
        }
        foreach (Component c in objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList()) {
            if (c is NavMeshAgent) ((NavMeshAgent)c).step();
            else if (c is Animator) ((Animator)c).step();
        }
        send("LateUpdate");
        flush();
        now += step;
    }

    internal static IEnumerable<GameObject> live() { return objects.Where(g => !g.destroyed); }

    internal static List<GameObject> tree(GameObject g) {
        List<GameObject> all = new List<GameObject> { g };
        foreach (Transform c in g.transform.children) all.AddRange(tree(c.gameObject));
        return all;
    }

    static List<MonoBehaviour> scripts() {
        return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    static void starts() {
        foreach (MonoBehaviour m in scripts())
            if (!m.started && m.awoken && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) {
                m.started = true;
                call(m, "Start");
            }
    }

    static void send(string message) {
        foreach (MonoBehaviour m in scripts())
            if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) call(m, message);
    }

    // Awake once, then OnEnable, for every script of an object that has just come into play.
    internal static void wake(GameObject g) { foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) wake(m); }
    internal static void wake(MonoBehaviour m) {
        if (!m.awoken) { m.awoken = true; call(m, "Awake"); }
        if (m.enabled && !m.destroyed) call(m, "OnEnable");
    }

    // Calls a script's method by name, private ones too; an exception is logged, as the engine does.
    internal static void call(MonoBehaviour m, string name, object argument = null) {
        if (m.destroyed) return;
        string key = m.GetType().FullName + "." + name;
        MethodInfo method;
        if (!methods.TryGetValue(key, out method)) {
            for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[key] = method;
        }
        if (method == null) return;
        try {
            // The return value is dropped, so an IEnumerator Start or other iterator method never
            // runs its body here; Unity runs such a Start as a coroutine.
            method.Invoke(m, method.GetParameters().Length == 1 ? new[] { argument } : null);
        } catch (TargetInvocationException e) {
            report(m.GetType().Name + "." + name, e.InnerException);
        }
    }

    static void report(string where, Exception e) {
        string line = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
        log.Add(line);
        Console.Error.WriteLine(line);
    }

    internal static void startCoroutine(MonoBehaviour owner, IEnumerator steps) {
        Routine r = new Routine { owner = owner, steps = steps };
        if (advance(r)) routines.Add(r);
    }

    static bool advance(Routine r) {
        try {
            if (!r.steps.MoveNext()) return false;
        } catch (Exception e) {
            report(r.owner.GetType().Name + " coroutine", e);
            return false;
        }
        WaitForSeconds w = r.steps.Current as WaitForSeconds;
        // Only WaitForSeconds changes the wait here. Any other yielded value, a nested coroutine
        // included, resumes one step later, whereas Unity waits for a nested coroutine to finish.
        r.at = now + Math.Max(w == null ? 0 : w.seconds, step);
        return true;
    }

    internal static GameObject clone(GameObject original, Tuple<Vector3, Quaternion> at) {
        Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        GameObject copy = copyTree(original, map, null);
        foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, remap(f.GetValue(c), map));
        copy.name = original.name + "(Clone)";
        copy.transform.position = at == null ? original.transform.position : at.Item1;
        copy.transform.rotation = at == null ? original.transform.rotation : at.Item2;
        if (loaded) foreach (GameObject g in tree(copy)) if (g.activeInHierarchy) wake(g);
        return copy;
    }

    static GameObject copyTree(GameObject g, Dictionary<Object, Object> map, Transform parent) {
        GameObject c = (GameObject)g.copy();
        c.components = new List<Component>();
        c.asset = false;
        map[g] = c;
        objects.Add(c);
        foreach (Component k in g.components) {
            Component n = (Component)k.copy();
            c.attach(n);
            map[k] = n;
            MonoBehaviour m = n as MonoBehaviour;
            if (m != null) m.awoken = m.started = false;
        }
        c.transform = (Transform)map[g.transform];
        c.transform.children = new List<Transform>();
        c.transform.holder = parent;
        if (parent != null) parent.children.Add(c.transform);
        foreach (Transform child in g.transform.children) copyTree(child.gameObject, map, c.transform);
        return c;
    }

    // References into the original's own hierarchy point at the copy's parts; arrays and lists are copied.
    static object remap(object v, Dictionary<Object, Object> map) {
        Object found;
        if (v is Object) return map.TryGetValue((Object)v, out found) ? found : v;
        if (v is Array) {
            Array a = (Array)((Array)v).Clone();
            for (int i = 0; i < a.Length; i++) a.SetValue(remap(a.GetValue(i), map), i);
            return a;
        }
        if (v is IList && v.GetType().IsGenericType) {
            IList l = (IList)Activator.CreateInstance(v.GetType());
            foreach (object x in (IList)v) l.Add(remap(x, map));
            return l;
        }
        if (v is IDictionary) return Activator.CreateInstance(v.GetType(), v);
        return v;
    }

    internal static void destroyLater(Object o) { if ((object)o != null) doomed.Add(o); }

    static void flush() {
        foreach (Object o in doomed.ToList()) {
            GameObject g = o as GameObject;
            List<Object> gone = g != null ? tree(g).SelectMany(x => x.components.Cast<Object>().Prepend(x)).ToList() : new List<Object> { o };
            if (g != null) {
                if (g.transform.holder != null) g.transform.holder.children.Remove(g.transform);
                foreach (GameObject x in tree(g)) objects.Remove(x);
            } else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
            // Destroyed scripts get no OnDisable or OnDestroy call here, unlike Unity, which sends
            // them to scripts that had been active.
            foreach (Object x in gone) x.destroyed = true;
            invokes.RemoveAll(i => i.target.destroyed);
        }
        doomed.Clear();
    }
}

public static class Time {
    /// <summary>
    /// This is always the fixed step, 0.02. In Unity, deltaTime is the real time of the last frame
    /// and equals fixedDeltaTime only inside FixedUpdate.
    /// </summary>
    public static float deltaTime { get { return EngineHost.step; } }
    public static float fixedDeltaTime { get { return EngineHost.step; } }
}

public static class Debug {
    public static void Log(object message) {
        string line = message == null ? "Null" : message.ToString();
        EngineHost.log.Add(line);
        Console.WriteLine(line);
    }
    /// <summary>
    /// Draws nothing here; in Unity it shows a line in the editor's Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
}

public static class Screen {
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;
    /// <summary>
    /// Only stores the numbers and ignores fullscreen; Unity changes the window's real resolution
    /// and mode.
    /// </summary>
    public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
}

public static class Application {
    /// <summary>
    /// Only logs the address; Unity opens it in the system's browser.
    /// </summary>
    public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    /// <summary>
    /// Logs the call and stops Run after the current frame; Unity closes the player and ignores the
    /// call in the editor.
    /// </summary>
    public static void Quit() { Debug.Log("Application.Quit"); EngineHost.quit = true; }
}

public static class Resources {
    public static Object Load(string path) { return EngineHost.load(path); }
    public static Object Load(string path, Type systemTypeInstance) {
        Object o = EngineHost.load(path);
        return systemTypeInstance.IsInstanceOfType(o) ? o : null;
    }
}

// Kept in a plain text file in the working folder: "i" or "s", the key and the value, tab-separated.
public static class PlayerPrefs {
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, object> stored;

    static Dictionary<string, object> all {
        get {
            if (stored == null) {
                stored = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        stored[p[1]] = p[0] == "i" ? (object)int.Parse(p[2]) : p[2];
            }
            return stored;
        }
    }

    public static int GetInt(string key) { object v; return all.TryGetValue(key, out v) && v is int ? (int)v : 0; }
    public static void SetInt(string key, int value) { all[key] = value; }
    public static string GetString(string key) { object v; return all.TryGetValue(key, out v) && v is string ? (string)v : ""; }
    public static void SetString(string key, string value) { all[key] = value; }
    public static bool HasKey(string key) { return all.ContainsKey(key); }
    public static void DeleteKey(string key) { all.Remove(key); }
    public static void DeleteAll() { all.Clear(); }
    /// <summary>
    /// Also called at the end of every Run. Unity keeps these keys in a per-platform store, not in
    /// a text file.
    /// </summary>
    public static void Save() { File.WriteAllLines(file, all.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value)); }
}
}
