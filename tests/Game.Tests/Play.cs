// Runs the host in-process, in a load context of its own, so that each test starts the game, the engine
// stand-in and the server stand-in afresh (their statics included), with its own PlayerPrefs folder.
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json.Nodes;

namespace Game.Tests
{
    /// <summary>
    /// Builds one separate game session per instance and gives tests access to it by name through
    /// reflection. The constructor writes the prefs file and points the engine at the data folder
    /// and a synchronized writer. It then creates and starts the server with its own server.json,
    /// gives the engine the server and its base URL, and finally starts the scene. Do returns only
    /// the text printed while its commands ran. Dispose stops the host and deletes the data folder.
    /// </summary>
    sealed class Play : IDisposable
    {
        /// <summary>
        /// A collectible context (base(true)). The listed assemblies are loaded from the test
        /// output folder into this context. Any other name returns null and so resolves from the
        /// default context.
        /// </summary>
        sealed class Context : AssemblyLoadContext
        {
            static readonly string[] Own = { "Game", "UnityEngine", "Player", "GameServer", "LitJson" };
            public Context() : base(true) { }
            protected override Assembly Load(AssemblyName name)
            {
                return Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
            }
        }

        readonly Context context = new Context();
        readonly StringWriter output = new StringWriter();
        readonly Type host;
        /// <summary>
        /// Each instance gets a new folder under the temp path, named by a GUID without hyphens.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        /// <summary>Loads the scene after writing the given PlayerPrefs (key, value pairs); the server's data can be changed first.</summary>
        public Play(string scene = "Opening", Action<JsonNode> data = null, params object[] prefs)
        {
            Directory.CreateDirectory(Data);
            var json = new JsonObject();
            // Prefs are read in key, value pairs, so ("UITeach_Readed", 1) becomes
            // {"UITeach_Readed":1}; they must come in pairs.
            for (int i = 0; i < prefs.Length; i += 2) json[(string)prefs[i]] = JsonValue.Create(prefs[i + 1]);
            File.WriteAllText(Path.Combine(Data, "prefs.json"), json.ToJsonString());
            host = Type("Player.Host");
            Set("UnityEngine.Hosting.Engine", "DataPath", Data);
            Set("UnityEngine.Hosting.Engine", "Out", TextWriter.Synchronized(output));
            Set("UnityEngine.Hosting.Engine", "ServerBase", null);
            var server = Activator.CreateInstance(Type("GameServer.Server"), new object[] { null, Path.Combine(Data, "server.json") });
            // The data callback edits the server's JSON before Start, so the server serves the
            // edited data from its first request.
            data?.Invoke((JsonNode)server.GetType().GetField("Data").GetValue(server));
            server.GetType().GetMethod("Start").Invoke(server, null);
            Set("Player.Host", "Server", server);
            // The engine's ServerBase is set from the server's BaseUrl after Start.
            Set("UnityEngine.Hosting.Engine", "ServerBase", server.GetType().GetProperty("BaseUrl").GetValue(server));
            Call("Player.Host", "Start", scene);
        }

        public Type Type(string name)
        {
            foreach (var a in new[] { "Game", "UnityEngine", "Player", "GameServer" })
            {
                // Each lookup goes through the context, so these four assemblies are searched in
                // order and the first match wins; LitJson is loaded into the context but not
                // searched here. An unknown name throws ArgumentException.
                var t = context.LoadFromAssemblyName(new AssemblyName(a)).GetType(name);
                if (t != null) return t;
            }
            throw new ArgumentException("no type " + name);
        }

        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        public object Get(string type, string member)
        {
            var t = Type(type);
            // Looks for a static field first, then a static property. It returns null if neither
            // exists, and also when the field's value is null and no property has that name.
            return t.GetField(member, All)?.GetValue(null) ?? t.GetProperty(member, All)?.GetValue(null);
        }
        /// <summary>
        /// Works on static fields only; a name with no such field makes GetField return null and
        /// SetValue throw.
        /// </summary>
        public void Set(string type, string field, object value) { Type(type).GetField(field, All).SetValue(null, value); }
        public object Call(string type, string method, params object[] args)
        {
            // Picks the first static method with this name and parameter count that GetMethods
            // returns; overloads with the same count are not told apart.
            return Type(type).GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
        }
        /// <summary>The names of the children of the named object, in the order its grid lays them out.</summary>
        public string[] Laid(string name)
        {
            var t = Invoke(Call("Player.Host", "Find", name), "GetComponent", Type("UnityEngine.Transform"));
            (float, float) At(object c)
            {
                var p = c.GetType().GetField("localPosition").GetValue(c);
                return ((float)p.GetType().GetField("y").GetValue(p), (float)p.GetType().GetField("x").GetValue(p));
            }
            // Children are sorted top row first by descending y, then left to right by ascending
            // x. A child at (x 200, y 0) comes after one at (x -50, y 100).
            return ((System.Collections.IEnumerable)t).Cast<object>().OrderByDescending(c => At(c).Item1).ThenBy(c => At(c).Item2)
                .Select(c => (string)c.GetType().GetProperty("name").GetValue(c)).ToArray();
        }
        public static object Invoke(object target, string method, params object[] args)
        {
            // Picks the first non-generic method whose parameter count matches and whose
            // parameters accept each argument; a null argument fits any parameter. This is how
            // AddComponent(Type) is chosen over the generic AddComponent<T>().
            return target.GetType().GetMethods(All).First(m => m.Name == method && !m.IsGenericMethod && m.GetParameters().Length == args.Length
                && m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(x => x)).Invoke(target, args);
        }

        /// <summary>A new object with the named component on it.</summary>
        public object Add(string component, string name = "test")
        {
            var go = Activator.CreateInstance(Type("UnityEngine.GameObject"), name);
            return Invoke(go, "AddComponent", Type(component));
        }
        public object Component(string objectName, string component)
        {
            return Invoke(Call("Player.Host", "Find", objectName), "GetComponent", Type(component));
        }
        /// <summary>Subscribes body to the event, whatever its delegate type; body gets the event's arguments.</summary>
        public static void On(object target, string evt, Action<object[]> body)
        {
            // Only public events are found, since GetEvent is called without binding flags.
            var e = target.GetType().GetEvent(evt);
            var ps = e.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
            // Builds a delegate with the event's own signature that boxes each argument into an
            // object[] and passes it to body, so a float argument arrives boxed.
            e.AddEventHandler(target, Expression.Lambda(e.EventHandlerType, Expression.Invoke(Expression.Constant(body), args), ps).Compile());
        }

        /// <summary>Sends the host's commands and gives what was printed meanwhile.</summary>
        public string Do(params string[] commands)
        {
            // The buffer length is taken before the commands run, so the returned text leaves out
            // anything printed earlier.
            int from = output.GetStringBuilder().Length;
            foreach (var c in commands) Call("Player.Host", "Command", c);
            return output.ToString().Substring(from);
        }

        public string Output { get { return output.ToString(); } }
        public string Scene { get { return (string)Get("Player.Host", "Scene"); } }
        public string Pref(string key) { return (string)Call("Player.Host", "Pref", key); }
        public string[] Requests { get { return (string[])Call("Player.Host", "Requests"); } }
        public string Label(string name) { return (string)Call("Player.Host", "Label", name); }
        /// <summary>
        /// Find returns null for a missing object, and that is what Has tests for.
        /// </summary>
        public bool Has(string name) { return Call("Player.Host", "Find", name) != null; }

        public void Dispose()
        {
            Call("Player.Host", "Stop");
            // An IOException while deleting is ignored, so a file still held open does not fail
            // the test.
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
