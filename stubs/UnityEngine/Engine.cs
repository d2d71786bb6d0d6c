// Stand-in for the Unity engine: the player loop and the host API (UnityEngine.Engine) that builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// Host side of the stand-in: scenes built in code, a fixed-step frame loop, messages found by reflection.
/// All state is static; Reset starts an empty world.
/// </summary>
public static class Engine
{
    /// <summary>Game time per frame before Time.timeScale (seconds).</summary>
    public static float frameTime = 0.02f;

    /// <summary>Every Debug.Log/LogError line (errors prefixed "Error: ").</summary>
    public static List<string> log = new List<string>();

    /// <summary>Called with each log line, so the host can print it.</summary>
    public static Action<string> onLog;

    /// <summary>Exceptions thrown by game code inside messages, coroutines and Invoke (also logged as errors).</summary>
    public static List<Exception> exceptions = new List<Exception>();

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static bool building;
    internal static bool inFrame;
    internal static int frameCount;
    internal static double time;
    internal static double unscaledTime;
    private static double fixedTime;

    private sealed class SceneEntry
    {
        public string name;
        public Action build;
    }

    private sealed class InvokeEntry
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
    }

    private static readonly List<SceneEntry> scenes = new List<SceneEntry>();
    internal static int currentScene = -1;
    private static int pendingLoad = -1;
    private static readonly List<Coroutine> coroutines = new List<Coroutine>();
    private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
    private static readonly List<Object> pendingDestroys = new List<Object>();
    private static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
    internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
    private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

    // ================= Host API =================

    /// <summary>
    /// Empties the world as leaving play mode does (every object counts as destroyed, then gets OnDisable/OnDestroy),
    /// then clears scenes, time, input, prefs (memory and file path), the log and the random seed.
    /// </summary>
    public static void Reset()
    {
        List<GameObject> all = new List<GameObject>();
        foreach (GameObject go in objects.ToArray())
        {
            if (go.transform.m_Parent is null)
            {
                CollectTree(go, all);
            }
        }
        PlayerPrefs.ResetAll();
        building = true;
        Teardown(all, true);
        MarkDestroyed(new List<GameObject>(objects));
        scenes.Clear();
        coroutines.Clear();
        invokes.Clear();
        pendingDestroys.Clear();
        timedDestroys.Clear();
        asyncOps.Clear();
        currentScene = -1;
        pendingLoad = -1;
        building = false;
        inFrame = false;
        frameCount = 0;
        time = unscaledTime = fixedTime = 0;
        frameTime = 0.02f;
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        Time.deltaTime = 0f;
        Time.unscaledDeltaTime = 0f;
        Input.Clear();
        PlayerPrefs.ResetAll();
        Debug.isDebugBuild = false;
        log.Clear();
        exceptions.Clear();
        Random.InitState(Random.DefaultSeed);
        Gizmos.drawn.Clear();
        Gizmos.color = Color.white;
        Physics.ClearContacts();
    }

    /// <summary>Adds a scene to the build list ("Assets/Scenes/" + name + ".unity", index in registration order).</summary>
    public static void RegisterScene(string name, Action build)
    {
        scenes.Add(new SceneEntry { name = name, build = build });
    }

    /// <summary>Same as SceneManager.LoadScene: from inside a frame the load happens at the end of that frame.</summary>
    public static void LoadScene(string name) => LoadScene(SceneIndex(name), name);

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Frame();
        }
    }

    public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / frameTime - 1e-4));

    /// <summary>Marks go and its children as a prefab: no messages, not found by Find or physics.</summary>
    public static void MarkPrefab(GameObject go)
    {
        go.m_Prefab = true;
    }

    /// <summary>Calls OnDrawGizmos on every live component that has it; see Gizmos.drawn.</summary>
    public static void DrawGizmos()
    {
        foreach (GameObject go in LiveObjects())
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    Send(c, "OnDrawGizmos");
                }
            }
        }
    }

    /// <summary>
    /// Text picture of the UI: Text texts, "[Button]" (plus " [locked]" when not interactable), "Name: 0.50" for a
    /// Slider, "Name fill 0.40" for an Image filled below 1; two spaces of indent per hierarchy level.
    /// </summary>
    public static string Render()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in objects.ToArray())
        {
            if (go.transform.m_Parent is null && go.IsLive)
            {
                RenderNode(go, 0, sb);
            }
        }
        return sb.ToString();
    }

    private static void RenderNode(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.m_ActiveSelf)
        {
            return;
        }
        string indent = new string(' ', depth * 2);
        foreach (Component c in go.m_Components)
        {
            string line = c switch
            {
                UI.Text t when t.enabled && !string.IsNullOrWhiteSpace(t.text) => go.name + ": " + t.text.Replace("\n", "\n" + indent),
                UI.Button b when b.enabled => "[" + go.name + "]" + (b.interactable ? "" : " [locked]"),
                UI.Slider s when s.enabled => go.name + ": " + s.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                UI.Image i when i.enabled && i.fillAmount < 1f =>
                    go.name + " fill " + i.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
                _ => null
            };
            if (line != null)
            {
                sb.Append(indent).Append(line).Append('\n');
            }
        }
        foreach (Transform child in go.transform.m_Children)
        {
            RenderNode(child.m_GameObject, depth + 1, sb);
        }
    }

    // ================= Scenes =================

    internal static int SceneCount => scenes.Count;
    internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";

    internal static int SceneIndex(string name)
    {
        for (int i = 0; i < scenes.Count; i++)
        {
            if (scenes[i].name == name || ScenePath(i) == name)
            {
                return i;
            }
        }
        return -1;
    }

    internal static string ScenePath(int index) =>
        index >= 0 && index < scenes.Count ? "Assets/Scenes/" + scenes[index].name + ".unity" : "";

    internal static void LoadScene(int index, string what)
    {
        if (index < 0 || index >= scenes.Count)
        {
            Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings");
            return;
        }
        if (inFrame)
        {
            pendingLoad = index;
        }
        else
        {
            DoLoad(index);
        }
    }

    /// <summary>
    /// Unloads the current scene (its objects count as destroyed before their OnDisable/OnDestroy run; objects made
    /// during that teardown are dropped too), builds the new one with Awake/OnEnable deferred, then wakes it in creation order.
    /// </summary>
    private static void DoLoad(int index)
    {
        HashSet<object> existing = new HashSet<object>(objects, ReferenceEqualityComparer.Instance);
        List<GameObject> old = new List<GameObject>();
        foreach (GameObject go in objects.ToArray())
        {
            if (!go.m_Destroyed && go.transform.m_Parent is null && !go.m_Prefab)
            {
                CollectTree(go, old);
            }
        }
        building = true;
        try
        {
            Teardown(old, true);
            List<GameObject> orphans = objects.FindAll(go => !existing.Contains(go));
            MarkDestroyed(orphans);
            currentScene = index;
            scenes[index].build?.Invoke();
        }
        finally
        {
            building = false;
        }
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].IsLive)
            {
                WakeObject(objects[i]);
            }
        }
    }

    // ================= Frame loop =================

    private static void Frame()
    {
        if (inFrame)
        {
            throw new InvalidOperationException("Engine.Step can't run inside a frame");
        }
        inFrame = true;
        try
        {
            frameCount++;
            // Each frame adds exactly frameTime of unscaled time, so a run repeats exactly; Unity
            // measures the real time between frames instead.
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += frameTime;
            Input.BeginFrame();
            foreach (AsyncOperation op in asyncOps)
            {
                if (op.m_StartFrame < frameCount)
                {
                    op.m_Steps++;
                    // Load progress here depends only on the frame count, not on any loading work
                    // as in Unity: 0.3, 0.6 and then 0.9 on the first, second and third frames
                    // after the start frame, then it stays at 0.9 until activation.
                    op.progress = Math.Min(0.9f, op.m_Steps * 0.3f);
                }
            }
            ForEachLive(null);
            float frameDelta = Time.deltaTime;
            // Fixed steps catch up with all the accumulated scaled time, with no cap such as
            // Unity's Time.maximumDeltaTime. With frameTime 0.02, fixedDeltaTime 0.02 and
            // timeScale 2, deltaTime is 0.04 and two FixedUpdate steps run each frame; with
            // timeScale 0, none run.
            for (fixedTime += frameDelta; fixedTime >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0f; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                ForEachLive("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                ResumeCoroutines(Coroutine.Wait.Fixed);
            }
            Time.deltaTime = frameDelta;
            ForEachLive("Update");
            ResumeCoroutines(Coroutine.Wait.Frame);
            ForEachLive("LateUpdate");
            RunInvokes();
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            ProcessDestroys();
            AsyncOperation activating = null;
            foreach (AsyncOperation op in asyncOps)
            {
                // An operation that allows activation activates at the end of the fourth frame
                // after its start frame, when m_Steps reaches 4, whereas Unity waits for the load
                // itself. Only the first ready operation is taken in a frame; the others wait for
                // a later frame.
                if (op.m_Steps > 3 && op.allowSceneActivation && activating == null)
                {
                    activating = op;
                    pendingLoad = op.m_Scene;
                }
            }
            while (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                DoLoad(index);
                if (activating != null)
                {
                    asyncOps.Remove(activating);
                    activating.progress = 1f;
                    activating.isDone = true;
                    activating = null;
                }
            }
            Input.EndFrame();
        }
        finally
        {
            inFrame = false;
        }
    }

    /// <summary>Calls a message on every live, enabled MonoBehaviour (Start first where still due); null runs only the Starts.</summary>
    private static void ForEachLive(string message)
    {
        // Scripts get each message in the order their objects were created, then in component
        // order, so runs repeat exactly; Unity promises no order across scripts unless an
        // execution order is set.
        foreach (GameObject go in objects.ToArray())
        {
            if (!go.IsLive)
            {
                continue;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb.m_Live || !mb.enabled || mb.m_Destroyed || !go.IsLive)
                {
                    continue;
                }
                if (!mb.m_Started)
                {
                    mb.m_Started = true;
                    Send(mb, "Start");
                    if (!mb.m_Live || !mb.enabled || mb.m_Destroyed || !go.IsLive)
                    {
                        continue;
                    }
                }
                if (message != null)
                {
                    Send(mb, message);
                }
            }
        }
    }

    // ================= Objects and lifecycle =================

    internal static void Register(GameObject go)
    {
        objects.Add(go);
    }

    internal static IEnumerable<GameObject> LiveObjects()
    {
        foreach (GameObject go in objects.ToArray())
        {
            if (go.IsLive)
            {
                yield return go;
            }
        }
    }

    internal static IEnumerable<Object> FindLive(Type type)
    {
        foreach (GameObject go in LiveObjects())
        {
            if (type.IsInstanceOfType(go))
            {
                yield return go;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    yield return c;
                }
            }
        }
    }

    /// <summary>Awake (once), then OnEnable if enabled; deferred while a scene builds.</summary>
    internal static void Wake(MonoBehaviour mb)
    {
        if (building || mb.m_Destroyed)
        {
            return;
        }
        if (!mb.m_Awoken)
        {
            mb.m_Awoken = true;
            Send(mb, "Awake");
        }
        if (mb.enabled && !mb.m_Live && !mb.m_Destroyed && mb.m_GameObject.IsLive)
        {
            mb.m_Live = true;
            Send(mb, "OnEnable");
        }
    }

    private static void WakeObject(GameObject go)
    {
        foreach (Component c in go.m_Components.ToArray())
        {
            if (c is MonoBehaviour mb && go.IsLive)
            {
                Wake(mb);
            }
        }
    }

    internal static void ActiveChanged(GameObject go, bool was)
    {
        if (go.m_Destroyed || was == go.activeInHierarchy || go.IsPrefab)
        {
            return;
        }
        if (was)
        {
            Deactivate(go, true);
        }
        else
        {
            Activate(go);
        }
    }

    private static void Activate(GameObject go)
    {
        if (!go.activeInHierarchy || go.m_Destroyed)
        {
            return;
        }
        WakeObject(go);
        foreach (Transform child in go.transform.m_Children.ToArray())
        {
            Activate(child.m_GameObject);
        }
    }

    private static void Deactivate(GameObject go, bool root)
    {
        if (!root && !go.m_ActiveSelf)
        {
            return;
        }
        foreach (Component c in go.m_Components.ToArray())
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    Send(mb, "OnDisable");
                }
            }
        }
        foreach (Transform child in go.transform.m_Children.ToArray())
        {
            Deactivate(child.m_GameObject, false);
        }
    }

    internal static void EnabledChanged(MonoBehaviour mb)
    {
        if (mb.m_Destroyed)
        {
            return;
        }
        if (mb.enabled)
        {
            if (mb.m_Awoken && !mb.m_Live && mb.m_GameObject.IsLive)
            {
                mb.m_Live = true;
                Send(mb, "OnEnable");
            }
        }
        else if (mb.m_Live)
        {
            mb.m_Live = false;
            Send(mb, "OnDisable");
        }
    }

    // ================= Instantiate =================

    internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot, bool worldStays)
    {
        if (!original)
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
        if (srcRoot == null)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Cloner.CopyFields(original, copy, map, 0);
            Cloner.FillDefaults(copy);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        GameObject root = Shell(srcRoot, map);
        foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
        {
            if (pair.Key is Component)
            {
                Cloner.CopyFields(pair.Key, pair.Value, map, 0);
                Cloner.FillDefaults(pair.Value);
            }
        }
        root.name = srcRoot.name + "(Clone)";
        Transform rt = root.transform, st = srcRoot.transform;
        if (parent != null)
        {
            rt.m_Parent = parent;
            parent.m_Children.Add(rt);
        }
        if (setPose)
        {
            rt.position = pos;
            rt.rotation = rot;
        }
        else if (parent == null || worldStays)
        {
            rt.position = st.position;
            rt.rotation = st.rotation;
        }
        if (!building && !root.IsPrefab)
        {
            Activate(root);
        }
        return (Object)map[original];
    }

    private static GameObject Shell(GameObject src, Dictionary<object, object> map)
    {
        GameObject go = new GameObject(src.name);
        go.tag = src.tag;
        go.layer = src.layer;
        go.m_ActiveSelf = src.m_ActiveSelf;
        map[src] = go;
        if (src.transform is RectTransform)
        {
            go.transform.ReplaceWithRect();
        }
        map[src.transform] = go.transform;
        foreach (Component c in src.m_Components)
        {
            if (c is Transform || c.m_Destroyed)
            {
                continue;
            }
            Component n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.m_GameObject = go;
            go.m_Components.Add(n);
            map[c] = n;
        }
        foreach (Transform child in src.transform.m_Children)
        {
            Transform ct = Shell(child.m_GameObject, map).transform;
            ct.m_Parent = go.transform;
            go.transform.m_Children.Add(ct);
        }
        return go;
    }

    // ================= Destroy =================

    internal static void ScheduleDestroy(Object obj, float t)
    {
        if (t > 0f)
        {
            timedDestroys.Add(new KeyValuePair<Object, double>(obj, time + t));
        }
        else if (!pendingDestroys.Exists(o => ReferenceEquals(o, obj)))
        {
            pendingDestroys.Add(obj);
        }
    }

    private static void ProcessDestroys()
    {
        for (int i = 0; i < timedDestroys.Count; i++)
        {
            if (time + 1e-5 >= timedDestroys[i].Value)
            {
                pendingDestroys.Add(timedDestroys[i].Key);
                timedDestroys.RemoveAt(i--);
            }
        }
        while (pendingDestroys.Count > 0)
        {
            Object o = pendingDestroys[0];
            pendingDestroys.RemoveAt(0);
            DestroyNow(o);
        }
    }

    internal static void DestroyNow(Object o)
    {
        if (ReferenceEquals(o, null) || o.m_Destroyed)
        {
            return;
        }
        switch (o)
        {
            case GameObject go:
                DestroyGameObject(go);
                break;
            case Transform t:
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroy the GameObject instead.");
                break;
            case Component c:
                DestroyComponent(c, true);
                c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
                break;
            default:
                Send(o, "OnDisable");
                Send(o, "OnDestroy");
                o.m_Destroyed = true;
                break;
        }
    }

    private static void DestroyGameObject(GameObject go)
    {
        List<GameObject> tree = new List<GameObject>();
        CollectTree(go, tree);
        Teardown(tree, false);
    }

    /// <summary>OnDisable for every live script of the objects, then OnDestroy for every awoken one, then they are gone.</summary>
    private static void Teardown(List<GameObject> tree, bool markFirst)
    {
        List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        foreach (GameObject g in tree)
        {
            foreach (Component c in g.m_Components)
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    scripts.Add(mb);
                }
            }
        }
        if (markFirst)
        {
            MarkDestroyed(tree);
        }
        foreach (MonoBehaviour mb in scripts)
        {
            if (mb.m_Live && (markFirst || !mb.m_Destroyed))
            {
                mb.m_Live = false;
                Send(mb, "OnDisable");
            }
        }
        foreach (MonoBehaviour mb in scripts)
        {
            if (mb.m_Awoken && (markFirst || !mb.m_Destroyed))
            {
                Send(mb, "OnDestroy");
            }
        }
        foreach (MonoBehaviour mb in scripts)
        {
            mb.m_Live = false;
            StopCoroutines(mb, co => true);
            invokes.RemoveAll(e => ReferenceEquals(e.owner, mb));
        }
        MarkDestroyed(tree);
    }

    private static void MarkDestroyed(List<GameObject> tree)
    {
        HashSet<object> set = new HashSet<object>(tree, ReferenceEqualityComparer.Instance);
        foreach (GameObject g in tree)
        {
            g.m_Destroyed = true;
            foreach (Component c in g.m_Components)
            {
                c.m_Destroyed = true;
            }
            Transform p = g.transform.m_Parent;
            if (p is not null && !set.Contains(p.m_GameObject))
            {
                p.m_Children.RemoveAll(t => ReferenceEquals(t, g.transform));
                g.transform.m_Parent = null;
            }
        }
        objects.RemoveAll(g => g.m_Destroyed);
    }

    private static void CollectTree(GameObject go, List<GameObject> into)
    {
        into.Add(go);
        foreach (Transform child in go.transform.m_Children.ToArray())
        {
            CollectTree(child.m_GameObject, into);
        }
    }

    private static void DestroyComponent(Component c, bool disable)
    {
        if (c.m_Destroyed)
        {
            return;
        }
        if (c is MonoBehaviour mb)
        {
            if (disable && mb.m_Live)
            {
                mb.m_Live = false;
                Send(mb, "OnDisable");
            }
            if (mb.m_Awoken)
            {
                Send(mb, "OnDestroy");
            }
            StopCoroutines(mb, co => true);
            invokes.RemoveAll(e => ReferenceEquals(e.owner, mb));
        }
        c.m_Destroyed = true;
    }

    // ================= Messages =================

    /// <summary>The most derived method of that name (any visibility) with up to one parameter, or with exactly `args` parameters.</summary>
    internal static MethodInfo FindMethod(Type type, string name, int args)
    {
        if (methodCache.TryGetValue((type, name, args), out MethodInfo found))
        {
            return found;
        }
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                int n = m.GetParameters().Length;
                if (m.Name == name && !m.IsGenericMethodDefinition && (args < 0 ? n <= 1 : n == args))
                {
                    found = m;
                    break;
                }
            }
            if (found != null)
            {
                break;
            }
        }
        methodCache[(type, name, args)] = found;
        return found;
    }

    /// <summary>Sends a message found by name; an IEnumerator result runs as a coroutine, exceptions are logged.</summary>
    internal static void Send(Object target, string message, object arg = null)
    {
        MethodInfo m = FindMethod(target.GetType(), message, -1);
        if (m == null)
        {
            return;
        }
        object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
        try
        {
            object result = m.Invoke(target, args);
            if (result is IEnumerator routine && target is MonoBehaviour mb)
            {
                StartCoroutine(mb, routine, null);
            }
        }
        catch (TargetInvocationException e)
        {
            LogException(e.InnerException);
        }
    }

    internal static void LogException(Exception e)
    {
        exceptions.Add(e);
        Debug.LogError(e.GetType().Name + ": " + e.Message);
    }

    internal static void Write(string line)
    {
        log.Add(line);
        onLog?.Invoke(line);
    }

    // ================= Coroutines =================

    internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
    {
        if (mb.m_Destroyed || !mb.m_GameObject.IsLive)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
            return null;
        }
        // A null routine logs an error and returns null here, whereas Unity's StartCoroutine
        // throws a NullReferenceException.
        if (routine == null)
        {
            Debug.LogError("StartCoroutine: routine is null");
            return null;
        }
        Coroutine co = new Coroutine { m_Owner = mb, m_Root = routine, m_MethodName = methodName };
        co.m_Stack.Push(routine);
        coroutines.Add(co);
        Advance(co);
        return co;
    }

    /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
    private static void Advance(Coroutine co)
    {
        IEnumerator pushedNow = null;
        while (!co.m_Done)
        {
            IEnumerator top = co.m_Stack.Peek();
            bool moved;
            try
            {
                moved = top.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                co.m_Done = true;
                coroutines.Remove(co);
                return;
            }
            if (co.m_Done)
            {
                return;
            }
            co.m_Frame = frameCount + 1;
            if (!moved)
            {
                co.m_Stack.Pop();
                if (co.m_Stack.Count == 0)
                {
                    Finish(co);
                    return;
                }
                if (top == pushedNow)
                {
                    co.m_Wait = Coroutine.Wait.Frame;
                    return;
                }
                continue;
            }
            switch (top.Current)
            {
                case WaitForSeconds w:
                    co.m_Wait = Coroutine.Wait.Seconds;
                    co.m_Until = time + w.m_Seconds;
                    return;
                case WaitForEndOfFrame _:
                    co.m_Wait = Coroutine.Wait.EndOfFrame;
                    return;
                case WaitForFixedUpdate _:
                    co.m_Wait = Coroutine.Wait.Fixed;
                    return;
                case Coroutine c when !c.m_Done:
                    co.m_Wait = Coroutine.Wait.Routine;
                    co.m_WaitFor = c;
                    return;
                case AsyncOperation a when !a.isDone:
                    co.m_Wait = Coroutine.Wait.Async;
                    co.m_Async = a;
                    return;
                case IEnumerator nested:
                    co.m_Stack.Push(nested);
                    pushedNow = nested;
                    continue;
                default:
                    co.m_Wait = Coroutine.Wait.Frame;
                    return;
            }
        }
    }

    private static void Finish(Coroutine co)
    {
        co.m_Done = true;
        coroutines.Remove(co);
        foreach (Coroutine waiting in coroutines.ToArray())
        {
            if (!waiting.m_Done && waiting.m_Wait == Coroutine.Wait.Routine && waiting.m_WaitFor == co)
            {
                Advance(waiting);
            }
        }
    }

    private static void ResumeCoroutines(Coroutine.Wait phase)
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.m_Done)
            {
                continue;
            }
            bool ready = phase switch
            {
                Coroutine.Wait.Frame => co.m_Wait switch
                {
                    Coroutine.Wait.Frame => frameCount >= co.m_Frame,
                    Coroutine.Wait.Seconds => frameCount >= co.m_Frame && time + 1e-5 >= co.m_Until,
                    Coroutine.Wait.Async => co.m_Async.isDone,
                    _ => false
                },
                _ => co.m_Wait == phase
            };
            if (ready)
            {
                Advance(co);
            }
        }
    }

    internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.m_Owner == (object)owner && !co.m_Done && which(co))
            {
                co.m_Done = true;
                coroutines.Remove(co);
            }
        }
    }

    // ================= Invoke =================

    internal static void AddInvoke(MonoBehaviour mb, string method, float delay) =>
        invokes.Add(new InvokeEntry { owner = mb, method = method, due = time + delay });

    internal static void CancelInvoke(MonoBehaviour mb, string method) =>
        invokes.RemoveAll(e => e.owner == (object)mb && (method == null || e.method == method));

    private static void RunInvokes()
    {
        foreach (InvokeEntry e in invokes.ToArray())
        {
            if (!invokes.Contains(e) || time + 1e-5 < e.due)
            {
                continue;
            }
            invokes.Remove(e);
            MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                continue;
            }
            try
            {
                m.Invoke(e.owner, null);
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException);
            }
        }
    }
}
