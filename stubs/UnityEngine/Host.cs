// Stand-in for the Unity engine (frame loop, life cycle, time, log, scenes), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    // The host side of the stand-in: a program or a test drives the engine through this class.
    public static class EngineHost
    {
        internal const float FrameStep = 1f / 30f;

        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        public static string ResourcesPath = FindResourcesPath();
        // Each start its own folder, so every start is a new run (a process id can come again);
        // the folder goes when the start ends, also by Ctrl-C or a kill (which skip ProcessExit).
        public static string PersistentPath = OwnFolder();
        private static PosixSignalRegistration[] s_stops;
        public static bool QuitRequested;
        public static int FrameCount;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        internal static int s_buildingAsset;
        private static bool s_inFrame;
        private static bool s_quitSent;
        private static string s_pendingLevel;
        private static AsyncOperation s_pendingLoad;
        internal static string s_loadedLevelName = "";
        internal static double s_time;
        internal static double s_realTime;
        internal static double s_fixedTime;

        internal sealed class InvokeEntry
        {
            public MonoBehaviour m_owner;
            public string m_methodName;
            public double m_due;
        }

        private static string OwnFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "GameEngineHost-" + Guid.NewGuid().ToString("N"));
            Action remove = () =>
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => remove();
            s_stops = new[] { PosixSignalRegistration.Create(PosixSignal.SIGINT, context => remove()), PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => remove()) };
            return path;
        }

        private static string FindResourcesPath()
        {
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "Game.sln")))
                {
                    return Path.Combine(d.FullName, "src", "Resources");
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        public static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(s_objects))
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_objects.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            s_pendingLevel = null;
            s_pendingLoad = null;
            s_loadedLevelName = "";
            s_time = 0;
            s_realTime = 0;
            s_fixedTime = 0;
            s_inFrame = false;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.s_deltaTime = FrameStep;
            Random.seed = 0;
            s_quitSent = false;
            FrameCount = 0;
            QuitRequested = false;
            Resources.s_loaded.Clear();
            PlayerPrefs.s_values = null;
            Application.s_logCallback = null;
        }

        public static void Run(int maxFrames)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            s_inFrame = true;
            try
            {
                foreach (MonoBehaviour b in LiveBehaviours())
                {
                    if (!b.m_started && IsLive(b))
                    {
                        b.m_started = true;
                        CallMessage(b, "Start");
                    }
                }

                if (Time.timeScale > 0f && Time.fixedDeltaTime > 0f)
                {
                    while (s_fixedTime + Time.fixedDeltaTime <= s_time + 1e-6)
                    {
                        s_fixedTime += Time.fixedDeltaTime;
                        CallUpdates("FixedUpdate");
                        ResumeCoroutines(c => c.m_wait is WaitForFixedUpdate);
                    }
                }

                CallUpdates("Update");

                foreach (GameObject go in s_objects.ToArray())
                {
                    foreach (Component c in go.activeInHierarchy ? go.m_components.ToArray() : new Component[0])
                    {
                        if (c is Animator && ((Animator)c).m_enabled && !c.m_destroyed)
                        {
                            ((Animator)c).Step(Time.deltaTime);
                        }
                    }
                }

                foreach (InvokeEntry inv in s_invokes.ToArray())
                {
                    if (inv.m_due > s_time + 1e-6)
                    {
                        continue;
                    }
                    s_invokes.Remove(inv);
                    if (!inv.m_owner.m_destroyed)
                    {
                        CallMethod(inv.m_owner, inv.m_methodName, null, false);
                    }
                }

                ResumeCoroutines(IsReadyAfterUpdate);

                CallUpdates("LateUpdate");

                ResumeCoroutines(c => c.m_wait is WaitForEndOfFrame);

                foreach (KeyValuePair<Object, double> d in s_destroys.ToArray())
                {
                    if (d.Value <= s_time + 1e-6)
                    {
                        s_destroys.Remove(d);
                        DestroyNow(d.Key);
                    }
                }

                if (s_pendingLevel != null)
                {
                    string level = s_pendingLevel;
                    s_pendingLevel = null;
                    LoadLevelNow(level);
                }

                if (QuitRequested && !s_quitSent)
                {
                    s_quitSent = true;
                    foreach (MonoBehaviour b in LiveBehaviours())
                    {
                        CallMessage(b, "OnApplicationQuit");
                    }
                    PlayerPrefs.Save();
                }
            }
            finally
            {
                s_inFrame = false;
            }

            FrameCount++;
            // Each frame moves the clock by the fixed 1/30 s step, scaled by timeScale for game
            // time, whatever the real time the frame took. Unity instead measures the real
            // duration of each frame.
            Time.s_deltaTime = FrameStep * Time.timeScale;
            s_time += FrameStep * Time.timeScale;
            s_realTime += FrameStep;
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// True once the live scripts of the object have started, as they have before a frame's
        /// input reaches them.
        /// </summary>
        public static bool Started(GameObject go)
        {
            return go.m_components.TrueForAll(c => !(c is MonoBehaviour) || ((MonoBehaviour)c).m_started || !IsLive((MonoBehaviour)c));
        }

        private static bool IsLive(Behaviour b)
        {
            return !b.m_destroyed && b.m_enabled && b.m_awoken && b.m_gameObject != null && b.m_gameObject.isLive;
        }

        private static void CallUpdates(string message)
        {
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.m_started && IsLive(b))
                {
                    CallMessage(b, message);
                }
            }
        }

        // ---- scenes ----

        internal static AsyncOperation LoadLevel(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (s_inFrame)
            {
                s_pendingLevel = name;
                s_pendingLoad = op;
            }
            else
            {
                s_pendingLoad = op;
                LoadLevelNow(name);
            }
            return op;
        }

        private static void LoadLevelNow(string name)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.transform.parent == null && !go.m_keepOnLoad && !go.m_destroyed)
                {
                    DestroyNow(go);
                }
            }
            s_loadedLevelName = name;
            Action builder;
            if (Scenes.TryGetValue(name, out builder))
            {
                builder();
            }
            else
            {
                Debug.LogError("Level '" + name + "' has no scene builder in EngineHost.Scenes");
            }
            if (s_pendingLoad != null)
            {
                s_pendingLoad.m_isDone = true;
                s_pendingLoad = null;
            }
        }

        // ---- messages ----

        private static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_methods[type] = byName;
            }
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                byName[name] = found;
            }
            return found;
        }

        // Calls a method by name (any visibility), with the value when it takes one; false when there is none.
        internal static bool CallMethod(Component target, string name, object value, bool hasValue)
        {
            MethodInfo[] methods = Methods(target.GetType(), name);
            if (methods.Length == 0)
            {
                return false;
            }
            MethodInfo method = Array.Find(methods, m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods[0];
            object[] args = null;
            if (method.GetParameters().Length == 1)
            {
                Type pt = method.GetParameters()[0].ParameterType;
                args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour)
                {
                    StartCoroutine((MonoBehaviour)target, (IEnumerator)result, name);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // The engine's own messages (Awake, Start, Update ...) go to methods without parameters only.
        internal static void CallMessage(Component target, string name)
        {
            if (Array.Exists(Methods(target.GetType(), name), m => m.GetParameters().Length == 0))
            {
                CallMethod(target, name, null, false);
            }
        }

        internal static bool SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (go.isLive)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c is MonoBehaviour && !c.m_destroyed)
                    {
                        received |= CallMethod(c, methodName, value, hasValue);
                    }
                }
            }
            CheckReceiver(received, methodName, options);
            return received;
        }

        internal static void CheckReceiver(bool received, string methodName, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- components and activation ----

        internal static Type FindType(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className) ?? a.GetType("UnityEngine." + className);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (go.GetComponent(req.m_Type0) == null)
                {
                    AddComponent(go, req.m_Type0);
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_gameObject = go;
            Serializer.Fill(c);
            go.m_components.Add(c);
            if (go.isLive)
            {
                Awaken(c);
            }
            return c;
        }

        private static void Awaken(Component c)
        {
            if (c.m_awoken || c.m_destroyed)
            {
                return;
            }
            c.m_awoken = true;
            Behaviour b = c as Behaviour;
            if (b == null || !(b is MonoBehaviour))
            {
                return;
            }
            CallMessage(b, "Awake");
            if (b.m_enabled && !b.m_destroyed && b.m_gameObject.isLive)
            {
                CallMessage(b, "OnEnable");
            }
        }

        // The object and all below it, depth first.
        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(root, list);
            return list;
        }

        private static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_children)
            {
                AddSubtree(child.gameObject, list);
            }
        }

        // Sends Awake/OnEnable or OnDisable to the components whose object changed activity.
        internal static void ApplyActiveChange(List<GameObject> tree, List<bool> before)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                bool now = go.isLive;
                if (now == before[i])
                {
                    continue;
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (now)
                    {
                        if (!c.m_awoken)
                        {
                            Awaken(c);
                        }
                        else if (c is MonoBehaviour && ((Behaviour)c).m_enabled && !c.m_destroyed)
                        {
                            CallMessage(c, "OnEnable");
                        }
                    }
                    else if (c is MonoBehaviour && c.m_awoken && !c.m_destroyed)
                    {
                        MonoBehaviour b = (MonoBehaviour)c;
                        if (b.m_enabled)
                        {
                            CallMessage(b, "OnDisable");
                        }
                        StopCoroutines(b, x => true);
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed)
            {
                return;
            }
            s_destroys.Add(new KeyValuePair<Object, double>(obj, s_time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = Subtree(go);
                List<bool> before = tree.ConvertAll(g => g.isLive);
                bool activeSelf = go.m_activeSelf;
                go.m_activeSelf = false;
                ApplyActiveChange(tree, before);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                    g.m_destroyed = true;
                    s_objects.Remove(g);
                }
                go.m_activeSelf = activeSelf;
                if (go.transform.m_parent != null)
                {
                    go.transform.m_parent.m_children.Remove(go.transform);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform)
            {
                return;
            }
            if (comp != null)
            {
                if (comp is MonoBehaviour && comp.m_awoken && ((Behaviour)comp).m_enabled && comp.m_gameObject.isLive)
                {
                    CallMessage(comp, "OnDisable");
                }
                DestroyComponent(comp);
                comp.m_gameObject.m_components.Remove(comp);
                return;
            }
            obj.m_destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_destroyed)
            {
                return;
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                StopCoroutines(b, x => true);
                s_invokes.RemoveAll(i => i.m_owner == b);
                if (b.m_awoken)
                {
                    CallMessage(b, "OnDestroy");
                }
            }
            c.m_destroyed = true;
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
        {
            MethodInfo[] methods = Methods(owner.GetType(), methodName);
            MethodInfo method = Array.Find(methods, m => typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && m.GetParameters().Length == (hasValue ? 1 : 0))
                ?? Array.Find(methods, m => typeof(IEnumerator).IsAssignableFrom(m.ReturnType));
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return StartCoroutine(owner, routine, methodName);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.m_gameObject != null && !owner.m_gameObject.isLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_owner = owner;
            c.m_methodName = methodName;
            c.m_routine = routine;
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_owner == owner && match(c))
                {
                    c.m_done = true;
                    s_coroutines.Remove(c);
                }
            }
        }

        private static bool IsReadyAfterUpdate(Coroutine c)
        {
            object w = c.m_wait;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return s_time + 1e-6 >= c.m_waitUntil && c.m_waitFrame < FrameCount;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_done;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            return c.m_waitFrame < FrameCount;
        }

        private static void ResumeCoroutines(Predicate<Coroutine> ready)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (!c.m_done && s_coroutines.Contains(c) && ready(c))
                {
                    Step(c);
                }
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested in it.
        private static void Step(Coroutine c)
        {
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_done)
                {
                    return;
                }
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    c.m_stack.Push((IEnumerator)y);
                    continue;
                }
                c.m_wait = y;
                // A yield between frames counts as one in the frame before the next.
                c.m_waitFrame = s_inFrame ? FrameCount : FrameCount - 1;
                if (y is WaitForSeconds)
                {
                    c.m_waitUntil = s_time + ((WaitForSeconds)y).m_seconds;
                }
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_done = true;
            s_coroutines.Remove(c);
            foreach (Coroutine waiting in s_coroutines.ToArray())
            {
                if (waiting.m_wait == c && !waiting.m_done)
                {
                    Step(waiting);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            InvokeEntry e = new InvokeEntry();
            e.m_owner = owner;
            e.m_methodName = methodName;
            e.m_due = s_time + time;
            s_invokes.Add(e);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                Object copy = (Object)Serializer.CloneAsset(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> tree = Subtree(srcGo);
            foreach (GameObject g in tree)
            {
                GameObject ng = new GameObject(g.name);
                ng.tag = g.tag;
                ng.layer = g.layer;
                ng.m_activeSelf = g.m_activeSelf;
                map[g] = ng;
                map[g.transform] = ng.transform;
                foreach (Component c in g.m_components)
                {
                    if (!(c is Transform) && !c.m_destroyed)
                    {
                        Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                        nc.m_gameObject = ng;
                        map[c] = nc;
                        ng.m_components.Add(nc);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                Transform t = g.transform, nt = ((GameObject)map[g]).transform;
                nt.m_localPosition = t.m_localPosition;
                nt.m_localRotation = t.m_localRotation;
                nt.m_localScale = t.m_localScale;
                if (g != srcGo)
                {
                    nt.m_parent = (Transform)map[t.m_parent];
                    nt.m_parent.m_children.Add(nt);
                }
                foreach (Component c in g.m_components)
                {
                    Object nc;
                    if (!(c is Transform) && map.TryGetValue(c, out nc))
                    {
                        Serializer.CopyFields(c, nc, map);
                        if (c is Behaviour)
                        {
                            ((Behaviour)nc).m_enabled = ((Behaviour)c).m_enabled;
                        }
                    }
                }
            }
            GameObject root = (GameObject)map[srcGo];
            root.name = srcGo.name + "(Clone)";
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            if (!root.m_isAsset)
            {
                foreach (GameObject g in tree)
                {
                    GameObject ng = (GameObject)map[g];
                    if (ng.isLive)
                    {
                        foreach (Component c in ng.m_components.ToArray())
                        {
                            Awaken(c);
                        }
                    }
                }
            }
            return map[original];
        }
    }

    public static class Time
    {
        internal static float s_deltaTime = EngineHost.FrameStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float time { get { return (float)EngineHost.s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        /// <summary>
        /// This stub returns the same value as deltaTime. Unity smooths deltaTime over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_deltaTime; } }
        /// <summary>
        /// This is always the fixed 1/30 s step. Unity reports the real time the last frame took.
        /// </summary>
        public static float unscaledDeltaTime { get { return EngineHost.FrameStep; } }
        /// <summary>
        /// This advances only by the fixed step once per Frame call, so it stays the same within a
        /// frame and between frames. Unity reads the real clock, which keeps moving.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)EngineHost.s_realTime; } }
    }

    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Out.WriteLine(prefix + text);
            Application.LogCallback cb = Application.s_logCallback;
            if (cb != null)
            {
                cb(text, type == LogType.Log ? "" : Environment.StackTrace, type);
            }
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        /// <summary>
        /// The context argument is ignored here. Unity uses it to link the message to that object
        /// in the editor.
        /// </summary>
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        internal static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        /// <summary>
        /// This body is empty, so nothing pauses. In the Unity editor, Break pauses play mode.
        /// </summary>
        public static void Break() { }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() { return Environment.StackTrace; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum NetworkReachability
    {
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum SystemLanguage
    {
        Korean = 23,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_logCallback;

        /// <summary>
        /// This is a fixed value that callers may overwrite. Unity reports the platform the game
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// This is a fixed value here. Unity reports the device's current network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// This is a fixed value here. Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.Korean;
        /// <summary>
        /// Setting this has no effect in the stub, since frames run only as fast as Run or Frame is
        /// called. In Unity it throttles the frame rate.
        /// </summary>
        public static int targetFrameRate = -1;

        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get { return EngineHost.s_loadedLevelName; } }
        /// <summary>
        /// This folder is new for every start and is deleted when the process ends. Unity's
        /// persistent data folder is fixed per application and survives between runs.
        /// </summary>
        public static string persistentDataPath { get { return Directory.CreateDirectory(EngineHost.PersistentPath).FullName; } }
        /// <summary>
        /// This is a subfolder of the per-start folder, so it is also gone when the process ends.
        /// Unity keeps a fixed cache folder per application.
        /// </summary>
        public static string temporaryCachePath { get { return Directory.CreateDirectory(Path.Combine(EngineHost.PersistentPath, "Cache")).FullName; } }

        public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }

        /// <summary>
        /// The scene builder runs synchronously. Between frames, the operation is already done when
        /// it returns; inside a frame, it completes at that frame's end. Unity loads asynchronously
        /// over later frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadLevel(name); }

        /// <summary>
        /// This only sets QuitRequested. The host then sends OnApplicationQuit and saves
        /// PlayerPrefs at the end of the current frame, and Run stops before its next frame.
        /// Unity's player closes the application.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }

        /// <summary>
        /// This only prints the address to the console and opens nothing. Unity hands the address
        /// to the operating system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL : " + url); }
    }
}
