// Stand-ins for the maker's Java plug-ins. The setup holders only keep what the app hands them (addresses,
// modes, timeouts): the push service, the billing services (always unpaid) and the app filter are devices
// or services that are not here; the push binding and the app filter print what they are asked. The
// network detector reports this machine's wifi; Md5File reaches files under the folder the app set.
namespace com.QualeZa.UnityPlugin.Common
{
    public static class Setup
    {
        public static bool debugMode;
        public static string md5FileSystemPathBase;
        public static void setMd5FileSystemPathBase(string path) { md5FileSystemPathBase = path; }
    }

    /// <summary>The installed app's version code and name.</summary>
    public static class Version
    {
        public static int code() { return 1; }
        public static string name() { return "1.0"; }
    }
}



namespace com.QualeZa.UnityPlugin.UPPay
{
    public static class Setup { public static string mode, recharghCheckUrl; }
}

namespace com.QualeZa.UnityPlugin.BaiduPush
{
    public static class Setup
    {
        public static string url;
        public static void startBinding() { UnityEngine.Hosting.Engine.Print("push", "binding to " + url); }
        public static void stopBinding() { UnityEngine.Hosting.Engine.Print("push", "binding stopped"); }
    }
}


namespace com.QualeZa.UnityPlugin.AppFilter
{
    public static partial class Setup
    {
        public static string updateAppRecordUrl;
        static bool locked;
        /// <summary>The device's child lock; a change is printed.</summary>
        public static bool isLocked { get { return locked; } set { locked = value; UnityEngine.Hosting.Engine.Print("appfilter", value ? "child lock on" : "child lock off"); } }
    }

    public class AppFilterSetup { public string kid, password; public bool isPersonal; }

    public static class AppFilterDialog
    {
        public static void open(AppFilterSetup setup)
        {
            UnityEngine.Hosting.Engine.Print("appfilter", "app filter for kid " + setup.kid + (setup.isPersonal ? ", personal" : ""));
        }
    }
}

namespace com.QualeZa.UnityPlugin.ChinaMobile
{
    public static class Setup
    {
        public static string requestLogUrl, responseLogUrl;
        public static void initial() { }
        /// <summary>The billing stand-in: no payment ever succeeds here.</summary>
        public static bool pay(string orderId) { UnityEngine.Hosting.Engine.Print("billing", "order " + orderId + " not paid"); return false; }
    }
}

namespace com.QualeZa.UnityPlugin.Main
{
    /// <summary>The device's network: wifi, or 3g when the setting GAME_NETWORK says so.</summary>
    public class NetworkDetector
    {
        public static string connection = System.Environment.GetEnvironmentVariable("GAME_NETWORK") ?? "wifi";
        public bool IsInWifi() { return connection == "wifi"; }
        public bool IsIn3G() { return connection == "3g"; }
        public bool IsInConnected() { return connection != "none"; }
    }
}

namespace com.QualeZa.UnityPlugin.Common
{
    /// <summary>A file of the app's under the md5 file system folder that Setup was given.</summary>
    public class Md5File
    {
        readonly string path;
        public Md5File(string name) { path = System.IO.Path.Combine(Setup.md5FileSystemPathBase ?? "", name); }
        public bool exists() { return System.IO.File.Exists(path); }
        public bool delete()
        {
            if (!exists()) return false;
            System.IO.File.Delete(path);
            return true;
        }
    }
}
