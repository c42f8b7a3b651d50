/*
 * Reads Store.txt from streaming assets on first use, caches its text, and answers which release
 * channel the build belongs to by matching that text.
 */
using UnityEngine;
using System.IO;

public class ReleaseStore
{
    /// <summary>
    /// A null value means the file has not been read yet, so the first Source access does the
    /// loading.
    /// </summary>
    static string _source = null;
    public static string Source
    {
        get
        {
            if (_source == null)
            {
                _source = LoadFile();
            }
            return _source;
        }
    }

    /// <summary>
    /// IsDev and IsChinaMobile match substrings, but the checks below need the whole text to be
    /// equal, so any extra whitespace in the file makes them false.
    /// </summary>
    public static bool IsDev()      { return Source.Contains("Dev"); }
    public static bool IsChinaMobile() { return Source.Contains("ChinaMobile"); }
    public static bool Is360()      { return Source == "ThreeSixZero"; }
    /// <summary>
    /// Always false, whatever the file holds.
    /// </summary>
    public static bool IsUseSplash() { return false; }

    // 爱贝云计费
    public static bool IsIDaddy() { return Source == "IDaddy"; }

    // 豌豆荚
    public static bool IsWandoujia() { return Source == "Wandoujia"; }

    // 百度
    public static bool IsBaidu() { return Source == "Baidu"; }

    // 小米
    public static bool IsMI() { return Source == "MI"; }

    static string LoadFile()
    {
        var path = Path.Combine(Application.streamingAssetsPath, "Store.txt");
        // Paths that are URLs, such as Android's jar path, cannot be read with File, so WWW is
        // used for them instead.
        if (path.Contains("://"))
        {
            using (WWW www = new WWW(path))
            {
                // This spins until the download is done, which blocks the calling thread for that
                // whole time.
                while (!www.isDone)
                    ;
                return www.text;
            }
        }
        else
        {
            return File.ReadAllText(path);
        }
    }
}
