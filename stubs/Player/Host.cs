// The host's part of the Unity player: starts the server stand-in on its state in the data folder, points
// the network at it (unless GAME_SERVER already names a server), registers the scene and prefab set-ups,
// loads the first scene and runs frames on the simulated clock for each typed command:
//   tap NAME     press the GUI button with that caption, or press and release on the object with that name or
//                path (or the button whose label reads NAME)
//   swipe DX     drag across the screen by DX pixels (a web page that is shown takes it)
//   key escape   the back key
//   wait SECONDS let time pass
//   web URL      follow a link in the web page shown
//   show         print the active objects with their texts
//   quit
// Every command but wait lets one second pass after it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;

namespace Player
{
    public static class Host
    {
        public const string FirstScene = "Opening";
        public static GameServer.Server Server;
        public static bool Quit { get { return Application.isQuitting; } }

        public static void Start(string scene)
        {
            if (string.IsNullOrEmpty(Engine.ServerBase))
            {
                Server = new GameServer.Server(null, Path.Combine(Application.persistentDataPath, "server.json"));
                Server.Start();
                Engine.ServerBase = Server.BaseUrl;
            }
            Scenes.Register();
            Prefabs.Register();
            Engine.LoadScene(scene);
            Engine.Run(1);
        }

        public static void Stop() { Server?.Dispose(); }

        public static void Command(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 2);
            string verb = parts[0].ToLowerInvariant(), arg = parts.Length > 1 ? parts[1].Trim() : "";
            float settle = 1;
            switch (verb)
            {
                case "": return;
                case "tap": Tap(arg); break;
                case "swipe": Swipe(float.Parse(arg)); break;
                case "key":
                    if (arg != "escape") { Engine.Print("host", "only `key escape` is known"); return; }
                    Engine.Key(KeyCode.Escape);
                    break;
                case "wait": settle = float.Parse(arg); break;
                case "web":
                    if (UniWebView.Current == null) Engine.Print("host", "no web page is shown");
                    else UniWebView.Current.Navigate(arg);
                    break;
                case "show": Show(); return;
                case "quit": Application.Quit(); return;
                default: Engine.Print("host", "unknown command: " + line); return;
            }
            Engine.Run(settle);
        }

        static Vector3 ScreenPoint(GameObject g)
        {
            var c = g.GetComponent<Collider>();
            var p = c != null ? c.bounds.center : g.transform.position;
            var cam = Camera.main;
            return cam != null ? cam.WorldToScreenPoint(p) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        static bool Tappable(GameObject g) { var c = g.GetComponent<Collider>(); return c != null && c.enabled; }

        /// <summary>The active object named NAME (or at that path), the tappable one first; else the tappable object whose label reads NAME.</summary>
        public static GameObject Find(string name)
        {
            var live = Engine.Live().Where(g => g.activeInHierarchy).ToList();
            var named = live.Where(g => g.name == name || Engine.PathOf(g) == name || Engine.PathOf(g).EndsWith("/" + name)).ToList();
            var hit = named.LastOrDefault(Tappable) ?? named.LastOrDefault();
            if (hit != null) return hit;
            foreach (var label in live.SelectMany(g => g.GetComponents<UILabel>()).Where(l => l.text == name).Reverse())
                for (var t = label.transform; t != null; t = t.parent)
                    if (Tappable(t.gameObject)) return t.gameObject;
            return null;
        }

        static void Tap(string name)
        {
            if (Engine.PressGui(name)) { Engine.Frame(); return; }
            var g = Find(name);
            if (g == null) { Engine.Print("host", "nothing to tap named " + name); return; }
            var at = ScreenPoint(g);
            bool ui = Tappable(g);
            Engine.Mouse(at, true, false);
            if (ui) UICamera.Press(g);
            Engine.Frame();
            Engine.Mouse(at, false, true);
            if (ui) UICamera.Release(g);
            Engine.Frame();
        }

        /// <summary>A drag across the screen; a web page that is shown takes it, as a native web view takes the touches.</summary>
        static void Swipe(float dx)
        {
            if (UniWebView.Current != null) { Engine.Print("host", "the web page takes the swipe"); return; }
            var from = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Engine.Mouse(from, true, false);
            Engine.Frame();
            for (int i = 1; i <= 5; i++)
            {
                Engine.Mouse(from + new Vector3(dx * i / 5, 0, 0), false, i == 5);
                Engine.Frame();
            }
        }

        static void Show()
        {
            foreach (var g in Engine.Live().Where(g => g.activeInHierarchy && g.transform.parent == null)) Show(g, 0);
        }

        static string Picture(Texture t) { return "<" + (t == null ? "" : t.name != "" ? t.name : t.width + "x" + t.height) + ">"; }

        static void Show(GameObject g, int depth)
        {
            var text = string.Join(" ", g.GetComponents<UILabel>().Select(l => "\"" + l.text + "\"")
                .Concat(g.GetComponents<UITexture>().Where(t => t.enabled).Select(t => Picture(t.mainTexture)))
                .Concat(g.GetComponents<Renderer>().Where(r => r.enabled && r.material.mainTexture != null).Select(r => Picture(r.material.mainTexture))));
            Engine.Out.WriteLine(new string(' ', depth * 2) + g.name + (Tappable(g) ? " [tap]" : "") + (text.Length > 0 ? " " + text : ""));
            foreach (Transform c in g.transform) if (c.gameObject.activeSelf) Show(c.gameObject, depth + 1);
        }

        // ---- what tests read ----
        public static string Scene { get { return Application.loadedLevelName; } }
        public static string Pref(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, PlayerPrefs.GetInt(key).ToString()) : null; }
        public static string[] Requests() { lock (Server) return Server.Log.Select(r => r.ToString()).ToArray(); }
        public static string Label(string name) { return Find(name)?.GetComponent<UILabel>()?.text; }
    }
}
