// Stand-in for Unity's static services: Time, Application, Debug, Screen, Input, PlayerPrefs (a file in
// persistentDataPath), Resources (prefab set-ups, text files under Assets/Resources, blank art), SystemInfo,
// Handheld, Profiler, Caching and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Hosting;

namespace UnityEngine
{
    /// <summary>
    /// Clock values, scene loads and printed output come from or go to Engine. Input state gathers
    /// mouse and key events until Input.EndFrame clears it. PlayerPrefs keeps a JSON dictionary,
    /// read from prefs.json on first use and rewritten in full after every change. Screen size
    /// follows only the orientation last set: portrait gives 720 by 1280, and anything else gives
    /// 1280 by 720.
    /// </summary>
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1 : 0; } }
    }

    public static class Time
    {
        public static float time { get { return Engine.Now; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// Real time since startup is the same value as Time.time here, whereas in Unity it is
        /// wall-clock time independent of time scale.
        /// </summary>
        public static float realtimeSinceStartup { get { return Engine.Now; } }
        public static int frameCount { get { return Engine.FrameCount; } }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get { return Engine.LoadedScene; } }
        public static string dataPath { get { return Engine.AssetsPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.AssetsPath, "StreamingAssets"); } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isQuitting;
        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(name, op);
            return op;
        }
        /// <summary>
        /// The URL is only printed, not opened in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("url", url); }
        /// <summary>
        /// Unity ends the player here; this stub only sets isQuitting and prints a line.
        /// </summary>
        public static void Quit() { isQuitting = true; Engine.Print("quit", "the application quits"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log", message?.ToString() ?? "Null"); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Engine.Print("warning", message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Engine.Print("error", message?.ToString() ?? "Null"); }
        public static void LogException(Exception e)
        {
            var lines = e.StackTrace?.Split('\n').Select(l => l.Trim()) ?? new string[0];
            var at = lines.FirstOrDefault(l => !l.StartsWith("at System.")) ?? lines.FirstOrDefault() ?? "";
            Engine.Print("exception", e.GetType().Name + ": " + e.Message + " " + at);
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        static ScreenOrientation shown = ScreenOrientation.Unknown;
        static bool Portrait { get { return shown == ScreenOrientation.Portrait || shown == ScreenOrientation.PortraitUpsideDown; } }
        public static int width { get { return Portrait ? 720 : 1280; } }
        public static int height { get { return Portrait ? 1280 : 720; } }
        public static float dpi { get { return 160; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static ScreenOrientation orientation
        {
            get { return shown; }
            set
            {
                if (value != ScreenOrientation.AutoRotation) shown = value;
                else if (Portrait ? !autorotateToPortrait && !autorotateToPortraitUpsideDown : !autorotateToLandscapeLeft && !autorotateToLandscapeRight)
                    shown = autorotateToPortrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
            }
        }
    }

    public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

    public static class Input
    {
        static bool down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static DeviceOrientation deviceOrientation { get { return Screen.width > Screen.height ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetButtonUp(string name) { return name == "Fire1" && up; }
        public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }

        internal static void Mouse(Vector3 at, bool press, bool release)
        {
            mousePosition = at;
            down |= press;
            up |= release;
        }
        internal static void Key(KeyCode key) { keys.Add(key); }
        internal static void EndFrame() { down = up = false; keys.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string File_ { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data == null)
                    data = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_)) : new Dictionary<string, JsonElement>();
                return data;
            }
        }
        static void Put(string key, object value)
        {
            // Each change writes the file at once, whereas Unity keeps changes in memory until
            // Save or quit.
            Data[key] = JsonSerializer.SerializeToElement(value, Readable);
            Save();
        }
        static readonly JsonSerializerOptions Readable = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        public static void Save() { File.WriteAllText(File_, JsonSerializer.Serialize(Data, Readable)); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetFloat(string key, float value) { Put(key, (double)value); }
        public static void SetString(string key, string value) { Put(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
    }

    public static class Resources
    {
        /// <summary>Text files under Assets/Resources give TextAssets, the host's prefab set-ups give GameObjects, and art gives a blank placeholder named after the path.</summary>
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Engine.Prefab(path);
                if (prefab != null) return type == typeof(GameObject) || type == typeof(Object) ? prefab : (Object)prefab.GetComponent(type);
            }
            var dir = Path.Combine(Engine.AssetsPath, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            if (type != typeof(Object) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Placeholder.Make(type, path);
            Debug.LogWarning("Resources.Load: nothing at " + path);
            return null;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? "0000-stand-in-device"; } }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            // No movie plays here and the call returns true at once, whereas Unity shows the movie
            // full screen.
            Engine.Print("movie", path);
            return true;
        }
    }

    /// <summary>Memory use as this process reports it.</summary>
    public static class Profiler
    {
        public static bool enabled;
        public static long usedHeapSize { get { return Environment.WorkingSet; } }
        public static long GetMonoUsedSize() { return GC.GetTotalMemory(false); }
    }

    public static class Caching
    {
        internal static string Folder { get { return Path.Combine(Application.persistentDataPath, "Cache"); } }
        public static bool CleanCache()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            return true;
        }
    }

    public enum iPhoneScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, Landscape = 3 }
    public static class iPhoneSettings { public static iPhoneScreenOrientation screenOrientation; }
}
