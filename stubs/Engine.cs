// Stand-in for the game engine's player loop: it keeps the live objects, runs the scripts' life
// cycle (Awake, Start, FixedUpdate, Update, coroutines and invokes, LateUpdate, OnGUI,
// OnPostRender, OnDestroy, OnApplicationQuit), steps time and physics by a fixed step, and loads
// scenes at the end of a frame through the builder that the Host hands in. A script's exception
// is logged as an error and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time a frame takes at time scale 1.</summary>
        public const float Step = 0.02f;

        /// <summary>Builds the named scene's objects.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>The scenes in build order; index 0 is the first scene.</summary>
        public static string[] BuildList = new string[0];
        /// <summary>Every line the engine prints: logs, errors, sounds, speech, addresses, scenes.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static Action<string> Printer = Console.WriteLine;
        public static bool HasQuit { get; private set; }
        public static int FrameCount { get; private set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<double, Object>> timedDestroys = new List<KeyValuePair<double, Object>>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static string pendingLoad;
        static bool building;
        internal static double time, levelLoadTime;
        internal static string loadedLevelName = "";

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        public static void Print(string line)
        {
            Printed.Add(line);
            Printer?.Invoke(line);
        }

        /// <summary>Starts afresh: no objects, time 0, PlayerPrefs read again from their folder.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); timedDestroys.Clear();
            destroyQueue.Clear(); loads.Clear(); Printed.Clear();
            pendingLoad = null; time = 0; levelLoadTime = 0; FrameCount = 0; HasQuit = false;
            loadedLevelName = "";
            Time.timeScale = 1f;
            Time.deltaTime = Step;
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.Load();
            Random.generator = new System.Random(1);
            Purchasing.Store.payNext = false;
            global::AppLovin.Reset();
            WebCamTexture.Cameras = new[] { "Camera 0", "Camera 1" };
            global::SpeechRecognizerManager.Reset();
        }

        public static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go)) objects.Remove(g);
        }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in Hierarchy(go).Where(g => g.activeInHierarchy)
                         .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Awake(mb);
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList())
            {
                mb.started = true;
                object result = Call(mb, "Start");
                if (result is IEnumerator routine) StartCoroutine(mb, routine, "Start");
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => !g.destroyed && !g.dying && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
        }

        internal static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name));
                methods[key] = found = list.ToArray();
            }
            return found;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);
        }

        /// <summary>Calls a life-cycle method if the script has it; an exception is logged.</summary>
        internal static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length) ?? (args.Length > 0 ? Method(c.GetType(), name, 0) : null);
            if (m == null) return null;
            return Invoke(c, m, m.GetParameters().Length == 0 ? null : args);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException, m.DeclaringType.Name + "." + m.Name); }
            catch (Exception e) when (e is ArgumentException || e is TargetParameterCountException) { LogException(e, m.DeclaringType.Name + "." + m.Name); }
            return null;
        }

        internal static void LogException(Exception e, string where = null)
        {
            Debug.LogError(e.GetType().Name + (where == null ? "" : " in " + where) + ": " + e.Message);
        }

        /// <summary>A message, or a button's call, to one script: the method that takes the value's
        /// type, else one it converts to (no value gives the parameter's default), else none.</summary>
        public static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo[] found = Methods(c.GetType(), name);
            if (found.Length == 0) return false;
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0)
                ?? found[0];
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type want = m.GetParameters()[0].ParameterType;
                object arg = value;
                if (arg == null && want.IsValueType) arg = Activator.CreateInstance(want);
                else if (arg != null && !want.IsInstanceOfType(arg))
                {
                    try { arg = want.IsEnum ? Enum.Parse(want, arg.ToString()) : Convert.ChangeType(arg, want, CultureInfo.InvariantCulture); }
                    catch (Exception e) { LogException(e); return true; }
                }
                args = new[] { arg };
            }
            Invoke(c, m, args);
            return true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { routine = routine, owner = owner, methodName = name };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (Object)owner && which(c)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (co.done || !co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
            }
            catch (Exception e) { LogException(e, co.owner.GetType().Name + " coroutine"); co.done = true; coroutines.Remove(co); return; }
            co.waitUntil = Until(co.routine.Current);
        }

        static Func<bool> Until(object yielded)
        {
            int frame = FrameCount;
            switch (yielded)
            {
                case WaitForSeconds w:
                    double until = time + w.seconds;
                    return () => time >= until - 1e-4;
                // Every yield other than WaitForSeconds, null included, resumes on the next frame.
                // Unity instead waits for the frame's end on WaitForEndOfFrame, for the next
                // physics step on WaitForFixedUpdate, and for a yielded coroutine to finish.
                default:
                    return () => FrameCount > frame;
            }
        }

        /// <summary>A copy of an object with its components and children.</summary>
        internal static Object Clone(Object original)
        {
            var go = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(go, null, map);
            copy.name = go.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, map);
            if (!building && copy.activeInHierarchy) Activated(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            var copy = new GameObject(go.name) { tag = go.tag };
            map[go] = copy;
            foreach (Component c in go.components)
            {
                Component cc = c is Transform && !(c is RectTransform) ? copy.transform : copy.AddComponent(c.GetType());
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(cc, f.GetValue(c));
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                map[c] = cc;
            }
            copy.transform.ResetLinks(parent);
            if (!go.activeSelf) copy.SetActive(false);
            foreach (Transform child in go.transform.children) CloneTree(child.gameObject, copy.transform, map);
            building = wasBuilding;
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.Name.Contains("gameObject>") && f.DeclaringType != typeof(GameObject)) yield return f;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
                if (f.GetValue(c) is Object o && !(c is Transform) && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!obj) return;
            if (delay > 0) { timedDestroys.Add(new KeyValuePair<double, Object>(time + delay, obj)); return; }
            obj.dying = true;
            if (obj is GameObject go) foreach (GameObject g in Hierarchy(go)) g.dying = true;
            destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                    if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent = null;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
            coroutines.RemoveAll(co => co.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        /// <summary>Asks for a scene load, done at the end of the frame.</summary>
        internal static void RequestLoad(string name) { pendingLoad = name; }

        internal static AsyncOperation LoadAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }

        internal static bool Loading { get { return pendingLoad != null || loads.Count > 0; } }

        /// <summary>Loads a scene at once: the old scene's objects go, except those kept across loads.</summary>
        public static void LoadNow(string name)
        {
            pendingLoad = null;
            if (Array.IndexOf(BuildList, name) < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            loadedLevelName = name;
            levelLoadTime = time;
            Print("scene: " + name);
            building = true;
            try { SceneBuilder?.Invoke(name); }
            finally { building = false; }
            foreach (MonoBehaviour mb in Behaviours()) Awake(mb);
            StartPending();
        }

        /// <summary>One frame: time, FixedUpdate and physics, Update, coroutines and invokes,
        /// LateUpdate, OnGUI, OnPostRender, then destroys and any scene load.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            StartPending();
            // FixedUpdate runs exactly once per frame here, on a fixed 0.02 s step scaled by
            // timeScale. In Unity, deltaTime follows the real frame time and FixedUpdate may run
            // zero or several times in a frame.
            Each("FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Each("Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (co.waitUntil == null || co.waitUntil()) Advance(co);
            }
            foreach (Invocation inv in invokes.Where(i => time >= i.due - 1e-4).ToList())
            {
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            Each("LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once per frame here, while Unity calls it for layout, repaint and each
            // input event.
            Each("OnGUI");
            GUI.EndFrame();
            Camera cam = Camera.main;
            if (cam) foreach (MonoBehaviour mb in cam.gameObject.components.OfType<MonoBehaviour>().ToList()) if (mb.started) Call(mb, "OnPostRender");
            EndFrame();
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.dying && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        static void EndFrame()
        {
            foreach (var pair in timedDestroys.Where(p => time >= p.Key - 1e-4).ToList())
            {
                timedDestroys.Remove(pair);
                Destroy(pair.Value, 0f);
            }
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            foreach (AsyncOperation op in loads.ToList())
            {
                // A load gains 0.3 progress each frame, whatever the scene, so with activation
                // allowed it loads at the end of the third frame (0.3, 0.6, 0.9); Unity's progress
                // follows the real loading work.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadNow(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingLoad != null) LoadNow(pendingLoad);
        }

        /// <summary>Ends the program: OnApplicationQuit on every script, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            Print("quit");
        }

        /// <summary>The physics engine's part of a contact: triggers when either collider is one,
        /// else collisions, on both objects.</summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            bool trigger = (ca && ca.isTrigger) || (cb && cb.isTrigger);
            // Only the Enter messages are sent, never Stay or Exit, and no Rigidbody is needed;
            // Unity sends these messages only when one of the two objects has a Rigidbody.
            foreach (var pair in new[] { (a, b, cb), (b, a, ca) })
                foreach (MonoBehaviour mb in pair.Item1.components.OfType<MonoBehaviour>().ToList())
                    if (pair.Item1.activeInHierarchy && mb.enabled)
                        Call(mb, trigger ? "OnTriggerEnter" : "OnCollisionEnter",
                            trigger ? (object)pair.Item3 : new Collision(pair.Item2));
        }
    }
}
