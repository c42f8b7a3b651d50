// Stand-ins for the devices the maker's Java plug-ins drive: the video player prints what it plays (or that
// the file is missing) and then tells the app (UnitySendMessage), if it named an object, which files it
// played; the photo taker stands in for camera and album with a blank placeholder picture that becomes the
// user's lobby background, then calls the app back, by the function name it was given or else OnFinish (the
// community's taker only makes the picture); the Background class keeps that picture in the data folder, so
// it outlasts a restart; UnityPlayer.currentActivity is the app's activity.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly object currentActivity = new object();

        /// <summary>A message from the Java side reaches the named object on the next frame.</summary>
        public static void UnitySendMessage(string objectName, string method, string message)
        {
            Engine.Post(() => GameObject.Find(objectName)?.SendMessage(method, message));
        }
    }
}

namespace com.QualeZa.UnityPlugin.VideoPlayer
{
    public class SongListSetup
    {
        internal string video, gameObjectName, functionName, mode = "single";
        internal readonly List<string> list = new List<string>();
        public void setVideo(string v) { video = v; }
        public void setGameObjectName(string n) { gameObjectName = n; }
        public void setFunctionName(string n) { functionName = n; }
        public void addVideoList(string v) { list.Add(v); }
        public void setSingleMode() { mode = "single"; }
        public void setAllMode() { mode = "all"; }
        public void setRepeatAllMode() { mode = "repeat all"; }
        public void setRepeatSingleMode() { mode = "repeat single"; }
    }

    public static class UniVideoPlayer
    {
        /// <summary>Single mode plays the chosen video; the other modes play the list from it on.</summary>
        public static void _UniVideoViewPlay(SongListSetup setup)
        {
            var played = new List<string>();
            int from = System.Math.Max(0, setup.list.IndexOf(setup.video));
            foreach (var v in setup.mode.EndsWith("single") ? new List<string> { setup.video } : setup.list.GetRange(from, setup.list.Count - from))
            {
                var file = Path.Combine(Common.Setup.md5FileSystemPathBase ?? "", v);
                Engine.Print("movie", File.Exists(file) ? v : v + ": no such file");
                played.Add(file);
            }
            if (setup.gameObjectName != null) com.unity3d.player.UnityPlayer.UnitySendMessage(setup.gameObjectName, setup.functionName, string.Join(",", played));
        }
    }
}

namespace com.QualeZa.UnityPlugin.Main
{
    public class Background
    {
        public static string defaultName;
        static string Kept { get { return Path.Combine(Application.persistentDataPath, "background.png"); } }
        public static bool isUserDefined { get { return File.Exists(Kept); } }
        internal static void Keep(byte[] picture) { File.WriteAllBytes(Kept, picture); }
        public Background(object activity) { }
        public static void setDefault() { File.Delete(Kept); }
        public byte[] getUserDefineBytes() { return isUserDefined ? File.ReadAllBytes(Kept) : null; }
    }
}

namespace com.QualeZa.UnityPlugin.PhotoTaker
{
    public static class Setup { public static string uploadUrl; }

    public class PhotoTakerSetup
    {
        internal string gameObjectName, functionName, cut;
        public void setGameObjectName(string n) { gameObjectName = n; }
        public void setFunctionName(string n) { functionName = n; }
        public void setBackgroundCutMode() { cut = "background"; }
        public void setHeadShotCutMode() { cut = "headshot"; }
    }

    public static class PhotoTakerActivity
    {
        public static void startCameristFlow(PhotoTakerSetup setup) { Take(setup, "camera"); }
        public static void startAlbumFlow(PhotoTakerSetup setup) { Take(setup, "album"); }

        static void Take(PhotoTakerSetup setup, string source)
        {
            Engine.Print("photo", source + " picture for the " + setup.cut);
            if (setup.cut == "background") Main.Background.Keep(Placeholder.Png(1280, 720));
            com.unity3d.player.UnityPlayer.UnitySendMessage(setup.gameObjectName, setup.functionName ?? "OnFinish", source);
        }
    }
}

namespace com.QualeZa.UnityPlugin.CommunityPhotoTaker
{
    public class PhotoTakerSetup
    {
        internal int widthSize;
        public void setWidthSize(int size) { widthSize = size; }
    }

    /// <summary>The community's photo taker: a blank picture of the set width, square.</summary>
    public static class PhotoTakerActivity
    {
        public static void startCameristFlow(PhotoTakerSetup setup) { Take(setup, "camera"); }
        public static void startAlbumFlow(PhotoTakerSetup setup) { Take(setup, "album"); }

        static void Take(PhotoTakerSetup setup, string source)
        {
            Engine.Print("photo", source + " picture for the community, " + Placeholder.Png(setup.widthSize, setup.widthSize).Length + " bytes");
        }
    }
}
