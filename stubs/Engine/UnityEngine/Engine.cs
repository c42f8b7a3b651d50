// Stand-in for the Unity player loop: the live objects, Awake/Start/Update/LateUpdate, coroutines, Invoke,
// messages by name, Destroy, Instantiate, scene loads and the printing of what a player sees and hears.
// The host (stubs/Player) registers scene and prefab set-ups here and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine.Hosting
{
    public static class Engine
    {
        /// <summary>
        /// Each frame moves the clock by exactly one thirtieth of a second, unlike Unity, where
        /// frame length follows real elapsed time. Now, WaitForSeconds, Invoke and destroy delays
        /// all count in these fixed steps, so Run(1) gives 30 frames.
        /// </summary>
        public const float FrameTime = 1f / 30;
        public static TextWriter Out = Console.Out;
        /// <summary>Base URL of the server stand-in that every host named by the code is pointed at.</summary>
        public static string ServerBase = Environment.GetEnvironmentVariable("GAME_SERVER");
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Path.GetTempPath(), "game-player");
        public static string AssetsPath = FindAssets();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> SceneOrder = new List<string>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Task> pending = new List<Task>();
        static int building;
        static bool inScene;
        static readonly List<Component> sceneAwake = new List<Component>();
        static string nextScene;
        static AsyncOperation nextOp;
        public static string LoadedScene = "";
        public static int LoadedIndex;
        public static int FrameCount;
        /// <summary>The simulated clock: the frame count over 30, exact however long the run.</summary>
        public static float Now { get { return (float)(FrameCount / 30.0); } }

        static string FindAssets()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && File.Exists(Path.Combine(d.FullName, "Game.sln")))
                    return Path.Combine(d.FullName, "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        public static void Print(string kind, string text) { lock (Out) Out.WriteLine("[" + kind + "] " + text); }
        public static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }
        public static bool IsLive(GameObject g) { return g != null && g.live; }
        public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
        public static void Track(Task t) { lock (pending) pending.Add(t); }
        static readonly List<Action> posted = new List<Action>();
        /// <summary>Runs the action at the start of the next frame (a callback from a device).</summary>
        public static void Post(Action a) { posted.Add(a); }

        /// <summary>Builds a prefab set-up or an asset: objects made inside are templates, not live.</summary>
        public static T Asset<T>(Func<T> make) { building++; try { return make(); } finally { building--; } }
        public static GameObject Prefab(string path)
        {
            if (prefabCache.TryGetValue(path, out var go) && go != null) return go;
            if (!Prefabs.TryGetValue(path, out var make)) return null;
            go = Asset(make);
            go.name = path.Substring(path.LastIndexOf('/') + 1);
            return prefabCache[path] = go;
        }

        internal static void Created(GameObject g)
        {
            if (building > 0) return;
            g.live = true;
            objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (!c.gameObject.live) return;
            if (inScene) sceneAwake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) Call(c, "Awake", null, false, false);
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable", null, false, false);
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (g.live && was != g.activeInHierarchy) Activate(g.transform, !was);
        }
        static void Activate(Transform t, bool on)
        {
            foreach (var c in t.gameObject.Alive().ToList())
            {
                if (on) Wake(c);
                else
                {
                    if (c is Behaviour b && b.enabled && awoken.Contains(c)) Call(c, "OnDisable", null, false, false);
                    StopCoroutines(c as MonoBehaviour, r => true);
                }
            }
            foreach (var child in t.children.ToList()) if (child.gameObject.activeSelf) Activate(child, on);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.live || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else if (awoken.Contains(b)) Call(b, "OnDisable", null, false, false);
        }

        // ---- messages by name ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
            return methods[(type, name)] = list.ToArray();
        }
        public static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

        /// <summary>Calls a method by name with no or one argument; a method returning IEnumerator runs as a coroutine.</summary>
        internal static object Call(Component c, string name, object arg, bool hasArg, bool raw)
        {
            var all = Find(c.GetType(), name);
            if (all.Length == 0) return null;
            var m = all.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? all[0];
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            catch (ArgumentException e) { Debug.LogError("Failed to call " + c.GetType().Name + "." + name + ": " + e.Message); return null; }
            if (!raw && result is IEnumerator r && c is MonoBehaviour mb) return mb.StartCoroutine(r);
            return result;
        }

        internal static bool Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            bool found = false;
            if (g.activeInHierarchy)
                foreach (var c in g.Alive().OfType<MonoBehaviour>().ToList())
                    if (!c.destroyed && Has(c, name)) { found = true; Call(c, name, arg, hasArg, false); }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + PathOf(g) + ")");
            return found;
        }

        // ---- coroutines ----
        internal class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float until;
            public int frame;
            public bool done;
            public string method;
            public Coroutine handle;
            public bool Has(IEnumerator e) { return stack.Contains(e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, method = method, handle = new Coroutine() };
            r.handle.routine = r;
            r.stack.Push(e);
            Advance(r);
            if (!r.done) routines.Add(r);
            return r.handle;
        }

        static void Advance(Routine r)
        {
            r.frame = FrameCount;
            while (!r.done)
            {
                var top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); r.done = true; break; }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) r.done = true;
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = cur;
                if (cur is WaitForSeconds w) r.until = Now + w.seconds;
                return;
            }
        }

        static bool Ready(Routine r)
        {
            if (r.frame >= FrameCount) return false;
            switch (r.wait)
            {
                case WaitForSeconds _: return Now >= r.until - 1e-4f;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.routine == null || c.routine.done;
                default: return true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Routine, bool> which)
        {
            foreach (var r in routines.Where(r => ReferenceEquals(r.owner, owner) && which(r))) r.done = true;
        }

        // ---- Invoke ----
        class Invocation { public MonoBehaviour owner; public string method; public float at; public bool done; }
        internal static void AddInvoke(MonoBehaviour mb, string method, float time) { invokes.Add(new Invocation { owner = mb, method = method, at = Now + time }); }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { foreach (var i in invokes.Where(i => i.owner == mb && (method == null || i.method == method))) i.done = true; }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Now + t)); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToList()) DestroyNow(t.gameObject);
                foreach (var c in g.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = g.transform.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
                // refuses to destroy a Transform component, logs an error and leaves the object in
                // place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c.gameObject.live && awoken.Contains(c))
                {
                    if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null, false, false);
                    Call(c, "OnDestroy", null, false, false);
                }
                StopCoroutines(c as MonoBehaviour, r => true);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                awoken.Remove(c);
                started.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component oc)
            {
                var root = (GameObject)Clone(oc.gameObject, position, rotation);
                return root.GetComponents(oc.GetType())[Array.IndexOf(oc.gameObject.GetComponents(oc.GetType()), oc)];
            }
            if (!(original is GameObject src))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name;
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            bool wasScene = inScene;
            inScene = true;
            var clone = CloneTree(src, map, made);
            clone.name = src.name + "(Clone)";
            clone.transform.localPosition = position ?? src.transform.position;
            clone.transform.localRotation = rotation ?? src.transform.rotation;
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            inScene = wasScene;
            if (!inScene)
            {
                var wake = sceneAwake.Where(c => made.Contains(c.gameObject)).ToList();
                sceneAwake.RemoveAll(wake.Contains);
                foreach (var c in wake) if (c.gameObject.activeInHierarchy) Wake(c);
            }
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> made)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.self = src.self;
            made.Add(g);
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.Alive().Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.go = g;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                CloneTree(child.gameObject, map, made).transform.Attach(g.transform);
            }
            foreach (var c in g.components.Where(c => !(c is Transform))) Added(c);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => (x.IsPublic || x.IsDefined(typeof(SerializeField), false)) && !x.IsInitOnly && Serializable(x.FieldType)));
            return fieldCache[type] = list.ToArray();
        }
        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine")
                || ((t.Attributes & TypeAttributes.Serializable) != 0 && t.IsClass && !t.IsAbstract && !t.IsGenericType && !t.FullName.StartsWith("System.") && t.GetConstructor(Type.EmptyTypes) != null);
        }
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in list) nl.Add(CopyValue(x, map));
                return nl;
            }
            if (t.IsClass && t != typeof(string))
            {
                var copy = Activator.CreateInstance(t);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        // ---- scenes ----
        internal static void RequestLoad(string name, AsyncOperation op) { nextScene = name; nextOp = op; }

        /// <summary>Destroys the scene's objects (not those kept by DontDestroyOnLoad), runs the set-up, then Awake and OnLevelWasLoaded.</summary>
        public static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out var setup))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Print("scene", name);
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            LoadedScene = name;
            LoadedIndex = SceneOrder.IndexOf(name);
            inScene = true;
            try { setup(); }
            finally { inScene = false; }
            var wake = sceneAwake.ToList();
            sceneAwake.Clear();
            foreach (var c in wake) if (c.gameObject.activeInHierarchy) Wake(c);
            foreach (var c in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.Alive()).ToList())
                if (!c.destroyed && Has(c, "OnLevelWasLoaded")) Call(c, "OnLevelWasLoaded", LoadedIndex, true, false);
        }

        // ---- the frame ----
        static void Each(string method)
        {
            foreach (var c in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.Alive()).OfType<Behaviour>().ToList())
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || !awoken.Contains(c)) continue;
                if (method != null) { if (started.Contains(c)) Call(c, method, null, false, false); }
                else if (started.Add(c)) Call(c, "Start", null, false, false);
            }
        }

        /// <summary>Runs one frame: waits for the network requests in flight, then Start, Update, coroutines, Invoke, LateUpdate, OnGUI, destroys and a requested scene load.</summary>
        public static void Frame()
        {
            Task[] wait;
            lock (pending) { wait = pending.ToArray(); pending.Clear(); }
            // Each frame blocks for up to thirty seconds on the tracked tasks, unlike Unity, whose
            // frames never wait for network transfers. The pending list is cleared first, so a
            // task still running after the timeout is not waited for again, and any exceptions the
            // tasks threw are dropped here.
            try { Task.WaitAll(wait, TimeSpan.FromSeconds(30)); } catch (AggregateException) { }
            FrameCount++;
            var now = posted.ToList();
            posted.Clear();
            foreach (var a in now) a();
            Each(null);
            Each("Update");
            foreach (var r in routines.ToList())
            {
                if (r.done) continue;
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (Ready(r)) Advance(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (var i in invokes.ToList())
            {
                if (i.done || Now < i.at - 1e-4f) continue;
                if (i.owner == null) { i.done = true; continue; }
                i.done = true;
                Call(i.owner, i.method, null, false, false);
            }
            invokes.RemoveAll(i => i.done);
            Each("LateUpdate");
            Each("OnGUI");
            GUILayout.EndFrame();
            foreach (var d in doomed.Where(d => Now >= d.Value - 1e-4f).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
            if (nextScene != null)
            {
                var name = nextScene;
                var op = nextOp;
                nextScene = null;
                LoadScene(name);
                if (op != null) op.isDone = true;
            }
        }

        /// <summary>Presses the GUILayout button with this caption in the next frame, if the last frame drew one.</summary>
        public static bool PressGui(string caption) { if (!GUILayout.Shows(caption)) return false; GUILayout.Press(caption); return true; }

        /// <summary>The host's input for the next frame: the pointer's place and whether it goes down or up.</summary>
        public static void Mouse(Vector3 at, bool press, bool release) { Input.Mouse(at, press, release); }
        public static void Key(KeyCode key) { Input.Key(key); }

        public static void Run(float seconds) { for (int i = (int)Math.Ceiling(seconds * 30 - 1e-3); i > 0; i--) Frame(); }
    }
}
